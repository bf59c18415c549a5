/*
 * Each test walks the tutorial scenes from the menu, swipe tutorials by default and two-touch ones
 * after Control 0, and checks the scene each one ends in. Hit waits 1.2 s for the next star,
 * throws and reports the contact in one call. Hints are read from the screen as Touch=, Moved=,
 * Touch2= and End= texts, and throws through the star's Rigidbody velocity.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Play {

	const string Star = "StarSmartTut(Clone)";

	/// <summary>Waits for the next star to be ready, throws it and reports it meeting ZONE.</summary>
	string Hit(string zone, string throwing = "swipe 640 100 640 300") {
		return Do("wait 1.2", throwing, "contact " + Star + " " + zone);
	}

	static Vector3 Velocity() {
		return Get<Rigidbody>(Star).velocity;
	}

	[Fact]
	public void ChooseStagePlaysTheAimTutorialsWithTheirHintsThenTheStage() {
		Do("press MenuController gotoSettings", "press MenuController Control 0", "escape", "press MenuController gotoPlayMenu", "press MenuController gotoLevel1");
		Assert.Contains("scene VillageTut_2touch1", Do("press MenuController ChooseStage 1"));
		Do("wait 0.5");
		Assert.Contains("Touch=", Do("swipe 700 360 300 360"));
		// The hint shows while the aiming finger moves. An aim lifted past the middle, or cancelled
		// at the edge, is not thrown by a later tap.
		Host.Touches(new Touch { position = new Vector2(900, 360), phase = TouchPhase.Began });
		Host.Frame();
		Host.Touches(new Touch { position = new Vector2(950, 360), phase = TouchPhase.Moved });
		Assert.Contains("Moved=", Do("wait 0.02"));
		// These attempts lift past the middle, tap afterwards, or drag to the edge; none of them
		// throws.
		Do("swipe 950 360 300 360", "swipe 900 360", "aim 700 300 1275 300", "swipe 700 300");
		Assert.Equal(0f, Velocity().z);
		Assert.Contains("Touch2=", Do("aim 300 360 300 360 900 200 950 250"));
		Assert.Contains("End=", Do("aim 700 300 800 400"));
		// An aim 100 px to the right gives x velocity 2 and z 120.
		Assert.Equal(2f, Velocity().x, 3);
		Assert.Equal(120f, Velocity().z, 3);
		// One hit ends the first two-touch tutorial; the second tutorial needs Target1 and
		// Target2.
		Assert.Contains("scene VillageTut_2touch2", Do("contact " + Star + " Target1/zoneOne"));
		Hit("Target1/zoneTwo", "aim 700 300 800 400");
		Assert.Contains("scene Village1", Hit("Target2/zoneOneNHalf", "aim 700 300 900 450"));

		Reload();
		Do("press MenuController gotoLevel1");
		Assert.Contains("scene Village1", Do("press MenuController ChooseStage 1"));
	}

	[Fact]
	public void PlayTutorialEndsOnTheTutorialListWithTheNextOpen() {
		Do("press MenuController gotoPlayMenu", "press MenuController gotoTutorial");
		Assert.Contains("scene VillageTut_Swipe1", Do("press MenuController PlayTutorial 2"));
		string menu = Hit("Target1/zoneOne");
		Assert.Contains("scene MainMenu | canvases: Coins, TutorialCanvas", menu);
		Assert.Contains("VillageTut_Swipe2(Open)", menu);
		Assert.Equal(0, SaveLoad.getReturn());
	}

	[Fact]
	public void SwipeThrowsRespawnAfterABoundaryMissStickWhereTheyHitAndSmartControlSteers() {
		SaveLoad.SmartControl(true);
		Do("press MenuController gotoLevel1");
		Assert.Contains("scene VillageTut_Swipe1", Do("press MenuController ChooseStage 1"));
		Do("wait 0.5");
		// A swipe bending 100 px right gives x velocity 1 and z 120.
		Assert.Contains("End=", Do("swipe 640 100 740 300"));
		Assert.Equal(1f, Velocity().x, 3);
		Assert.Equal(120f, Velocity().z, 3);
		GameObject missed = Obj(Star);
		// A boundary miss destroys the star and spawns the next at (0, -3, 10).
		Do("contact " + Star + " Boundry");
		Assert.True(missed == null);
		Assert.Equal(new Vector3(0, -3, 10), Obj(Star).transform.position);
		Do("wait 0.5", "swipe 640 100 640 300", "contact " + Star + " Tree", "wait 1");
		Assert.NotNull(Obj("Tree/shrkn"));
		Do("wait 1.2", "swipe 640 100 640 300", "contact " + Star + "/Pred Boundry");
		Assert.False(Get<Rigidbody>(Star).isKinematic);
		Assert.Contains("scene VillageTut_Swipe2", Do("contact " + Star + " Target1/zoneOne"));

		// Target2 stands up to the right: a straight throw's marker passes it on the left and below.
		Do("wait 0.5", "swipe 640 200 640 300", "wait 0.1", "contact Pred Target2", "wait 0.1");
		Assert.True(Velocity().x > 0);
	}

	[Fact]
	public void EachTargetCountsOnceAndTheTutorialNeedsThemAll() {
		Do("press MenuController ChooseStage 1");
		Hit("Target1/zoneOne");
		// The first hit ends VillageTut_Swipe1. In VillageTut_Swipe2 further Target1 hits leave
		// the scene as it is; only Target2 completes it, loading Village1 and saving the pass.
		Assert.Contains("scene VillageTut_Swipe2", Hit("Target1/zoneOne"));
		Assert.Contains("scene VillageTut_Swipe2", Hit("Target1/zoneTwo"));
		Assert.Contains("scene Village1", Hit("Target2/zoneOne"));
		Assert.True(SaveLoad.GetPassed("VillageTut_Swipe2"));
	}
}
