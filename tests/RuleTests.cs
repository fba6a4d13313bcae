/*
 * Checks the numeric rules behind the features, each starting from a freshly loaded level.
 * Expected values are derived from the level formulas that Scenes.Game writes. Bar reads a bar's
 * current position, which starts at -200. Theories vary one input at a time to pin down boundaries
 * such as the star thresholds, the parking distance and speed, and the culture used to read level
 * data.
 */
using System.Globalization;
using UnityEngine;
using MadLevelManager;
using Xunit;

/// <summary>
/// The rules that the features rest on. Level N's data is the example's: tick 1 s, reload 0.1+0.01N s,
/// crim_damage 2.5+0.25(N-1), police_damage 10+N; mode 1 bars start at -200, the escape bar in 60 ticks.
/// </summary>
public class RuleTests : Play
{
	[Theory]
	[InlineData(0f, 0, "eg_text_perfect", 3)]
	[InlineData(0f, 1, "eg_text_good", 2)]
	[InlineData(35f, 1, "eg_text_nice", 1)]
	[InlineData(50f, 1, "eg_text_game_over", 0)]
	public void Stars_for_escape_above_a_quarter_and_a_half_and_damage_above_a_half(float seconds, int crashes, string text, int stars)
	{
		Level(2, 1);
		Wait(seconds);
		// Each case waits, crashes into the hospital, then parks; one crash drops a perfect result
		// to good.
		for (int i = 0; i < crashes; i++) Hit("Building_Hospital");
		Park();
		Assert.NotNull(Drawn(text));
		// Counts enabled stars over all of mode 2; only level 1 has been played, so this equals
		// its stars.
		Assert.Equal(stars, new MadLevelQuery().ForGroup("Mode 2").OfLevelType(MadLevel.Type.Level).SelectProperty("star_1", "star_2", "star_3").CountEnabled());
		Assert.Equal(stars > 0, MadLevelProfile.GetLevelBoolean("Mode_2_Level 1", "completed"));
		Assert.Equal(stars > 0 ? "btn_next_n" : "btn_next_o", Drawn("btn_next").background);
	}

	[Fact]
	public void Escape_bar_ticks_each_period_not_while_paused_and_running_out_loses_with_no_next()
	{
		Level(2, 1);
		Wait(0.9f);
		// At 0.9 s the first 1 s tick hasn't come; by 1.1 s it has, moving the bar 200/60, about
		// 3.33.
		Assert.Equal(-200f, Bar("escape_in"));
		Wait(0.2f);
		Assert.Equal(-200f + 200f / 60f, Bar("escape_in"), 0.01);
		Click(40, 40);
		Wait(3f);
		Assert.Equal(-200f + 200f / 60f, Bar("escape_in"), 0.01);
		Click(40, 40);
		// 62 more seconds exhaust the 60 ticks and end the round as lost.
		Wait(62f);
		Assert.True(GameControls.end_game_state);
		Assert.False(GameControls.complete_game);
		Click(495, 415);
		// After a loss, next replays level 1, and no level progress is saved.
		Assert.Equal("Mode2Level1", Application.loadedLevelName);
		Assert.Equal(1, GameControls.current_level);
		Assert.DoesNotContain(PlayerPrefs.saved.Keys, k => k.StartsWith("Mode_"));
	}

	[Fact]
	public void Gun_hurts_only_within_25_fires_30_rounds_and_returns_only_when_reloaded()
	{
		// Unity sets no order between scripts: here the car's run before the path point spawns the criminal.
		Scenes.StartLevel(1, 1);
		GameObject car = Find("Car");
		Engine.objects.Remove(car);
		// Putting the car first in the object list makes its scripts run first in each frame.
		Engine.objects.Insert(0, car);
		Engine.Frame();
		Wait(0.1f);
		// Level 1's criminal stands at x 20, so the car is exactly 25 away, where the gun does no
		// damage.
		Scenes.PlaceCar(20f, -25f, 0f);
		Click(745, 295);
		Wait(3f);
		Assert.Equal(-200f, Bar("criminal_damage"));
		Assert.Null(Drawn("gun"));
		Assert.NotEqual("30", Drawn("gun_j").text);
		Wait(4f);
		// The counter shows 30 again only once the reload is complete.
		Assert.Equal("30", Drawn("gun_j").text);
		Scenes.PlaceCar(20f, -20f, 0f);
		Click(745, 295);
		Wait(3f);
		// At distance 20 each of the 30 rounds does (25 - 20) / 2.5 = 2, moving the bar 60, to
		// -140.
		Assert.Equal(-200f + 30 * (25f - 20f) / 2.5f, Bar("criminal_damage"));
	}

	[Fact]
	public void Mode_1_crashes_move_the_bars_by_speed_and_a_spent_police_bar_loses()
	{
		Level(1, 1);
		Wait(0.1f);
		Scenes.PlaceCar(20f, -20f, 50f);
		Hit("criminal");
		// A crash at speed 50 moves the criminal bar by 7 and the police bar by 4.
		Assert.Equal(-200f + 7f, Bar("criminal_damage"));
		Assert.Equal(-200f + 4f, Bar("police_damage"));
		Hit("Building_Hospital");
		Hit("ET_CAR_Vehicle_Taxi(Clone)");
		Hit("PD02");
		Assert.Equal(-200f + 12f, Bar("police_damage"));
		Assert.True(Find("Audio_Crash_Sound").audio.isPlaying);
		// A crash at 2200 uses up the police bar and loses the round.
		Scenes.PlaceCar(20f, -20f, 2200f);
		Hit("Building_House_03");
		Assert.True(GameControls.end_game_state);
		Assert.False(GameControls.complete_game);
	}

	[Fact]
	public void Mode_2_each_crash_takes_a_fixed_share_and_a_spent_damage_bar_loses()
	{
		Level(2, 1);
		Wait(0.1f);
		Scenes.PlaceCar(0f, 0f, 5f);
		Hit("ET_CAR_Vehicle_Truck(Clone)");
		// In mode 2 the crash at speed 5 still moves the bar 110, to -90, so a second hit exhausts
		// it.
		Assert.Equal(-90f, Bar("police_damage"));
		Assert.False(GameControls.end_game_state);
		Hit("Building_House_03");
		Assert.True(GameControls.end_game_state);
		Assert.False(GameControls.complete_game);
	}

	[Theory]
	[InlineData("en-US")]
	[InlineData("de-DE")]
	public void Level_data_fields_are_read_in_order(string culture)
	{
		// German formatting writes decimals with a comma, so the level data's dots must be read
		// independently of the current culture.
		CultureInfo.CurrentCulture = new CultureInfo(culture);
		Level(1, 2);
		Wait(0.04f);
		// Level 2 data: criminal at point 2 (x 40), car at x 40 and z -20 with yaw 10, reload
		// 0.12, criminal damage 2.75, police damage 12.
		Assert.Equal(new Vector3(40f, 0f, 0f), Find("criminal").transform.position);
		Assert.Equal(new Vector3(40f, 0f, -20f), Find("Car").transform.position);
		Assert.Equal(10f, Find("Car").transform.eulerAngles.y, 0.01);
		Assert.Equal(new[] { 1f, 0.12f, 2.75f, 12f }, new[] { LevelControls.game_time_c, LevelControls.jarj_time_c, LevelControls.crim_damage_c, LevelControls.police_damage_c });
	}

	[Theory]
	[InlineData(4.9f, 0.9f, true)]
	[InlineData(5f, 0f, false)]
	[InlineData(4f, 1f, false)]
	public void Parking_ends_the_round_within_5_and_below_speed_1(float distance, float speed, bool won)
	{
		Level(2, 1);
		// The car stops distance short of the spot at z 60.
		Scenes.PlaceCar(0f, 60f - distance, speed);
		Wait(0.04f);
		// Winning needs a distance under 5 and a speed under 1; exactly 5, or a speed of 1, does
		// not end the round.
		Assert.Equal(won, GameControls.end_game_state);
	}

	[Theory]
	[InlineData(-1, -1, "sound_on", true)]
	[InlineData(0, 1, "sound_on", true)]
	[InlineData(1, 0, "sound_on", false)]
	[InlineData(1, 1, "sound_off", false)]
	public void Title_reads_bgm_and_se_with_missing_as_on(int bgm, int se, string icon, bool music)
	{
		// -1 leaves the key unsaved, which the title reads as on.
		if (bgm >= 0) PlayerPrefs.SetInt("bgm", bgm);
		if (se >= 0) PlayerPrefs.SetInt("se", se);
		Open("Title");
		Assert.Equal(icon, Drawn("btn_sound").background);
		Assert.Equal(music, Find("Audio_Intro").audio.isPlaying);
		// se_state is true unless se was saved as 1.
		Assert.Equal(se != 1, StartMenu.se_state);
	}

	[Fact]
	public void Rate_asks_only_after_levels_3_7_13_and_20_until_accepted_and_no_saves_0()
	{
		Level(2, 4);
		Park();
		// Level 4 is not one of the asking levels, so no dialog is drawn.
		Assert.Null(Drawn("background"));
		Level(2, 7);
		Park();
		Assert.NotNull(Drawn("background"));
		// Answering no saves rate as 0 and closes the dialog.
		Click(300, 340);
		Assert.Equal(0, PlayerPrefs.GetInt("rate", -1));
		Assert.Null(Drawn("background"));
		// Once rate is 1, even level 13 no longer asks.
		PlayerPrefs.SetInt("rate", 1);
		Level(2, 13);
		Park();
		Assert.Null(Drawn("background"));
	}
}
