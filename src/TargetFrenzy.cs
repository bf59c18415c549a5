/*
 * A timed target that counts down from 5 seconds and destroys itself at zero. Its distance label
 * is set once in Start from SurvGameController.spawnPosition. When a StarSmartFrenzy's child named
 * Cube enters the trigger, it sends steering hints keyed by this target's Z. Hit only turns the
 * model green.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetFrenzy : MonoBehaviour {
	private SurvGameController survGameController;
	private Transform model;
	public Text distance;
	public Text timeCounter;
	private float originZ;
	private float targetZ;
	public Texture green;
	private float timeLeft;
	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.FindWithTag ("MainCamera");
		if (camera != null)
		{
			survGameController = camera.GetComponent <SurvGameController>();
		}
		if (camera == null)
		{
			Debug.Log ("Cannot find 'MainCamera' script");
		}
		model = transform.GetChild(0);
		targetZ = transform.position.z;
		originZ = survGameController.spawnPosition.z;
		// Computed once, so the label does not follow later movement. For example, target z 300
		// and spawn z 0 give "30m".
		distance.text = Mathf.RoundToInt((targetZ - originZ)/10) + "m";
		timeLeft = 5f;
	}

	void FixedUpdate () {
		// Counts down by the fixed timestep; the label rounds, so 4.6 s shows "5s".
		timeLeft -= Time.fixedDeltaTime;
		if (timeLeft <= 0) {
			Destroy (gameObject);
		}
		timeCounter.text = Mathf.RoundToInt (timeLeft) + "s";
	}

	void OnTriggerEnter(Collider other){

		if (other.name == "Cube") {
			StarSmartFrenzy star = other.GetComponentInParent<StarSmartFrenzy>();
			
			// Same 8-unit dead zone per axis as the swipe targets. Cube is not deactivated, so it
			// can trigger again.
			if (other.transform.position.x >transform.position.x + 8F){
				star.correctT("Right", transform.position.z);
			}
			if (other.transform.position.x < transform.position.x - 8F){
				star.correctT("Left", transform.position.z);
			}
			if (other.transform.position.y > transform.position.y + 8F){
				star.correctT("Up", transform.position.z);
			}
			if (other.transform.position.y < transform.position.y - 8F){
				star.correctT("Down", transform.position.z);
			}
		}
		
	}
	
	public void Hit(){	
		model.GetComponent<Renderer> ().material.mainTexture = green;
	}
}
