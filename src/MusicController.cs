/*
 * Each frame sets the FMOD parameter "Intensity Level" on the emitter found on _GameManager to ten
 * times numberOfEnemies, so 3 enemies gives 30.
 */
using UnityEngine;
using FMODUnity;
public class MusicController : MonoBehaviour {

    public float intensity;
    public int numberOfEnemies;

    StudioEventEmitter emitter;

    void OnEnable()
    {
        GameObject manager = GameObject.Find("_GameManager");
        emitter = manager.GetComponent<StudioEventEmitter>();
    }

    void Update()
    {

        //The more enemies there are the higher the intensity level

        // Music Intensity Level
        intensity = 10 * numberOfEnemies;
        emitter.SetParameter("Intensity Level", intensity);
    }

}
