/*
 * Shows a rating prompt after certain levels: Start scales sizes and reads the saved choice,
 * Update raises the prompt, and OnGUI draws it and saves the answer.
 */
using UnityEngine;

public class Rate : MonoBehaviour
{
    public Texture2D background;
    public GUIStyle gsButtonNo;
    public GUIStyle gsButtonYes;
    public GUIStyle gsButtonRate;
    private bool visible;
    private bool state;

    private float bgWidth = 300;
    private float bgHeight = 228;

    private float btnWidth = 130;
    private float btnHeight = 83;

    private void Start()
    {
        // Scales the layout sizes by the ratio of the current screen to the StartMenu reference
        // size.
        bgWidth *= Screen.width / StartMenu.scrWidth;
        bgHeight *= Screen.height / StartMenu.scrHeight;

        btnWidth *= Screen.width / StartMenu.scrWidth;
        btnHeight *= Screen.height / StartMenu.scrHeight;
        // A stored 0, or no saved key, keeps the prompt eligible; any other value turns it off.
        if (PlayerPrefs.GetInt("rate", 0) == 0)
        {
            state = true;
        }
        else
        {
            state = false;
        }
    }

    private void Update()
    {
        if (state && GameControls.end_game_state)
        {
            // Only these level numbers raise the prompt once the game has ended.
            if (GameControls.current_level == 3 || GameControls.current_level == 7 || GameControls.current_level == 13 || GameControls.current_level == 20)
            {
                visible = true;
            }
        }
    }

    private void OnGUI()
    {
        GUI.depth = 0;
        if (visible)
        {
            GUI.DrawTexture(new Rect(Screen.width/2 - bgWidth/2 , Screen.height/1.3f - (bgHeight/3)*2 , bgWidth, bgHeight), background);

            // Buttons sit either side of the centre with a 10-pixel gap; width 800 and btnWidth
            // 130 give x=265 and x=405.
            if (GUI.Button(new Rect(Screen.width/2 - btnWidth - 5, Screen.height/1.3f - (btnHeight / 2), btnWidth, btnHeight), string.Empty, gsButtonNo))
            {
                // Saves 0, so declining hides the prompt only until Start runs again.
                PlayerPrefs.SetInt("rate", 0);
                state = false;
                visible = false;
            }

            if (GUI.Button(new Rect(Screen.width/2 +5 , Screen.height/1.3f - (btnHeight / 2), btnWidth, btnHeight), string.Empty, gsButtonYes))
            {
                state = false;
                visible = false;
                PlayerPrefs.SetInt("rate", 1);
                
                string url = "market://details?id=com.jalnolor.policecardriver";
				Application.OpenURL(url);
            }
        }
    }
}
