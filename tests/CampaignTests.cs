/*
 * Each test starts a fresh session through Play, enters Village1 with Enter (or Star4's stage a1
 * from FirstMenu) and plays it with text actions. The screen text each action returns is searched
 * for HUD values, open canvases and scene names. Saved passes, stars and coins are then read back
 * through SaveLoad. Hit throws and reports its contact in one call, so its hits carry no flight
 * bonus.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The campaign stage Village1 (and a1 for Star4), entered from the menu and played as the player
/// would: swipes and aims on screen, contacts that physics would report, buttons.
/// </summary>
public class CampaignTests : Play {

	const string Star = "StarSmart(Clone)";
	const string Straight = "swipe 640 100 640 300 640 500";

	/// <summary>Village1 from the stage list, the control scheme's tutorial already passed.</summary>
	void Enter(bool aim = false, bool smart = false) {
		// Passing the scheme's second tutorial makes ChooseStage 1 load Village1 directly instead
		// of that scheme's first tutorial, as MenuTests shows.
		SaveLoad.ALcontrol(aim);
		SaveLoad.SmartControl(smart);
		SaveLoad.SetPassed(aim ? "VillageTut_2touch2" : "VillageTut_Swipe2");
		Do("press MenuController ChooseStage 1", "wait 0.5");
	}

	/// <summary>A straight throw that meets the collider at once (no spin bonus yet); the next
	/// star comes.</summary>
	string Hit(string other) {
		// The contact comes in the same call as the swipe, so no flight time adds a bonus: zoneOne
		// adds 10 and zoneTwo 20, as WinKeepsTheBestStars relies on.
		return Do(Straight, "contact " + Star + " " + other, "wait 1");
	}

	[Fact]
	public void SwipeCurveSetsTheSpinTierAndTheBonusGrowsInFlight() {
		Enter();
		// The last sample turns 150 px sideways (x 640 to 790), which shows High Spin X2.4. Half a
		// second later the bonus reads +30, against +5 for a straight throw after 0.2 s in the
		// pause test.
		Assert.Contains("bonusFactorTXT=High Spin X2.4", Do("swipe 640 100 640 300 790 500"));
		Assert.Contains("bonusTXT=+30", Do("wait 0.5"));
		Assert.True(Get<Rigidbody>(Star).velocity.z > 0);
	}

	[Fact]
	public void AimWithTheGuideLineSpinWithASecondFingerEdgeCancels() {
		Enter(aim: true);
		// Dragging the aim out to x 1275, at the right edge, cancels it, so the later tap neither
		// shows a spin factor nor throws, and z velocity stays 0.
		Assert.DoesNotContain("bonusFactorTXT", Do("aim 900 300 1275 300", "swipe 900 300"));
		Assert.Equal(0f, Get<Rigidbody>(Star).velocity.z);
		// The last four numbers are a second finger swiping from x 300 to 500 while aiming, which
		// sets the spin; the throw then flies at z 120.
		Assert.Contains("bonusFactorTXT=High Spin X2.4", Do("aim 900 300 1000 400 300 300 500 300"));
		Assert.Equal(120f, Get<Rigidbody>(Star).velocity.z);
		Assert.Equal(7, Get<LineRenderer>(Star + "/Line").positions.Length);
		Assert.False(Obj(Star + "/Line").activeSelf);
	}

	[Fact]
	public void ASwipeOf300SamplesThrowsAtOnceEndingAtItsLastSample() {
		Enter();
		Assert.Contains("bonusFactorTXT=Low Spin X1", Do(LongSwipe));
	}

	[Fact]
	public void ZoneHitAddsTenPlusBonusTimesTheZoneTargetTurnsGreenAndCountsOnce() {
		Enter();
		// After 0.2 s of flight the bonus is 5, and zoneTwo doubles: (10 + 5) × 2 = 30.
		Assert.Contains("scoreTXT=30", Do(Straight, "wait 0.2", "contact " + Star + " Target1/zoneTwo", "wait 1"));
		Assert.Equal("green", Get<MeshRenderer>("Target1/Target").material.mainTexture.name);
		Assert.False(Obj("Target1/Target/Corrector").activeSelf);
		// Target1 was already hit, so this adds 10 more (30 + 10 = 40) but does not count as a
		// second target, and the stage does not finish.
		Assert.Contains("scoreTXT=40", Hit("Target1/zoneOne"));
		Assert.DoesNotContain("StageFin", Do("wait 1"));
	}

	[Fact]
	public void ZoneMultipliersAndDouble() {
		Enter();
		Assert.Contains("scoreTXT=15", Hit("Target1/zoneOneNHalf"));
		// zoneOneNHalf gave (10 + 0) × 1.5 = 15 above; Double doubles the following hit, so
		// zoneOne's 10 becomes 20 and the total is 35.
		Do("press " + Star + " Double");
		Assert.Contains("scoreTXT=35", Hit("Target2/zoneOne"));
	}

	[Fact]
	public void PredictorPassingOffCentreSteersTheStarOnlyWithSmartControl() {
		Enter();
		Do(Straight, "contact " + Star + "/Pred Target1", "wait 0.2");
		Assert.Equal(20f, Get<Rigidbody>(Star).velocity.y, 3);
		SaveLoad.SmartControl(true);
		Do("press GameController Restart", "wait 0.5");
		Do(Straight, "contact " + Star + "/Pred Target1", "wait 0.2");
		// Without smart control the predictor contact left y at 20; with it on, the same contact
		// raises y above 23 and hides the predictor.
		Assert.True(Get<Rigidbody>(Star).velocity.y > 23);
		Assert.False(Obj(Star + "/Pred").activeSelf);
	}

	[Fact]
	public void NextTouchHandsOverWhileMoreThanOneStarIsLeftThenTheStageIsLost() {
		Enter();
		// A tap after a throw hands over the next star: the count drops from 3 to 2 and a second
		// clone appears, yet only one object carries the Player tag.
		Assert.Contains("shuTXT=2", Do(Straight, "swipe 100 100"));
		Assert.Equal(2, Host.Objects.Count(g => g.name == Star));
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Contains("shuTXT=1", Do("wait 0.5", Straight, "swipe 100 100"));
		// With one star left the tap hands nothing over, so the count stays 1; the tree hit loses
		// the stage only after a second has passed.
		Assert.Contains("shuTXT=1", Do("wait 0.5", Straight, "swipe 100 100"));
		Assert.DoesNotContain("StageLost", Do("contact " + Star + " Tree"));
		Assert.Contains("shuTXT=0", Do("wait 1"));
		Assert.True(Shown("StageLost"));
		Assert.Contains("scene Village2", Do("press StageLost Next"));
	}

	[Fact]
	public void AllTargetsHitWinsSavesAndOpensTheNextStage() {
		Enter();
		Do(Straight, "contact " + Star + " GoldStar2", "wait 0.02", "contact " + Star + " Target1/zoneOne", "wait 1");
		Assert.Contains("canvases: HUD, StageFin", Hit("Target2/zoneOne"));
		Assert.Equal("oneStar", Get<UnityEngine.UI.Image>("GoldenStars").sprite.name);
		Assert.True(SaveLoad.GetPassed("Village1"));
		Assert.Equal(1, SaveLoad.GetStars("Village1"));
		Assert.Equal(21, SaveLoad.getCoins());
		Assert.Contains("scene Village2", Do("press GameController NextStage"));
		Assert.Contains("Village1(Open,oneStar) Village2(Open) Village3(Locked)", Do("press GameController Exit true", "wait 0.1"));
	}

	[Fact]
	public void WinKeepsTheBestStarsAndAddsTheScoreToTheCoins() {
		// Three saved stars outlast this win's lower result. Coins: 5 + 10 (Target1 zoneOne) + 20
		// (Target2 zoneTwo) = 35.
		SaveLoad.SetStars("Village1", 3);
		SaveLoad.addCoins(5);
		Enter();
		Hit("Target1/zoneOne");
		Hit("Target2/zoneTwo");
		Assert.Equal(3, SaveLoad.GetStars("Village1"));
		Assert.Equal(35, SaveLoad.getCoins());
	}

	[Fact]
	public void PersonHitLosesWithRestartAndExitDialogAndSavesNothing() {
		Enter();
		Assert.Contains("canvases: HUD, StageLost", Do(Straight, "contact " + Star + " Walker"));
		Assert.Contains("StageLost, Exitter", Do("press StageLost ShowExitter"));
		Assert.DoesNotContain("Exitter", Do("press GameController Exit false"));
		Assert.Contains("shuTXT=3", Do("press StageLost Restart", "wait 0.5"));
		Assert.False(Shown("StageLost"));
		Assert.False(SaveLoad.GetPassed("Village1"));
		Assert.Equal(0, SaveLoad.getCoins());
	}

	[Fact]
	public void BoundaryMissRespawnsOtherSurfaceLeavesTheStarStuck() {
		Enter();
		Do(Straight, "contact " + Star + "/Pred Boundry");
		Assert.False(Get<Rigidbody>(Star).isKinematic);
		Assert.Contains("shuTXT=2", Do("contact " + Star + " Boundry"));
		Assert.Single(Host.Objects, g => g.name == Star);
		Assert.Contains("shuTXT=1", Do("wait 0.5", Straight, "contact " + Star + " Tree", "wait 1"));
		Assert.NotNull(Obj("Tree/shrkn"));
	}

	[Fact]
	public void CuttingRopesDropsTheBlockAndFreesThePendulum() {
		Enter();
		Do(Straight, "contact " + Star + " BlocknRope/Rope", "contact " + Star + " PendulumTarget/Rope");
		Assert.False(Get<Rigidbody>("Block").isKinematic);
		Assert.Null(Get<FixedJoint>("Weight"));
		Assert.False(Obj("BlocknRope/Rope").activeSelf);
		Assert.False(Get<Rigidbody>(Star).isKinematic);
	}

	[Fact]
	public void PauseStopsTheStarContinueRestartAndExitToTheStageList() {
		Enter();
		Do(Straight, "wait 0.2");
		// Pause sets timeScale to 0, so the bonus stays +5 over a zero wait and the star's sound
		// stops; 0.18 s after Continue it reads +10.
		Assert.Contains("PlayMenu(Clone)", Do("press GameController Pause", "wait 0.5"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("bonusTXT=+5", Do("wait 0"));
		Assert.False(Get<AudioSource>(Star).isPlaying);
		Assert.Contains("bonusTXT=+10", Do("press PlayMenu(Clone) Continue", "wait 0.18"));
		Assert.True(Get<AudioSource>(Star).isPlaying);
		Assert.DoesNotContain("bonusTXT", Do("press GameController Pause", "press PlayMenu(Clone) Restart", "wait 0.5"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Exitter", Do("press GameController Pause", "press PlayMenu(Clone) ShowExitter"));
		Assert.Contains("scene MainMenu | canvases: Coins, Level1", Do("press PlayMenu(Clone) Exit true", "wait 0.1"));
	}

	[Fact]
	public void EscapeOnThePausePanelShowsThenClosesItsExitDialog() {
		Enter();
		Do("press GameController Pause");
		Assert.Contains("canvases: HUD, PlayMenu(Clone), Exitter\n", Do("escape"));
		Assert.Contains("canvases: HUD, PlayMenu(Clone)\n", Do("escape"));
	}

	[Fact]
	public void Star4SwipesScoresByZoneRespawnsAfterABoundaryMissAndWinsWhenAllTargetsAreHit() {
		Do("press FirstMenu getLevelOne", "press Level1(Clone) ChooseStage 1", "wait 0.1");
		Assert.Contains("High Spin X2.4", Do("swipe 640 100 640 300 790 500", "wait 0.2"));
		// 33 fits (10 + 5 × 2.4) × 1.5: the 0.2 s bonus scaled by the spin factor, then by the
		// zone. Coins later reach 33 + 10 = 43.
		Assert.Contains("scoreTXT=33", Do("contact Star4(Clone) Target1/zoneOneNHalf", "wait 1.6"));
		Assert.Equal("green", Get<MeshRenderer>("Target1/Target").material.mainTexture.name);
		Assert.Contains("shuTXT=1", Do(Straight, "contact Star4(Clone) Boundry"));
		Assert.Contains("canvases: HUD, StageFin", Do("wait 0.5", Straight, "contact Star4(Clone) Target2/zoneOne", "wait 1.6"));
		Assert.True(SaveLoad.GetPassed("a1"));
		Assert.Equal(43, SaveLoad.getCoins());
	}

	[Fact]
	public void Star4KeepsItsSpinThroughSwipesInFlightAndEndsA300SampleSwipeAtItsLastSample() {
		Do("press FirstMenu getLevelOne", "press Level1(Clone) ChooseStage 1", "wait 0.1");
		// A second swipe while the first star flies keeps High Spin; after the miss, the respawned
		// star thrown with LongSwipe shows Low Spin.
		Assert.Contains("High Spin X2.4", Do("swipe 640 100 640 300 790 500", Straight));
		Assert.Contains("Low Spin X1", Do("contact Star4(Clone) Boundry", LongSwipe));
	}
}
