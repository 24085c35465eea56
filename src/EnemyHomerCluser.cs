/*
 * When destroyed outside a scene unload, spawns six homer enemies at random offsets within two
 * units of itself.
 */
using UnityEngine;

public class EnemyHomerCluser : MonoBehaviour
{
    public Transform homer;

    void OnDestroy()
    {
        if (!gameObject.scene.isLoaded)
        {
            return;
        }
        Debug.Log(homer);
        for (int i = 1; i < 7; i++)
        {
            Instantiate(homer, transform.position + Random.insideUnitSphere * 2, transform.rotation);
        }
    }

}
