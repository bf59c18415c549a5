using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Time attack controller on the main camera: one target at a time, placed anew after each hit
/// or when it times out; the run ends when a star is asked for and none are left.
/// </summary>
public class SurvGameController : ShuController {

	public GameObject target;
	public Vector3 targetMin;
	public Vector3 targetMax;
	public Text scoreTXT;
	public Text zoneTXT;
	public GameObject endPanel;
	public Text finalScoreTXT;

	private GameObject currentTarget;
	private int score;

	void Start () {
		Time.timeScale = 1;
		shuTXT.text = "" + shuriken;
		PlaceTarget();
		Spawn();
	}

	void Update () {
		// A timed target that ran out is gone; the next one takes its place.
		if (!over && currentTarget == null)
			PlaceTarget();
	}

	void PlaceTarget() {
		Destroy(currentTarget);
		Vector3 at = new Vector3(Random.Range(targetMin.x, targetMax.x), Random.Range(targetMin.y, targetMax.y), Random.Range(targetMin.z, targetMax.z));
		currentTarget = Instantiate(target, at, Quaternion.identity) as GameObject;
	}

	/// <summary>
	/// The next star; when none are left the run ends and its score goes to the coins.
	/// </summary>
	public void StarSpawn() {
		if (over || NextStar())
			return;
		over = true;
		SaveLoad.addCoins(score);
		finalScoreTXT.text = "" + score;
		endPanel.SetActive(true);
	}

	public void StarReSpawn() {
		Destroy(current);
		StarSpawn();
	}

	/// <summary>
	/// A target was hit: the next one is placed, a centre hit gives a star back, and the star that
	/// still owns the hand-over asks for the next star.
	/// </summary>
	public void StarSpawnHit(bool extra, bool spawn) {
		if (over)
			return;
		PlaceTarget();
		if (extra)
			shuriken++;
		shuTXT.text = "" + shuriken;
		if (spawn)
			StarSpawn();
	}

	public void AddScore(int points, string zone) {
		score += points;
		scoreTXT.text = "" + score;
		zoneTXT.text = "+" + points + " X" + zone;
	}

	public void Exit(bool yn) {
		if (yn)
			Leave(101);
	}
}
