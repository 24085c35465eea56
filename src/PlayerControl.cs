/*
 * Player ship driven by gamepad axes. It switches weapons, aims a reticule and fires with the
 * right stick, moves with inertia and friction, and passes its health to HealthManager each frame.
 * Shots go through the ship's BulletController, whose kickback is added to the ship's velocity.
 * Shots and hits trigger camera shake, a short rumble on shots and a sprite tint on hits, and
 * health at or below zero loads sceneChangeTo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FMODUnity;
using XInputDotNetPure;

public class PlayerControl : MonoBehaviour
{


    public Text weaponText;
    public string sceneChangeTo;

    public Transform bullet;

    public float health = 100;
    public float friction = .1f;
    public float accelleration = 10.0f;
    public Vector2 move;
    public float maxSpeed = 20.0f;


    private CameraShake cameraShake;

    // Used to make sprite flash
    private SpriteRenderer spriteRen;
    public Material standard;
    public Material tinted;
    private bool startedCoroutineDamaged = false;


    public float bulletShakeDuration = 0.5f;
    public float bulletShakeAmount = 0.7f;
    public float bulletDecreaseFactor = 1f;
    public float damageShakeDuration = 0.51f;
    public float damageShakeAmount = 1.3f;
    public float damageDecreaseFactor = 0.7f;

    private bool isVibrating = false;
    /// <summary>
    /// The time at which Update turns off the rumble started by a shot.
    /// </summary>
    private float timeToStop = 0;


    // Start is called before the first frame update
    void Start()
    {
        BulletController bc = GetComponent<BulletController>();

        move = new Vector2(0, 0);
        cameraShake = GameObject.Find("CameraController").GetComponent<CameraShake>();
        spriteRen = GetComponent<SpriteRenderer>();

        // Needs currentBulletType to be set already, either in the inspector or by
        // BulletController.Start.
        setWeaponText(bc.currentBulletType.GetComponent<IBullet>().Name);
    }

    // Update is called once per frame
    void Update()
    {
        // Ends the 0.1 s rumble that a shot starts.
        if(isVibrating && Time.time > timeToStop)
        {

            GamePad.SetVibration(PlayerIndex.One, 0, 0);
            isVibrating = false;
        }

        processWeaponSwitch();
        processReticule();


        processMoveInput();



        // Runs after the speed clamp, so the kickback it adds can push move past maxSpeed for one
        // frame: 20 plus a pea's 5 gives up to 25 until the next frame's clamp.
        processFire();

        processParticles();

        transform.Translate(move * Time.deltaTime);



        // Looked up by name every frame.
        GameObject manager = GameObject.Find("_GameManager");

        manager.GetComponent<HealthManager>().setHealth(health);




    }

    private void setWeaponText(string name)
    {
        weaponText.text = name;
    }

    private void processWeaponSwitch()
    {
        BulletController bc = GetComponent<BulletController>();

        if(Input.GetButtonDown("SelectPea"))
        {
            // These indices must match the order of BulletController.bulletTypes, and an index
            // past its end throws.
            bc.setBulletType(0);
        }
        if (Input.GetButtonDown("SelectWave"))
        {
            bc.setBulletType(1);
        }
        if (Input.GetButtonDown("SelectSpread"))
        {
            bc.setBulletType(2);
        }
        if (Input.GetButtonDown("SelectGrenade"))
        {
            bc.setBulletType(3);
        }

        // The weapon text is refreshed every frame, not only on a switch.
        setWeaponText(bc.currentBulletType.GetComponent<IBullet>().Name);



    }
    private void processReticule()
    {
        Vector2 direction = new Vector2(Input.GetAxis("AltHorizontal"), -Input.GetAxis("AltVertical"));
        Transform reticule = transform.GetChild(0);
        // The direction is normalized, so the reticule sits 0.5 units out whatever the stick tilt,
        // and at the center when the stick is at rest.
        reticule.localPosition = direction.normalized * 0.5f;
    }

    private void processFire()
    {
        BulletController bc = GetComponent<BulletController>();
        Vector2 direction = (new Vector2(Input.GetAxis("AltHorizontal"), -Input.GetAxis("AltVertical"))).normalized;
        // After normalizing, the length is 1 or 0, so this only tests whether the stick is pushed.
        if (direction.magnitude < 0.5)
        {
            return;
        }
        float fireDown = Input.GetAxis("Fire");
        // The Fire axis is read like a trigger with a 0.1 dead zone.
        if (fireDown < 0.1)
        {
            return;
        }



        // The cooldown is checked here too, so rumble and shake happen only on frames where fire
        // will actually shoot.
        if (bc.canFire())
        {
            
                GamePad.SetVibration(PlayerIndex.One, 1.0f, 1.0f);
                isVibrating = true;
                timeToStop = Time.time + 0.1f;
                cameraShake.ShakeScreen(bulletShakeDuration, bulletShakeAmount, bulletDecreaseFactor);
        }






        // The ship's speed is passed as speed bias and added to the bullet's own speed.
        bc.fire(direction, "Enemy", move.magnitude);
        Vector2 kickback = bc.popKickbackVelocity();
        // popKickbackVelocity gives the aim direction times the bullet's Kickback, or zero if the
        // cooldown blocked the shot; aiming (1,0) with the pea adds (5,0).
        move += kickback;
    }

    private void processMoveInput()
    {

        //Move horizontal and vertical
        Vector2 moveInput = new Vector2(Input.GetAxis("Horizontal"), -Input.GetAxis("Vertical"));
        if (moveInput.magnitude <= 0)
        {
            // Without input, move is divided by 1+friction each frame, so with friction 0.1 a
            // speed of 11 becomes 10. The decay is per frame, not per second.
            move /= 1 + friction;
        }
        else
        {
            // Acceleration is added per frame and is not scaled by deltaTime.
            move += moveInput * accelleration;
        }

        if (move.magnitude > maxSpeed)
        {
            move = move.normalized * maxSpeed;
        }
    }

    private void processParticles()
    {
        ParticleSystem part = GetComponent<ParticleSystem>();
        var em = part.emission;
        Vector2 moveInput = new Vector2(Input.GetAxis("Horizontal"), -Input.GetAxis("Vertical"));
        if (moveInput.magnitude > 0)
        {
            var sh = part.shape;
            // The emitter is pointed opposite to the input. Vector2.Angle is unsigned, from 0 to
            // 180, so the sign is set below: input (0,1) gives (0,-1) and 90, which is flipped to
            // -90.
            Vector3 temp = new Vector3(0, 0, Vector2.Angle(new Vector2(1, 0), -moveInput.normalized));
            if (moveInput.y > 0)
            {
                temp.z = -temp.z;
            }
            sh.rotation = temp;
            em.enabled = true;
        }
        else
        {
            em.enabled = false;
        }
    }

    public void GotHit(float damage = 10)
    {
        health -= damage;

        spriteRen.material = tinted;


        if (!startedCoroutineDamaged)
        {
            StartCoroutine("Damaged");
        }
        else
        {
            StopCoroutine("Damaged");
            StartCoroutine("Damaged");
        }
        startedCoroutineDamaged = true;
        cameraShake.ShakeScreen(damageShakeDuration, damageShakeAmount, damageDecreaseFactor);


        if(health <= 0)
        {
            // Stops the rumble before loading, so the pad does not keep vibrating into the next
            // scene.
            GamePad.SetVibration(PlayerIndex.One, 0, 0);
            SceneManager.LoadScene(sceneChangeTo);
        }
    }





    IEnumerator Damaged()
    {
        yield return new WaitForSeconds(0.3f);
        startedCoroutineDamaged = false;
        spriteRen.material = standard;
    }

}
