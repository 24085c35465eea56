/*
 * Rewrites the UI text every frame as "ATP: " followed by the ATP field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{

    //Player Score
    public int ATP;

    //Player Score Text
    public Text ATPTextBox;


    // Update is called once per frame
    void Update()
    {
        ATPTextBox.text = "ATP: " + ATP;
    }
}
