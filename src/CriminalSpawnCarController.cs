/*
 * Draws an escape bar in modes 1 and 2 whose width steps toward zero on a timer, and ends the game
 * as failed when it reaches zero. Its current and starting widths are published in static fields
 * that EndGame reads to award stars.
 */
using UnityEngine;
using MadLevelManager;

public class CriminalSpawnCarController : MonoBehaviour {
	
	public static float eg_escape_width;
	public static float eg_start_escape_width;
	public int total_ccp;
	
	
	public float escape_width;
	public float escape_height;
	
	public Texture2D escape_in;
	
	float second = 1.0f;
	Rect rect_escape;
	
	public float btn_width = 90.0f;
	public float btn_height = 90.0f;
	
	public float time;
	float inc_ratio;
	
	float ratio_w;
	float ratio_h;

	
	void Start () {
		eg_escape_width = 0.0f;
		ratio_w = Screen.width/StartMenu.scrWidth;
		ratio_h = Screen.height/StartMenu.scrHeight;
		
        if(ratio_h > ratio_w){ ratio_w = ratio_h;}
        else{ratio_h = ratio_w;}
		
		if(GameControls.game_mode_s == 1)
		{
		rect_escape = new Rect (Screen.width - 10.0f - 5.0f - btn_width*ratio_w, 10.0f + 7.0f*ratio_w, escape_width*ratio_w, escape_height*ratio_h);
		}
		if(GameControls.game_mode_s == 2)
		{
		rect_escape = new Rect (Screen.width - 10.0f - 5.0f - btn_width*ratio_w, 10.0f + 9.0f*ratio_w + escape_height*ratio_w, escape_width*ratio_w, escape_height*ratio_h);
		}
		// inc_ratio shares the starting width's sign, so time decrements bring it to zero; for
		// example, a width of -120 with time 60 moves by 2 per tick.
		inc_ratio = (rect_escape.width / time);
		eg_start_escape_width = rect_escape.width;
	}
	
	void Update ()
	{
		eg_escape_width = rect_escape.width;
		if(!GameControls.end_game_state)
		{
		second -= Time.deltaTime;
		}
		if(GameControls.game_mode_s == 1 || GameControls.game_mode_s == 2)
		{
			// Any width at or above zero is clamped to zero and ends the game, which also stops
			// further decrements.
			if(rect_escape.width >= 0.0f)
			{
				rect_escape.width = 0.0f;
			}
			if(!GameControls.end_game_state && rect_escape.width >= 0.0f)
			{
				GameControls.end_game_state = true;
				GameControls.complete_game = false;
			}
			if(!GameControls.end_game_state && second <= 0.0f)
			{
				rect_escape.width -= inc_ratio;
				// After the first one-second tick, the interval comes from
				// LevelControls.game_time_c.
				second = LevelControls.game_time_c;
			}
		}
	}
	
	
	void OnGUI () 
	{		
		if(GameControls.game_mode_s == 1 || GameControls.game_mode_s == 2)
		{
		GUI.DrawTexture (rect_escape, escape_in);
		}
	}
}
