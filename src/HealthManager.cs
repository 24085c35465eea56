/*
 * Creates a red-on-gray Bar at 100 of 100 and redraws it on each IMGUI pass near the bottom centre
 * of the screen, with a label on top. setHealth only changes the bar's value, which the next draw
 * shows.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour
{
    public Bar HealthBar;
    public Vector2 UIPosition;
    public Vector2 SubtitleOffset;
    public Font Font;
    // Use this for initialization
    void Start()
    {
        //progress is the total amount displayed in our gui. 
        HealthBar = new Bar(Color.red, Color.gray, 100, 100);
        // Init has to run before OnGUI's first Draw, because Draw throws otherwise.
        HealthBar.Init();
    }
    void OnGUI()
    {
        // Draw our health progress bar
        HealthBar.Draw(new Rect((Screen.width/2) - 200, Screen.height - 50 - SubtitleOffset.y, 400, 50)); 
        
        // Draw the text displaying the current health level
        GUI.Label(new Rect((Screen.width / 2) - 200, Screen.height - 50 - SubtitleOffset.y, 400, 50), "Health - " + HealthBar.Value);

    }

    // Set health value
    public void setHealth(float _health)
    {
        HealthBar.Value = _health;
    }
        
        
}
