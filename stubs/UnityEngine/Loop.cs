// Stands in for the Unity engine; not Unity's code, but written from what the scripts in src/ call.
// The frame loop that calls the scripts' messages, with its clock, triggers, mouse and keys.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

/// <summary>
/// The host steps frames; each frame: Awake/Start for newly active behaviours, triggers, mouse,
/// Update, coroutines, destroys, a pending level load.
/// </summary>
public static class Loop {
	internal static readonly List<GameObject> scene = new List<GameObject>();
	internal static readonly List<GameObject> doomed = new List<GameObject>();
	static readonly List<(MonoBehaviour owner, IEnumerator body, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
	static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
	static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
	static float time;

	/// <summary>
	/// The objects of the loaded level, in the order they were made.
	/// </summary>
	public static IReadOnlyList<GameObject> objects { get { return scene; } }

	public static void Step(float seconds){
		Time.unscaledDeltaTime = seconds;
		Time.deltaTime = seconds * Time.timeScale;
		time += Time.deltaTime;
		MonoBehaviour[] fresh = Behaviours();
		foreach(MonoBehaviour b in fresh)
			if(!b.awoken && Live(b)){
				b.awoken = true;
				Call(b, "Awake", null);
			}
		foreach(MonoBehaviour b in fresh)
			if(!b.started && Live(b)){
				b.started = true;
				Call(b, "Start", null);
			}
		Triggers();
		Vector2 mouse = Input.mousePosition;
		foreach(GameObject o in scene.ToArray())
			if(o.activeInHierarchy && o.GetComponent<Collider2D>() is Collider2D c && Vector2.Distance(o.transform.position, mouse) <= c.radius)
				Send(o, "OnMouseOver", null);
		foreach(MonoBehaviour b in Behaviours())
			if(b.started)
				Call(b, "Update", null);
		foreach(var routine in routines.ToArray())
			if(!routine.owner.gameObject.inScene)
				routines.Remove(routine);
			else if(time >= routine.at){
				routines.Remove(routine);
				Run(routine.owner, routine.body);
			}
		Input.Clear();
		foreach(GameObject o in doomed){
			o.transform.parent = null;
			Leave(o);
		}
		doomed.Clear();
		Application.LoadPending();
	}

	/// <summary>
	/// Clears the scene and every engine state, for a fresh start of the host.
	/// </summary>
	public static void Reset(){
		Clear();
		time = 0;
		Time.timeScale = 1;
		Input.Clear();
		Input.mousePosition = new Vector3();
		Application.levels.Clear();
		Application.pending = Application.loadedLevelName = null;
		Application.hasQuit = false;
		Resources.prefabs.Clear();
	}

	internal static void Clear(){
		foreach(GameObject o in scene)
			o.inScene = false;
		scene.Clear();
		doomed.Clear();
		routines.Clear();
		touching.Clear();
	}

	/// <summary>
	/// Takes the object and its children out of the scene.
	/// </summary>
	internal static void Leave(GameObject o){
		o.inScene = false;
		scene.Remove(o);
		foreach(Transform child in o.transform.children)
			Leave(child.gameObject);
	}

	/// <summary>
	/// Runs the coroutine at once up to its next yield.
	/// </summary>
	internal static void Run(MonoBehaviour owner, IEnumerator body){
		if(body.MoveNext())
			routines.Add((owner, body, time + ((body.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	static MonoBehaviour[] Behaviours(){
		return scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
	}

	static bool Live(MonoBehaviour b){
		return b.gameObject.inScene && b.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Pairs of active colliders that start to overlap get Enter, that go on overlapping Stay, and
	/// that part, or lose an object, Exit; each goes to both objects, with the other's collider.
	/// </summary>
	static void Triggers(){
		Collider2D[] all = scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToArray();
		HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
		for(int i = 0; i < all.Length; i++)
			for(int j = i + 1; j < all.Length; j++)
				if(Vector2.Distance(all[i].transform.position, all[j].transform.position) < all[i].radius + all[j].radius)
					now.Add((all[i], all[j]));
		foreach(var pair in touching)
			if(!now.Contains(pair))
				Both(pair, "OnTriggerExit2D");
		foreach(var pair in now)
			Both(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
		touching = now;
	}

	static void Both((Collider2D a, Collider2D b) pair, string message){
		Send(pair.a.gameObject, message, pair.b);
		Send(pair.b.gameObject, message, pair.a);
	}

	static void Send(GameObject o, string message, object argument){
		foreach(MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
			if(b.started)
				Call(b, message, argument);
	}

	/// <summary>
	/// Calls the message by name, private methods included, on a behaviour of an active object.
	/// </summary>
	static void Call(MonoBehaviour b, string message, object argument){
		if(!Live(b))
			return;
		var key = (b.GetType(), message);
		MethodInfo method;
		if(!methods.TryGetValue(key, out method))
			methods[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if(method != null)
			method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
	}
}

public static class Time {
	public static float timeScale = 1;
	/// <summary>The frame's time times timeScale.</summary>
	public static float deltaTime { get; internal set; }
	public static float unscaledDeltaTime { get; internal set; }
}

public enum KeyCode { Escape }

/// <summary>
/// The host sets a click or a key for one frame.
/// </summary>
public static class Input {
	static bool clicked;
	static KeyCode? pressed;

	public static Vector3 mousePosition { get; internal set; }

	public static bool GetMouseButtonDown(int button){
		return button == 0 && clicked;
	}

	public static bool GetKeyDown(KeyCode key){
		return pressed == key;
	}

	public static void Click(Vector3 at){
		mousePosition = at;
		clicked = true;
	}

	public static void Press(KeyCode key){
		pressed = key;
	}

	internal static void Clear(){
		clicked = false;
		pressed = null;
	}
}

}
