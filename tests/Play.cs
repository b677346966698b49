using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test boots the host at the main menu, on its own PlayerPrefs file, with Random seeded.
/// </summary>
public abstract class Play : System.IDisposable {

	protected Play(){
		PlayerPrefs.path = Path.GetTempFileName();
		Random.InitState(1);
		Host.Boot();
	}

	public void Dispose(){
		File.Delete(PlayerPrefs.path);
	}

	protected static T Get<T>(string name) where T : class {
		return Host.Find(name).GetComponent<T>();
	}

	protected static bool Shown(string name){
		return Host.Find(name) != null;
	}

	/// <summary>
	/// Loads the level and runs its first frame.
	/// </summary>
	protected static void Load(string level){
		Application.LoadLevel(level);
		Host.Step();
		Host.Step();
	}

	/// <summary>
	/// A war level after its ready-go clip.
	/// </summary>
	protected static void War(){
		Load(Levels.wars[0]);
		Host.Wait(2.1f);
	}

	/// <summary>
	/// Sets a unit down at a point, where it stays; one frame passes.
	/// </summary>
	protected static void Put(string unit, float x, float y){
		Host.Find(unit).transform.position = new Vector2(x, y);
		if(Get<Control>(unit) is Control control)
			control.positionWannabe = new Vector2(x, y);
		else
			Get<AI>(unit).positionWannabe = new Vector2(x, y);
		Host.Step();
	}
}
