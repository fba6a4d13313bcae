/*
 * Runs the title screen with Unity's immediate-mode GUI. Start scales a layout designed for
 * 800x480 to the device and restores the music and effects settings from PlayerPrefs. OnGUI draws
 * the buttons and turns clicks into flags, and FixedUpdate moves the button rectangles each
 * physics step according to those flags. Pressing start slides three mode buttons into view, and
 * picking one slides every control off screen and then loads a scene chosen by that mode. A
 * results panel slides in from the right and back out, and a settings overlay toggles music and
 * effects separately, each stored as 0 for on and 1 for off.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour
{
	public Texture2D background;
	public Texture2D gui_bg;
	public Texture2D bgm_on;
	public Texture2D bgm_off;
	public Texture2D se_on;
	public Texture2D se_off;
	public Texture2D sound_on;
	public Texture2D sound_off;
	public Texture2D transparent_bg;

	public GUIStyle btn_start;
	public GUIStyle btn_completed;
	public GUIStyle btn_setting;
	public GUIStyle btn_sound;
	public GUIStyle btn_fb;
	public GUIStyle btn_tw;
	public GUIStyle btn_gp;
	public GUIStyle btn_bgm;
	public GUIStyle btn_se;
	public GUIStyle btn_help;
	public GUIStyle sc_bg;
	public GUIStyle mod_1;
	public GUIStyle mod_2;
	public GUIStyle mod_3;
	public GUIStyle set_exit;

	/// <summary>
	/// These are static, so the sound choices outlive scene loads and can be read without an
	/// instance; sound_state is the master switch, and Start and the settings overlay keep it on
	/// while music or effects is on.
	/// </summary>
	static public bool	soundState		= true;
	static public bool	bgm_state		= true;
	static public bool	se_state		= true;
	static public bool	sound_state		= true;
	/// <summary>
	/// Unused: the sliding results panel shows LevelMenu.completed_text, which CurrentCompleted writes.
	/// </summary>
	static public string completed_text = string.Empty;
	
	private Rect		rect_background;
	private Rect		rect_start;
	private Rect		rect_completed;
	private Rect		rect_setting;
	private Rect		rect_sound;
	private Rect		rect_fb;
	private Rect		rect_tw;
	private Rect		rect_gp;
	private Rect		rect_gui_bg;
	private Rect		rect_bgm;
	private Rect		rect_se;
	private Rect		rect_help;
	private Rect		rect_sc_bg;
	private Rect		rect_mod1;
	private Rect		rect_mod2;
	private Rect		rect_mod3;
	private Rect		rect_transparent_bg;
	private Rect		rect_set_exit;

	public float		btn_width;
	public float		btn_height;
	public float		btn_s_width;
	public float		btn_s_height;
	public float		start_width;
	public float		start_height;
	public float		gui_bg_width;
	public float		gui_bg_height;
	public float		bgmse_width;
	public float		bgmse_height;
	public float		help_width;
	public float		help_height;
	public float		sc_bg_width;
	public float		sc_bg_height;
	public float		mod_width;
	public float		mod_height;
	public float		set_exit_width;
	public float		set_exit_height;

	/// <summary>
	/// Animation flags set by OnGUI and consumed by FixedUpdate: touch_start slides everything off
	/// before a scene load, completed_start and completed_close open and close the results panel,
	/// and get_mode raises the mode buttons.
	/// </summary>
	private bool		touch_start;
	private bool		completed_start;
	private bool		completed_close;
	private bool		get_mode;
	/// <summary>
	/// Set by the last mode button pressed, from 1 to 3; it picks the scene that loads once the
	/// exit slide ends.
	/// </summary>
	private			 int	selected_mode;
	
	/// <summary>
	/// Design resolution that the layout numbers are written for; every size and fixed position is
	/// multiplied by the scale ratios computed from it.
	/// </summary>
	public static		 float	scrWidth					= 800f;
	public static		 float	scrHeight					= 480f;
	private				 float	ratio_w, ratio_h;

	private enum			  Selected_GUI
	{
		None,
		Setting,
		Completed
	}
	
	private Selected_GUI   s_gui;
	private	string	soundButtonName		= "Sound:On";
	/// <summary>
	/// Slide speed in pixels per second; each animation moves its rectangles by speed times the
	/// step time.
	/// </summary>
	private float speed					= 1500;
	
	void Start()
	{
		s_gui = Selected_GUI.None;
		
		// Both ratios take the larger of the two axis scales, so the layout keeps its proportions
		// and fills the screen. On 1280x720, ratio_w is 1.6 and ratio_h is 1.5, so both become 1.6
		// and the background is 1280x768, running 48 pixels past the bottom.
		ratio_w = Screen.width / scrWidth;
		ratio_h = Screen.height / scrHeight;
		
		if (ratio_h > ratio_w)	ratio_w = ratio_h;
		else				 	ratio_h = ratio_w;
		
		rect_background		= new Rect(0, 0, scrWidth * ratio_w, scrHeight * ratio_h);
		// The margins Screen.width / 80 and Screen.height / 48 are integer divisions on int sizes,
		// so 1280x720 gives 16 and 15 pixels.
		rect_sound			= new Rect(Screen.width / 80, Screen.height / 48, btn_width * ratio_w, btn_height * ratio_h);
		rect_start			= new Rect(Screen.width / 2 - ((start_width / 2) * ratio_w), Screen.height - (start_height * ratio_w + ((Screen.height / 48f) * 3.5f)), start_width * ratio_w, start_height * ratio_h);
		rect_completed		= new Rect(Screen.width - (btn_width * ratio_w + Screen.width / 80), Screen.height - (btn_width * ratio_h + Screen.height / 48), btn_width * ratio_w, btn_height * ratio_h);
		rect_setting		= new Rect(Screen.width / 80, Screen.height - (btn_width * ratio_h + Screen.height / 48), btn_width * ratio_w, btn_height * ratio_h);
		// The three small link buttons sit in the top-right corner, placed right to left with a
		// 3-pixel gap between them.
		rect_fb				= new Rect(Screen.width - ((btn_s_width * ratio_w) * 3 + 6 + Screen.width / 80), Screen.height / 48, btn_s_width * ratio_w, btn_s_height * ratio_h);
		rect_tw				= new Rect(Screen.width - ((btn_s_width * ratio_w) * 2 + 3 + Screen.width / 80), Screen.height / 48, btn_s_width * ratio_w, btn_s_height * ratio_h);
		rect_gp				= new Rect(Screen.width - (btn_s_width * ratio_w + Screen.width / 80), Screen.height / 48, btn_s_width * ratio_w, btn_s_height * ratio_h);
		rect_gui_bg			= new Rect(Screen.width / 2 - ((gui_bg_width * ratio_w) / 2), Screen.height / 2 - ((gui_bg_height * ratio_h) / 2), gui_bg_width * ratio_w, gui_bg_height * ratio_h);
		// These settings controls use design coordinates scaled from the screen origin, not
		// offsets within rect_gui_bg.
		rect_bgm			= new Rect(425 * ratio_w, 153 * ratio_h, bgmse_width * ratio_w, bgmse_height * ratio_h);
		rect_se				= new Rect(425 * ratio_w, 243 * ratio_h, bgmse_width * ratio_w, bgmse_height * ratio_h);
		rect_help			= new Rect(465 * ratio_w, 333 * ratio_h, help_width * ratio_w, help_height * ratio_h);
		// The results panel starts with its left edge at Screen.width, fully off the right side,
		// on the same row as the completed button.
		rect_sc_bg			= new Rect(Screen.width, Screen.height - (btn_width * ratio_h + Screen.height / 48), sc_bg_width * ratio_w, sc_bg_height * ratio_h);
		// The mode buttons start 200 scaled units below their resting row, so they stay hidden
		// until start is pressed; rect_mod2 is centred and the other two sit one width plus 20
		// scaled units to either side.
		rect_mod1			= new Rect(Screen.width / 2 - ((mod_width * 1.5f  * ratio_w) + (20f * ratio_w)), Screen.height - (mod_height * ratio_w + Screen.height / 48f * 1.5f) + (200f * ratio_w), mod_width * ratio_w, mod_height * ratio_h);
		rect_mod2			= new Rect(Screen.width / 2 - ((mod_width / 2) * ratio_w), Screen.height - (mod_height * ratio_w + Screen.height / 48f * 1.5f) + (200f * ratio_w), mod_width * ratio_w, mod_height * ratio_h);
		rect_mod3			= new Rect(Screen.width / 2 - (-mod_width / 2 * ratio_w - 20f * ratio_w), Screen.height - (mod_height * ratio_w + Screen.height / 48f * 1.5f) + (200f * ratio_w), mod_width * ratio_w, mod_height * ratio_h);
		rect_transparent_bg	= new Rect(0, 0, scrWidth * ratio_w, scrHeight * ratio_h);
		rect_set_exit		= new Rect(561 * ratio_w, 77 * ratio_h, set_exit_width * ratio_w, set_exit_height * ratio_h);
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so on first launch music and effects
		// both start on.
		if (PlayerPrefs.GetInt("bgm") == 0)
			bgm_state = true;
		else
			bgm_state = false;

		if (PlayerPrefs.GetInt("se") == 0)
			se_state = true;
		else
			se_state = false;
		
		// The master state ends up off only when music and effects are both off.
		if (bgm_state == true && se_state == true)
		{
			sound_state = true;
			btn_sound.normal.background = sound_on;
		}
		else if (bgm_state == true && se_state != true)
		{
			sound_state = true;
			btn_sound.normal.background = sound_on;
		}
		else if (bgm_state != true && se_state == true)
		{
			sound_state = true;
			btn_sound.normal.background = sound_on;
		}
		else
		{
			sound_state = false;
			btn_sound.normal.background = sound_off;
		}
		
		if (bgm_state == true)
			btn_bgm.normal.background = bgm_on;
		else
			btn_bgm.normal.background = bgm_off;

		if (se_state == true)
			btn_se.normal.background = se_on;
		else
			btn_se.normal.background = se_off;
		
		// Needs a scene object named Audio_Intro with an AudioSource; GameObject.Find returns null
		// otherwise, and the member access then throws.
		if (bgm_state != true)
			GameObject.Find("Audio_Intro").audio.Pause();
		
		// The panel's font and text offset scale with the layout, and the int casts truncate, so a
		// 20-point font becomes 32 at ratio 1.6 and 30 at ratio 1.5.
		sc_bg.fontSize = (int)(sc_bg.fontSize * ratio_w);
		sc_bg.contentOffset = new Vector2((int)(sc_bg.contentOffset.x * ratio_w), (int)(sc_bg.contentOffset.y * ratio_w));
	}
	
	void FixedUpdate()
	{
       	// On Android the back key arrives as KeyCode.Escape, so back also quits from this menu.
       	if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
     	// Inside FixedUpdate, Time.deltaTime returns the fixed step, so with speed 1500 and a
     	// 0.02-second step each branch moves its rectangles 30 pixels per step.
     	if (get_mode == true)
    	{
			// The mode buttons rise while the start button drops off the bottom; only rect_mod1 is
			// tested because all three share one row.
			rect_mod1.position = new Vector2(rect_mod1.position.x, rect_mod1.position.y - Time.deltaTime * speed);
			rect_mod2.position = new Vector2(rect_mod2.position.x, rect_mod2.position.y - Time.deltaTime * speed);
			rect_mod3.position = new Vector2(rect_mod3.position.x, rect_mod3.position.y - Time.deltaTime * speed);
			rect_start.position	= new Vector2(rect_start.position.x, rect_start.position.y + Time.deltaTime * speed);
			
			// The mode buttons stop at their resting spot, which is their position from Start without
			// the 200-unit drop.
			if (rect_mod1.position.y <= Screen.height - (mod_height * ratio_w + Screen.height / 48f * 1.5f))
			{
				get_mode = false;
				speed = 1500;
			}
    	}
		if (touch_start == true)
		{
			// All controls move outward off screen together while the mode buttons fall back down.
			rect_start.position		= new Vector2(rect_start.position.x, rect_start.position.y + Time.deltaTime * speed);
			rect_sound.position		= new Vector2(rect_sound.position.x - Time.deltaTime * speed, rect_sound.position.y);
			rect_setting.position	= new Vector2(rect_setting.position.x - Time.deltaTime * speed, rect_setting.position.y);
			rect_completed.position	= new Vector2(rect_completed.position.x + Time.deltaTime * speed, rect_completed.position.y);
			rect_sc_bg.position		= new Vector2(rect_sc_bg.position.x + Time.deltaTime * speed, rect_sc_bg.position.y);
			rect_fb.position		= new Vector2(rect_fb.position.x + Time.deltaTime * speed, rect_fb.position.y);
			rect_tw.position		= new Vector2(rect_tw.position.x + Time.deltaTime * speed, rect_tw.position.y);
			rect_gp.position		= new Vector2(rect_gp.position.x + Time.deltaTime * speed, rect_gp.position.y);
			rect_mod1.position		= new Vector2(rect_mod1.position.x, rect_mod1.position.y + Time.deltaTime * speed);
			rect_mod2.position		= new Vector2(rect_mod2.position.x, rect_mod2.position.y + Time.deltaTime * speed);
			rect_mod3.position		= new Vector2(rect_mod3.position.x, rect_mod3.position.y + Time.deltaTime * speed);
			
			// rect_fb starts as the leftmost of the top-right buttons, so once its left edge
			// passes Screen.width the whole row is gone; the LoadLevel arguments are scene build
			// indices.
			if (rect_fb.position.x > Screen.width)
			{
				if (selected_mode == 1)
					Application.LoadLevel(1);
				if (selected_mode == 2)
					Application.LoadLevel(3);
				if (selected_mode == 3)
					Application.LoadLevel(35);
			}
		}
		if (completed_start == true)
		{
			// The panel moves left until its right edge is more than 3 pixels left of the
			// completed button: at 1280 wide with a 300 panel, a 64 button and ratio 1, it stops
			// once x drops below 1280 - 300 - 64 - 3 - 16 = 897.
			rect_sc_bg.position			= new Vector2(rect_sc_bg.position.x - Time.deltaTime * speed, rect_sc_bg.position.y);
			
			if (rect_sc_bg.position.x < Screen.width - (sc_bg_width * ratio_w) - (btn_width * ratio_w) - 3 - Screen.width / 80)
			{
				completed_start = false;
				s_gui = Selected_GUI.None;
				speed = 1500;
			}
		}
		if (completed_close == true)
		{
			// Closing reverses the slide and stops once the panel's left edge is back at or past
			// the right edge of the screen.
			rect_sc_bg.position			= new Vector2(rect_sc_bg.position.x + Time.deltaTime * speed, rect_sc_bg.position.y);
			
			if (rect_sc_bg.position.x >= Screen.width)
			{
				completed_close = false;
				s_gui = Selected_GUI.None;
				speed = 1500;
			}
		}
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(rect_background, background);
		
		// The master button switches music and effects off or on together, saves both, and pauses
		// or restarts the intro music.
		if (GUI.Button(rect_sound, string.Empty, btn_sound))
		{
			if (sound_state == true)
			{
				sound_state = false;
				bgm_state = false;
				se_state = false;
				PlayerPrefs.SetInt("bgm", 1);
				PlayerPrefs.SetInt("se", 1);
				btn_sound.normal.background = sound_off;
				btn_bgm.normal.background = bgm_off;
				btn_se.normal.background = se_off;
				GameObject.Find("Audio_Intro").audio.Pause();
			}
			else if (sound_state == false)
			{
				sound_state = true;
				bgm_state = true;
				se_state = true;
				PlayerPrefs.SetInt("bgm", 0);
				PlayerPrefs.SetInt("se", 0);
				btn_sound.normal.background = sound_on;
				btn_bgm.normal.background = bgm_on;
				btn_se.normal.background = se_on;
				GameObject.Find("Audio_Intro").audio.volume = 1;
				GameObject.Find("Audio_Intro").audio.Play();
			}
		}
		// This only starts the mode slide; the scene load waits for a mode button.
		if (GUI.Button(rect_start, string.Empty, btn_start))    {
			get_mode = true;
		}
		if (GUI.Button(rect_setting, string.Empty, btn_setting))
		{
			if (s_gui == Selected_GUI.Setting)
				s_gui = Selected_GUI.None;
			else
				s_gui = Selected_GUI.Setting;
		}
		// While s_gui stays Completed, the block at the end of OnGUI decides each frame whether to
		// open or close the panel.
		if (GUI.Button(rect_completed, string.Empty, btn_completed))
		{
			s_gui = Selected_GUI.Completed;
		}
		if (GUI.Button(rect_fb, string.Empty, btn_fb))
		{
			const string url = "https://www.facebook.com/examplegamepage";
	      	Application.OpenURL(url);
		}
		if (GUI.Button(rect_tw, string.Empty, btn_tw))
		{
			const string url = "https://www.facebook.com/examplegamepage";
	      	Application.OpenURL(url);
		}
		if (GUI.Button(rect_gp, string.Empty, btn_gp))
		{
			const string url = "https://plus.google.com/000000000000000000000";
	      	Application.OpenURL(url);
		}
		// The results panel is drawn as a button so the sc_bg style supplies its background and
		// text; clicking it does nothing.
		if (GUI.Button(rect_sc_bg, LevelMenu.completed_text, sc_bg))
		{
		}
		if (GUI.Button(rect_mod1, string.Empty, mod_1))
		{
			selected_mode = 1;
			touch_start = true;
		}
		if (GUI.Button(rect_mod2, string.Empty, mod_2))
		{
			selected_mode = 2;
			touch_start = true;
		}
		if (GUI.Button(rect_mod3, string.Empty, mod_3))
		{
			selected_mode = 3;
			touch_start = true;
		}
		// The overlay is drawn after the main buttons, so it and its controls paint over them.
		if (s_gui == Selected_GUI.Setting)
		{
			GUI.DrawTexture(rect_transparent_bg, transparent_bg);
			GUI.DrawTexture(rect_gui_bg, gui_bg);
			
			if (GUI.Button(rect_set_exit, string.Empty, set_exit))
				s_gui = Selected_GUI.None;
			
			if (GUI.Button(rect_bgm, string.Empty, btn_bgm))
			{
				if (bgm_state == true)
				{
					bgm_state = false;
					PlayerPrefs.SetInt("bgm", 1);
					btn_bgm.normal.background = bgm_off;
					// Changes volume only; turning music on also plays the intro if Start or the
					// master button paused it.
					GameObject.Find("Audio_Intro").audio.volume = 0;
				}
				else
				{
					bgm_state = true;
					PlayerPrefs.SetInt("bgm", 0);
					btn_bgm.normal.background = bgm_on;
					GameObject.Find("Audio_Intro").audio.volume = 1;
					if (!GameObject.Find("Audio_Intro").audio.isPlaying) GameObject.Find("Audio_Intro").audio.Play();
				}
			}
			// No sound call is made for effects here; the new state goes only to se_state and
			// PlayerPrefs.
			if (GUI.Button(rect_se, string.Empty, btn_se))
			{
				if (se_state == true)
				{
					se_state = false;
					PlayerPrefs.SetInt("se", 1);
					btn_se.normal.background = se_off;
				}
				else
				{
					se_state = true;
					PlayerPrefs.SetInt("se", 0);
					btn_se.normal.background = se_on;
				}
			}
			// Recomputed every frame the overlay is open, which keeps the master icon on while
			// either channel is on.
			if (se_state != true && bgm_state != true)
			{
				sound_state = false;
				btn_sound.normal.background = sound_off;
			}
			else
			{
				sound_state = true;
				btn_sound.normal.background = sound_on;
			}
			if (GUI.Button(rect_help, string.Empty, btn_help))
			{
				const string url = "http://www.youtube.com/watch?v=XXXXXXXXXXX";
	      		Application.OpenURL(url);
			}
		}
		// If the panel's x is already past its open stop, the tap closes it; otherwise it opens.
		// FixedUpdate sets s_gui back to None when the slide ends, which stops this from
		// triggering again.
		if (s_gui == Selected_GUI.Completed)
		{
			if (rect_sc_bg.position.x < Screen.width - (sc_bg_width * ratio_w) - (btn_width * ratio_w) - 3 - Screen.width / 80)
				completed_close = true;
			else
				completed_start = true;
		}
	}
}
