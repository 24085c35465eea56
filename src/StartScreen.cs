/*
 * Waits on the start screen for the SelectPea button, then loads the scene named in sceneChangeTo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScreen : MonoBehaviour
{

    public string sceneChangeTo;

    private void Update()
    {
        if (Input.GetButtonDown("SelectPea"))
        {
            SceneManager.LoadScene(sceneChangeTo);
        }
    }

}
