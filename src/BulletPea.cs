/*
 * Basic straight bullet that flies along Direction for up to ten seconds. It damages the first
 * enemy or player whose tag differs from its Shooter, stops at walls, and leaves a hit particle
 * effect when destroyed. BulletController sets Shooter, Direction and SpeedBias right after
 * spawning it, before Start copies the inspector values into the interface properties.
 */
using UnityEngine;


public class BulletPea : MonoBehaviour, IBullet
{




    public Vector2 direction;
    public float speedBias = 0;
    public string shooter;
    public string enemy;
    public ParticleSystem hitEffectParticle;


    public float speed = 12.0f;
    public float power = 1;
    public float kickback = 5;
    public float fireRate = 0.2f;

    public string Name { get { return bulletName; } }
    public float FireRate { get; set; }
    public float Kickback { get { return kickback; } set { kickback = value; } }
    public float Power { get; set; }
    public float Speed { get; set; }
    public float SpeedBias { get; set; }
    public Vector2 Direction { get; set; }
    public string Shooter { get; set; }
    public string Enemy { get; set; }



    private static readonly string bulletName = "Pea shooter";


    public float getInitialFireRate()
    {
        return fireRate;
    }

    // Start is called before the first frame update
    void Start()
    {
        //Copy over data to interface.
        FireRate = fireRate;
        Kickback = kickback;
        Power = power;
        Speed = speed;

        //Destory self after 10 seconds.
        Destroy(gameObject, 10.0f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Direction * (speed + SpeedBias) * Time.deltaTime);
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Objects that share the shooter's tag are passed through, so no friendly hit is ever
        // registered.
        if (other.gameObject.tag != Shooter)
        {
            if (other.gameObject.tag == "Enemy")
            {
              // Enemies carry one of two controllers; anything tagged Enemy without an
              // EnemyController is assumed to have an EnemyHomerController.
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



    private void OnDestroy()
    {
        // The effect is skipped for the fire-rate probe copy, which has no Shooter, and during a
        // scene unload. Every other destruction leaves an effect, including the ten-second
        // timeout.
        if (Shooter == null || !gameObject.scene.isLoaded)
        {
            return;
        }
        Instantiate(hitEffectParticle, transform.position, transform.rotation);
    }
}
