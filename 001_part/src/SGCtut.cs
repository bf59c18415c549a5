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
	/// The first tutorial of a pair goes on to the second; the second goes on to the level the
	/// menu saved: a stage, or the menu's tutorial list.
	/// </summary>
	public void TargetCounter() {
		hits++;
		if (hits < targets)
			return;
		string tut = Application.loadedLevelName;
		SaveLoad.SetPassed(tut);
		if (tut.EndsWith("1")) {
			Application.LoadLevel(tut.Substring(0, tut.Length - 1) + "2");
		} else {
			string level = SaveLoad.getLevelName();
			if (level == menuLevel)
				SaveLoad.setReturn(100);
			Application.LoadLevel(level);
		}
	}
}
