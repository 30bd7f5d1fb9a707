// Plain stand-in for the game engine: only the members that the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;

	/// <summary>
	/// Unity delays Destroy until after the current frame and also destroys components. Here a
	/// GameObject leaves the scene at once, and any other object passed in is ignored.
	/// </summary>
	public static void Destroy (Object obj) {
		GameObject g = obj as GameObject;
		if(g != null){
			g.destroyed = true;
			Engine.objects.Remove(g);
		}
	}

	public static void DontDestroyOnLoad (Object target) {
		Component c = target as Component;
		(c != null ? c.gameObject : (GameObject)target).kept = true;
	}

	public static Object FindObjectOfType (Type type) =>
		Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

	/// <summary>
	/// Unity copies child objects too and calls Awake on the copy inside Instantiate. This copies
	/// only the object's own components, shallowly, and their Awake waits for the next
	/// Engine.Frame.
	/// </summary>
	public static Object Instantiate (Object original) {
		GameObject from = (GameObject)original;
		GameObject copy = new GameObject(from.name + "(Clone)");
		copy.components.Clear();
		foreach(Component c in from.components){
			Component k = (Component)c.MemberwiseClone();
			k.gameObject = copy;
			copy.components.Add(k);
		}
		copy.transform = copy.GetComponent<Transform>();
		return copy;
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public Animation animation => GetComponent<Animation>();
	public T GetComponent<T> () where T : class => gameObject.GetComponent<T>();
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;

	public void InvokeRepeating (string methodName, float time, float repeatRate) =>
		Engine.invokes.Add(new Engine.Call { target = this, method = methodName, next = Engine.time + time, rate = repeatRate });
}

public class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool destroyed, kept;
	public Transform transform;
	public bool activeSelf { get; private set; } = true;
	public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public T AddComponent<T> () where T : Component, new() {
		T c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public T GetComponent<T> () where T : class => components.OfType<T>().FirstOrDefault();
	public void SetActive (bool value) => activeSelf = value;
	public static GameObject Find (string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

	/// <summary>
	/// Unity's SendMessage reports an error when no component has the method. Here a missing
	/// receiver is simply skipped.
	/// </summary>
	public void SendMessage (string methodName) {
		foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, methodName);
	}
}

public class Transform : Component {
	public Transform parent;
	/// <summary>
	/// Fixed at (0, 0, 1) here, whereas Unity derives it from the transform's rotation.
	/// </summary>
	public Vector3 forward => new Vector3(0, 0, 1);
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public float mass = 1;
	/// <summary>
	/// Changes velocity at once by force / mass × deltaTime, while Unity applies forces during its
	/// physics step.
	/// </summary>
	public void AddForce (Vector3 force) => velocity = velocity + force / mass * Time.deltaTime;
}

public class Animation : Behaviour {
	public bool isPlaying;
	public void Play () => isPlaying = true;
}

public class GUIText : Behaviour {
	public string text = "";
}

public class GUITexture : Behaviour {
	public Texture texture;
	public Rect pixelInset;

	public bool HitTest (Vector2 p) =>
		p.x >= pixelInset.x && p.x <= pixelInset.x + pixelInset.width && p.y >= pixelInset.y && p.y <= pixelInset.y + pixelInset.height;
}

public class Texture : Object {
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator * (float d, Vector3 a) => a * d;
	public static Vector3 operator / (Vector3 a, float d) => a * (1 / d);
	public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public float sqrMagnitude => Dot(this, this);
	public float magnitude => (float)Math.Sqrt(sqrMagnitude);
	public Vector3 normalized => magnitude > 0 ? this / magnitude : this;
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	public static Touch[] touches = new Touch[0];
	public static int touchCount => touches.Length;
	public static Touch GetTouch (int index) => touches[index];
}

// Kept in memory only.
public static class PlayerPrefs {
	public static Dictionary<string, object> values = new Dictionary<string, object>();
	public static int GetInt (string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
	public static float GetFloat (string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
	public static string GetString (string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
	public static void SetInt (string key, int value) => values[key] = value;
	public static void SetFloat (string key, float value) => values[key] = value;
	public static void SetString (string key, string value) => values[key] = value;
	public static bool HasKey (string key) => values.ContainsKey(key);
	public static void Save () {}
	public static void DeleteAll () => values.Clear();
}

public static class Screen {
	/// <summary>
	/// Fixed at 800 here, whereas Unity reports the actual screen width.
	/// </summary>
	public static int width = 800;
}

public static class Mathf {
	public static float Round (float f) => (float)Math.Round(f);
	public static int RoundToInt (float f) => (int)Math.Round(f);
}

public static class Time {
	public static float timeScale = 1;
	public static float deltaTime;
}

public static class Application {
	public static string loadedLevelName { get; private set; }

	// Destroys every object not kept by DontDestroyOnLoad, then builds the scene registered under that name.
	public static void LoadLevel (string name) {
		foreach(GameObject g in Engine.objects.Where(g => !g.kept).ToList()) Object.Destroy(g);
		loadedLevelName = name;
		// The new scene is built during this call, while Unity finishes a level load on a later
		// frame.
		if(Engine.scenes.TryGetValue(name, out Action build)) build();
	}
}

public static class Handheld {
	public static void StartActivityIndicator () => Console.WriteLine("activity indicator started");
}

// The leaderboard and sign-in: there is no account here, so both answer false.
public static class Social {
	public static LocalUser localUser = new LocalUser();

	public static void ReportScore (long score, string board, Action<bool> callback) {
		Console.WriteLine("leaderboard " + board + ": score " + score + " (not signed in)");
		callback(false);
	}
}

public class LocalUser {
	public void Authenticate (Action<bool> callback) {
		Console.WriteLine("sign-in tried: no account here");
		callback(false);
	}
}

// Runs the frames: the scene's objects, the scene builders and the repeating invokes.
public static class Engine {
	public static List<GameObject> objects = new List<GameObject>();
	public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	internal static List<Call> invokes = new List<Call>();
	internal static double time;

	internal class Call {
		public MonoBehaviour target;
		public string method;
		public double next;
		public float rate;
	}

	// A prefab is kept out of the scene until Instantiate copies it in.
	public static GameObject Prefab (string name) {
		GameObject g = new GameObject(name);
		objects.Remove(g);
		return g;
	}

	/// <summary>
	/// Unity can run FixedUpdate zero or several times per frame. Here every frame runs it exactly
	/// once, with a fixed 0.02 s step scaled by timeScale, so a timeScale of 0 also stops the
	/// invokes.
	/// </summary>
	public static void Frame () {
		Time.deltaTime = 0.02f * Time.timeScale;
		time += Time.deltaTime;
		List<MonoBehaviour> fresh;
		while((fresh = Live().Where(b => !b.awoken).ToList()).Count > 0)
			foreach(MonoBehaviour b in fresh){ b.awoken = true; Send(b, "Awake"); }
		foreach(MonoBehaviour b in Live().Where(b => !b.started).ToList()){ b.started = true; Send(b, "Start"); }
		List<MonoBehaviour> started = Live().Where(b => b.started).ToList();
		foreach(MonoBehaviour b in started) Send(b, "FixedUpdate");
		foreach(MonoBehaviour b in started) Send(b, "Update");
		foreach(Call c in invokes.ToList())
			for(; c.next <= time + 1e-6; c.next += c.rate) Send(c.target, c.method);
		invokes.RemoveAll(c => c.target.gameObject.destroyed);
	}

	static IEnumerable<MonoBehaviour> Live () =>
		objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled);

	// Messages are found by name, private ones and those of base classes included.
	internal static void Send (MonoBehaviour b, string message) {
		if(!b.enabled || !b.gameObject.activeInHierarchy) return;
		for(Type t = b.GetType(); t != null; t = t.BaseType){
			MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if(m != null){ m.Invoke(b, null); return; }
		}
	}
}

}
