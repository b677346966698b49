/*
 * Clicks the main menu's buttons and sends Escape through Host, starting from the fresh menu and
 * PlayerPrefs file that Play sets up. Each test then checks what the action left behind: the
 * loaded level, the Progress preference, a sprite colour, sound plays, the quit flag or the screen
 * orientation.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void NewGameSetsProgressShowsLoadingAndOpensMap(){
		Host.Step();
		// Taken before the click, while the menu is still the loaded level.
		GameObject loading = Get<MainMenuEvent>("MainMenuEvent").loadShow;
		Host.Click("NewGame");
		Assert.True(loading.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Progress"));
		Assert.Equal("Map", Application.loadedLevelName);
	}

	[Fact]
	public void ContinueIsGreyAtOneAndOpensMapAtTwoAfterARestart(){
		// Progress is set before Boot so the rebooted menu reads it; at 1, Continue is grey and
		// clicking it leaves the menu loaded.
		PlayerPrefs.SetInt("Progress", 1);
		Host.Boot();
		Host.Click("Continue");
		Assert.Equal(Color.gray, Get<SpriteRenderer>("Continue").color);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		PlayerPrefs.SetInt("Progress", 2);
		PlayerPrefs.path = PlayerPrefs.path;
		Host.Boot();
		Host.Click("Continue");
		Assert.Equal("Map", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsSwapsWithTheMenu(){
		Host.Click("Credits");
		Assert.True(Shown("OK"));
		Assert.False(Shown("Menu"));
		Host.Click("OK");
		Assert.True(Shown("Menu"));
		Assert.False(Shown("Credit"));
	}

	[Fact]
	public void ExitAndEscapeQuitAndAClickSounds(){
		// One click on an arbitrary point plays the click sound once and quits nothing.
		Host.Click(new Vector2(-5, 5));
		Assert.Equal(1, Get<AudioSource>("MainMenuEvent").plays);
		Assert.False(Application.hasQuit);
		Host.Click("Exit");
		Assert.True(Application.hasQuit);
		Host.Boot();
		Host.Escape();
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void OrientationIsLandscapeInMenuAndMapAndPortraitInWar(){
		Host.Step();
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Load(Levels.wars[2]);
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Load("Map");
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}

	[Fact]
	public void TestButtonsLoadTheFirstTwoLevels(){
		Host.Click("ButtonTest");
		Assert.Equal("Map", Application.loadedLevelName);
		Load(Levels.wars[0]);
		Host.Click("ButtonTestWar");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
