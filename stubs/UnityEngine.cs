// Stand-in for the Unity engine, which can't run here: a plain replacement with only the members
// that the game's scripts, the slicer replacement and the host (the example and the tests) use.
// It keeps one scene in memory and runs frames when the host asks; it draws and simulates nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The host's part of the engine: the objects of the loaded scene, the frame loop, and a hook that
	/// builds a scene's content after Application.LoadLevel, as the engine would load it from disk.
	/// </summary>
	public static class EngineHost {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static Action<string> sceneLoaded;

		/// <summary>
		/// One frame: each behaviour of an active object runs Start once, before its first Update,
		/// then every behaviour runs Update.
		/// </summary>
		public static void RunFrame(){
			List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
			foreach (GameObject g in objects) {
				if (g.activeSelf) {
					foreach (Component c in g.components) {
						if (c is MonoBehaviour) {
							behaviours.Add ((MonoBehaviour)c);
						}
					}
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (!b.started) {
					b.started = true;
					b.Call ("Start");
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b.gameObject.activeSelf && objects.Contains (b.gameObject)) {
					b.Call ("Update");
				}
			}
		}

		/// <summary>A player's swipe between two screen points: press, drag and release, a frame each.</summary>
		public static void Swipe(Vector3 from, Vector3 to){
			Input.mousePosition = from;
			Input.leftButtonHeld = true;
			RunFrame ();
			Input.mousePosition = to;
			RunFrame ();
			Input.leftButtonHeld = false;
			RunFrame ();
		}
	}

	public class Object {
		public virtual string name { get; set; }

		/// <summary>Removes a whole object from the scene.</summary>
		public static void Destroy(GameObject obj){
			EngineHost.objects.Remove (obj);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal void Call(string method){
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (this, null);
			}
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		/// <summary>A new object is active and belongs to the loaded scene.</summary>
		public GameObject(string name){
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			EngineHost.objects.Add (this);
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent (typeof(T));
		}

		/// <summary>Adds the component and runs its Awake.</summary>
		public Component AddComponent(Type componentType){
			Component c = (Component)Activator.CreateInstance (componentType);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour) {
				(c as MonoBehaviour).Call ("Awake");
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		/// <summary>Sees active objects only.</summary>
		public static GameObject Find(string name){
			return EngineHost.objects.Find (g => g.activeSelf && g.name == name);
		}
	}

	/// <summary>Position and scale; there is no rotation.</summary>
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 TransformPoint(Vector3 p){
			return new Vector3 (position.x + p.x * localScale.x, position.y + p.y * localScale.y, position.z + p.z * localScale.z);
		}

		public Vector3 InverseTransformPoint(Vector3 p){
			return new Vector3 ((p.x - position.x) / localScale.x, (p.y - position.y) / localScale.y, (p.z - position.z) / localScale.z);
		}
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b){
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static Vector2 operator +(Vector2 a, Vector2 b){ return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d){ return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v){ return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3(Vector2 v){ return new Vector3 (v.x, v.y, 0); }

		public override string ToString(){
			return string.Format ("({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public override string ToString(){
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Bounds {
		public Vector3 min;
		public Vector3 max;
		public Vector3 center { get { return (min + max) / 2; } }
		public Vector3 extents { get { return new Vector3 ((max.x - min.x) / 2, (max.y - min.y) / 2, (max.z - min.z) / 2); } }
	}

	/// <summary>
	/// An orthographic camera: the screen's centre shows the camera's position, and the screen's
	/// height spans twice orthographicSize world units (100 pixels a unit by default).
	/// </summary>
	public class Camera : Component {
		public float orthographicSize = 3;
		public int pixelWidth = 800;
		public int pixelHeight = 600;

		/// <summary>The camera on the active object tagged MainCamera.</summary>
		public static Camera main {
			get {
				GameObject g = EngineHost.objects.Find (o => o.activeSelf && o.tag == "MainCamera" && o.GetComponent<Camera> () != null);
				return g == null ? null : g.GetComponent<Camera> ();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p){
			float unitsPerPixel = 2 * orthographicSize / pixelHeight;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - pixelWidth / 2f) * unitsPerPixel, c.y + (p.y - pixelHeight / 2f) * unitsPerPixel, c.z + p.z);
		}
	}

	/// <summary>The host sets the mouse position (screen pixels) and whether the left button is held.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool leftButtonHeld;

		public static bool GetMouseButton(int button){
			return button == 0 && leftButtonHeld;
		}
	}

	public class AudioSource : Component {
		public bool isPlaying;

		public void Play(){
			isPlaying = true;
		}
	}

	public class Rigidbody2D : Component {
		public float mass = 1;
	}

	public class PolygonCollider2D : Component {
		public Vector2[] points = new Vector2[0];

		/// <summary>The world-space box around the points.</summary>
		public Bounds bounds {
			get {
				Bounds b = new Bounds ();
				for (int i = 0; i < points.Length; i++) {
					Vector3 p = transform.TransformPoint (points [i]);
					b.min = i == 0 ? p : new Vector3 (Math.Min (b.min.x, p.x), Math.Min (b.min.y, p.y), Math.Min (b.min.z, p.z));
					b.max = i == 0 ? p : new Vector3 (Math.Max (b.max.x, p.x), Math.Max (b.max.y, p.y), Math.Max (b.max.z, p.z));
				}
				return b;
			}
		}
	}

	public struct JointMotor2D {
		public float motorSpeed;
		public float maxMotorTorque;
	}

	public struct JointAngleLimits2D {
		public float min;
		public float max;
	}

	public class HingeJoint2D : Component {
		public Vector2 anchor;
		public Vector2 connectedAnchor;
		public bool enableCollision;
		public JointMotor2D motor;
		public bool useMotor;
		public JointAngleLimits2D limits;
		public bool useLimits;
	}

	public static class Resources {
		/// <summary>Every component of type T in the scene, on inactive objects too.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object {
			List<T> found = new List<T> ();
			foreach (GameObject g in EngineHost.objects) {
				foreach (Component c in g.components) {
					if (c is T) {
						found.Add (c as T);
					}
				}
			}
			return found.ToArray ();
		}
	}

	/// <summary>Log lines go to the standard error, apart from what the player sees.</summary>
	public static class Debug {
		public static void Log(object message){
			Console.Error.WriteLine (message);
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Application {
		/// <summary>The build's scenes: HomeScene is 0, Level_1 to Level_84 are 1 to 84, ComingSoon is 85.</summary>
		static readonly List<string> scenes = BuildList ();
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get { return scenes [loadedLevel]; } }
		public static string persistentDataPath = Directory.CreateDirectory (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "SliceGame")).FullName;

		static List<string> BuildList(){
			List<string> list = new List<string> { "HomeScene" };
			for (int i = 1; i <= 84; i++) {
				list.Add ("Level_" + i);
			}
			list.Add ("ComingSoon");
			return list;
		}

		public static void LoadLevel(string name){
			LoadLevel (scenes.IndexOf (name));
		}

		/// <summary>Unloads the scene's objects, then has the host build the new scene.</summary>
		public static void LoadLevel(int index){
			string name = scenes [index];
			EngineHost.objects.Clear ();
			loadedLevel = index;
			if (EngineHost.sceneLoaded != null) {
				EngineHost.sceneLoaded (name);
			}
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt(string key){
			int value;
			return ints.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value){
			ints [key] = value;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}
