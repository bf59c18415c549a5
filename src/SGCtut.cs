using UnityEngine;

/// <summary>
/// Tutorial controller on the main camera: shows the hint for each step of a throw, hands out
/// stars without limit and, once every target is hit, passes the tutorial and goes on.
/// </summary>
public class SGCtut : ShuController {

	public int targets;
	public Transform hints;
	public string menuLevel;

	private int hits;

	void Start () {
		Time.timeScale = 1;
		Spawn();
	}

	/// <summary>
	/// Shows the hint named after the step: "Touch", "Moved", "End" or "Touch2".
	/// </summary>
	public void Situation(string step) {
		foreach (Transform hint in hints)
			hint.gameObject.SetActive(hint.name == step);
	}

	public void StarSpawn() {
		Spawn();
	}

	public void StarReSpawn() {
		Destroy(current);
		Spawn();
	}

	/// <summary>
	/// Started from the menu's tutorial list, a passed tutorial goes back to the list. On the way
	/// to a stage, the first tutorial of a pair goes on to the second, and the second to the stage.
	/// </summary>
	public void TargetCounter() {
		hits++;
		if (hits < targets)
			return;
		string tut = Application.loadedLevelName;
		SaveLoad.SetPassed(tut);
		string level = SaveLoad.getLevelName();
		if (level == menuLevel)
			SaveLoad.setReturn(100);
		else if (tut.EndsWith("1"))
			level = tut.Substring(0, tut.Length - 1) + "2";
		Application.LoadLevel(level);
	}
}
