using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Campaign stage controller on the main camera: hands out the stage's stars, keeps the score and
/// golden stars, and ends the stage won when every target is hit or lost when a person is hit or
/// the stars run out.
/// </summary>
public class SwipeGameController : ShuController {

	public int targets;
	public Text scoreTXT;
	public GameObject stageFin;
	public GameObject stageLost;
	public Canvas Exitter;
	public AudioClip goldenStarClip;

	private int score;
	private int hits;
	private int goldenStars;

	void Start () {
		Time.timeScale = 1;
		shuTXT.text = "" + shuriken;
		Spawn();
	}

	/// <summary>
	/// The next star, or the stage is lost when none are left and targets remain.
	/// </summary>
	public void StarSpawn() {
		if (!over && !NextStar() && hits < targets)
			PersonHit();
	}

	/// <summary>
	/// After a boundary miss the lost star goes and the next one comes.
	/// </summary>
	public void StarReSpawn() {
		Destroy(current);
		StarSpawn();
	}

	public void AddScore(int points) {
		score += points;
		scoreTXT.text = "" + score;
	}

	/// <summary>
	/// The win waits a moment, as the last hit's score is added after its target counts.
	/// </summary>
	public void TargetCounter() {
		hits++;
		if (hits >= targets && !over) {
			over = true;
			Invoke("StageWon", 1f);
		}
	}

	void StageWon() {
		SaveLoad.SetPassed(Application.loadedLevelName);
		SaveLoad.SetStars(Application.loadedLevelName, goldenStars);
		SaveLoad.addCoins(score);
		stageFin.SetActive(true);
	}

	public void GoldStarCounter() {
		goldenStars++;
	}

	public int GetGoldenStars() {
		return goldenStars;
	}

	public void PlaySound(string type) {
		switch (type) {
		case "GoldenStar":
			AudioSource.PlayClipAtPoint(goldenStarClip, transform.position);
			break;
		}
	}

	public void PersonHit() {
		if (over)
			return;
		over = true;
		stageLost.SetActive(true);
	}

	public void ShowExitter() {
		Exitter.gameObject.SetActive(true);
	}

	public void Exit(bool yn) {
		if (yn)
			Leave(1);
		else
			Exitter.gameObject.SetActive(false);
	}

	public void NextStage() {
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
