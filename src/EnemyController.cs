/*
 * Enemy that circles the player bot at followRadius and fires at it through its BulletController
 * when in range. It adds itself to MusicController.numberOfEnemies on Start and removes itself on
 * destroy, and the wave spawner reads that count to know when a wave is cleared. Hits tint its
 * sprite for 0.3 s, and its destruction adds scoreValue to the score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{

    public float health = 100;
    public int scoreValue = 2;
    public float sateliteSpeed = 1f;
    public float movementSpeed = 0.5f;
    public float followRadius;
    private float degreePosition;
    private Vector2 targetPosition;
    private GameObject target;
    private GameObject _GM;
    private ScoreManager _SM;
    private SpriteRenderer spriteRen;
    public Material standard;
    public Material tinted;
    private bool startedCoroutineDamaged;
    private BulletController _BC;
    public float ShootRange = 3.0f;


    // Start is called before the first frame update
    void Start()
    {
        _GM = GameObject.Find("_GameManager");
        _SM = _GM.GetComponent<ScoreManager>();
        _BC = GetComponent<BulletController>();
        target = GameObject.Find("CircleNanoBot");
        _GM.GetComponent<MusicController>().numberOfEnemies++;
        spriteRen = GetComponentInChildren<SpriteRenderer>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Advances sateliteSpeed degrees each physics step, so at 1 degree a lap takes 360 steps,
        // or 7.2 s with 0.02 s steps.
        degreePosition = (degreePosition + sateliteSpeed) % 360f;
        // -Vector2.left is (1,0); rotating it by degreePosition and scaling it by followRadius
        // gives the orbit point around the target.
        targetPosition = target.transform.position + Quaternion.Euler(0, 0, degreePosition) * -Vector2.left * followRadius;
        // movementSpeed is a distance per physics step, not per second.
        transform.position = Vector2.MoveTowards(transform.position, targetPosition, movementSpeed);
    }

    void Update()
    {


        var distance = Vector2.Distance(transform.position, target.transform.position);
        // This is called every frame while in range, and BulletController's cooldown decides
        // whether a shot really goes out.
        if(ShootRange > distance)
        {
            Attack();
        }
    }

    void Attack()
    {
        Vector2 direction = target.transform.position - transform.position;
        _BC.fire(direction, "Player");
    }

    public void GetHit(float damage = 10.0f)
    {
        health -= damage;

        // Destroy is deferred, so the tint and coroutine below still run on the killing hit.
        if (health <= 0)
        {
            Destroy(gameObject);
        }

        spriteRen.material = tinted;


        // Restarting the coroutine makes the tint last 0.3 s from the latest hit.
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
    }

    void OnDestroy()
    {
        // This runs on every destruction, so score is added however the enemy is removed.
        _SM.ATP += scoreValue;
        if (_GM != null)
        {
            _GM.GetComponent<MusicController>().numberOfEnemies--;
        }
    }


    IEnumerator Damaged()
    {
        yield return new WaitForSeconds(0.3f);
        startedCoroutineDamaged = false;
        spriteRen.material = standard;
    }


}
