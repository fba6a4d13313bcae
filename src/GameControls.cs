/*
 * Runs the in-level HUD and flow: a row of scaled pause, replay, levels, home and sound buttons,
 * audio volumes set from stored preferences, and the parking finish check in mode 2. Awake copies
 * the mode to a static before Start lays out the button rects and sets volumes. Update handles
 * Escape and the distance checks. OnGUI draws the buttons and pauses the game through
 * Time.timeScale, which each scene-loading path resets to 1 before loading.
 */
using UnityEngine;

public class GameControls : MonoBehaviour {
	public int game_mode; // 1 - Time vs Damage; 2 - Find the first; 3 - Derby;
	/// <summary>
	/// Static copy of game_mode so other scripts can read the mode without a reference to this
	/// component.
	/// </summary>
	public static int game_mode_s;
	/// <summary>
	/// One-based level number; LevelControls subtracts 1 to index its level strings.
	/// </summary>
	public static int current_level = 1;
	
	public Texture2D t_btn_stop;
	public Texture2D t_btn_resume;
	public Texture2D sound_on;
	public Texture2D sound_off;
	
	public Texture2D transparent_bg;
	//Styles
	public GUIStyle btn_sr;
	public GUIStyle btn_replay;
	public GUIStyle btn_sound;
	public GUIStyle btn_levels;
	public GUIStyle btn_home;
	
	private Rect rect_btn_sr;
	private Rect rect_btn_replay;
	private Rect rect_btn_sound;
	private Rect rect_btn_levels;
	private Rect rect_btn_home;
	private Rect rect_transparent_bg;
	
	
	private float ratio_w;
	private float ratio_h;
	
	public float btn_width;
	public float btn_height;
	
	/// <summary>
	/// True while the pause menu is open; OnGUI forces Time.timeScale to 0 on every pass while it
	/// stays set.
	/// </summary>
	private bool sr_start = false;
	private bool sr_close = false;
	
	public GameObject arrow;
	public GameObject park;
	
	public GameObject car;
	
	/// <summary>
	/// Static, so the result of the mode 2 finish check is shared with other scripts.
	/// </summary>
	public static bool end_game_state = false;
	public static bool complete_game = false;
	
	private bool game_state = true;
	
	private float speed = 3500f;
	
	
	void Awake(){
		// Awake runs before any Start, so LevelControls.Start already sees the right mode.
		game_mode_s = game_mode;
	}
	// Use this for initialization
	void Start () {
	
		
		//desinare rect
		ratio_w = Screen.width / StartMenu.scrWidth;
		ratio_h = Screen.height / StartMenu.scrHeight;
	
		// Both ratios take the larger value so buttons scale uniformly; for example, 1.5 and 2
		// both become 2.
		if (ratio_h > ratio_w) {
			ratio_w = ratio_h;
		} else {
			ratio_h = ratio_w;
		}
		// The top margin uses integer division, so a 480-pixel-high screen gives y = 10.
		rect_btn_sr = new Rect (10f, Screen.height/48, btn_width * ratio_w, btn_height*ratio_h);
		// Each button sits one scaled width plus a 3-unit scaled gap to the right of the previous
		// one; with ratio 2 and btn_width 50 this one starts at 10 + 6 + 100 = 116.
		rect_btn_replay = new Rect (10f+3f*ratio_w + btn_width * ratio_w, Screen.height/48, btn_width * ratio_w, btn_height*ratio_h);
		rect_btn_levels = new Rect (10f+6f*ratio_w + 2f*btn_width * ratio_w, Screen.height/48, btn_width * ratio_w, btn_height*ratio_h);
		rect_btn_home = new Rect (10f+9f*ratio_w + 3f*btn_width * ratio_w, Screen.height/48, btn_width * ratio_w, btn_height*ratio_h);
		rect_btn_sound = new Rect (10f+12f*ratio_w + 4f*btn_width * ratio_w, Screen.height/48, btn_width * ratio_w, btn_height*ratio_h);
		
		rect_transparent_bg = new Rect(0f, 0f, StartMenu.scrWidth*ratio_w, StartMenu.scrHeight*ratio_h);
		
		//sound
		if (PlayerPrefs.GetInt("bgm") != 1 || PlayerPrefs.GetInt("se") != 1) {
			StartMenu.sound_state = true;
			btn_sound.normal.background = sound_on;
		} else {
			StartMenu.sound_state = false;
			btn_sound.normal.background = sound_off;
		}
		// Actual volumes follow bgm_state and se_state, not the sound_state just set.
		if (!StartMenu.bgm_state) {
			GameObject.Find("Audio_PoliceBackground").audio.volume = 0;
			GameObject.Find("Audio_PoliceSiren").audio.volume = 0;
			GameObject.Find("Audio_End_Game").audio.volume = 0;
		} else {
			GameObject.Find("Audio_PoliceBackground").audio.volume = 0.25f;
			GameObject.Find("Audio_PoliceSiren").audio.volume = 0.05f;
			GameObject.Find("Audio_End_Game").audio.volume = 1;
		}
		if (!StartMenu.se_state) {
			GameObject.Find("Audio_Gun").audio.volume = 0;
			GameObject.Find("Audio_Crash_Sound").audio.volume = 0;
		}
		
		if (StartMenu.se_state) {
			GameObject.Find("Audio_Gun").audio.volume = 0.6f;
			GameObject.Find("Audio_Crash_Sound").audio.volume = 1;
		}
		
		// The siren stays silent in modes 2 and 3 whatever the music setting.
		if (game_mode == 2 || game_mode == 3) {
			GameObject.Find("Audio_PoliceSiren").audio.volume = 0;
		}		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Escape unpauses and returns to a scene chosen by mode; any other mode value loads
		// nothing.
		if (Input.GetKeyDown(KeyCode.Escape)){
			Time.timeScale = 1;
			sr_start = false;
			if (game_mode == 1) Application.LoadLevel(1);
			if (game_mode == 2) Application.LoadLevel(3);
			if (game_mode == 3) Application.LoadLevel(0);
		}
		
		if (game_mode == 2){
			// Distance is measured on the horizontal XZ plane, so height differences are ignored.
			float dist_arrow = Mathf.Sqrt(	Mathf.Pow(Mathf.Abs(arrow.transform.position.x-park.transform.position.x),2) + 
											Mathf.Pow(Mathf.Abs(arrow.transform.position.z-park.transform.position.z),2)	);
			if (dist_arrow < 10){
				arrow.gameObject.SetActive(false);
			}else{
				arrow.gameObject.SetActive(true);
			}
			
			float dist_car = Mathf.Sqrt(	Mathf.Pow(Mathf.Abs(car.transform.position.x-park.transform.position.x),2) + 
											Mathf.Pow(Mathf.Abs(car.transform.position.z-park.transform.position.z),2)	);
			// The car counts as parked only when it is within 5 units of the spot and moving
			// slower than 1.
			if (dist_car < 5){
				if (car.rigidbody.velocity.magnitude < 1){
					end_game_state = true;
					complete_game = true;
				}
			}
		}
	}
	
	void OnGUI(){
	
		// The overlay is drawn before the buttons so they appear on top of it.
		if (Time.timeScale==0) GUI.DrawTexture(rect_transparent_bg, transparent_bg);
		//Children Button
		if(GUI.Button(rect_btn_sr, string.Empty,btn_sr)){
			// A click while running only sets sr_start; the pause itself happens in the block
			// below.
			if (Time.timeScale != 0){
				sr_start = true;
				btn_sr.normal.background = t_btn_resume;
			}else{
				Time.timeScale = 1;
				btn_sr.normal.background = t_btn_stop;
				sr_start = false;
			}
			
		}
		if(sr_start){
			Time.timeScale = 0;
			if(GUI.Button(rect_btn_replay, string.Empty,btn_replay)){
				Time.timeScale = 1;
				sr_start = false;
				// Reloads the current scene, restarting the level.
				Application.LoadLevel(Application.loadedLevelName);
			}
			
			if (GUI.Button(rect_btn_levels, string.Empty, btn_levels)){				
				sr_start = false;
				Time.timeScale = 1;
				if (game_mode == 1) Application.LoadLevel(1);
				if (game_mode == 2) Application.LoadLevel(3);
				if (game_mode == 3) Application.LoadLevel(0);
			}
			if (GUI.Button(rect_btn_home, string.Empty, btn_home)){
				Time.timeScale = 1;
				sr_start = false;
				Application.LoadLevel(0);
			}
			if (GUI.Button(rect_btn_sound, string.Empty, btn_sound)){
				// Muting writes 1 to both keys, which the check in Start reads as sound off.
				if (StartMenu.sound_state){
					StartMenu.sound_state = false;
					StartMenu.bgm_state = false;
					StartMenu.se_state = false;
					PlayerPrefs.SetInt("bgm",1);
					PlayerPrefs.SetInt("se",1);
					btn_sound.normal.background = sound_off;
						GameObject.Find("Audio_PoliceBackground").audio.volume = 0;
						GameObject.Find("Audio_PoliceSiren").audio.volume = 0;
						GameObject.Find("Audio_Gun").audio.volume = 0;
						GameObject.Find("Audio_Crash_Sound").audio.volume = 0;
						GameObject.Find("Audio_End_Game").audio.volume = 0;
					
				}else{
					StartMenu.sound_state = true;
					StartMenu.bgm_state = true;
					StartMenu.se_state = true;
					PlayerPrefs.SetInt("bgm",0);
					PlayerPrefs.SetInt("se",0);
					btn_sound.normal.background = sound_on;
						GameObject.Find("Audio_PoliceBackground").audio.volume = 0.25f;
						// While unmuting, the siren gets 0.1 here, compared with 0.05 in Start.
						if (game_mode != 2 && game_mode != 3) GameObject.Find("Audio_PoliceSiren").audio.volume = 0.1f;
						GameObject.Find("Audio_Gun").audio.volume = 0.6f;
						GameObject.Find("Audio_Crash_Sound").audio.volume = 1;
						GameObject.Find("Audio_End_Game").audio.volume = 1;
				}
			}
			
			
		}
	}
}
