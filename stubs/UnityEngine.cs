// A stand-in for the Unity engine: only the members that the game's scripts and the start call,
// and Engine, the frame loop that the host (example/) drives one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 0660, 0661
namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, an object destroyed with its scene compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Unity skips inactive objects here, but this stub returns a component of any object in
		/// the current scene, active or not.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.Live<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public bool activeSelf { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			Engine.scene.Add(this);
		}

		/// <summary>
		/// Unity calls Awake on an added script at once, but this stub calls no Awake or OnEnable.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { body = routine };
			Engine.routines.Add(r);
			Engine.Resume(r);
		}
	}

	/// <summary>
	/// Unity's frame loop. The host sets build, which makes the named scene's objects, loads the
	/// first scene and calls Frame once a frame with that frame's time step and input.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public IEnumerator body;
			public int frame;
			public float until;
		}

		public static Action<string> build;
		public static string level;
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static string pending;
		static int frameCount;

		public static void Load (string name)
		{
			foreach(GameObject o in scene)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			scene.Clear();
			routines.Clear();
			pending = null;
			level = name;
			build(name);
		}

		public static void Frame (float deltaTime, IEnumerable<KeyCode> keys, bool mouseMoving)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.before = Input.held;
			Input.held = new HashSet<KeyCode>(keys);
			Input.mouseMoving = mouseMoving;

			List<MonoBehaviour> behaviours = Live<MonoBehaviour>().ToList();
			foreach(MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach(MonoBehaviour b in behaviours)
			{
				Call(b, "Update");
			}
			foreach(Routine r in routines.ToList())
			{
				if(r.frame < frameCount && Time.time >= r.until)
					Resume(r);
			}
			foreach(Animator a in Live<Animator>())
			{
				a.Step();
			}
			// Unity calls OnGUI several times a frame, but this stub calls it once per newly
			// pressed key, with a KeyDown or MouseDown event.
			foreach(KeyCode k in Input.held.Where(Input.GetKeyDown).ToList())
			{
				Event.current = new Event { type = k == KeyCode.Mouse0 ? EventType.MouseDown : EventType.KeyDown, keyCode = k };
				behaviours.ForEach(b => Call(b, "OnGUI"));
			}
			if(pending != null)
				Load(pending);
		}

		internal static IEnumerable<T> Live<T>()
		{
			return scene.ToList().SelectMany(o => o.components).OfType<T>();
		}

		internal static void Resume (Routine r)
		{
			if(!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
		}

		// Unity calls a script's Start, Update and OnGUI by name, private or public, while its
		// object is active.
		static void Call (MonoBehaviour b, string method)
		{
			if(b.gameObject.activeSelf)
				b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
		}
	}

	public enum KeyCode { None, Alpha1, W, D, Z, O, P, Space, LeftControl, Mouse0 }

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		internal static bool mouseMoving;

		public static bool GetKey (KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return held.Contains(key) && !before.Contains(key);
		}

		public static bool GetMouseButtonDown (int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp (int button)
		{
			return before.Contains(KeyCode.Mouse0 + button) && !held.Contains(KeyCode.Mouse0 + button);
		}

		/// <summary>
		/// Unity returns the mouse's movement here, but these axes are a fixed 1 while the mouse
		/// moves and 0 otherwise.
		/// </summary>
		public static float GetAxis (string axis)
		{
			return mouseMoving && (axis == "Mouse X" || axis == "Mouse Y") ? 1 : 0;
		}
	}

	public enum EventType { KeyDown, MouseDown }

	public class Event
	{
		public static Event current;
		public EventType type;
		public KeyCode keyCode;
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public int shortNameHash
		{
			get { return state.Aggregate(17, (hash, c) => hash * 31 + c); }
		}

		public bool IsName (string name)
		{
			return name == state || name == "Base Layer." + state;
		}
	}

	public class Animator : Component
	{
		// The controller's data: which state each trigger leads to, and the state it is in.
		public Dictionary<string, string> transitions = new Dictionary<string, string>();
		public string state;
		HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger (string trigger)
		{
			triggers.Add(trigger);
		}

		/// <summary>
		/// The layer argument is ignored, whereas Unity returns that layer's state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer)
		{
			return new AnimatorStateInfo { state = state };
		}

		/// <summary>
		/// A trigger with no matching transition is dropped after one frame, unlike Unity, which
		/// keeps a trigger set until a transition uses it or it is reset.
		/// </summary>
		internal void Step ()
		{
			foreach(string trigger in triggers.Where(transitions.ContainsKey))
			{
				state = transitions[trigger];
			}
			triggers.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color black
		{
			get { return new Color(0, 0, 0, 1); }
		}

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp (Color from, Color to, float t)
		{
			return new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
		}
	}

	public static class Mathf
	{
		public static float Lerp (float from, float to, float t)
		{
			return from + (to - from) * Math.Clamp(t, 0, 1);
		}
	}

	public static class Application
	{
		public static void LoadLevel (string name)
		{
			Engine.pending = name;
		}
	}

	/// <summary>
	/// A blank placeholder for a sound: a name and a length, no samples.
	/// </summary>
	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>
	/// No sound device here: each play is written to stdout and kept in played.
	/// </summary>
	public class AudioSource : Component
	{
		public float volume = 1;
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot (AudioClip clip)
		{
			played.Add(clip);
			Console.WriteLine("plays " + clip.name);
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
