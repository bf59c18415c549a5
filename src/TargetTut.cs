/*
 * Tutorial version of the swipe target that reports to SGCtut and steers StarSmartTut through its
 * child named Pred. It uses a wider 9-unit dead zone, and its key is the sum of its start
 * coordinates. It turns green and hides its Corrector on a hit, and counts only the first hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetTut : MonoBehaviour {
	private SGCtut sgcTut;
	private Transform model;
	private float originZ;
	public Text distance;
	private float positionSum;
	private float targetZ;
	public Texture green;
	private int hit = 1;
	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.FindWithTag ("MainCamera");
		if (camera != null)
		{
			sgcTut = camera.GetComponent <SGCtut>();
		}
		if (camera == null)
		{
			Debug.Log ("Cannot find 'MainCamera' script");
		}
		model = transform.GetChild(0);
		originZ = sgcTut.transform.position.z;
		positionSum = transform.position.x + transform.position.y + transform.position.z;
	}

	void FixedUpdate () {
		targetZ = transform.position.z;
		// Distance from the camera in tens of units, recomputed each physics step; a 300-unit gap
		// shows "30m".
		distance.text = Mathf.RoundToInt((targetZ - originZ)/10) + "m";
	}

	void OnTriggerEnter(Collider other){
		Debug.Log (other.name);
		if (other.name == "Pred") {
			Debug.Log (other.transform.localPosition);
			StarSmartTut star = other.GetComponentInParent<StarSmartTut>();
			// A Pred more than 9 units off on both axes gets two hints.
			if (other.transform.position.x >transform.position.x + 9F){
				star.correctT("Right", positionSum);
			}
			if (other.transform.position.x < transform.position.x - 9F){
				star.correctT("Left", positionSum);
			}
			if (other.transform.position.y > transform.position.y + 9F){
				star.correctT("Up", positionSum);
			}
			if (other.transform.position.y < transform.position.y - 9F){
				star.correctT("Down", positionSum);
			}
			// Pred is deactivated so it triggers only once.
			other.gameObject.SetActive(false);
		}
	}

	public void Hit(){
        // hit drops from 1 to 0, so SGCtut.TargetCounter runs once per target.
        if (hit == 1) {
            sgcTut.TargetCounter();
        }
        hit = 0;
		model.GetComponent<Renderer> ().material.mainTexture = green;
		transform.FindChild ("Target").FindChild ("Corrector").gameObject.SetActive (false);
	}
}
