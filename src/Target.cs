/*
 * Shows the target's Z distance from the main camera and sends StarSmart steering hints when that
 * star's child named Pred enters the trigger. When hit, the target turns green and hides its
 * Corrector, and only the first hit is counted with SwipeGameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class Target : MonoBehaviour {
	private SwipeGameController swipeGameController;
	private Transform model;
    private int hit = 1;
    private float originZ;
	public Text distance;
	private float positionSum;
	private float targetZ;
	public Texture green;
	public AudioClip Sploosh;
	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.FindWithTag ("MainCamera");
		if (camera != null)
		{
			swipeGameController = camera.GetComponent <SwipeGameController>();
		}
		if (camera == null)
		{
			Debug.Log ("Cannot find 'MainCamera' script");
		}
		model = transform.GetChild(0);
        originZ = swipeGameController.transform.position.z;
		// positionSum is a coordinate sum passed to correctT as this target's key.
		positionSum = transform.position.x + transform.position.y + transform.position.z;
	}

	void FixedUpdate () {
		targetZ = transform.position.z;
		// Recomputed every physics step, so a moving target stays current. For example, target z
		// 250 and camera z -50 give 300/10 = "30m".
		distance.text = Mathf.RoundToInt((targetZ - originZ)/10) + "m";
	}

	void OnTriggerEnter(Collider other){
		Debug.Log (other.name);
		if (other.name == "Pred") {
			Debug.Log (other.transform.localPosition);
			StarSmart star = other.GetComponentInParent<StarSmart>();
			// An 8-unit margin on each axis acts as a dead zone. A Pred more than 8 units off on
			// both axes gets two calls, such as Right and Up.
			if (other.transform.position.x >transform.position.x + 8F){
				star.correctT("Right", positionSum);
			}
			if (other.transform.position.x < transform.position.x - 8F){
				star.correctT("Left", positionSum);
			}
			if (other.transform.position.y > transform.position.y + 8F){
				star.correctT("Up", positionSum);
			}
			if (other.transform.position.y < transform.position.y - 8F){
				star.correctT("Down", positionSum);
			}
			// Deactivating Pred stops it from triggering again.
			other.gameObject.SetActive(false);
		} else if (other.name == "Water"){
		}
	}

	void OnTriggerExit(Collider other){
		if (other.name == "Water") {
		
		}
	}

	public void Hit(){

        // hit goes from 1 to 0 here, so TargetCounter runs only on the first call.
        if (hit == 1) {
            swipeGameController.TargetCounter();
        }
        hit = 0;
		model.GetComponent<Renderer> ().material.mainTexture = green;
		transform.FindChild ("Target").FindChild ("Corrector").gameObject.SetActive (false);
	}
}
