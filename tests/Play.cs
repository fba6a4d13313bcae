using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host's part as the example does. Statics live on between scenes, as in Unity, so each
/// test starts from a fresh install: no saved settings, normal time, sound on, level 1.
/// </summary>
public class Play
{
	public Play()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.saved.Clear();
		Time.timeScale = 1f;
		StartMenu.bgm_state = StartMenu.se_state = StartMenu.sound_state = true;
		GameControls.current_level = 1;
		Screen.SetResolution(800, 480, false);
		Engine.events.Clear();
		Scenes.Register();
	}

	protected static void Open(string scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	protected static void Level(int mode, int n)
	{
		Scenes.StartLevel(mode, n);
		Engine.Frame();
	}

	protected static void Wait(float seconds)
	{
		for (int i = (int)System.Math.Round(seconds / Engine.frame_time); i > 0; i--) Engine.Frame();
	}

	protected static void Click(float x, float y)
	{
		Engine.Click(x, y);
		Engine.Frame();
	}

	protected static void Escape()
	{
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
	}

	protected static void Hit(string name)
	{
		Engine.Collide(GameObject.Find("Car"), GameObject.Find(name));
		Engine.Frame();
	}

	/// <summary>
	/// Stops the car on the park spot of a mode 2 level.
	/// </summary>
	protected static void Park()
	{
		Scenes.PlaceCar(0f, 57f, 0f);
		Wait(0.04f);
	}

	/// <summary>
	/// The last draw of the screen with that style or background, or null.
	/// </summary>
	protected static Draw Drawn(string name)
	{
		return Engine.screen.FindLast(d => d.style == name || d.background == name);
	}

	protected static float Bar(string name) { return Drawn(name).rect.width; }

	protected static GameObject Find(string name) { return GameObject.Find(name); }
}
