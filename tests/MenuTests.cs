/*
 * Each test sets saved progress through SaveLoad and calls Reload so MainMenu reads it, then
 * drives the menu with press and escape actions. The returned screen lists open canvases in order
 * after "canvases:" and shows item states in brackets. A trailing newline in an expected string
 * therefore fixes which canvas is last. Scene changes are checked through
 * Application.loadedLevelName or loadedLevel, settings through SaveLoad or the engine values they
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void StageListShowsSavedStarsAndOpensTheStageAfterAPassedOne() {
		SaveLoad.SetPassed("Village1");
		SaveLoad.SetStars("Village1", 3);
		SaveLoad.SetPassed("Village2");
		SaveLoad.SetStars("Village2", 1);
		SaveLoad.addCoins(40);
		Reload();
		// Saved stars sum across stages: 3 + 1 = 4.
		Assert.Contains("GStarTxt=4", Do("wait 0"));
		Assert.Contains("coinTXT=40", Do("wait 0"));
		string screen = Do("press MenuController gotoPlayMenu", "press MenuController gotoLevel1");
		// Village3 opens because Village2 is passed, and Village4 stays locked because Village3 is
		// not.
		Assert.Contains("Village1(Open,threeStars) Village2(Open,oneStar) Village3(Open) Village4(Locked)", screen);
	}

	[Fact]
	public void WorldBadgeIsClearedOnceTheStageListIsSeen() {
		// The New badge lasts until the World1 stage list is shown; clearing it is saved, as the
		// later reload proves.
		Assert.Contains("World1(World1,New)", Do("press MenuController gotoPlayMenu"));
		Do("press MenuController gotoLevel1");
		Assert.Contains("World1(World1)", Do("escape"));
		Reload();
		Assert.Contains("World1(World1)", Do("press MenuController gotoPlayMenu"));
	}

	[Fact]
	public void EscapeClosesDialogsFirstThenTheTopLayerThenOffersToExit() {
		Do("press MenuController gotoSettings", "press MenuController ShowResetter");
		Assert.Contains("canvases: Coins, Settings, Resetter", Do("wait 0"));
		// Escape first closes the Resetter dialog, then the Settings layer back to FirstMenu; on
		// FirstMenu it offers the exit dialog.
		Assert.Contains("canvases: Coins, Settings\n", Do("escape"));
		Assert.Contains("canvases: Coins, FirstMenu\n", Do("escape"));
		Do("press MenuController gotoPlayMenu", "press MenuController gotoTutorial");
		Assert.Contains("canvases: Coins, PlayCanvas\n", Do("escape"));
		Assert.Contains("canvases: Coins, FirstMenu\n", Do("escape"));
		Assert.Contains("Exitter", Do("escape"));
		Assert.DoesNotContain("Exitter", Do("press MenuController Exit false"));
		Do("escape");
		Assert.Equal("quit", Do("press MenuController Exit true"));
	}

	[Fact]
	public void ControlSchemeAndSmartControlAreSaved() {
		// Control 0 picks the two-touch aim scheme: it is saved, SCCover shows and TwoTouch turns
		// green. Control 1 undoes all three.
		Do("press MenuController gotoSettings", "press MenuController Control 0");
		Assert.True(SaveLoad.isALenabled());
		Assert.True(Shown("SCCover"));
		Assert.Equal(Color.green, Get<Button>("TwoTouch").image.color);
		Do("press MenuController Control 1");
		Assert.False(SaveLoad.isALenabled());
		Assert.False(Shown("SCCover"));
		Assert.Equal(Color.white, Get<Button>("TwoTouch").image.color);
		Do("press SCToggle SmartControl");
		Assert.True(SaveLoad.isSCenabled());
		Assert.Equal(Color.green, Get<Toggle>("SCToggle").image.color);
		Do("press SCToggle SmartControl");
		Assert.False(SaveLoad.isSCenabled());
	}

	[Fact]
	public void TextureLimitIsSavedAndTheMenuReloaded() {
		// setTxture saves the limit, applies it to QualitySettings and reloads the menu to
		// FirstMenu; Settings then marks HalfTextures as chosen.
		Do("press MenuController gotoSettings", "press MenuController setTxture 1");
		Assert.Equal(1, SaveLoad.getTxtureLmt());
		Assert.Equal(1, QualitySettings.masterTextureLimit);
		Assert.Contains("canvases: Coins, FirstMenu\n", Do("wait 0"));
		Assert.Contains("HalfTextures(Chosen,green)", Do("press MenuController gotoSettings"));
	}

	[Fact]
	public void MusicTurnedOffStaysOffAfterAReload() {
		AudioSource music = Get<AudioSource>("Music");
		Assert.True(music.isPlaying);
		// Turning the music off is saved, so the reload does not restart it; a second toggle plays
		// it again.
		Assert.Contains("musTogg(MusicOff)", Do("press MenuController musicToggle"));
		Assert.False(music.isPlaying);
		Reload();
		Assert.False(music.isPlaying);
		Do("press MenuController musicToggle");
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void ResetDeletesAllProgress() {
		SaveLoad.SetPassed("Village1");
		SaveLoad.addCoins(500);
		Reload();
		Do("press MenuController gotoSettings", "press MenuController ShowResetter", "press MenuController Reset true");
		Assert.False(SaveLoad.GetPassed("Village1"));
		Assert.Contains("coinTXT=0", Do("wait 0"));
	}

	[Fact]
	public void ChooseStagePlaysTheSchemesTutorialFirstThenTheStage() {
		// Stage 2 is not open yet, so the press leaves MainMenu loaded.
		Do("press MenuController gotoPlayMenu", "press MenuController gotoLevel1", "press MenuController ChooseStage 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// With the swipe scheme and no tutorial passed, stage 1 first loads VillageTut_Swipe1 and
		// saves Village1 as the stage to go on to.
		Do("press MenuController ChooseStage 1");
		Assert.Equal("VillageTut_Swipe1", Application.loadedLevelName);
		Assert.Equal("Village1", SaveLoad.getLevelName());

		SaveLoad.ALcontrol(true);
		Reload();
		Do("press MenuController gotoPlayMenu", "press MenuController gotoLevel1", "press MenuController ChooseStage 1");
		Assert.Equal("VillageTut_2touch1", Application.loadedLevelName);

		SaveLoad.SetPassed("VillageTut_2touch2");
		Reload();
		Do("press MenuController gotoPlayMenu", "press MenuController gotoLevel1", "press MenuController ChooseStage 1");
		Assert.Equal("Village1", Application.loadedLevelName);
	}

	[Fact]
	public void TimeAttackNeedsTenGoldenStars() {
		// Three stages with 3 stars make 9, one short of 10, so a message shows the count and
		// nothing loads. Adding Village4 with 1 star reaches 10, and scene 1 loads.
		for (int k = 1; k <= 3; k++) {
			SaveLoad.SetPassed("Village" + k);
			SaveLoad.SetStars("Village" + k, 3);
		}
		Reload();
		Assert.Contains("Golden Stars = 9", Do("press MenuController gotoPlayMenu", "press MenuController StartSurvival"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		SaveLoad.SetPassed("Village4");
		SaveLoad.SetStars("Village4", 1);
		Reload();
		Do("press MenuController gotoPlayMenu", "press MenuController StartSurvival");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void OnlyAnOpenTutorialOfTheSchemeInUsePlays() {
		Assert.Contains("VillageTut_2touch1(Open,grey) VillageTut_2touch2(Locked,grey) VillageTut_Swipe1(Open) VillageTut_Swipe2(Locked)",
			Do("press MenuController gotoPlayMenu", "press MenuController gotoTutorial"));
		// Index 0 is the other scheme's tutorial and 3 is locked, so neither loads. Index 2,
		// VillageTut_Swipe1, loads scene 28 and saves MainMenu as where it leads.
		Do("press MenuController PlayTutorial 0", "press MenuController PlayTutorial 3");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Do("press MenuController PlayTutorial 2");
		Assert.Equal(28, Application.loadedLevel);
		Assert.Equal("MainMenu", SaveLoad.getLevelName());
	}

	[Fact]
	public void CharactersUnlockOnceWithAPopup() {
		// All 24 Village stages with 3 stars unlock characters 2 and 5; the popup naming them
		// shows on the first reload only.
		for (int k = 1; k <= 24; k++) {
			SaveLoad.SetPassed("Village" + k);
			SaveLoad.SetStars("Village" + k, 3);
		}
		Reload();
		Assert.True(SaveLoad.getUnlockedShu(2));
		Assert.True(SaveLoad.getUnlockedShu(5));
		string screen = Do("wait 0");
		Assert.Contains("Character2=Character 2", screen);
		Assert.Contains("Character5=Character 5", screen);
		Reload();
		Assert.DoesNotContain("ShuUnlocked", Do("wait 0"));
	}

	[Theory]
	[InlineData(1, "Level1")]
	[InlineData(100, "TutorialCanvas")]
	[InlineData(101, "PlayCanvas")]
	public void ReturnCodeReopensItsCanvasOnce(int code, string canvas) {
		// Codes 1, 100 and 101 reopen Level1, TutorialCanvas and PlayCanvas. The code is then
		// reset to 0, so the next reload shows FirstMenu.
		SaveLoad.setReturn(code);
		Reload();
		Assert.Contains("canvases: Coins, " + canvas + "\n", Do("wait 0"));
		Assert.Equal(0, SaveLoad.getReturn());
		Reload();
		Assert.Contains("canvases: Coins, FirstMenu\n", Do("wait 0"));
	}
}
