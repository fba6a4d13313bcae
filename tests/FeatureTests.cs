/*
 * Tests each feature end to end. Open or Level loads a scene, Click and Escape feed input, and
 * Wait advances time. Find, Drawn and Engine.events expose the results to assert on. Clicks are
 * screen points on 800x480 unless a test sets another resolution. Assertions match the names
 * Scenes gives objects and blank textures and styles, and saved state is read back through
 * PlayerPrefs and MadLevelProfile.
 */
using System.Linq;
using UnityEngine;
using MadLevelManager;
using Xunit;

/// <summary>
/// One test a feature, from its start. Screen 800x480; the rects are those of the example's scenes.
/// </summary>
public class FeatureTests : Play
{
	[Fact]
	public void Start_then_a_mode_button_slides_the_menu_out_and_loads_that_mode()
	{
		Open("Title");
		// The first click starts and the second, after the slide, hits a mode button; ending in
		// Mode2Menu shows which mode sits under that point.
		Click(400, 400);
		Wait(0.3f);
		Click(400, 400);
		Wait(0.3f);
		Assert.Equal("Mode2Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Title_sound_buttons_save_bgm_and_se_and_apply_them_to_the_intro()
	{
		Open("Title");
		AudioSource intro = Find("Audio_Intro").audio;
		// The top-left button toggles: one click stops the intro and saves se as 1, the next
		// starts it again.
		Click(50, 50);
		Assert.False(intro.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("se"));
		Click(50, 50);
		Assert.True(intro.isPlaying);
		// Opens the settings panel, whose rows at y 183 and 273 toggle bgm and se.
		Click(50, 430);
		Click(475, 183);
		Assert.Equal(1, PlayerPrefs.GetInt("bgm"));
		Assert.Equal(0f, intro.volume);
		Click(475, 273);
		Assert.Equal(1, PlayerPrefs.GetInt("se"));
		Assert.Equal("sound_off", Drawn("btn_sound").background);
		Click(50, 50);
		Assert.Equal(1f, intro.volume);
		Click(510, 350);
		Assert.Contains("url http://www.youtube.com/watch?v=XXXXXXXXXXX", Engine.events);
		// Saving bgm as 1 and reopening checks that the setting is read at load, so toggling it
		// brings the intro back.
		PlayerPrefs.SetInt("bgm", 1);
		Open("Title");
		Click(50, 430);
		Click(475, 183);
		Assert.True(Find("Audio_Intro").audio.isPlaying);
	}

	[Fact]
	public void Title_social_buttons_open_their_pages_and_escape_quits()
	{
		Open("Title");
		Click(659, 35);
		Click(765, 35);
		Escape();
		// Events accumulate from the load, so matching the exact list also shows nothing else was
		// queued.
		Assert.Equal(new[] { "load Title", "url https://www.facebook.com/examplegamepage", "url https://plus.google.com/000000000000000000000", "quit" }, Engine.events);
	}

	[Fact]
	public void Title_results_panel_slides_open_with_the_stars_text_and_shut()
	{
		// One star in mode 1 shows on the title as 1 of 60.
		MadLevelProfile.SetLevelBoolean("Mode_1_Level 5", "star_2", true);
		Open("Mode1Menu");
		Open("Title");
		Click(750, 430);
		Wait(0.5f);
		Assert.Equal("1/60", Drawn("sc_bg").text);
		// An x below 407 means the panel has slid in, and 800 or more means it is off the right
		// edge.
		Assert.True(Drawn("sc_bg").rect.x < 407f);
		Click(750, 430);
		Wait(0.5f);
		Assert.True(Drawn("sc_bg").rect.x >= 800f);
	}

	[Fact]
	public void Level_menu_shows_the_mode_groups_stars_and_goes_home()
	{
		// Stars count per mode group: two in mode 2 and one in mode 1, each out of 60.
		MadLevelProfile.SetLevelBoolean("Mode_2_Level 1", "star_1", true);
		MadLevelProfile.SetLevelBoolean("Mode_2_Level 20", "star_3", true);
		MadLevelProfile.SetLevelBoolean("Mode_1_Level 1", "star_1", true);
		Open("Mode2Menu");
		Assert.Equal("2/60", Drawn("sc_bg").text);
		Escape();
		Assert.Equal("Title", Application.loadedLevelName);
		Open("Mode1Menu");
		Assert.Equal("1/60", Drawn("sc_bg").text);
		Click(50, 50);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void Mode_1_emptying_the_gun_at_the_criminal_wins_and_saves_the_stars()
	{
		Level(1, 1);
		Wait(0.1f);
		// The criminal exists after the short wait, so the car is placed onto it.
		Vector3 criminal = Find("criminal").transform.position;
		Scenes.PlaceCar(criminal.x, criminal.z, 0f);
		Click(745, 295);
		Wait(2.5f);
		Assert.True(GameControls.end_game_state && GameControls.complete_game);
		Assert.NotNull(Drawn("eg_text_perfect"));
		// A perfect win saves all three stars and the completed flag under the level's name.
		Assert.True(MadLevelProfile.GetLevelBoolean("Mode_1_Level 1", "star_3"));
		Assert.True(MadLevelProfile.GetLevelBoolean("Mode_1_Level 1", "completed"));
	}

	[Fact]
	public void Mode_2_arrow_points_at_the_park_spot_hides_near_it_and_stopping_on_it_wins()
	{
		Level(2, 1);
		GameObject arrow = Find("Arrow");
		// The car is 60 west of the spot at the same z, so the arrow points due east, yaw 90.
		Scenes.PlaceCar(-60f, 60f, 0f);
		Wait(0.04f);
		Assert.Equal(90f, arrow.transform.eulerAngles.y, 0.1);
		// 8 short of the spot is close enough to hide the arrow but too far to win, which needs
		// under 5.
		Scenes.PlaceCar(0f, 52f, 0f);
		Wait(0.04f);
		Assert.False(arrow.activeSelf);
		Assert.False(GameControls.end_game_state);
		Park();
		Assert.True(GameControls.end_game_state && GameControls.complete_game);
		Assert.True(MadLevelProfile.GetLevelBoolean("Mode_2_Level 1", "completed"));
	}

	[Fact]
	public void Free_drive_drops_the_arrow_the_criminal_pointer_and_the_bars()
	{
		Open("FreeDrive");
		Wait(0.1f);
		Assert.Null(Find("Arrow"));
		Assert.Null(Find("CriminalPtr"));
		// Bars are recognised by the background or style names that Scenes.Add gives them.
		Assert.DoesNotContain(Engine.screen, d => d.background == "escape_in" || d.style == "police_damage" || d.style == "criminal_damage");
	}

	[Fact]
	public void End_of_round_next_loads_the_next_level_by_name_then_replay_and_home()
	{
		Level(2, 1);
		Park();
		Click(495, 415);
		Assert.Equal("Mode2Level2", Application.loadedLevelName);
		Assert.Equal("Mode_2_Level 2", MadLevel.currentLevelName);
		Park();
		// Cleared so the replay check sees only the events of that click.
		Engine.events.Clear();
		Click(398, 415);
		Assert.Equal(new[] { "load Mode2Level2" }, Engine.events);
		Park();
		Click(300, 415);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void In_game_bar_pauses_resumes_toggles_sound_and_leaves_for_the_menu()
	{
		Level(1, 1);
		Click(40, 40);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Drawn("transparent_bg"));
		Click(292, 40);
		// Muting zeroes the effect sources and saves bgm as 1.
		Assert.Equal(0f, Find("Audio_Gun").audio.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("bgm"));
		Click(292, 40);
		// Unmuting restores each source's own volume, not one shared value.
		Assert.Equal(new[] { 0.25f, 0.1f, 0.6f, 1f, 1f }, new[] { "Audio_PoliceBackground", "Audio_PoliceSiren", "Audio_Gun", "Audio_Crash_Sound", "Audio_End_Game" }.Select(a => Find(a).audio.volume));
		Click(40, 40);
		Assert.Equal(1f, Time.timeScale);
		Click(40, 40);
		Click(166, 40);
		Assert.Equal("Mode1Menu", Application.loadedLevelName);
		// Leaving a paused round restores the time scale, both by the menu button and by Escape.
		Assert.Equal(1f, Time.timeScale);
		Level(1, 1);
		Click(40, 40);
		Escape();
		Assert.Equal("Mode1Menu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Chase_camera_sits_behind_the_car_and_its_button_cycles_high_and_reversed_views()
	{
		Level(1, 1);
		Transform camera = Find("Main Camera").transform;
		Wait(0.1f);
		// Level 1 puts the car at z -20, so the camera sits 6.57 behind it.
		Assert.Equal(-26.57f, camera.position.z, 0.01);
		Click(55, 150);
		Wait(5f);
		Assert.True(camera.position.y > 7f);
		Click(55, 150);
		Wait(5f);
		// The reversed view sits 6.57 ahead of the car, at -20 + 6.57, and at the car's x of 20.
		Assert.Equal(-13.43f, camera.position.z, 0.01);
		Assert.Equal(20f, camera.position.x, 0.01);
		Click(55, 150);
		Wait(10f);
		Assert.Equal(-26.57f, camera.position.z, 0.05);
		Assert.True(camera.position.y < 4f);
	}

	[Fact]
	public void Arrow_and_criminal_pointer_follow_the_criminal_in_mode_1()
	{
		Level(1, 1);
		Wait(0.6f);
		Scenes.PlaceCar(0f, 0f, 0f);
		Find("criminal").transform.position = new Vector3(30f, 0f, 0f);
		Wait(0.04f);
		Assert.Equal(90f, Find("Arrow").transform.eulerAngles.y, 0.1);
		// The pointer follows the criminal but keeps its height of 30.
		Assert.Equal(new Vector3(30f, 30f, 0f), Find("CriminalPtr").transform.position);
	}

	[Fact]
	public void Rate_dialog_after_level_3_yes_saves_rate_and_opens_the_store()
	{
		Level(2, 3);
		Park();
		Click(450, 340);
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
		Assert.Contains("url market://details?id=com.jalnolor.policecardriver", Engine.events);
	}

	[Fact]
	public void Anti_roll_bar_pushes_the_wheels_equally_and_oppositely()
	{
		Open("FreeDrive");
		AntiRollBar bar = Find("Car").GetComponent<AntiRollBar>();
		bar.wheel1.compression = 0.3f;
		bar.wheel2.compression = 0.1f;
		Wait(0.02f);
		// The compressions differ by 0.2, and the pushes come out as 2000 each way, i.e. 10000 per
		// unit of difference.
		Assert.Equal(2000f, bar.wheel1.suspensionForceInput, 0.5);
		Assert.Equal(-2000f, bar.wheel2.suspensionForceInput, 0.5);
	}

	[Fact]
	public void Character_demo_buttons_show_their_props_and_cross_fade_and_escape_quits()
	{
		Screen.SetResolution(1000, 600, false);
		Open("CharacterDemo");
		Click(125, 40);
		Assert.True(Find("badgehold").activeSelf);
		// GameObject.Find skips inactive objects, so null means gunhold is hidden.
		Assert.Null(Find("gunhold"));
		Assert.Equal("badge", Find("frog").animation.playing);
		Click(335, 40);
		Assert.Equal(WrapMode.Loop, Find("frog").animation.wrapMode);
		Click(920, 40);
		Assert.NotNull(Find("cardooropen"));
		Assert.Null(Find("cardoorclose"));
		Escape();
		Assert.Contains("quit", Engine.events);
	}
}
