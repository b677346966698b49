// The levels in build order and the prefabs, each set up in code as its scene would hold it: only the
// objects, tags, components and inspector fields that the scripts look up or are given. Art is left
// out; a collider stands for a button's or a unit's sprite.
using System.Reflection;
using UnityEngine;

public static class Levels {

	/// <summary>
	/// Each name is a war followed by the side played; they are registered after the three menu
	/// levels, so they take build indices 3 to 8.
	/// </summary>
	public static readonly string[] wars = { "[War]SundaMajapahit - Majapahit", "[War]SundaMajapahit - Sunda", "[War]MataramVOC - Mataram", "[War]MataramVOC - VOC", "[War]SriwijayaKerinci - Sriwijaya", "[War]SriwijayaKerinci - Kerinci" };

	public static void Register(){
		Application.AddLevel("MainMenu", MainMenu);
		Application.AddLevel("Map", Map);
		Application.AddLevel("LoadingScreen", Loading);
		// Each iteration's war is its own variable, so each builder closes over its own name.
		foreach(string war in wars)
			Application.AddLevel(war, () => War(war));
		// New objects enter the scene as they are made; registering a prefab takes it and its
		// children out again, so only its copies get messages. Radius 0 leaves WannabePosition
		// without a collider.
		Prefab("WannabePosition", null, 0).AddComponent<WannabePositionKillSelf>();
		Prefab("Bonus Health", "Bonus", 0.4f);
		Prefab("Bonus Speed", "Bonus", 0.4f);
	}

	static GameObject Prefab(string name, string tag, float radius){
		GameObject prefab = Make(name, 0, 0, null, tag, radius);
		Resources.Add(name, prefab);
		return prefab;
	}

	static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = null, float radius = 0){
		GameObject o = new GameObject(name);
		// A null tag keeps the default "Untagged".
		o.tag = tag ?? o.tag;
		// Position is set before the parent, and parenting keeps world position, so child
		// coordinates here are world ones, e.g. Resume at (10, 2) under Pause at (10, 0).
		o.transform.position = new Vector2(x, y);
		if(parent != null)
			o.transform.parent = parent.transform;
		// Without a radius there is no collider, so the object neither triggers nor gets
		// OnMouseOver.
		if(radius > 0)
			o.AddComponent<Collider2D>().radius = radius;
		return o;
	}

	/// <summary>
	/// Children of a hidden object are inactive in the hierarchy too, so they cannot be clicked,
	/// and their Awake and Start wait until it is shown.
	/// </summary>
	static GameObject Hidden(GameObject o){
		o.SetActive(false);
		return o;
	}

	static void MainMenu(){
		GameObject events = Make("MainMenuEvent", 0, 0, null, "MainMenuEvent");
		MainMenuEvent menu = events.AddComponent<MainMenuEvent>();
		events.AddComponent<AudioSource>();
		events.AddComponent<MainMenuSettings>();
		// The four buttons lie 2 apart on y with radius 0.8, so their click circles (1.6 across)
		// never overlap.
		menu.menuButton = Make("Menu", 0, 0);
		MenuButton("Continue", 3, menu.menuButton).continueButton = true;
		MenuButton("NewGame", 1, menu.menuButton).newGameButton = true;
		MenuButton("Credits", -1, menu.menuButton).creditButton = true;
		MenuButton("Exit", -3, menu.menuButton).exit = true;
		// OK is a child of Credit, so it can only be clicked while the credits are shown.
		menu.creditShow = Hidden(Make("Credit", 0, 0));
		MenuButton("OK", -5, menu.creditShow).OKButton = true;
		menu.loadShow = Hidden(Make("Loading", 0, 0));
		Make("ButtonTest", 6, -5, null, null, 0.8f).AddComponent<ButtonTest>();
	}

	static MainMenuButton MenuButton(string name, float y, GameObject panel){
		GameObject button = Make(name, 0, y, panel, null, 0.8f);
		button.AddComponent<SpriteRenderer>();
		return button.AddComponent<MainMenuButton>();
	}

	static void Map(){
		GameObject map = Make("Map", 0, 0, null, "Map");
		MapEvent events = map.AddComponent<MapEvent>();
		map.AddComponent<AudioSource>();
		// Records the last clip played, which the tests read.
		map.AddComponent<Animation>();
		map.AddComponent<MapSceneSettings>();
		(events.majapahitVsSundaButton = MapButton("SundaVsMajapahit", -6, 2)).SundaVsMajapahit = true;
		(events.mataramVsVOCButton = Locked("VocVsMataram", 0)).VocVsMataram = true;
		(events.sriwijayaVsKerinciButton = Locked("SriwijayaVsKerinci", 6)).SriwijayaVsKerinci = true;
		// Even indices go left (x = −3) and odd ones right, so each battle's pair (0/1, 2/3, 4/5)
		// sits on opposite sides.
		string[] sides = { "Majapahit", "Sunda", "Mataram", "Voc", "Sriwijaya", "Kerinci" };
		string[] battles = { "MajapahitVsSunda", "MataramVsVOC", "SriwijayaVsKerinci" };
		for(int i = 0; i < sides.Length; i++){
			float x = i % 2 == 0 ? -3 : 3;
			GameObject flag = Hidden(MapButton("Flag" + sides[i], x, -2).gameObject);
			Set(flag.GetComponent<MapButton>(), sides[i], true);
			// Set ignores case, so "flagVoc" finds a field whose name has different casing.
			Set(events, "flag" + sides[i], flag);
			Set(events, "label" + sides[i], Hidden(Make("Label" + sides[i], x, -3.5f)));
			Set(events, "side" + sides[i], Hidden(Make("Side" + sides[i], 0, 0)));
		}
		foreach(string battle in battles){
			// Battle names here put the sides in another order than the button names, e.g.
			// MajapahitVsSunda against SundaVsMajapahit.
			Set(events, "banner" + battle, Hidden(Make("Banner" + battle, 0, 4)));
			Set(events, "title" + battle, Hidden(Make("Title" + battle, 0, 5)));
		}
		MapButton back = MapButton("Back", -8, -5);
		// Tagged so scripts can find the button by tag.
		back.gameObject.tag = "BackButton";
		back.back = true;
		MapButton("Start", 8, -5).mulai = true;
	}

	/// <summary>
	/// Sets an inspector field by its name, as a scene file would.
	/// </summary>
	static void Set(object target, string field, object value){
		// GetField returns null when no such field exists, so a misspelt name throws while the
		// level is being built.
		target.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).SetValue(target, value);
	}

	static MapButton MapButton(string name, float x, float y){
		GameObject button = Make(name, x, y, null, null, 1);
		button.AddComponent<SpriteRenderer>();
		return button.AddComponent<MapButton>();
	}

	/// <summary>
	/// The button starts inactive, and its chain is a child at the same point so it moves and hides
	/// with it.
	/// </summary>
	static MapButton Locked(string name, float x){
		MapButton button = MapButton(name, x, 2);
		button.active = false;
		button.chain = Make(name + "Chain", x, 2, button.gameObject);
		return button;
	}

	static void Loading(){
		GameObject loading = Make("LoadingScreen", 0, 0);
		// After about 45 frames of 1/30 s the clip ends and calls GoodToGo, and only once.
		ClipEnd(loading, 1.5f).atEnd = loading.AddComponent<LoadingScreen>().GoodToGo;
	}

	static ClipEnd ClipEnd(GameObject o, float length){
		ClipEnd clip = o.AddComponent<ClipEnd>();
		clip.length = length;
		return clip;
	}

	/// <summary>
	/// The bases lie 16 apart, about 32 s of walking for a unit; UI buttons stand off the field.
	/// </summary>
	static void War(string level){
		GameObject gameObject = Make("Game", 0, 0, null, "Game");
		Game game = gameObject.AddComponent<Game>();
		// 2 for Sunda–Majapahit, 3 for the other wars; AI difficulty below falls from 3 to 2 to 1
		// along the same wars.
		game.nextProgress = level.StartsWith("[War]SundaMajapahit") ? 2 : 3;
		gameObject.AddComponent<SelectUnit>();
		gameObject.AddComponent<AICenter>().difficulty = level.StartsWith("[War]SundaMajapahit") ? 3 : level.StartsWith("[War]MataramVOC") ? 2 : 1;
		gameObject.AddComponent<SpawnCenter>();
		gameObject.AddComponent<WarSceneSettings>();
		game.timeText = Make("Time", 0, 11).AddComponent<TextMesh>();
		game.readyGo = Make("ReadyGo", 0, 0);
		// The clip counts unscaled time, so it ends even when the time scale is 0.
		ClipEnd(game.readyGo, 2).atEnd = game.readyGo.AddComponent<ReadyGo>().StartTheGame;
		// The win and lose panels stand at x = −10 and the pause panel at x = 10; their buttons
		// are children, so they stay unclickable until their panel is shown.
		game.win = Hidden(Make("Win", -10, 0));
		Make("Finish", -10, 0, game.win, null, 1).AddComponent<WinLoseButton>().finish = true;
		game.lose = Hidden(Make("Lose", -10, -3));
		Make("TryAgain", -10, -3, game.lose, null, 1).AddComponent<WinLoseButton>().tryAgain = true;
		game.pause = Hidden(Make("Pause", 10, 0));
		Make("Resume", 10, 2, game.pause, null, 0.8f).AddComponent<PauseButton>().resume = true;
		Make("Restart", 10, 0, game.pause, null, 0.8f).AddComponent<PauseButton>().restart = true;
		Make("Exit", 10, -2, game.pause, null, 0.8f).AddComponent<PauseButton>().exit = true;
		Make("PlayerBase", 0, -8, null, "PlayerBase", 1.5f).AddComponent<PlayerBase>();
		GameObject enemyBase = Make("EnemyBase", 0, 8, null, "EnemyBase", 1.5f);
		enemyBase.AddComponent<EnemyBase>();
		// Each prison lies 4 to the side of its base.
		Prison("PlayerPrison", -4, -8);
		Prison("EnemyPrison", 4, 8);
		for(int i = 1; i <= 3; i++){
			// Units at x −1, 0, 1 lie at most 1 from their base's centre, less than 1.5 + 0.5, so
			// they overlap it from the first frame.
			Control unit = Unit<Control>("Unit" + i, i - 2, -8, "PlayerUnit");
			unit.toggle = Hidden(Make("Toggle", i - 2, -8, unit.gameObject));
			unit.toggle.AddComponent<UpdateOrderForToogle>();
			unit.gameObject.AddComponent<ClickDetector>();
		}
		for(int i = 1; i <= 3; i++){
			AI ai = Unit<AI>("Enemy" + i, i - 2, 8, "Enemy");
			// Each AI is given the enemy side's own base.
			ai.enemyBase = enemyBase;
			ai.defenceDistance = 4;
		}
		// The two bonus spawners stand midway between the bases.
		Make("BonusSpawner1", -3, 0, null, "BonusSpawner").AddComponent<BonusSpawner>();
		Make("BonusSpawner2", 3, 0, null, "BonusSpawner").AddComponent<BonusSpawner>();
		Make("ButtonTestWar", 10, -10, null, null, 1).AddComponent<ButtonTestWar>();
		// Tagged MainCamera so Camera.main finds it.
		Make("Main Camera", 0, 0, null, "MainCamera").AddComponent<Camera>();
	}

	static void Prison(string name, float x, float y){
		GameObject prison = Make(name, x, y, null, name);
		PrisonBlock[] blocks = new PrisonBlock[3];
		for(int i = 0; i < blocks.Length; i++)
			blocks[i] = Make("PrisonBlock" + (i + 1), x + (i - 1) * 1.2f, y, prison, "PrisonBlock", 0.4f).AddComponent<PrisonBlock>();
		prison.AddComponent<Prison>().prisonBlock = blocks;
	}

	/// <summary>
	/// UpdateOrder comes after the unit's script, so the depth it sets follows that frame's move.
	/// </summary>
	static T Unit<T>(string name, float x, float y, string tag) where T : MonoBehaviour, new() {
		GameObject unit = Make(name, x, y, null, tag, 0.5f);
		unit.AddComponent<Animator>();
		T script = unit.AddComponent<T>();
		unit.AddComponent<UpdateOrder>();
		// A child with a TextMesh, so Show prints each unit's health text.
		GameObject health = Make("Health", x, y, unit);
		health.AddComponent<TextMesh>();
		health.AddComponent<Health>();
		return script;
	}
}

/// <summary>
/// Stands for a clip that plays in unscaled time and calls its animation event when it ends.
/// </summary>
public class ClipEnd : MonoBehaviour {
	public float length;
	public System.Action atEnd;

	/// <summary>
	/// Counts down each Update after Start, and clears atEnd after one call so it fires once; after
	/// that the length keeps falling with no effect.
	/// </summary>
	void Update(){
		length -= Time.unscaledDeltaTime;
		if(length <= 0 && atEnd != null){
			atEnd();
			atEnd = null;
		}
	}
}
