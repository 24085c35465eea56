using UnityEngine;

/// <summary>
/// Shotgun shot that exists for a single frame and, as it is destroyed, fans out into five shrapnel
/// pieces around its aim. BulletController aims it and sets Shooter, and Start then queues the
/// destruction. OnDestroy builds each piece from the shot's Direction, Power, Shooter and Enemy.
/// </summary>
public class BulletSpread : MonoBehaviour, IBullet
{


    public Vector2 direction;
    public Transform bulletShrapnel;

    public float speed = 2.0f;
    public float fireRate = 0.5f;
    public float kickback = 3;
    public float power = 2;



    public static readonly string bulletName = "Shotgun";
    public string Name { get { return bulletName; } }
    public float FireRate { get; set; }

    public float Kickback { get { return kickback; } set { kickback = value; } }

    public float Power { get; set; }

    public float Speed { get; set; }

    public float SpeedBias { get; set; }

    public Vector2 Direction { get; set; }
    public string Shooter { get; set; }
    public string Enemy { get; set; }


    public float getInitialFireRate()
    {
        return fireRate;
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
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

    // Start is called before the first frame update
    void Start()
    {
        

        // Destroy is carried out at the end of the frame, so the next line still runs and Power is
        // set before OnDestroy copies it.
        Destroy(gameObject);
        Power = power;
    }



    private Vector2 Rotate(Vector2 vb, float degrees)
    {
        // Standard 2D rotation, counter-clockwise for positive degrees: (1,0) turned by 90 gives
        // (0,1).
        float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
        float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
        float tx = vb.x;
        float ty = vb.y;

        return new Vector2((cos * tx) - (sin * ty), (sin * tx) + (cos * ty));
    }



    private void OnDestroy()
    {
        // The fire-rate probe copy has no Shooter, so it spawns no pieces; a scene unload spawns
        // none either.
        if(Shooter == null || !gameObject.scene.isLoaded)
        {
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            Transform temp = Object.Instantiate(bulletShrapnel, transform.position, transform.rotation);
            IBullet newShrap = temp.GetComponent<IBullet>();


            newShrap.Shooter = Shooter;
            newShrap.Enemy = Enemy;
            // Each piece deviates by up to 7 degrees to either side of the unit aim direction,
            // which gives a 14-degree cone.
            newShrap.Direction = Rotate(Direction, UnityEngine.Random.Range(-7f, 7f));
            // The integer overload excludes its upper bound, so each piece gets 16 to 19 units per
            // second.
            newShrap.Speed = UnityEngine.Random.Range(16, 20);
            // Unlike the grenade, each piece carries the full power, so five hits deal five times
            // the shot's power.
            newShrap.Power = Power;

            Destroy(temp.gameObject, 10f);
        }
    }


    // Update is called once per frame
    void Update()
    {
        transform.Translate(Direction * (speed + SpeedBias) * Time.deltaTime);
    }
}
