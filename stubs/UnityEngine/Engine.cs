// Stand-in for the Unity engine (namespace UnityEngine): the frame loop that the host program drives,
// and the engine's immediate-mode GUI, screen, time, input, application and saved settings.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scene one frame of 0.02 s at a time, as Unity does; the host registers the scene
	/// builders and feeds clicks, keys and collisions.
	/// </summary>
	public static class Engine
	{
		public const float frame_time = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>
		/// The last repaint's draws, in call order.
		/// </summary>
		public static readonly List<Draw> screen = new List<Draw>();
		/// <summary>
		/// Scene loads, opened URLs, quitting and errors in scripts, as they happen.
		/// </summary>
		public static readonly List<string> events = new List<string>();

		internal static Vector2? click;
		internal static bool click_pass;
		internal static KeyCode? key;
		internal static object pending_level;
		internal static string loaded_level_name;
		static readonly List<GameObject[]> collisions = new List<GameObject[]>();
		static readonly Dictionary<int, string> scene_names = new Dictionary<int, string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void AddScene(int index, string name, Action build)
		{
			scene_names[index] = name;
			builders[name] = build;
		}

		public static void Click(float x, float y) { click = new Vector2(x, y); }
		public static void Press(KeyCode k) { key = k; }
		public static void Collide(GameObject body, GameObject other) { collisions.Add(new GameObject[] { body, other }); }

		public static void Load(int index)
		{
			string name;
			if (scene_names.TryGetValue(index, out name)) Load(name);
			else events.Add("no scene " + index);
		}

		/// <summary>
		/// The scene's objects go and the registered builder makes the new scene.
		/// </summary>
		public static void Load(string name)
		{
			Action build;
			if (!builders.TryGetValue(name, out build))
			{
				events.Add("no scene " + name);
				return;
			}
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			loaded_level_name = name;
			events.Add("load " + name);
			build();
		}

		public static void Frame()
		{
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live)
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (MonoBehaviour b in live)
				if (!b.started) { b.started = true; Call(b, "Start"); }
			if (Time.timeScale > 0f) Each("FixedUpdate");
			GameObject[][] hits = collisions.ToArray();
			collisions.Clear();
			foreach (GameObject[] hit in hits)
				foreach (Component c in hit[0].components.ToArray())
					if (c is MonoBehaviour) Call(c, "OnCollisionEnter", new Collision(hit[1]));
			Each("Update");
			if (click != null)
			{
				click_pass = true;
				Each("OnGUI");
				click_pass = false;
				click = null;
			}
			screen.Clear();
			Each("OnGUI");
			key = null;
			object level = pending_level;
			pending_level = null;
			if (level is int) Load((int)level);
			else if (level != null) Load((string)level);
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeSelf)
					foreach (Component c in g.components)
						if (c is MonoBehaviour) live.Add((MonoBehaviour)c);
			return live;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.gameObject.activeSelf && !b.gameObject.destroyed) Call(b, method);
		}

		static void Call(Component b, string method, params object[] args)
		{
			Type type = b.GetType();
			MethodInfo m;
			if (!methods.TryGetValue(type.Name + "." + method, out m))
				methods[type.Name + "." + method] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { events.Add("error in " + type.Name + "." + method + ": " + e.InnerException.Message); }
		}
	}

	/// <summary>
	/// One draw of the GUI's repaint: a button, label or texture.
	/// </summary>
	public class Draw
	{
		public string kind, text, style, background;
		public Rect rect;

		internal Draw(string kind, Rect rect, string text, GUIStyle style, Texture2D image)
		{
			this.kind = kind;
			this.rect = rect;
			this.text = text;
			this.style = style == null ? null : style.name;
			background = image != null ? image.name : style != null && style.normal.background != null ? style.normal.background.name : null;
		}

		public override string ToString()
		{
			return kind + " " + rect + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\"") + (style == null ? "" : " style " + style) + (background == null ? "" : " background " + background);
		}
	}

	public static class GUI
	{
		public static int depth;

		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		/// <summary>
		/// True in the click's pass for the first button in call order whose rect holds the click.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			if (!Engine.click_pass)
			{
				Engine.screen.Add(new Draw("button", position, text, style, null));
				return false;
			}
			if (Engine.click == null || !position.Contains(Engine.click.Value)) return false;
			Engine.click = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			if (!Engine.click_pass) Engine.screen.Add(new Draw("label", position, text, style, null));
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			if (!Engine.click_pass) Engine.screen.Add(new Draw("texture", position, null, null, image));
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name;
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public Vector2 contentOffset;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.frame_time * timeScale; } }
	}

	public enum KeyCode { Escape }

	/// <summary>
	/// A key pressed by the host reads as down for that one frame.
	/// </summary>
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.key == key; }
		public static bool GetKeyDown(KeyCode key) { return Engine.key == key; }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.loaded_level_name; } }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) { Engine.pending_level = index; }
		public static void LoadLevel(string name) { Engine.pending_level = name; }
		public static void OpenURL(string url) { Engine.events.Add("url " + url); }
		public static void Quit() { Engine.events.Add("quit"); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Every saved key and value.
		/// </summary>
		public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return saved.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { saved[key] = value; }
	}
}
