// Stands in for the Unity engine; not Unity's code, but written from what the scripts in src/ call.
// Levels, saved preferences, prefabs, random numbers and the screen.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

/// <summary>
/// Levels are the ones the host registered, in build order; a load takes effect at the end of the
/// frame, when the old level's objects go and the level's builder sets up the new one.
/// </summary>
public static class Application {
	internal static readonly List<(string name, System.Action build)> levels = new List<(string, System.Action)>();
	internal static string pending;

	public static string loadedLevelName { get; internal set; }
	public static bool hasQuit { get; internal set; }

	public static void AddLevel(string name, System.Action build){
		levels.Add((name, build));
	}

	public static void LoadLevel(string name){
		if(levels.Any(l => l.name == name))
			pending = name;
		else
			MonoBehaviour.print("Level '" + name + "' is not in the build");
	}

	public static void LoadLevel(int index){
		LoadLevel(index >= 0 && index < levels.Count ? levels[index].name : index.ToString());
	}

	public static float GetStreamProgressForLevel(string name){
		return levels.Any(l => l.name == name) ? 1 : 0;
	}

	public static void Quit(){
		hasQuit = true;
	}

	internal static void LoadPending(){
		if(pending == null)
			return;
		loadedLevelName = pending;
		pending = null;
		Loop.Clear();
		levels.First(l => l.name == loadedLevelName).build();
	}
}

/// <summary>
/// Keys live in a plain file, a line each, so they outlast a restart; a missing key reads 0 or "".
/// </summary>
public static class PlayerPrefs {
	static string file = "PlayerPrefs.txt";
	static Dictionary<string, string> keys;

	public static string path {
		get { return file; }
		set { file = value; keys = null; }
	}

	static Dictionary<string, string> Keys(){
		if(keys == null)
			keys = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(l => l[0], l => l[1]) : new Dictionary<string, string>();
		return keys;
	}

	public static int GetInt(string key){
		int value;
		int.TryParse(GetString(key), out value);
		return value;
	}

	public static void SetInt(string key, int value){
		SetString(key, value.ToString());
	}

	public static string GetString(string key){
		string value;
		return Keys().TryGetValue(key, out value) ? value : "";
	}

	public static void SetString(string key, string value){
		Keys()[key] = value;
		File.WriteAllLines(file, keys.Select(k => k.Key + "\t" + k.Value));
	}
}

/// <summary>
/// Gives the prefabs that the host registered by name.
/// </summary>
public static class Resources {
	internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	public static Object Load(string path){
		GameObject prefab;
		prefabs.TryGetValue(path, out prefab);
		return prefab;
	}

	/// <summary>
	/// The prefab leaves the scene; only its copies take part.
	/// </summary>
	public static void Add(string path, GameObject prefab){
		Loop.Leave(prefab);
		prefabs[path] = prefab;
	}
}

public static class Random {
	static System.Random generator = new System.Random();

	public static void InitState(int seed){
		generator = new System.Random(seed);
	}

	/// <summary>
	/// A value between the bounds, in either order.
	/// </summary>
	public static float Range(float a, float b){
		return a + (b - a) * (float)generator.NextDouble();
	}
}

public enum ScreenOrientation { Portrait, LandscapeLeft }

public static class Screen {
	public static ScreenOrientation orientation;
}

}
