// The host's part on the stand-in engine: starts at level 0, steps frames of 1/30 s, turns typed
// commands into mouse and key input and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Wait turns seconds into whole frames, e.g. 1.1 s × 30 = 33 steps.
	/// </summary>
	public const float Frame = 1f / 30;
	/// <summary>
	/// Starts as a null writer so tests that call Boot and Step print nothing; Main swaps in the
	/// console.
	/// </summary>
	static TextWriter output = TextWriter.Null;
	/// <summary>
	/// The last level name printed; Boot sets it to null so the first loaded level is always
	/// printed.
	/// </summary>
	static string level;

	static void Main(){
		// Makes float.TryParse in Run and the "0.##" formats in Show use '.' on every machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		output = Console.Out;
		Boot();
		Run(Console.In);
	}

	public static void Boot(){
		// Reset must come before Register, because it empties the level list and prefabs that
		// Register fills.
		Loop.Reset();
		Levels.Register();
		level = null;
		Application.LoadLevel(0);
		// LoadLevel(0) only marks MainMenu as pending; this step builds it at its end, and the new
		// objects get Awake and Start on the following step.
		Step();
	}

	public static void Step(){
		Loop.Step(Frame);
		// Checked after the step because a pending load takes effect at its end.
		if(Application.loadedLevelName != level)
			output.WriteLine("level " + (level = Application.loadedLevelName));
	}

	public static void Wait(float seconds){
		// Stops early on quit; a time under half a frame, e.g. 0.01 s, rounds to no steps.
		for(int i = (int)Math.Round(seconds / Frame); i > 0 && !Application.hasQuit; i--)
			Step();
	}

	/// <summary>
	/// A click at a world point, for one frame.
	/// </summary>
	public static void Click(Vector2 at){
		// The click flag is cleared at the end of this step, so scripts see the button down for
		// exactly one frame, while the mouse position stays.
		Input.Click(at);
		Step();
	}

	public static void Click(string name){
		// Aims at the object's centre, so every active collider covering that point gets
		// OnMouseOver too.
		Click(Find(name).transform.position);
	}

	public static void Escape(){
		Input.Press(KeyCode.Escape);
		Step();
	}

	/// <summary>
	/// The first active object of that name, or null.
	/// </summary>
	public static GameObject Find(string name){
		// Objects are in creation order, so when names repeat the earliest active one wins.
		return Loop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	static void Run(TextReader input){
		string line;
		while(!Application.hasQuit && (line = input.ReadLine()) != null){
			string command = line.Trim();
			// Splitting into at most two parts keeps spaces inside a name.
			string[] words = command.Split(' ', 2);
			string rest = words.Length > 1 ? words[1].Trim() : "";
			string[] xy = rest.Split(' ');
			float x, y;
			// A pair of numbers is tried as a point first; "click Start" gives one word in xy and
			// falls through to the name lookup.
			if(words[0] == "click" && xy.Length == 2 && float.TryParse(xy[0], out x) && float.TryParse(xy[1], out y))
				Click(new Vector2(x, y));
			else if(words[0] == "click" && Find(rest) is GameObject target)
				Click(target.transform.position);
			else if(command == "key escape")
				Escape();
			else if(words[0] == "wait" && float.TryParse(rest, out x))
				Wait(x);
			else if(command == "show")
				output.Write(Show());
			else
				output.WriteLine("? " + line + " (commands: click NAME, click X Y, key escape, wait SECONDS, show; names: the active objects)");
		}
	}

	/// <summary>
	/// The loaded level, then a line for each active object.
	/// </summary>
	public static string Show(){
		// Objects are listed in creation order, positions are rounded to two decimals, and each
		// component's details are appended when the object has it.
		StringBuilder screen = new StringBuilder("screen of " + Application.loadedLevelName + "\n");
		foreach(GameObject o in Loop.objects.Where(o => o.activeInHierarchy)){
			Vector3 p = o.transform.position;
			screen.AppendFormat("  {0} at ({1:0.##}, {2:0.##})", o.name, p.x, p.y);
			if(o.GetComponent<TextMesh>() is TextMesh text)
				screen.AppendFormat(" text \"{0}\" {1}", text.text, Rgba(text.color));
			if(o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
				screen.Append(" " + Rgba(sprite.color));
			if(o.GetComponent<Animator>() is Animator animator)
				screen.Append(" AnimState " + animator.GetInteger("AnimState"));
			if(o.GetComponent<Animation>() is Animation animation)
				screen.Append(" clip " + animation.played);
			if(o.GetComponent<AudioSource>() is AudioSource audio)
				screen.Append(" sounds " + audio.plays);
			screen.Append("\n");
		}
		return screen.ToString();
	}

	static string Rgba(Color c){
		return string.Format("colour ({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a);
	}
}
