/*
 * Each test sets owned characters or coins through SaveLoad, reloads the menu and drives the
 * Inventory canvas. It then checks the screen text and the saved choice, unlocks and coins. Each
 * character is listed as a name with its sprite, green marking the chosen one and grey those not
 * owned. The last tests check the first menu, the music object, and how the chosen character and
 * texture limit show inside Village1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : Play {

	string Shop(params string[] actions) {
		Do("press MenuController gotoInventory");
		return Do(actions);
	}

	[Fact]
	public void ChoosingAnOwnedCharacterMarksItChosenAndSavesIt() {
		SaveLoad.UnlockShu(4);
		Reload();
		// Shu4 was unlocked through SaveLoad, so choosing it needs no purchase; Shu0 then shows
		// unmarked, being owned but not chosen.
		string screen = Shop("press Inventory ChooseShu 4");
		Assert.Contains("Chosen=Shu4", screen);
		Assert.Contains("Shu0(Shu0) Shu1(Shu1,grey) Shu2(Shu2,grey) Shu3(Shu3,grey) Shu4(Shu4,green)", screen);
		Assert.Equal(4, SaveLoad.getShuChoice());
		Assert.Contains("Chosen=Shu0", Do("press Inventory ChooseShu 0"));
		Assert.Equal(0, SaveLoad.getShuChoice());
	}

	[Fact]
	public void BuyingWithEnoughCoinsUnlocksTakesTheCoinsAndSelects() {
		SaveLoad.addCoins(1200);
		Reload();
		// Shu1 is not owned, so choosing it opens a purchase popup with cost 1000. Confirming
		// leaves 1200 − 1000 = 200 coins and unlocks and selects Shu1.
		string screen = Shop("press Inventory ChooseShu 1");
		Assert.Contains("purConf", screen);
		Assert.Contains("purCost=1000", screen);
		Assert.Contains("purDisp=Shu1", screen);
		screen = Do("press Inventory doPurchase true");
		Assert.DoesNotContain("purConf", screen);
		Assert.Contains("coinTXT=200", screen);
		Assert.Contains("Chosen=Shu1", screen);
		Assert.True(SaveLoad.getUnlockedShu(1));
		Assert.Equal(200, SaveLoad.getCoins());
		Assert.Equal(1, SaveLoad.getShuChoice());
		Assert.Contains("coinTXT=200, coinShadow=200", Do("press MenuController returnToFirstMent"));
	}

	[Fact]
	public void TooFewCoinsShowsTheNoticeAndDecliningBuysNothing() {
		SaveLoad.addCoins(4999);
		Reload();
		// 4999 coins are too few for Shu3: declining just closes the popup, and confirming shows
		// noMoney and changes nothing.
		Shop("press Inventory ChooseShu 3");
		Assert.DoesNotContain("purConf", Do("press Inventory doPurchase false"));
		Do("press Inventory ChooseShu 3");
		Assert.Contains("noMoney", Do("press Inventory doPurchase true"));
		Assert.False(SaveLoad.getUnlockedShu(3));
		Assert.Equal(4999, SaveLoad.getCoins());
		Assert.DoesNotContain("noMoney", Do("press noMoney CloseThis"));
	}

	[Fact]
	public void CharactersUnlockedByProgressShowHowToGetThem() {
		// Shu2 and Shu5 are not sold; choosing them shows the progress that unlocks them.
		Assert.Contains("SpMsg=Complete All Levels in 'Village'", Shop("press Inventory ChooseShu 2"));
		Do("press SpMsgCanv CloseThis");
		Assert.Contains("SpMsg=Complete All Levels in 'Village' with 3 Golden Stars", Do("press Inventory ChooseShu 5"));
		Assert.False(SaveLoad.getUnlockedShu(5));
	}

	[Fact]
	public void WhileAPopupIsOpenThePressOrEscapeOnlyClosesIt() {
		SaveLoad.UnlockShu(4);
		Reload();
		Shop("press Inventory ChooseShu 2");
		// With the message popup open, choosing Shu4 only closes it and Shu0 stays chosen; escape
		// and gotoSettings likewise only close a popup.
		string screen = Do("press Inventory ChooseShu 4");
		Assert.DoesNotContain("SpMsgCanv", screen);
		Assert.Contains("Chosen=Shu0", screen);
		Do("press Inventory ChooseShu 1");
		screen = Do("escape");
		Assert.Contains("canvases: Coins, Inventory\n", screen);
		Do("press Inventory ChooseShu 2");
		Assert.Contains("canvases: Coins, Inventory\n", Do("press MenuController gotoSettings"));
	}

	[Fact]
	public void FirstMenuShowsTheLevelPrefabAndQuits() {
		Assert.Contains("Level1(Clone)", Do("press FirstMenu getLevelOne"));
		Assert.Equal("quit", Do("press FirstMenu QuitGame"));
	}

	[Fact]
	public void LevelOneLoadsOnlyStagesOneToThree() {
		// Level1 holds stages 1 to 3 only, so stage 4 does nothing, while stage 3 loads a3.
		Do("press FirstMenu getLevelOne", "press Level1(Clone) ChooseStage 4");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("mainMenu(Clone)", Do("press Level1(Clone) getMainMenu"));
		Do("press Level1(Clone) ChooseStage 3");
		Assert.Equal("a3", Application.loadedLevelName);
	}

	[Fact]
	public void CoinShadowRepeatsTheCoinText() {
		SaveLoad.addCoins(75);
		Reload();
		Assert.Contains("coinTXT=75, coinShadow=75", Do("wait 0"));
	}

	[Fact]
	public void OneMusicObjectKeepsPlayingAcrossLoads() {
		GameObject music = Obj("Music");
		Reload();
		Assert.Same(music, Host.Objects.Single(g => g.name == "Music"));
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
	}

	void EnterVillage1() {
		SaveLoad.SetPassed("VillageTut_Swipe2");
		Do("press MenuController ChooseStage 1");
	}

	[Fact]
	public void TheCharacterChosenInTheShopIsTheStagesStar() {
		SaveLoad.UnlockShu(4);
		Reload();
		Shop("press Inventory ChooseShu 4");
		EnterVillage1();
		Do("wait 0.1");
		Assert.Equal("Shu4", Get<MeshFilter>("StarSmart(Clone)/shrkn").mesh.name);
	}

	[Fact]
	public void LowTexturesHideGrassAndSwapTreesForTheirLowModel() {
		EnterVillage1();
		Assert.True(Shown("Grass"));
		Assert.NotNull(Get<MeshRenderer>("Tree"));
		// The new limit shows after Restart: Grass hides, and Tree loses its MeshRenderer while
		// LowTree shows.
		SaveLoad.setTxtureLmt(1);
		Do("press GameController Restart");
		Assert.False(Shown("Grass"));
		Assert.Null(Get<MeshRenderer>("Tree"));
		Assert.True(Shown("LowTree"));
	}

	[Fact]
	public void TorqueSpinsItsBodyOnceAtStart() {
		EnterVillage1();
		Do("wait 1");
		Assert.Equal(new Vector3(0, 0, 2), Get<Rigidbody>("Windmill").angularVelocity);
	}
}
