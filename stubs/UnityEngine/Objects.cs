// Stands in for the Unity engine; not Unity's code, but written from what the scripts in src/ call.
// Objects, components, the transform tree and the behaviour base class.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	public string name;

	/// <summary>
	/// Copies a GameObject with its components' field values and its children into the scene.
	/// </summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
		GameObject copy = ((GameObject)original).Copy(original.name + "(Clone)");
		copy.transform.position = position;
		return copy;
	}

	/// <summary>
	/// The object and its children leave the scene at the end of the frame.
	/// </summary>
	public static void Destroy(Object obj){
		Loop.doomed.Add((GameObject)obj);
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public readonly Transform transform;
	internal readonly List<Component> components = new List<Component>();
	internal bool inScene = true;
	bool active = true;

	public GameObject(string name){
		this.name = name;
		transform = AddComponent<Transform>();
		Loop.scene.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

	public void SetActive(bool value){
		active = value;
	}

	public T AddComponent<T>() where T : Component, new() {
		return (T)Add(new T());
	}

	Component Add(Component component){
		component.gameObject = this;
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() where T : class {
		return components.OfType<T>().FirstOrDefault();
	}

	/// <summary>
	/// Active objects only, in the order they were made.
	/// </summary>
	public static GameObject[] FindGameObjectsWithTag(string tag){
		return Loop.scene.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public static GameObject FindGameObjectWithTag(string tag){
		return FindGameObjectsWithTag(tag).FirstOrDefault();
	}

	internal GameObject Copy(string copyName){
		GameObject copy = new GameObject(copyName);
		copy.tag = tag;
		copy.active = active;
		copy.transform.position = transform.position;
		foreach(Component component in components)
			if(!(component is Transform))
				copy.Add(component.Clone());
		foreach(Transform child in transform.children)
			child.gameObject.Copy(child.gameObject.name).transform.parent = copy.transform;
		return copy;
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }

	public T GetComponent<T>() where T : class {
		return gameObject.GetComponent<T>();
	}

	/// <summary>
	/// This object first, then up its parents.
	/// </summary>
	public T GetComponentInParent<T>() where T : class {
		for(Transform t = transform; t != null; t = t.parent){
			T found = t.GetComponent<T>();
			if(found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// This object first, then down its children.
	/// </summary>
	public T GetComponentInChildren<T>() where T : class {
		T found = GetComponent<T>();
		foreach(Transform child in transform.children)
			found = found ?? child.GetComponentInChildren<T>();
		return found;
	}

	internal virtual Component Clone(){
		return (Component)MemberwiseClone();
	}
}

/// <summary>
/// A world position; children move with their parent, and a new parent keeps the world position.
/// </summary>
public class Transform : Component {
	Vector3 world;
	Transform up;
	internal readonly List<Transform> children = new List<Transform>();

	public Vector3 position {
		get { return world; }
		set { Move(value - world); }
	}

	void Move(Vector3 by){
		world = world + by;
		foreach(Transform child in children)
			child.Move(by);
	}

	public Transform parent {
		get { return up; }
		set {
			if(up != null)
				up.children.Remove(this);
			up = value;
			if(up != null)
				up.children.Add(this);
		}
	}

	public int childCount { get { return children.Count; } }
}

/// <summary>
/// Its messages (Awake, Start, Update, triggers, OnMouseOver) are called by name from the Loop.
/// </summary>
public class MonoBehaviour : Component {
	internal bool awoken, started;

	public void StartCoroutine(IEnumerator routine){
		Loop.Run(this, routine);
	}

	public static void print(object message){
		System.Console.Error.WriteLine(message);
	}

	internal override Component Clone(){
		MonoBehaviour copy = (MonoBehaviour)base.Clone();
		copy.awoken = copy.started = false;
		return copy;
	}
}

/// <summary>
/// Counts scaled time, so a time scale of 0 holds the coroutine.
/// </summary>
public class WaitForSeconds {
	internal readonly float seconds;

	public WaitForSeconds(float seconds){
		this.seconds = seconds;
	}
}

}
