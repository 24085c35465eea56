/*
 * Destroys its own object once the attached particle system's main duration has passed after
 * Start.
 */
using UnityEngine;

public class ParticleSelfDestroy : MonoBehaviour
{
    void Start()
    {
        // Destroy object with a delay 
        Destroy(this.gameObject, this.GetComponent<ParticleSystem>().main.duration);
    }

    void Update()
    {

    }
}
