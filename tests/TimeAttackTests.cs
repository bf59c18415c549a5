/*
 * Each test enters time attack through Enter. Enter restarts the session with a star variant, sets
 * one PlayerPrefs key to 1, saves 12 golden stars and presses StartSurvival. HUD texts such as
 * Shuriken, Score, Zone, BonusFactor, NotifTwo and Time are read from the screen, while Stars
 * counts live star clones by name to tell handovers and respawns apart. Collisions are reported
 * directly through contact actions or Host.Contact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TimeAttackTests : Play {

	const string Star = "StarSmartSurvival(Clone)";
	const string Throw = "swipe 640 100 640 600";

	/// <summary>From the menu, with 12 golden stars and the setting given on, into time attack;
	/// the first star is ready.</summary>
	static string Enter(string variant = "StarSmartSurv", string setting = "none") {
		// The variant picks the run's star: StarSmartSurv by default, StarSurv for the swipe-only
		// star, Frenzy for timed targets.
		Session.Start(null, variant);
		PlayerPrefs.SetInt(setting, 1);
		for (int k = 1; k <= 4; k++) {
			SaveLoad.SetPassed("Village" + k);
			SaveLoad.SetStars("Village" + k, 3);
		}
		Reload();
		// 4 stages × 3 stars = 12, above the 10 that StartSurvival needs.
		Session.Do("press MenuController gotoPlayMenu");
		Session.Do("press MenuController StartSurvival");
		return Session.Do("wait 0.4");
	}

	static GameObject[] Stars(string name = Star) {
		return Host.Objects.Where(g => g.name == name).ToArray();
	}

	[Fact]
	public void ZonesScoreACentreHitGivesAStarBackAndAMissShowsMinusOne() {
		Assert.Contains("Shuriken=5", Enter());
		GameObject first = Obj("TargetSurv(Clone)");
		// The label is z / 10 rounded with "m"; for example, a target at z 153 would read 15m.
		Assert.Equal(Mathf.RoundToInt(first.transform.position.z / 10) + "m", Text("TargetSurv(Clone)/Distance"));
		Do(Throw);
		string s = Do("contact " + Star + " TargetSurv(Clone)/zoneTwo");
		// A zoneTwo hit scores +20 X2 and gives a star back, so after the throw the count is still
		// 5; the hit target is replaced by a new one.
		Assert.Contains("Zone=+20 X2", s);
		Assert.Contains("NotifTwo=plusOne", s);
		Assert.Contains("Shuriken=5", Do("wait 0.8"));
		GameObject next = Obj("TargetSurv(Clone)");
		Assert.True(first == null && next != null);
		Assert.Equal(Mathf.RoundToInt(next.transform.position.z / 10) + "m", Text("TargetSurv(Clone)/Distance"));
		Do("wait 0.4", Throw);
		// A boundary miss shows minusOne, the count falls to 4, the score keeps the earlier 20 and
		// the same target stays.
		Assert.Contains("NotifTwo=minusOne", Do("contact " + Star + " Boundry"));
		s = Do("wait 0.8");
		Assert.Contains("Shuriken=4", s);
		Assert.Contains("Score=20", s);
		Assert.Same(next, Obj("TargetSurv(Clone)"));
	}

	[Fact]
	public void AThrownStarHandsOverHalfASecondLaterOrOnTheNextTouch() {
		Enter();
		Do(Throw);
		// The handover comes between 0.4 and 0.5 s after a throw: the count drops to 4 and a
		// second clone appears, with only one object tagged Player.
		Assert.Contains("Shuriken=5", Do("wait 0.4"));
		Assert.Contains("Shuriken=4", Do("wait 0.1"));
		Assert.Equal(2, Stars().Length);
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Do("wait 0.4", Throw);
		// A tap after the next throw hands over at once, without the half-second wait.
		Assert.Contains("Shuriken=3", Do("swipe 640 360"));
		Assert.Equal(3, Stars().Length);
	}

	[Fact]
	public void AHandedOverStarThatHitsTheCentreGivesAStarBackButNoNewStar() {
		Enter();
		Do(Throw, "wait 0.5");
		// The first, already handed-over star hits the centre; its star back restores 5, but no
		// third clone spawns.
		Host.Contact(Stars()[0].GetComponent<Collider>(), Obj("TargetSurv(Clone)/zoneTwo").GetComponent<Collider>());
		Assert.Contains("Shuriken=5", Do("wait 0.8"));
		Assert.Equal(2, Stars().Length);
	}

	[Fact]
	public void TheRunEndsWhenNoStarIsLeftAndTheScoreGoesToTheCoins() {
		Enter(setting: "AL");
		for (int i = 0; i < 4; i++)
			Do("aim 900 300 950 400", "contact " + Star + " Boundry", "wait 0.8", "wait 0.4");
		// Four boundary misses leave one star. With one left, 0.6 s brings no handover, so the
		// count stays 1 with one clone.
		Assert.Contains("Shuriken=1", Do("aim 900 300 950 400", "wait 0.6"));
		Assert.Single(Stars());
		// The last star's zoneOne hit ends the run; its final score of 25 goes to the coins, and
		// no star keeps its StarSmartSurv component.
		string s = Do("contact " + Star + " TargetSurv(Clone)/zoneOne", "wait 0.8");
		Assert.Contains("canvases: HUD, EndPanel", s);
		Assert.Contains("FinalScore=25", s);
		Assert.Equal(25, SaveLoad.getCoins());
		Assert.DoesNotContain(Stars(), g => g.GetComponent<StarSmartSurv>() != null);
		Assert.Contains("scene MainMenu | canvases: Coins, PlayCanvas", Do("press SurvGameController Exit true", "wait 0.02"));
	}

	[Fact]
	public void AnAimDraggedIntoTheLeftHalfAndLiftedThereIsCancelled() {
		Enter(setting: "AL");
		Do("swipe 900 360 300 360");
		Assert.False(Obj(Star + "/Line").activeSelf);
		Assert.DoesNotContain("BonusFactor", Do("swipe 900 360"));
		Assert.Contains("BonusFactor=Low Spin X1", Do("aim 900 360 1000 400"));
	}

	[Fact]
	public void TheCubePassingATargetOffCentreSteersTheStar() {
		Enter(setting: "SC");
		// A 1280 px horizontal swipe gives x velocity 12.8, one hundredth of the pixels; the Cube
		// meeting the target pulls x below 12.7.
		Do("swipe 0 360 1280 360", "wait 0.18");
		Rigidbody body = Get<Rigidbody>(Star);
		Assert.Equal(12.8f, body.velocity.x, 3);
		Do("contact " + Star + "/Cube TargetSurv(Clone)", "wait 0.1");
		Assert.True(body.velocity.x < 12.7f);
	}

	[Fact]
	public void PauseShowsThePanelWhichContinuesRestartsOrLeaves() {
		Enter();
		Assert.Contains("PlayMenuSurv(Clone)", Do("press SurvGameController Pause"));
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("PlayMenuSurv", Do("press PlayMenuSurv(Clone) Continue"));
		Assert.Equal(1, Time.timeScale);
		Do(Throw, "contact " + Star + " TargetSurv(Clone)/zoneOne", "press SurvGameController Pause");
		Assert.Contains("texts: Score=0", Do("press PlayMenuSurv(Clone) Restart"));
		Do("press SurvGameController Pause");
		Assert.Contains("PlayMenuSurv(Clone), Exitter", Do("escape"));
		Assert.DoesNotContain("Exitter", Do("escape"));
		Assert.Contains("Exitter", Do("press PlayMenuSurv(Clone) ShowExitter"));
		Assert.Contains("scene MainMenu | canvases: Coins, PlayCanvas", Do("press PlayMenuSurv(Clone) Exit true", "wait 0.02"));
	}

	[Fact]
	public void TheSwipeOnlyStarScoresAndTheNextStarComes() {
		Enter("StarSurv");
		Do(Throw);
		Assert.Contains("Zone=+10 X1", Do("contact StarSurvival(Clone) TargetSurv(Clone)/zoneOne"));
		Assert.Contains("Shuriken=4", Do("wait 1.6"));
		Assert.Single(Stars("StarSurvival(Clone)"));
	}

	[Fact]
	public void TheSwipeOnlyStarKeepsItsSpinThroughSwipesInFlightAndThrowsAt300Samples() {
		Enter("StarSurv");
		Assert.Contains("BonusFactor=Light Spin X2", Do("swipe 0 100 1280 300 0 500", Throw));
		Assert.Contains("BonusFactor=Low Spin X1", Do("contact StarSurvival(Clone) Boundry", "wait 1.6", LongSwipe));
	}

	[Fact]
	public void FrenzyTargetsTimeOutAfterFiveSecondsAndAreReplaced() {
		// Frenzy targets start with a 5 s timer.
		Assert.Contains("Time=5s", Enter("Frenzy"));
		GameObject first = Obj("TargetFrenzy(Clone)");
		Do("swipe 0 360 1280 360", "wait 0.18", "contact StarSmartFrenzy(Clone)/Cube TargetFrenzy(Clone)");
		Assert.Contains("Zone=+15 X1", Do("contact StarSmartFrenzy(Clone) TargetFrenzy(Clone)/zoneOne"));
		Do("wait 0.8");
		GameObject second = Obj("TargetFrenzy(Clone)");
		Assert.True(first == null && second != null);
		// 4.3 s after the replacement appears it shows 1 s left; 0.7 s more and it has timed out
		// and been replaced.
		Assert.Contains("Time=1s", Do("wait 4.3"));
		Do("wait 0.7");
		Assert.True(second == null && Obj("TargetFrenzy(Clone)") != null);
	}
}
