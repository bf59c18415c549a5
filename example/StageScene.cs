using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The campaign stages Village1 to Village24 (SwipeGameController, StarSmart) and a1 to a3 (Star4).
/// Every stage has the same layout: the camera at the origin names itself GameController (its
/// buttons call it), the launcher below it, targets 15 m and 20 m away.
/// </summary>
static class StageScene {

	public static void Build(int stage) {
		Controller(StarSmart());
		Target("Target1", new Vector3(0, 0, 150));
		Target("Target2", new Vector3(-30, 10, 200));
		for (int i = 1; i <= 3; i++) {
			GameObject gold = Make.Obj("GoldStar" + i, null, new Vector3(10 * i, 15, 100));
			Make.Collider(gold, true);
			Make.Obj("Star", gold.transform);
			gold.AddComponent<GoldStar>();
		}

		GameObject block = Make.Obj("BlocknRope", null, new Vector3(20, 30, 120));
		Rigidbody hanging = Make.Obj("Block", block.transform).AddComponent<Rigidbody>();
		hanging.isKinematic = true;
		block.AddComponent<BlockRope>().hanging = hanging;
		Rope(block.transform);

		GameObject pendulum = Make.Obj("PendulumTarget", null, new Vector3(-20, 30, 170));
		GameObject weight = Make.Obj("Weight", pendulum.transform, new Vector3(0, -10, 0));
		weight.AddComponent<Rigidbody>();
		weight.AddComponent<FixedJoint>();
		Rope(pendulum.transform).gameObject.AddComponent<AudioSource>();

		Make.Collider(Make.Obj("Boundry"));
		Make.Collider(Make.Obj("Walker", null, new Vector3(15, -10, 160)));
		Make.Collider(Make.Obj("Water", null, new Vector3(0, -30, 120)), true);
		GameObject grass = Make.Obj("Grass");
		grass.AddComponent<MeshRenderer>();
		grass.AddComponent<TreeHider>();
		GameObject tree = Make.Obj("Tree", null, new Vector3(40, 0, 180));
		tree.AddComponent<MeshRenderer>();
		tree.AddComponent<TreeHider>();
		tree.AddComponent<TreeLeavesHider>();
		Make.Collider(tree);
		Make.Obj("LowTree", tree.transform, false);
		GameObject mill = Make.Obj("Windmill", null, new Vector3(-60, 20, 250));
		mill.AddComponent<Rigidbody>();
		mill.AddComponent<Torque>().z = 2;
	}

	public static void BuildA(int stage) {
		Controller(Star4());
		Target("Target1", new Vector3(0, 0, 150));
		Target("Target2", new Vector3(-30, 10, 200));
		Make.Collider(Make.Obj("Boundry"));
	}

	/// <summary>
	/// The camera with the stage controller, its texts and panels: StageFin, StageLost, the exit
	/// dialog, and the pause panel prefab with its own exit dialog.
	/// </summary>
	static void Controller(GameObject star) {
		GameObject cam = Make.Camera(Vector3.zero);
		cam.name = "GameController";
		SwipeGameController sgc = cam.AddComponent<SwipeGameController>();
		sgc.star = star;
		sgc.spawnPosition = new Vector3(0, -10, 10);
		sgc.shuriken = 3;
		sgc.targets = 2;
		sgc.goldenStarClip = Make.Clip("GoldenStar");

		Canvas hud = Make.Canvas("HUD", true);
		sgc.scoreTXT = Make.Text("scoreTXT", hud.transform);
		sgc.scoreTXT.text = "0";
		sgc.shuTXT = Make.Text("shuTXT", hud.transform);
		sgc.bonusTXT = Make.Text("bonusTXT", hud.transform);
		sgc.bonusFactorTXT = Make.Text("bonusFactorTXT", hud.transform);

		sgc.stageFin = Make.Canvas("StageFin", false).gameObject;
		StageFin fin = sgc.stageFin.AddComponent<StageFin>();
		fin.zeroStars = Make.Sprite("zeroStars");
		fin.oneStar = Make.Sprite("oneStar");
		fin.twoStars = Make.Sprite("twoStars");
		fin.threeStars = Make.Sprite("threeStars");
		fin.GoldenStars = Make.Image("GoldenStars", sgc.stageFin.transform);
		sgc.stageLost = Make.Canvas("StageLost", false).gameObject;
		sgc.stageLost.AddComponent<StageLost>();
		sgc.Exitter = Make.Canvas("Exitter", false);

		Canvas pause = Make.Canvas("PlayMenu", true);
		pause.gameObject.AddComponent<PlayMenu>().Exitter = Make.Canvas("Exitter", false, pause.transform);
		sgc.playMenu = Host.Prefab(pause.gameObject);
	}

	/// <summary>
	/// The campaign star. A swipe's bend of 10, 50 and 100 px (1, 5 and 10 world units) reaches the
	/// spin tiers X2, X2.4 and X3 with xspin and yspin 4.
	/// </summary>
	static GameObject StarSmart() {
		StarSmart s = Make.Star<StarSmart>("StarSmart", "Pred");
		s.xspin = 4f;
		s.yspin = 4f;
		s.Ffactor = 1f;
		return Host.Prefab(s.gameObject);
	}

	static GameObject Star4() {
		Star4 s = Make.Star<Star4>("Star4", "Cube");
		s.xspin = 4f;
		s.yspin = 4f;
		s.Ffactor = 1f;
		return Host.Prefab(s.gameObject);
	}

	static void Target(string name, Vector3 at) {
		GameObject root = Make.Target(name, null, at);
		Target t = root.AddComponent<Target>();
		t.distance = root.transform.Find("Distance").GetComponent<Text>();
		t.green = Make.Texture("green");
		t.Sploosh = Make.Clip("Sploosh");
	}

	/// <summary>A cuttable rope: a trigger that the star passes through.</summary>
	static Transform Rope(Transform parent) {
		GameObject rope = Make.Obj("Rope", parent);
		Make.Collider(rope, true);
		rope.AddComponent<ropeScript>().RopeCut = Make.Clip("RopeCut");
		return rope.transform;
	}
}
