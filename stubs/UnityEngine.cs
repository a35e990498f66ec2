// Stand-in for the Unity 4 engine (UnityEngine), written for this project from the scripts' calls: only the
// members that the scripts, the player and the iTween and Vectrosity stand-ins call. It carries the player's
// part as Unity does: named levels, the frame loop (Awake, Start, Update, coroutines, OnGUI), GUI buttons, and
// `level`, `sound` and `url` lines for what the screen and speakers would give. Art and clips are named blanks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (); } }

		public static float Distance (Vector2 a, Vector2 b)
		{
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1, 0, 0, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class Font : Object { }
	public class GUISkin : Object { }
	public class GUIStyle { }

	public class Material
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return (AudioSource)GetComponent (typeof (AudioSource)); } }
		public Animation animation { get { return (Animation)GetComponent (typeof (Animation)); } }
		public GUITexture guiTexture { get { return (GUITexture)GetComponent (typeof (GUITexture)); } }
		public GUIText guiText { get { return (GUIText)GetComponent (typeof (GUIText)); } }

		public Component GetComponent (Type type)
		{
			return gameObject.GetComponent (type);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Application.Step (this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		Transform up;
		List<Transform> children = new List<Transform> ();

		public Transform parent
		{
			get { return up; }
			// Unlike Unity, this setter never removes the child from its old parent's list and
			// throws on null, where Unity detaches the object.
			set { up = value; value.children.Add (this); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public Transform transform;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GUITexture guiTexture { get { return (GUITexture)GetComponent (typeof (GUITexture)); } }

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T { gameObject = this, name = name };
			components.Add (c);
			return c;
		}

		public Component GetComponent (Type type)
		{
			return components.Find (c => type.IsInstanceOfType (c));
		}

		public Component GetComponent (string type)
		{
			return components.Find (c => c.GetType ().Name == type);
		}

		public void SendMessage (string message)
		{
			foreach (Component c in components.ToArray ())
				Application.Call (c, message);
		}

		public static GameObject Find (string name)
		{
			return all.Find (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Font font;
		public Material material = new Material ();
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play ()
		{
			Sound (clip, "");
		}

		public void Play (ulong delay)
		{
			Sound (clip, " after " + delay + " samples");
		}

		public void PlayOneShot (AudioClip clip)
		{
			Sound (clip, "");
		}

		static void Sound (AudioClip clip, string after)
		{
			if (!AudioListener.pause && AudioListener.volume > 0)
				Console.WriteLine ("sound " + clip.name + after);
		}
	}

	// The buttons' animations are not here: playing one changes nothing.
	public class Animation : Behaviour
	{
		public void Play ()
		{
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		static List<(MonoBehaviour b, IEnumerator e, int due)> routines = new List<(MonoBehaviour, IEnumerator, int)> ();

		public static void LoadLevel (string name)
		{
			GameObject.all.Clear ();
			routines.Clear ();
			Console.WriteLine ("level " + name);
			levels [name] ();
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("url " + url);
		}

		// One frame, 30 a second, of the player's loop.
		public static void Frame ()
		{
			Time.frameCount++;
			Time.time = Time.frameCount / 30f;
			// Awake runs here at the next frame rather than as the object is made, as Unity does;
			// Start follows in the same frame, before the first Update.
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.awoken && !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.started && b.enabled))
				Call (b, "Update");
			foreach (var r in routines.ToArray ()) {
				if (!r.b.gameObject.activeInHierarchy) {
					routines.Remove (r);
				} else if (r.due <= Time.frameCount) {
					routines.Remove (r);
					Step (r.b, r.e);
				}
			}
			GUI.drawn.Clear ();
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.enabled))
				Call (b, "OnGUI");
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
		}

		internal static void Step (MonoBehaviour b, IEnumerator e)
		{
			// Every yield must be a WaitForSeconds: yield return null, which Unity takes as
			// waiting one frame, fails here.
			if (e.MoveNext ())
				routines.Add ((b, e, Time.frameCount + (int)Math.Round (((WaitForSeconds)e.Current).seconds * 30)));
		}

		internal static void Call (Component c, string message)
		{
			MethodInfo m = c.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m != null)
				((Action)m.CreateDelegate (typeof (Action), c)) ();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 pixels whatever the display, unlike Unity's Screen, which reports
		/// the actual window size.
		/// </summary>
		public static readonly int width = 800, height = 480;
	}

	public static class Time
	{
		public static float time;
		public static int frameCount;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool click;
		public static List<Touch> touches = new List<Touch> ();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Draws nothing: what OnGUI asks for is kept for the player to print, with rects from the bottom left.
	public static class GUI
	{
		public static GUISkin skin;
		public static List<string> drawn = new List<string> ();

		public static void Box (Rect r, string text)
		{
			Draw ("box", r, text);
		}

		public static void Label (Rect r, string text)
		{
			Draw ("label", r, text);
		}

		public static void Label (Rect r, string text, GUIStyle style)
		{
			Draw ("label", r, text);
		}

		public static bool Button (Rect r, string text)
		{
			Draw ("button", r, text);
			bool hit = Input.click && Inside (r, Input.mousePosition.x, Input.mousePosition.y);
			foreach (Touch t in Input.touches)
				hit |= t.phase == TouchPhase.Ended && Inside (r, t.position.x, t.position.y);
			return hit;
		}

		static bool Inside (Rect r, float x, float y)
		{
			return x >= r.x && x < r.x + r.width && Screen.height - y >= r.y && Screen.height - y < r.y + r.height;
		}

		static void Draw (string kind, Rect r, string text)
		{
			drawn.Add ($"{kind} \"{text}\" at {r.x:0},{Screen.height - r.y - r.height:0} size {r.width:0}x{r.height:0}");
		}
	}
}
