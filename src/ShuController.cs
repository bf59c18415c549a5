using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the stage controllers on the main camera share: the star on the launcher and the stars
/// left, the spin bonus texts, pause and resume, restart and leaving for the menu.
/// </summary>
public class ShuController : MonoBehaviour {

	public GameObject star;
	public Vector3 spawnPosition;
	public Text bonusTXT;
	public Text bonusFactorTXT;
	public GameObject playMenu;
	public int shuriken;
	public Text shuTXT;

	protected GameObject current;
	protected bool over;

	protected void Spawn() {
		current = Instantiate(star, spawnPosition, Quaternion.identity) as GameObject;
	}

	/// <summary>
	/// Stars left to throw, counting the one on the launcher.
	/// </summary>
	public int CheckShu() {
		return shuriken;
	}

	/// <summary>
	/// The thrown star is spent and the next one comes; false when none are left.
	/// </summary>
	protected bool NextStar() {
		shuriken--;
		shuTXT.text = "" + shuriken;
		if (shuriken > 0)
			Spawn();
		return shuriken > 0;
	}

	public bool CheckSC() {
		return SaveLoad.isSCenabled();
	}

	public void UpdateBonus(float bonus) {
		bonusTXT.text = "+" + Mathf.RoundToInt(bonus);
	}

	public void SetBonusFactor(string factor) {
		bonusFactorTXT.text = factor;
	}

	/// <summary>
	/// The pause button: time stops, the stars still in play (a handed-over star has no tag) stop,
	/// and a new pause panel is made.
	/// </summary>
	public void Pause() {
		Time.timeScale = 0;
		foreach (GameObject s in GameObject.FindGameObjectsWithTag("Player")) {
			s.SendMessage("isPaused", true);
			s.SendMessage("Pause");
		}
		Instantiate(playMenu);
	}

	public void WaitResume() {
		Time.timeScale = 1;
		foreach (GameObject s in GameObject.FindGameObjectsWithTag("Player")) {
			s.SendMessage("isPaused", false);
			s.SendMessage("Unpause");
		}
	}

	public void Restart() {
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Back to the menu, which reopens the part that the return code names.
	/// </summary>
	protected void Leave(int returnCode) {
		Time.timeScale = 1;
		SaveLoad.setReturn(returnCode);
		Application.LoadLevel(0);
	}
}
