/*
 * Once GameControls.end_game_state is set, silences the gameplay audio, draws the end screen and
 * rates the run with up to three stars. The rating uses the escape and police bar widths that
 * CriminalSpawnCarController and Damages publish. A completed run with at least one star saves
 * those stars and the level's completion through MadLevelProfile and unlocks the next button; any
 * other result shows the game-over text. The home, replay and next buttons clear the end flags and
 * load another scene.
 */
using UnityEngine;
using MadLevelManager;

public class EndGame : MonoBehaviour {
	
	
	public Texture2D eg_bg;
	public Texture2D star_bg_1;
	public Texture2D star_bg_2;
	public Texture2D star_bg_3;
	public Texture2D star_1;
	public Texture2D star_2;
	public Texture2D star_3;
	
	public Texture2D btn_next_n;
	public Texture2D btn_next_o;
	
	public Texture2D transparent_bg;
	
	public Texture2D eg_text_nice;
	public Texture2D eg_text_good;
	public Texture2D eg_text_perfect;
	public Texture2D eg_text_game_over;
	
	public GUIStyle btn_home;
	public GUIStyle btn_replay;
	public GUIStyle btn_next;
	
	Rect rect_eg_bg;
	Rect rect_star_1;
	Rect rect_star_2;
	Rect rect_star_3;
	
	Rect rect_btn_home;
	Rect rect_btn_replay;
	Rect rect_btn_next;
	
	Rect rect_transparent_bg;
	Rect rect_eg_text;
	
	public float eg_bg_width;
	public float eg_bg_height;
	public float star_width;
	public float star_height;
	public float btn_width;
	public float btn_height;
	public float eg_text_width;
	public float eg_text_height;
	
	float ratio_w;
	float ratio_h;
	
	/// <summary>
	/// Set once the result is saved; it guards the save against OnGUI's several calls per frame and
	/// enables the next button.
	/// </summary>
	bool state_next;
	
	public float cont;public float cont2;
	void Start () {
		ratio_w = Screen.width/StartMenu.scrWidth;
		ratio_h = Screen.height/StartMenu.scrHeight;
		
		// Width and height are scaled separately here, so the panel stretches with the screen's
		// aspect; the buttons use ratio_w for both sides to stay square.
		rect_eg_bg = new Rect (185f*ratio_w, 27f*ratio_h, eg_bg_width*ratio_w, eg_bg_height*ratio_h);
		rect_star_1 = new Rect (246f*ratio_w, 112f*ratio_h, star_width*ratio_w, star_height*ratio_h);
		rect_star_2 = new Rect (352f*ratio_w, 96f*ratio_h, star_width*ratio_w, star_height*ratio_h);
		rect_star_3 = new Rect (469f*ratio_w, 112f*ratio_h, star_width*ratio_w, star_height*ratio_h);
		
		rect_btn_home = new Rect (260f*ratio_w, 375f*ratio_h, btn_width*ratio_w, btn_height*ratio_w);
		rect_btn_replay = new Rect (358f*ratio_w, 375f*ratio_h, btn_width*ratio_w, btn_height*ratio_w);
		rect_btn_next = new Rect (455f*ratio_w, 375f*ratio_h, btn_width*ratio_w, btn_height*ratio_w);
		
		rect_transparent_bg = new Rect (0f, 0f, Screen.width, Screen.height);
		
		rect_eg_text = new Rect (Screen.width/2 - eg_text_width*ratio_w/2f, 176f*ratio_h, eg_text_width*ratio_w, eg_text_height*ratio_h);
		
		// Static flags outlive a scene load, so they are cleared here so that each level starts
		// unfinished.
		GameControls.end_game_state = false;
		GameControls.complete_game = false;
	}
	
	void Update () {
		
	}
	
	void OnGUI()
	{
		if(GameControls.end_game_state)
		{
			GameObject.Find("Audio_PoliceBackground").audio.volume = 0.0f;
			GameObject.Find("Audio_PoliceSiren").audio.volume = 0.0f;
			if(GameObject.Find("Audio_Gun").audio.isPlaying)
			{
				GameObject.Find("Audio_Gun").audio.Stop();
			}
			
			// End music starts only when background music is enabled and it is not already
			// playing.
			if(!GameObject.Find("Audio_End_Game").audio.isPlaying && StartMenu.bgm_state)
			GameObject.Find("Audio_End_Game").audio.Play();
			
			GUI.DrawTexture (rect_transparent_bg,transparent_bg);
			GUI.DrawTexture (rect_eg_bg,eg_bg);
			GUI.DrawTexture (rect_star_1,star_bg_1);
			GUI.DrawTexture (rect_star_2,star_bg_2);
			GUI.DrawTexture (rect_star_3,star_bg_3);
			int star = 0;
			// Escape bar ratio: above 0.25 earns one star and above 0.5 a second; for example, a
			// bar at -120 from a -200 start gives 0.6 and earns both.
			if((CriminalSpawnCarController.eg_escape_width/CriminalSpawnCarController.eg_start_escape_width) > 0.25f)
			{
				star += 1;
			}
			if((CriminalSpawnCarController.eg_escape_width/CriminalSpawnCarController.eg_start_escape_width) > 0.5f)
			{
				star += 1;
			}
			// A third star needs the police bar above half its starting width.
			if((Damages.eg_police_damage_width/Damages.eg_start_police_damage_width) > 0.5f)
			{
				star += 1;
			}
			
			// Zero stars or a failed run leaves state_next false, which shows the game-over text
			// below.
			if(GameControls.complete_game && star == 1)
			{
				GUI.DrawTexture (rect_star_1,star_1);
				GUI.DrawTexture (rect_eg_text, eg_text_nice);
				if(!state_next)
				{
				EarnStar("star_1");
				MarkLevelCompleted();
				state_next = true;
				}
			}
			if(GameControls.complete_game && star == 2)
			{
				GUI.DrawTexture (rect_star_1,star_1);
				GUI.DrawTexture (rect_star_2,star_2);
				GUI.DrawTexture (rect_eg_text, eg_text_good);
				if(!state_next)
				{
				EarnStar("star_1");
				EarnStar("star_2");
				MarkLevelCompleted();
				state_next = true;
				}
				
			}
			if(GameControls.complete_game && star == 3)
			{
				GUI.DrawTexture (rect_star_1,star_1);
				GUI.DrawTexture (rect_star_2,star_2);
				GUI.DrawTexture (rect_star_3,star_3);
				GUI.DrawTexture (rect_eg_text, eg_text_perfect);
				if(!state_next)
				{
				EarnStar("star_1");
				EarnStar("star_2");
				EarnStar("star_3");
				MarkLevelCompleted();
				state_next = true;
				}
				
			}
			
			if(!state_next){GUI.DrawTexture (rect_eg_text, eg_text_game_over);}
			
			if(state_next)
			{
				// btn_next_n is shown once the result is saved and btn_next_o otherwise; the
				// button stays clickable but does nothing until state_next is set.
				btn_next.normal.background = btn_next_n;
			}else{
				btn_next.normal.background = btn_next_o;
			}
			
			if(GUI.Button(rect_btn_home, string.Empty, btn_home))
			{
				GameControls.end_game_state = false;
				GameControls.complete_game = false;
				Application.LoadLevel(0);
			}
			
			if(GUI.Button(rect_btn_replay, string.Empty, btn_replay))
			{
				GameControls.end_game_state = false;
				GameControls.complete_game = false;
				Application.LoadLevel(Application.loadedLevelName);
			}
			
			if(GUI.Button(rect_btn_next, string.Empty, btn_next))
			{
				if(state_next)
				{
					if(GameControls.game_mode_s == 1)
					{
						// The profile's current level name is taken from current_level before it
						// is incremented; for example, level 3 sets Mode_2_Level 4.
						MadLevel.currentLevelName = "Mode_1_Level " + (GameControls.current_level+1);
					}
					if(GameControls.game_mode_s == 2)
					{
						MadLevel.currentLevelName = "Mode_2_Level "+ (GameControls.current_level+1);
					}
					GameControls.end_game_state = false;
					GameControls.complete_game = false;
					GameControls.current_level += 1;
					if(GameControls.game_mode_s == 1)
					{
					// Mode 1 always loads scene 2, while mode 2 loads scene 3 plus the new level
					// number; for example, advancing to level 4 loads index 7.
					Application.LoadLevel(2);
					}
					if(GameControls.game_mode_s == 2)
					{
					Application.LoadLevel(3 + GameControls.current_level);
					}
					
				}
			}
			
		}
	}
	
	/// <summary>
	/// Sets the named star as a boolean property of the current level in the saved profile.
	/// </summary>
	private void EarnStar(string name)
    {
        MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, name, true);
    }

    private void MarkLevelCompleted()
    {
        MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
    }
}
