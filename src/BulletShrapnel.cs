/*
 * Fragment spawned by the grenade and shotgun bullets as they are destroyed. Its spawner sets
 * Speed, Direction, Power, Shooter and Enemy right after creating it and also schedules its
 * removal. The fragment itself only moves and resolves hits the same way as the pea bullet.
 */
using UnityEngine;


public class BulletShrapnel : MonoBehaviour, IBullet
{
    public Vector2 direction;
    public Transform bulletShrapnel;

    public float speed = 12.0f;
    public float fireRate = 2.0f;
    public float kickback = 3;
    public float power = 2;

    public string Name { get { return bulletName; } }
    public float FireRate { get; set; }

    public float Kickback { get; set; }

    public float Power { get; set; }

    public float Speed { get; set; }

    public float SpeedBias { get; set; }

    public Vector2 Direction { get; set; }
    public string Shooter { get; set; }

    public string Enemy { get; set; }




    public static readonly string bulletName = "Grenade shrapnel";


    public float getInitialFireRate()
    {
        return fireRate;
    }


    // Awake runs as the shrapnel is made, before its maker sets Power
    void Awake()
    {
        // This default stays only if the spawner leaves Power unset.
        Power = power;
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        // Hits on objects tagged like the shooter are skipped, and an Enemy-tagged object without
        // an EnemyController is assumed to be a homer.
        if (other.gameObject.tag != Shooter)
        {
            if (other.gameObject.tag == "Enemy")
            {
              if (other.gameObject.GetComponent<EnemyController>() == null)
              {
                  other.gameObject.GetComponent<EnemyHomerController>().GetHit(Power);
              }
              else
              {
                  other.gameObject.GetComponent<EnemyController>().GetHit(Power);
              }
                
                Destroy(gameObject);
            }
            if (other.gameObject.tag == "Player")
            {
                other.gameObject.GetComponent<PlayerControl>().GotHit(Power);
                FMODUnity.RuntimeManager.PlayOneShot("event:/WilhelmScreamM", this.transform.position);
                Destroy(gameObject);
            }
            if (other.gameObject.tag == "Wall")
            {
                Destroy(gameObject);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Uses the Speed property, which the spawner must set, because left at zero the fragment
        // stays still. Direction is not normalized here, so its length scales the actual speed.
        transform.Translate(Direction * Speed * Time.deltaTime);
    }
}
