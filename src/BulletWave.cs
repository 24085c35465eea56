using UnityEngine;


/// <summary>
/// Bullet that travels along its aim in a sine wave. Start parents it to a new empty object rotated
/// to face Direction, so Update can move it along local x and sway it along local y. Both objects
/// are removed after ten seconds.
/// </summary>
public class BulletWave : MonoBehaviour, IBullet
{
    public Vector2 direction;
    private float waveOffset;


    public float speed = 3.0f;
    public float fireRate = 0.1f;
    public float kickback = 3;
    public float power = 2;


    public static readonly string bulletName = "WaveRadiator";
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


    void OnTriggerEnter2D(Collider2D other)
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
        Power = power;
        Speed = speed;
        // A random phase of 0 to 5 radians keeps rapid shots from swaying in step.
        waveOffset = UnityEngine.Random.value * 5;
        Destroy(gameObject, 10);

        GameObject empty = new GameObject();
        // Uses the same ten-second timer as the bullet, so the helper parent does not outlive it.
        Destroy(empty, 10);
        empty.transform.position = transform.position;
        transform.SetParent(empty.transform);
        // SignedAngle from (1,0) gives the heading in degrees; Direction (0,1) turns the parent 90
        // degrees, so local x points up.
        empty.transform.Rotate(0,0,Vector2.SignedAngle(new Vector2(1, 0), Direction));

    }


    // Update is called once per frame
    void Update()
    {
        // The sideways step is sin/2 times deltaTime/fixedDeltaTime, which peaks at
        // 0.5/fixedDeltaTime per second. With a 0.02 s fixed step that is 25 units per second, and
        // at 20 rad/s the sway reaches about 1.25 units from the center line.
        transform.Translate(new Vector2((speed + SpeedBias) * Time.deltaTime, Mathf.Sin(waveOffset + Time.time * 20f) / 2 * Time.deltaTime / Time.fixedDeltaTime));
    }
}
