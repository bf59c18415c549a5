using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorials (build indices 26 to 29): SGCtut, the StarSmartTut prefab and TargetTut targets.
/// The first of each pair has one target straight ahead, the second also one up to the right; a
/// Tree and Water to miss on, as the stages have.
/// </summary>
static class TutorialScene {

	static readonly Vector3[] targetsAt = { new Vector3(0, 0, 200), new Vector3(30, 10, 300) };

	public static void Build(int tut) {
		GameObject cam = Make.Camera(Vector3.zero);
		SGCtut controller = cam.AddComponent<SGCtut>();
		controller.star = Star();
		controller.spawnPosition = new Vector3(0, -3, 10);
		controller.targets = tut % 2 + 1;
		controller.hints = Hints();
		controller.menuLevel = MenuScene.Name;

		Texture green = Make.Texture("green");
		for (int t = 0; t < controller.targets; t++) {
			GameObject target = Make.Target("Target" + (t + 1), null, targetsAt[t]);
			TargetTut script = target.AddComponent<TargetTut>();
			script.distance = target.transform.Find("Distance").GetComponent<Text>();
			script.green = green;
		}
		Make.Collider(Make.Obj("Boundry"));
		Make.Collider(Make.Obj("Tree", null, new Vector3(40, 0, 180)));
		Make.Collider(Make.Obj("Water", null, new Vector3(0, -30, 120)), true);
	}

	/// <summary>The hint for each step of a throw, shown by SGCtut.Situation.</summary>
	static Transform Hints() {
		Canvas hints = Make.Canvas("Hints", true);
		Make.Text("Touch", hints.transform).text = "Drag to aim";
		Make.Text("Moved", hints.transform).text = "Let go to throw";
		Make.Text("End", hints.transform).text = "The next star comes after a hit or a miss";
		Make.Text("Touch2", hints.transform).text = "Move the second finger to curve";
		foreach (Transform hint in hints.transform)
			hint.gameObject.SetActive(false);
		return hints.transform;
	}

	/// <summary>The star prefab, with the throw numbers the game's other stars declare.</summary>
	static GameObject Star() {
		StarSmartTut star = Make.Star<StarSmartTut>("StarSmartTut", "Pred");
		star.xspin = 0.12f;
		star.yspin = 0.08f;
		star.Ffactor = 0.2f;
		star.distance = 100f;
		return Host.Prefab(star.gameObject);
	}
}
