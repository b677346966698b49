/*
 * Drives the map level through the host's clicks and waits and checks the saved keys and loaded
 * level that result. Each test sets "Progress" or "LevelName" in PlayerPrefs and then loads a
 * level through the Play helpers Load, Get and Shown. The tests cover which battles unlock, what
 * appears when a battle and a side are chosen, how Back steps back, and where Start leads.
 */
using UnityEngine;
using Xunit;

public class MapTests : Play {

	MapEvent map { get { return Get<MapEvent>("Map"); } }

	void OpenMap(int progress){
		PlayerPrefs.SetInt("Progress", progress);
		Load("Map");
	}

	[Fact]
	public void BattlesUnlockFromSavedProgress(){
		// Progress 0 and 1 give the same result: only the first battle is open, and the others
		// stay grey with their chains shown.
		foreach(int progress in new[] { 0, 1 }){
			OpenMap(progress);
			Assert.True(Get<MapButton>("SundaVsMajapahit").active);
			Assert.False(Get<MapButton>("VocVsMataram").active);
			Assert.Equal(Color.gray, Get<SpriteRenderer>("SriwijayaVsKerinci").color);
			Assert.True(Shown("SriwijayaVsKerinciChain"));
		}
		// Clicking a locked battle must leave its choice unset.
		Host.Click("VocVsMataram");
		Assert.False(map.mataramVsVOC);
		// At progress 3 both later battles open, turn white and lose their chains.
		OpenMap(3);
		Assert.True(Get<MapButton>("SriwijayaVsKerinci").active);
		Assert.Equal(Color.white, Get<SpriteRenderer>("VocVsMataram").color);
		Assert.False(Shown("VocVsMataramChain"));
	}

	[Fact]
	public void ChoosingABattleShowsItAndHoldsBackDuringTheIntro(){
		OpenMap(1);
		Host.Click("SundaVsMajapahit");
		foreach(string name in new[] { "FlagMajapahit", "FlagSunda", "LabelMajapahit", "LabelSunda", "BannerMajapahitVsSunda", "TitleMajapahitVsSunda" })
			Assert.True(Shown(name), name);
		Assert.Equal("BackgroundDutyCalls", Get<Animation>("Map").played);
		// 1.1 s is 33 frames, by which time the intro has moved on to the title clip.
		Host.Wait(1.1f);
		Assert.Equal("[IN]Title", Get<Animation>("Map").played);
		// Back during the intro is held back, so the battle stays chosen.
		Host.Click("Back");
		Assert.True(map.majapahitVsSunda);
		// After 3.5 s more the intro is over, and Back now closes the battle.
		Host.Wait(3.5f);
		Assert.Equal("[IN]SundaVsMajapahit", Get<Animation>("Map").played);
		Host.Click("Back");
		Assert.False(map.majapahitVsSunda);
		Assert.False(Shown("FlagSunda"));
	}

	[Fact]
	public void BackGoesFromSideToBattleToNothingToMainMenu(){
		OpenMap(1);
		Host.Click("SundaVsMajapahit");
		Host.Wait(5);
		Host.Click("FlagSunda");
		Assert.True(Shown("SideSunda"));
		Assert.True(map.sundaSelected);
		Host.Click("Back");
		Assert.True(map.majapahitVsSunda);
		Assert.False(Shown("SideSunda"));
		Assert.True(Shown("FlagSunda"));
		Host.Click("Back");
		Assert.False(Shown("FlagSunda"));
		// Progress is lowered first so the assert below shows that Back itself writes 1.
		PlayerPrefs.SetInt("Progress", 0);
		Host.Click("Back");
		Assert.Equal(1, PlayerPrefs.GetInt("Progress"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StartStoresTheLevelAndGoesThroughLoadingOnlyForSundaMajapahit(){
		OpenMap(2);
		// With no battle and side chosen, Start stays on the map.
		Host.Click("Start");
		Assert.Equal("Map", Application.loadedLevelName);
		Host.Click("VocVsMataram");
		Host.Click("FlagMataram");
		Host.Click("Start");
		Assert.Equal("[War]MataramVOC - Mataram", Application.loadedLevelName);
		Assert.Equal("[War]MataramVOC - Mataram", PlayerPrefs.GetString("LevelName"));
		Load("Map");
		Host.Click("SundaVsMajapahit");
		Host.Click("FlagMajapahit");
		Host.Click("Start");
		// Only this war passes through LoadingScreen; the Mataram one above loads directly.
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		Assert.Equal("[War]SundaMajapahit - Majapahit", PlayerPrefs.GetString("LevelName"));
	}

	[Fact]
	public void LoadingScreenLoadsTheStoredLevelAfterItsClip(){
		PlayerPrefs.SetString("LevelName", Levels.wars[1]);
		Load("LoadingScreen");
		// The loading clip runs 1.5 s, so at 1 s the level is unchanged, and by 2 s the stored
		// level has loaded.
		Host.Wait(1);
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		Host.Wait(1);
		Assert.Equal(Levels.wars[1], Application.loadedLevelName);
	}
}
