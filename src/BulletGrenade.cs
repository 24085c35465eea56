/*
 * Grenade bullet that flies straight for one second and then bursts into five shrapnel pieces.
 * Start schedules its own destruction, and OnDestroy spawns the shrapnel, passes on Shooter and
 * Enemy, and splits the power among the pieces.
 */
using UnityEngine;



public class BulletGrenade : MonoBehaviour, IBullet {


    public Vector2 direction;
    public Transform bulletShrapnel;

    public float speed = 2.0f;
    public float fireRate = 2.0f;
    public float kickback = 3;
    public float power = 2;

    public string Name { get { return bulletName; } }
    public float FireRate { get; set; }

    public float Kickback { get { return kickback; } set { kickback = value; } }

    public float Power { get; set; }

    public float Speed { get; set; }

    public float SpeedBias { get; set; }

    public Vector2 Direction { get; set; }
    public string Shooter { get; set; }
    public string Enemy { get; set; }



    public static readonly string bulletName = "HandGrenade";


    public float getInitialFireRate()
    {
        return fireRate;
    }


    private void OnDestroy()
    {
        // A copy with no Shooter, such as BulletController's fire-rate probe, spawns nothing, and
        // neither does one removed by a scene unload.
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
            newShrap.Speed = 12f;
            // This vector is not normalized: it is a point inside the unit circle scaled by 2 to
            // 6, so with Speed 12 a piece moves at 0 to 72 units per second; (0.5,0) times 4 gives
            // 24.
            newShrap.Direction = UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(2f, 6f);
            // With power 2 each piece gets 0.4; this is set after the shrapnel's Awake, so it
            // replaces that default.
            newShrap.Power = power / 5;
            Destroy(temp.gameObject, 3f);
        }
    }



    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 1f);

        Power = power;

    }

    // Update is called once per frame
    void Update()
    {
        // Uses the speed field, not the Speed property, plus the shooter's speed bias.
        transform.Translate(Direction * (speed + SpeedBias) * Time.deltaTime);
    }
}
