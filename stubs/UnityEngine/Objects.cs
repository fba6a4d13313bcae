// Stand-in for the Unity engine (namespace UnityEngine): objects of the scene, their components and
// the Unity 4 shortcuts to them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// Copies a GameObject with copies of its components into the scene, named NAME(Clone).
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component c in source.components)
				if (!(c is Transform)) copy.Attach(c.Copy());
			copy.SetActive(source.activeSelf);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			GameObject g = (GameObject)obj;
			g.destroyed = true;
			Engine.objects.Remove(g);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		internal bool awoken, started;

		internal Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active = true;

		/// <summary>
		/// The new object is active, in the scene, with a Transform.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return active; } }

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		/// <summary>
		/// The first active object of the scene with that name, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(g => g.active && g.name == name);
		}
	}

	public class Transform : Component
	{
		Vector3 local_position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// The transform that this one rides with: its position follows the parent's position and rotation.
		/// </summary>
		public Transform parent;

		public Vector3 position
		{
			get { return parent == null ? local_position : parent.position + parent.rotation * local_position; }
			set
			{
				Quaternion r = parent == null ? Quaternion.identity : parent.rotation;
				local_position = parent == null ? value : new Quaternion(-r.x, -r.y, -r.z, r.w) * (value - parent.position);
			}
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public void LookAt(Transform target) { LookAt(target.position); }

		/// <summary>
		/// Turns forward (+z) toward the point, keeping world up.
		/// </summary>
		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			double flat = System.Math.Sqrt(d.x * d.x + d.z * d.z);
			if (flat == 0.0 && d.y == 0f) return;
			rotation = Quaternion.Euler(-Quaternion.Degrees(System.Math.Atan2(d.y, flat)), Quaternion.Degrees(System.Math.Atan2(d.x, d.z)), 0f);
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public enum WrapMode { Once, Loop }

	public class Animation : Component
	{
		public WrapMode wrapMode;
		/// <summary>
		/// The clip last cross-faded to.
		/// </summary>
		public string playing { get; private set; }

		public void CrossFade(string animation) { playing = animation; }
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		public Collision(GameObject other) { gameObject = other; }
	}

	/// <summary>
	/// A blank placeholder for the game's art: only its name.
	/// </summary>
	public class Texture2D : Object { }
}
