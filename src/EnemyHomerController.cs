/*
 * Enemy that homes in on the player bot and explodes on contact for 25 damage. Like
 * EnemyController, it counts itself into MusicController.numberOfEnemies, tints on hits and adds
 * its score value when destroyed. That includes the case where it destroys itself on hitting the
 * player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EnemyHomerController : MonoBehaviour
{

    public float health = 50;
    public int scoreValue = 2;
    public float movementSpeed;
    private GameObject _GM;
    private ScoreManager _SM;
    private GameObject target;
    private SpriteRenderer spriteRen;
    public Material standard;
    public Material tinted;
    private bool startedCoroutineDamaged;
    private Vector2 lastTargetPosition = Vector2.zero;
    private int targetUpdateTicks = 1;
    public int targetUpdateSteps = 10;


    // Start is called before the first frame update
    void Start()
    {
        _GM = GameObject.Find("_GameManager");
        _SM = _GM.GetComponent<ScoreManager>();
        target = GameObject.Find("CircleNanoBot");
        _GM.GetComponent<MusicController>().numberOfEnemies++;
        spriteRen = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // targetUpdateTicks stays 1, so the modulo is always zero and the target position is
        // re-read every physics step. With a value of n it would be re-read every n-th step, and
        // the homer would chase the older point in between.
        if (targetUpdateSteps % targetUpdateTicks == 0)
        {
            lastTargetPosition = target.transform.position;
        }
        // Moves at most movementSpeed per physics step toward the last position read.
        transform.position = Vector2.MoveTowards(transform.position, lastTargetPosition, movementSpeed);

        targetUpdateSteps++;
    }


    public void GetHit(float damage = 10.0f)
    {
        health -= damage;

        if (health <= 0)
        {
            // Destroy is deferred, so the tint below still runs on the killing hit.
            Destroy(gameObject);
        }

        spriteRen.material = tinted;


        // The coroutine is restarted on each hit, so the tint ends 0.3 s after the latest one.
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

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Deals a fixed 25 contact damage and then removes itself; its OnDestroy then also
            // adds its score and lowers the enemy count.
            collision.gameObject.GetComponent<PlayerControl>().GotHit(25);

            FMODUnity.RuntimeManager.PlayOneShot("event:/WilhelmScreamM", this.transform.position);
            Destroy(gameObject);
        }
    }


}
