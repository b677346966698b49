/*
 * Plays the first war level through Host, using Play's War, Put and Load helpers. Put moves a unit
 * and runs one frame, so each meeting or base entry is judged on that frame. Random is reseeded at
 * fixed values before spawns and enemy choices so their outcomes repeat from run to run.
 */
using UnityEngine;
using Xunit;

public class WarTests : Play {

	[Fact]
	public void BattleIsFrozenUntilReadyGoThenTheClockRunsOutToALoss(){
		// Load does not wait, so the first 1.5 seconds fall inside the ready-go clip: Escape opens
		// no pause, the clock text holds and Unit1 stays at y -8.
		Load(Levels.wars[0]);
		Host.Escape();
		Assert.False(Shown("Resume"));
		string clock = Get<TextMesh>("Time").text;
		Host.Click("Unit1");
		Host.Click(new Vector2(-1, -4));
		Host.Wait(1.5f);
		Assert.Equal(clock, Get<TextMesh>("Time").text);
		Assert.Equal(-8, Host.Find("Unit1").transform.position.y);
		Host.Wait(3.5f);
		Assert.False(Shown("ReadyGo"));
		Assert.Equal("56", Get<TextMesh>("Time").text);
		Assert.True(Host.Find("Unit1").transform.position.y > -7);
		Host.Wait(57);
		Assert.True(Shown("TryAgain"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTimeAndResumesRestartsOrExits(){
		War();
		Host.Escape();
		Assert.True(Shown("Resume"));
		Assert.Equal(0, Time.timeScale);
		Host.Click("Resume");
		Assert.False(Shown("Pause"));
		Assert.Equal(1, Time.timeScale);
		// Kept so the restart can be shown to build a new Game object.
		GameObject game = Host.Find("Game");
		Host.Escape();
		Host.Click("Restart");
		Assert.Equal(Levels.wars[0], Application.loadedLevelName);
		Assert.NotSame(game, Host.Find("Game"));
		Host.Wait(2.1f);
		Host.Escape();
		Host.Click("Exit");
		Assert.Equal("Map", Application.loadedLevelName);
	}

	[Fact]
	public void AClickSelectsAUnitAndAnotherSendsItWithAMarker(){
		War();
		Host.Click("Unit1");
		Host.Click("Unit2");
		Host.Step();
		Assert.False(Get<Control>("Unit1").toggle.activeSelf);
		Assert.True(Get<Control>("Unit2").toggle.activeSelf);
		Host.Click(new Vector2(2, -4));
		Assert.Equal(new Vector2(2, -4), Get<Control>("Unit2").positionWannabe);
		Host.Step();
		Assert.Equal(3, Get<Animator>("Unit2").GetInteger("AnimState"));
		Vector3 at = Host.Find("Unit2").transform.position;
		Assert.Equal(at.y, at.z);
		Assert.Contains(Loop.objects, o => o.name == "WannabePosition(Clone)" && o.transform.position.x == 2);
		Host.Wait(2.1f);
		Assert.DoesNotContain(Loop.objects, o => o.name == "WannabePosition(Clone)");
		Get<Control>("Unit3").inPrison = true;
		Host.Click("Unit3");
		Assert.False(Get<Control>("Unit3").selected);
	}

	[Fact]
	public void HealthDrainsShowsHidesInPrisonAndRefillsOnBase(){
		War();
		Put("Unit1", -1, -4);
		Host.Wait(1);
		Control unit = Get<Control>("Unit1");
		TextMesh label = Host.Find("Unit1").transform.GetComponentInChildren<TextMesh>();
		// After one second away from the base, health lies in 99.6–99.8, and the label shows the
		// truncated integer, 99 for 99.7.
		Assert.InRange(unit.health, 99.6f, 99.8f);
		Assert.Equal(((int)unit.health).ToString(), label.text);
		unit.inPrison = true;
		Host.Step();
		Assert.Equal(0, label.color.a);
		Put("Unit1", -1, -8);
		Host.Step();
		Assert.True(unit.health > 99.98f);
	}

	[Fact]
	public void SpawnersMakeOneBonusEachAndAUnitTakesIt(){
		Random.InitState(4);
		War();
		Host.Wait(0.2f);
		Transform health = Host.Find("BonusSpawner1").transform, speed = Host.Find("BonusSpawner2").transform;
		Assert.Equal(1, health.childCount);
		Assert.Equal(1, speed.childCount);
		Host.Wait(9);
		// Reseeding with 4 gives the spawn due about 10 seconds in the same seed as the first, so
		// the health spawner again holds one bonus.
		Random.InitState(4);
		Host.Wait(1);
		Assert.Equal(1, health.childCount);
		Control unit = Get<Control>("Unit1");
		// Taking the bonus near (-3, -0.5) removes it and lifts health above 119; the one near (3,
		// -0.5) sets speed to 2 for about 5 seconds.
		Put("Unit1", -3, -0.5f);
		Host.Step();
		Assert.Equal(0, health.childCount);
		Assert.True(unit.health > 119);
		Put("Unit1", 3, -0.5f);
		Host.Step();
		Assert.Equal(2, unit.speed);
		Host.Wait(5.1f);
		Assert.Equal(1, unit.speed);
	}

	[Fact]
	public void EnemiesChooseATargetOnTheirCycleAndTheLastDefends(){
		War();
		Put("Unit1", 0, 0);
		// At health 50, Unit1 becomes the target of Enemy1 or Enemy2 within 3 seconds, while
		// Enemy3 is set to defend.
		Get<Control>("Unit1").health = 50;
		Host.Wait(3);
		Assert.True(Get<AI>("Enemy3").defenceUnit);
		Assert.Contains(new[] { "Enemy1", "Enemy2" }, e => Get<AI>(e).positionWannabe.Equals(new Vector2(0, 0)));
		AI enemy = Get<AI>("Enemy1");
		Put("Enemy1", 0, 2);
		Target(enemy, 0, 0);
		Get<Control>("Unit1").health = 200;
		Target(enemy, 0, 8);
		Get<Control>("Unit1").health = 50;
		// With Unit2 jailed in the enemy prison, an enemy at (2.8, 5) heads for (2.8, 8), where a
		// free unit rescues it; seed 0 gives the same choice.
		Host.Find("EnemyPrison").GetComponent<Prison>().JailBlockCoordinate(Get<Control>("Unit2"));
		Put("Enemy1", 2.8f, 5);
		Target(enemy, 2.8f, 8);
		Get<Control>("Unit1").health = 200;
		Random.InitState(0);
		enemy.GroundCheck();
		Assert.Equal(new Vector2(2.8f, 8), enemy.positionWannabe);
		Put("Unit1", -8, 8);
		Put("Unit3", -7, 8);
		Put("Unit2", -6, 8);
		Put("Enemy1", 0, -4);
		Target(enemy, 0, -8);
	}

	/// <summary>
	/// Reseeds Random with 1 before GroundCheck so the target choice repeats, then checks where the
	/// enemy now wants to go.
	/// </summary>
	static void Target(AI enemy, float x, float y){
		Random.InitState(1);
		enemy.GroundCheck();
		Assert.Equal(new Vector2(x, y), enemy.positionWannabe);
	}

	[Fact]
	public void MeetingsJailTheWeakerAndAFreeUnitRescues(){
		War();
		Put("Unit1", 0, 0);
		Put("Enemy1", 5, 0);
		// At equal health 80 the meeting jails Enemy1 at (-5.2, -8) and sends Unit1 to y -8;
		// Enemy2 at 150 jails Unit2 instead.
		Get<Control>("Unit1").health = Get<AI>("Enemy1").health = 80;
		Put("Enemy1", 0.5f, 0);
		Assert.True(Get<AI>("Enemy1").inPrison);
		Assert.Equal(new Vector2(-5.2f, -8), (Vector2)Host.Find("Enemy1").transform.position);
		Assert.Equal(-8, Host.Find("Unit1").transform.position.y);
		Put("Unit2", 0, 0);
		Put("Enemy2", 5, 0);
		Get<AI>("Enemy2").health = 150;
		Put("Enemy2", 0.5f, 0);
		Control prisoner = Get<Control>("Unit2");
		Assert.True(prisoner.inPrison);
		Assert.Equal(8, Host.Find("Enemy2").transform.position.y);
		// Unit3 reaching the prison block frees Unit2; both land at (0, -8), and a frame later
		// block 0 is no longer reserved.
		Put("Unit3", 2.8f, 8);
		Assert.False(prisoner.inPrison);
		Assert.Equal(new Vector2(0, -8), (Vector2)prisoner.transform.position);
		Assert.Equal(new Vector2(0, -8), (Vector2)Host.Find("Unit3").transform.position);
		Host.Step();
		Assert.False(Host.Find("EnemyPrison").GetComponent<Prison>().prisonBlock[0].reserved);
	}

	[Fact]
	public void FullPrisonGivesTheOriginAndRecordsNothing(){
		War();
		Prison prison = Host.Find("PlayerPrison").GetComponent<Prison>();
		// Three enemies fill the player prison, so jailing Unit1 returns the zero vector and no
		// block records it.
		foreach(string enemy in new[] { "Enemy1", "Enemy2", "Enemy3" })
			prison.JailBlockCoordinate(Get<AI>(enemy));
		Assert.Equal(new Vector3(), prison.JailBlockCoordinate(Get<Control>("Unit1")));
		Assert.All(prison.prisonBlock, b => Assert.Null(b.playerUnit));
	}

	[Fact]
	public void EnteringTheEmptyEnemyBaseWinsAndTheEmptyPlayerBaseLoses(){
		PlayerPrefs.SetInt("Progress", 1);
		War();
		Put("Unit1", 0, 5.5f);
		Put("Unit1", 0, 7);
		Assert.False(Shown("Finish"));
		// Entering the enemy base wins only once all three enemies are moved to x -6; Progress
		// goes from 1 to 2, Resume keeps time stopped, and a later win leaves 3 unchanged.
		for(int i = 1; i <= 3; i++)
			Put("Enemy" + i, -6, 3 * i - 6);
		Put("Unit1", 0, 4);
		Put("Unit1", 0, 7);
		Assert.True(Shown("Finish"));
		Host.Escape();
		Host.Click("Resume");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, PlayerPrefs.GetInt("Progress"));
		PlayerPrefs.SetInt("Progress", 3);
		Put("Unit1", 0, 4);
		Put("Unit1", 0, 7);
		Assert.Equal(3, PlayerPrefs.GetInt("Progress"));
		Host.Click("Finish");
		Assert.Equal("Map", Application.loadedLevelName);
		War();
		for(int i = 1; i <= 3; i++)
			Put("Unit" + i, 6, 3 * i - 6);
		Put("Enemy1", 0, -7);
		Assert.True(Shown("TryAgain"));
		Host.Click("TryAgain");
		Assert.Equal(Levels.wars[0], Application.loadedLevelName);
		Assert.False(Shown("TryAgain"));
		Assert.Equal(3, PlayerPrefs.GetInt("Progress"));
	}
}
