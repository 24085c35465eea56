/*
 * Spawns the selected bullet prefab for its GameObject, limits shots to one per fire-rate interval
 * and reports the push each shot gives. Start or setBulletType picks a prefab from bulletTypes and
 * reads its fire rate from a short-lived copy. After that, fire spawns and aims a bullet whenever
 * the cooldown allows, and popKickbackVelocity hands back that shot's push once.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{


    public Transform[] bulletTypes;
    public Transform currentBulletType;
    
    private IBullet lastBullet;
    private float fireRate = 0;
    private float lastBulletTime;
    private Vector2 direction;
    private Vector2 kickbackVelocity = new Vector2();


    public bool canFire()
    {
        // The comparison is strict: with fireRate 0.2 and the last shot at 10.0 s, the next shot
        // may go at any time after 10.2 s.
        return Time.time - lastBulletTime > fireRate;
    }



    // Start is called before the first frame update
    void Start()
    {
        if (bulletTypes.Length < 1)
        {
            return;
        }
        currentBulletType = bulletTypes[0];
        // The rate is read from a throwaway copy that is destroyed again; the copy has no Shooter,
        // so bullet OnDestroy handlers that check Shooter spawn nothing for it.
        Transform temp = Object.Instantiate(currentBulletType);
        IBullet newBullet = temp.GetComponent<IBullet>();
        fireRate = newBullet.getInitialFireRate();
        Object.Destroy(temp.gameObject);
        // The first shot has to wait a full fireRate after start.
        lastBulletTime = Time.time;
        lastBullet = newBullet;

    }


    public void fire(Vector2 direction, string enemy ,float speedBias = 0.0f, bool forceFire = false)
    {
        if (currentBulletType == null)
        {
            return;
        }
        if (!forceFire && !canFire())
        {
            return;
        }
        Transform temp = Object.Instantiate(currentBulletType, transform.position, transform.rotation);
        lastBullet = temp.GetComponent<IBullet>();
        // Bullets ignore colliders whose tag equals this one, so a shooter never hits its own
        // side.
        lastBullet.Shooter = gameObject.tag;
        lastBulletTime = Time.time;
        // Kept raw for popKickbackVelocity and only set when a bullet actually spawns, so a
        // blocked fire leaves it at zero after a pop.
        this.direction = direction;
        lastBullet.Direction = direction.normalized;
        lastBullet.SpeedBias = speedBias;
        kickbackVelocity = lastBullet.Direction * lastBullet.Kickback;
    }



    // Update is called once per frame
    void Update()
    {
    }


    public Vector2 popKickbackVelocity()
    {
        if(direction.magnitude == 0)
        {
            return direction;
        }
        // The two negations cancel, so the result is direction times the last bullet's Kickback;
        // (1,0) with Kickback 5 gives (5,0).
        Vector2 temp = -direction * lastBullet.Kickback;
        direction.Set(0, 0);
        Debug.Log(temp);
        return -temp;
    }


    public void setBulletType(int index)
    {
        currentBulletType = bulletTypes[index];
        Transform temp = Object.Instantiate(currentBulletType);
        IBullet newBullet = temp.GetComponent<IBullet>();
        fireRate = newBullet.getInitialFireRate();
        Object.Destroy(temp.gameObject);
        // Backdating by one second lets a weapon with a fireRate under 1 s fire at once after a
        // switch; with the 2 s grenade the wait is still 1 s.
        lastBulletTime = Time.time - 1;
        lastBullet = newBullet; 
    }


    public string[] getBulletNames()
    {
        int size = bulletTypes.Length;
        string[] names = new string[size];
        for (int i = 0; i < size; i++)
        {
            // Reads Name straight from each prefab without spawning it.
            names[i] = bulletTypes[i].GetComponent<IBullet>().Name;
        }
        return names;
    }

}
