/*
 * Builds scene 1 in code around SurvGameController on a raised camera, and registers the pause
 * menu, the target and the star as prefabs through Host.Prefab. Variant is read only when Build
 * runs, so Session.Start sets it before any load. The target and star scripts differ by variant,
 * while every star uses the Cube marker.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Time attack (build index 1): SurvGameController on the camera, its HUD, end panel and
/// PlayMenuSurv pause prefab, a Boundry, and the star and target prefabs of the variant chosen:
/// StarSmartSurv with TargetSurv (the default), StarSurv with TargetSurv, or StarSmartFrenzy with
/// TargetFrenzy ("Frenzy").
/// </summary>
static class TimeAttackScene {

	public const string Name = "TimeAttack";
	/// <summary>
	/// Any value other than StarSurv or Frenzy gives the StarSmartSurv star with TargetSurv.
	/// </summary>
	public static string Variant = "StarSmartSurv";

	public static void Build() {
		GameObject cam = Make.Camera(new Vector3(0, 5, -10));
		// Renamed so press lines can name it as the object that holds the pressed method.
		cam.name = "SurvGameController";
		SurvGameController game = cam.AddComponent<SurvGameController>();
		game.spawnPosition = Vector3.zero;
		game.shuriken = 5;
		game.targetMin = new Vector3(-10, 0, 60);
		game.targetMax = new Vector3(10, 10, 120);

		Canvas hud = Make.Canvas("HUD", true);
		// The Pause, Restart and Exit buttons are kept in no field; press lines reach them by
		// name.
		Make.Button("Pause", hud.transform, Make.Sprite("Pause"));
		game.scoreTXT = Make.Text("Score", hud.transform);
		game.scoreTXT.text = "0";
		game.zoneTXT = Make.Text("Zone", hud.transform);
		game.shuTXT = Make.Text("Shuriken", hud.transform);
		game.bonusTXT = Make.Text("Bonus", hud.transform);
		game.bonusFactorTXT = Make.Text("BonusFactor", hud.transform);

		game.endPanel = Make.Canvas("EndPanel", false).gameObject;
		game.finalScoreTXT = Make.Text("FinalScore", game.endPanel.transform);
		Make.Button("Restart", game.endPanel.transform, Make.Sprite("Restart"));
		Make.Button("Exit", game.endPanel.transform, Make.Sprite("Exit"));

		Canvas pause = Make.Canvas("PlayMenuSurv", true);
		PlayMenuSurv menu = pause.gameObject.AddComponent<PlayMenuSurv>();
		foreach (string b in new[] { "Continue", "Restart", "Exit" })
			Make.Button(b, pause.transform, Make.Sprite(b));
		menu.Exitter = Make.Canvas("Exitter", false, pause.transform);
		Make.Button("Yes", menu.Exitter.transform, Make.Sprite("Yes"));
		Make.Button("No", menu.Exitter.transform, Make.Sprite("No"));
		// The pause canvas is built active; its Exitter child starts hidden, with Yes and No
		// inside it.
		game.playMenu = Host.Prefab(pause.gameObject);

		Make.Collider(Make.Obj("Boundry", null, new Vector3(0, 0, 300)));

		bool frenzy = Variant == "Frenzy";
		GameObject target = Make.Target(frenzy ? "TargetFrenzy" : "TargetSurv", null, Vector3.zero);
		Text time = Make.Text("Time", target.transform);
		if (frenzy) {
			TargetFrenzy t = target.AddComponent<TargetFrenzy>();
			// Distance is the text that Make.Target made, and Time is the extra child added above.
			t.distance = target.transform.Find("Distance").GetComponent<Text>();
			t.timeCounter = time;
			t.green = Make.Texture("green");
		} else {
			TargetSurv t = target.AddComponent<TargetSurv>();
			t.distance = target.transform.Find("Distance").GetComponent<Text>();
			t.timeCounter = time;
			t.green = Make.Texture("green");
		}
		game.target = Host.Prefab(target);
		// The cast gives the conditional's branches one type. StarSurv picks StarSurvival, Frenzy
		// picks StarSmartFrenzy, and any other value picks StarSmartSurvival.
		MonoBehaviour star = Variant == "StarSurv" ? Make.Star<StarSurv>("StarSurvival", "Cube")
			: frenzy ? (MonoBehaviour)Make.Star<StarSmartFrenzy>("StarSmartFrenzy", "Cube") : Make.Star<StarSmartSurv>("StarSmartSurvival", "Cube");
		game.star = Host.Prefab(star.gameObject);
	}
}
