/*
 * Builds the game's scenes in code. Register clears the level configuration and binds build
 * indices and names to builder methods. It also adds two menu entries and one entry per level and
 * mode to MadLevel.configuration. Each builder creates the GameObjects the game scripts find by
 * name and fills in their inspector values; Add gives every public Texture2D and GUIStyle field a
 * blank named after the field, so drawn output can be identified by name. StartLevel and PlaceCar
 * let callers jump to a level and set the car's position and speed directly.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;
using MadLevelManager;

/// <summary>
/// The host's part: the game's scenes by build index and name, as Unity would load them from the
/// scene files, with the objects, names and inspector values that the scripts look up, and the
/// Mad Level Manager configuration. Textures and styles are blanks named after their fields.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Serves both as the number of mode 2 level scenes and as the length of each level data array.
	/// </summary>
	public const int levels_per_mode = 20;
	/// <summary>
	/// Number of mode 1 path points; the level data cycles its spawn point through them.
	/// </summary>
	const int path_points = 5;

	public static void Register()
	{
		// Cleared first so calling Register again doesn't duplicate entries.
		MadLevel.configuration.Clear();
		Engine.AddScene(0, "Title", Title);
		Engine.AddScene(1, "Mode1Menu", Menu);
		Engine.AddScene(2, "Mode1", delegate { Game(1); });
		Engine.AddScene(3, "Mode2Menu", Menu);
		// Mode 2 level n takes index 3+n, so 4 to 23; FreeDrive's 35 lies beyond them.
		Engine.AddScene(35, "FreeDrive", delegate { Game(3); });
		Engine.AddScene(-1, "CharacterDemo", Demo);
		Level("Mode_1_Menu", MadLevel.Type.Other, "Mode 1", "Mode1Menu");
		Level("Mode_2_Menu", MadLevel.Type.Other, "Mode 2", "Mode2Menu");
		for (int n = 1; n <= levels_per_mode; n++)
		{
			// Every mode 2 level has its own scene, while all mode 1 levels share the Mode1 scene
			// and are told apart by GameControls.current_level.
			Engine.AddScene(3 + n, "Mode2Level" + n, delegate { Game(2); });
			Level("Mode_1_Level " + n, MadLevel.Type.Level, "Mode 1", "Mode1");
			Level("Mode_2_Level " + n, MadLevel.Type.Level, "Mode 2", "Mode2Level" + n);
		}
	}

	static void Level(string name, MadLevel.Type type, string group, string scene)
	{
		MadLevel.configuration.Add(new MadLevel.Entry { name = name, type = type, group = group, scene = scene });
	}

	/// <summary>
	/// Starts level n of a mode, as the level menu's icons do.
	/// </summary>
	public static void StartLevel(int mode, int n)
	{
		// Must equal the configuration entry's name, including the space before the number, so
		// progress is stored under it.
		MadLevel.currentLevelName = "Mode_" + mode + "_Level " + n;
		GameControls.current_level = n;
		// Mode 1 always loads scene 2; mode 2 level n loads 3+n, e.g. level 7 loads scene 10.
		Engine.Load(mode == 1 ? 2 : 3 + n);
	}

	/// <summary>
	/// Places the car, moving forward at speed; what rides with it follows.
	/// </summary>
	public static void PlaceCar(float x, float z, float speed)
	{
		Transform car = GameObject.Find("Car").transform;
		// Keeps the car's height and moves it only in the ground plane.
		car.position = new Vector3(x, car.position.y, z);
		// The velocity is taken along the car's current heading; a speed of 0 leaves it at rest.
		car.gameObject.rigidbody.velocity = car.rotation * Vector3.forward * speed;
	}

	/// <summary>
	/// Adds the component with blank textures and styles named after its fields.
	/// </summary>
	static T Add<T>(GameObject g) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		// Only public instance fields are filled, and fields of other types are left as the
		// component sets them.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D { name = f.Name });
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
		}
		return c;
	}

	static void Title()
	{
		StartMenu menu = Add<StartMenu>(new GameObject("StartMenu"));
		menu.btn_width = 80f; menu.btn_height = 80f;
		menu.btn_s_width = 50f; menu.btn_s_height = 50f;
		menu.start_width = 200f; menu.start_height = 80f;
		menu.gui_bg_width = 400f; menu.gui_bg_height = 300f;
		menu.bgmse_width = 100f; menu.bgmse_height = 60f;
		menu.help_width = 60f; menu.help_height = 60f;
		menu.sc_bg_width = 300f; menu.sc_bg_height = 80f;
		menu.mod_width = 150f; menu.mod_height = 120f;
		menu.set_exit_width = 40f; menu.set_exit_height = 40f;
		menu.sc_bg.fontSize = 20;
		new GameObject("Audio_Intro").AddComponent<AudioSource>().Play();
	}

	static void Menu()
	{
		LevelMenu menu = Add<LevelMenu>(new GameObject("LevelMenu"));
		menu.btn_width = 80f; menu.btn_height = 80f;
		menu.sc_bg_width = 200f; menu.sc_bg_height = 60f;
		menu.sc_bg.fontSize = 20;
		Add<CurrentCompleted>(new GameObject("CurrentCompleted"));
		Add<LevelBackground>(new GameObject("LevelBackground"));
	}

	/// <summary>
	/// A round of mode 1 (chase), 2 (parking) or 3 (free drive).
	/// </summary>
	static void Game(int mode)
	{
		GameControls controls = Add<GameControls>(new GameObject("GameControls"));
		controls.game_mode = mode;
		controls.btn_width = 60f; controls.btn_height = 60f;
		// Free drive gets no level data.
		if (mode != 3)
		{
			LevelControls level = Add<LevelControls>(new GameObject("LevelControls"));
			level.levels = new string[levels_per_mode];
			// With invariant culture, level 2 yields 1:0.12:2.75:12:2:40:-20:10, always written
			// with dots whatever the machine's locale.
			for (int n = 1; n <= levels_per_mode; n++)
			{
				// The spawn point cycles 1 to 5: level 5 uses point 5, and level 6 uses point 1
				// again.
				int point = 1 + (n - 1) % path_points;
				// time:jarj_time:crim_damage:police_damage:spawn_crim_ccp:car_x:car_z:car_rot_y
				level.levels[n - 1] = string.Format(CultureInfo.InvariantCulture, "1:{0:0.##}:{1:0.##}:{2}:{3}:{4}:-20:{5}",
					0.1f + 0.01f * n, 2.5f + 0.25f * (n - 1), 10 + n, point, 20 * point, 10 * (n - 1));
			}
		}
		if (mode == 1)
		{
			GameObject criminal = new GameObject("CriminalCar");
			// Every path point is given the same inactive criminal car.
			criminal.SetActive(false);
			for (int k = 1; k <= path_points; k++)
			{
				CCP point = Add<CCP>(new GameObject("PD0" + k));
				point.criminal = criminal;
				// Points lie 20 apart along x, matching the spawn x of 20 times the point number
				// in the level data.
				point.transform.position = new Vector3(20f * k, 0f, 0f);
			}
		}
		if (mode == 2)
		{
			controls.park = new GameObject("ParkSpot");
			// The spot lies at z 60 on the x 0 line.
			controls.park.transform.position = new Vector3(0f, 0f, 60f);
		}
		foreach (string name in new string[] { "Audio_PoliceBackground", "Audio_PoliceSiren", "Audio_Gun", "Audio_Crash_Sound", "Audio_End_Game" })
		{
			AudioSource source = new GameObject(name).AddComponent<AudioSource>();
			// Only the two police loops play at load; the gun, crash and end sounds stay silent.
			if (name.StartsWith("Audio_Police")) source.Play();
		}

		GameObject car = controls.car = new GameObject("Car");
		car.AddComponent<Rigidbody>();
		Damages damages = Add<Damages>(car);
		damages.damage_width = -200f; damages.damage_height = 20f;
		damages.gun_width = 90f; damages.gun_height = 90f;
		damages.gun_j.fontSize = 20;
		damages.particle = new GameObject("Particle");
		damages.particle.SetActive(false);
		// Found by name, so the audio objects must already exist when the car is built.
		damages.crash_sound = GameObject.Find("Audio_Crash_Sound");
		car.AddComponent<CarController>();
		AntiRollBar bar = car.AddComponent<AntiRollBar>();
		bar.wheel1 = new GameObject("WheelLeft").AddComponent<Wheel>();
		bar.wheel2 = new GameObject("WheelRight").AddComponent<Wheel>();

		GameObject follow = new GameObject("CameraFollow");
		// The follow point and the arrow are parented to the car, so PlaceCar carries them along.
		follow.transform.parent = car.transform;
		follow.transform.position = new Vector3(0f, 1f, 0f);
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0f, 3.35f, -6.57f);
		// uheight equals the camera's starting height.
		Add<CarCameraFollow>(camera).uheight = 3.35f;

		ArrowDirection arrow = Add<ArrowDirection>(new GameObject("Arrow"));
		controls.arrow = arrow.gameObject;
		arrow.transform.parent = car.transform;
		arrow.transform.position = new Vector3(0f, 3f, 0f);
		// park is null outside mode 2, since controls.park is set only there.
		arrow.park = controls.park;
		arrow.car = car;
		Add<CriminalPtr>(new GameObject("CriminalPtr")).transform.position = new Vector3(0f, 30f, 0f);

		CriminalSpawnCarController escape = Add<CriminalSpawnCarController>(new GameObject("CriminalSpawnCarController"));
		escape.escape_width = -200f; escape.escape_height = 20f; escape.time = 60f;
		EndGame end = Add<EndGame>(new GameObject("EndGame"));
		end.eg_bg_width = 430f; end.eg_bg_height = 420f;
		end.star_width = 80f; end.star_height = 80f;
		end.btn_width = 80f; end.btn_height = 80f;
		end.eg_text_width = 300f; end.eg_text_height = 60f;
		Add<Rate>(new GameObject("Rate"));
		Add<TrafficCarCount>(new GameObject("TrafficCarCount"));

		new GameObject("Building_House_03").transform.position = new Vector3(-30f, 0f, 20f);
		new GameObject("Building_Hospital").transform.position = new Vector3(30f, 0f, 40f);
		foreach (string name in new string[] { "ET_CAR_Vehicle_Taxi", "ET_CAR_Vehicle_Truck" })
		{
			// Traffic cars are copies of their prefabs, named as copies.
			GameObject prefab = new GameObject(name);
			// Only the clone is activated, so collisions hit the clone while the inactive prefab
			// stays as a template.
			prefab.SetActive(false);
			((GameObject)GameObject.Instantiate(prefab)).SetActive(true);
		}
	}

	static void Demo()
	{
		characterButton buttons = Add<characterButton>(new GameObject("characterButton"));
		// SetValue with a GameObject requires every public instance field of characterButton to be
		// of GameObject type.
		foreach (FieldInfo f in typeof(characterButton).GetFields(BindingFlags.Public | BindingFlags.Instance))
			f.SetValue(buttons, new GameObject(f.Name));
		// frog is the only one given an Animation.
		buttons.frog.AddComponent<Animation>();
	}
}
