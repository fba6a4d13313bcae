/*
 * Lays out a back button at the top left and a right-aligned panel showing completed_text, scaled
 * like the in-game buttons. Both the button and Escape return to scene 0.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour {
	
	public GUIStyle btn_back;
	public GUIStyle sc_bg;
	
	private Rect rect_back;
	private Rect rect_sc_bg;
	
	public float btn_width;
	public float btn_height;	
	public float sc_bg_width;
	public float sc_bg_height;
	
	public static string completed_text = string.Empty;
	// Use this for initialization
	void Start () {
	
	float ratio_w = Screen.width / StartMenu.scrWidth;
	float ratio_h = Screen.height / StartMenu.scrHeight;
	if (ratio_h > ratio_w) {
			ratio_w = ratio_h;
		} else {
			ratio_h = ratio_w;
		}
		
		rect_back = new Rect(Screen.width/80, Screen.height/48, btn_width*ratio_w, btn_height*ratio_h);
		// Right-aligned with the same margin; width 800, ratio 1 and sc_bg_width 200 give x = 800
		// - (10 + 200) = 590.
		rect_sc_bg = new Rect(Screen.width - (Screen.width/80+sc_bg_width*ratio_w), Screen.height/48, sc_bg_width*ratio_w, sc_bg_height*ratio_h);
		
		// Font size and content offset are scaled by the ratio and truncated to whole numbers.
		sc_bg.fontSize = (int)(sc_bg.fontSize*ratio_w);
		sc_bg.contentOffset = new Vector2((int)(sc_bg.contentOffset.x*ratio_w), (int)(sc_bg.contentOffset.y*ratio_h));
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey fires while the key is held, not only on the first press.
		if (Input.GetKey(KeyCode.Escape)) Application.LoadLevel(0);
	}
	
	void OnGUI(){
		if (GUI.Button(rect_back, string.Empty,btn_back)){
			Application.LoadLevel(0);
		}
		// Used only to display the text; clicking it does nothing.
		if (GUI.Button(rect_sc_bg, LevelMenu.completed_text, sc_bg)){
		}
	}
}
