/*
 * Runs waves of enemies. Whenever MusicController reports no enemies left, it waits three seconds
 * and spawns the next entry of waves at random spawn points. After the last wave it stops
 * controller rumble and loads sceneChangeTo. The enemy count it watches is kept by the enemies
 * themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using XInputDotNetPure;


public class EnemySpawnerController : MonoBehaviour
{
    public Text WaveTextBox;
    public string sceneChangeTo;
    /// <summary>
    /// Set while the three-second delay runs, so that Update, which still sees zero enemies, starts
    /// only one coroutine.
    /// </summary>
    private bool waitingOnWave;
    public int waveNumber = 1;
    private GameObject GM;
    private MusicController MC;


    // WaveList and wave is names for the arrays because unity is really dumb and wont let me nest arrays.
    [System.Serializable]
    public class WaveList
    {
        public GameObject[] wave;
    }

    public WaveList[] waves;
    public GameObject[] spawnPoints;


    public int currentWave;


    public void nextWave()
    {
        // waveNumber starts at 1 and stays one above currentWave, and this is the number the wave
        // text shows.
        waveNumber++;
        foreach (GameObject wave in waves[currentWave].wave)
        {
            // Integer Random.Range excludes its upper bound, so any spawn point can be chosen;
            // each enemy also gets an extra offset inside a unit circle.
            Object.Instantiate(wave, spawnPoints[Random.Range(0, spawnPoints.Length)].transform.position + (Vector3)Random.insideUnitCircle, transform.rotation);
        }
        currentWave++;
        waitingOnWave = false;
    }




    // Start is called before the first frame update
    void Start()
    {
        GM = GameObject.Find("_GameManager");
        MC = GM.GetComponent<MusicController>();

    }

    // Update is called once per frame
    void Update()
    {
        if (MC.numberOfEnemies <= 0 && !waitingOnWave)
        {
            // An empty wave leaves the count at zero, so the next wave follows after another three
            // seconds.
            if (currentWave >= waves.Length)
            {
                Debug.Log("Completed All Waves, WaveSpawner deactivated");
                GamePad.SetVibration(PlayerIndex.One, 0, 0);
                SceneManager.LoadScene(sceneChangeTo);
                return;
            }

            StartCoroutine("waveDelay");
            waitingOnWave = true;
        }
        WaveTextBox.text = "Wave: " + waveNumber;
    }


    IEnumerator waveDelay()
    {
        yield return new WaitForSeconds(3.0f);
        nextWave();
    }





}
