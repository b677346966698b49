// Stands in for the Unity engine; not Unity's code, but written from what the scripts in src/ call.
// Plain values, and the components that only hold what they are set to: nothing draws, plays
// sound or reads a device.
using System.Collections.Generic;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y){
		this.x = x;
		this.y = y;
	}

	public static float Distance(Vector2 a, Vector2 b){
		return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta){
		float distance = Distance(current, target);
		if(distance <= maxDistanceDelta || distance == 0)
			return target;
		return new Vector2(current.x + (target.x - current.x) / distance * maxDistanceDelta, current.y + (target.y - current.y) / distance * maxDistanceDelta);
	}

	public static implicit operator Vector3(Vector2 v){
		return new Vector3(v.x, v.y, 0);
	}

	public static implicit operator Vector2(Vector3 v){
		return new Vector2(v.x, v.y);
	}
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z){
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

	public static Vector3 operator +(Vector3 a, Vector3 b){
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3 operator -(Vector3 a, Vector3 b){
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}
}

public struct Quaternion {
	public static Quaternion identity { get { return new Quaternion(); } }
}

public static class Mathf {
	public static float Abs(float f){
		return System.Math.Abs(f);
	}
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a){
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
}

/// <summary>
/// A circle of the set radius round the object's position, for triggers and mouse hits.
/// </summary>
public class Collider2D : Component {
	public float radius = 0.5f;
}

public class TextMesh : Component {
	public string text;
	public Color color = Color.white;
}

public class SpriteRenderer : Component {
	public Color color = Color.white;
}

public class Animator : Component {
	readonly Dictionary<string, int> integers = new Dictionary<string, int>();

	public void SetInteger(string name, int value){
		integers[name] = value;
	}

	public int GetInteger(string name){
		int value;
		integers.TryGetValue(name, out value);
		return value;
	}
}

/// <summary>
/// Remembers the clip last played.
/// </summary>
public class Animation : Component {
	public string played;

	public void Play(string animation){
		played = animation;
	}
}

/// <summary>
/// Counts its plays.
/// </summary>
public class AudioSource : Component {
	public int plays;

	public void Play(){
		plays++;
	}
}

/// <summary>
/// Screen and world points are one: the same plain mapping as the mouse hit test.
/// </summary>
public class Camera : Component {
	public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }

	public Vector3 ScreenToWorldPoint(Vector3 position){
		return position;
	}
}

}
