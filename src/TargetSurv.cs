/*
 * Survival target that finds the survival controller on the main-camera-tagged object, writes its
 * distance once at Start, and sends direction corrections to a StarSmartSurv projectile whose
 * "Cube" child enters it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Survival target without a timer; distance is fixed at Start.
/// </summary>
public class TargetSurv : MonoBehaviour {
	private SurvGameController survGameController;
	private Transform model;
	public Text distance;
	public Text timeCounter;
	private float targetZ;
	public Texture green;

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
		// Child 0 is the model whose renderer Hit retextures green.
		model = transform.GetChild(0);
		targetZ = transform.position.z;
		float originZ = survGameController.spawnPosition.z;
		// Distance is in tenths of world units along z and rounded, e.g. 253 units reads 25m; it
		// is never refreshed.
		distance.text = Mathf.RoundToInt((targetZ - originZ)/10) + "m";

	}
	/// <summary>
	/// Corrections pass this target's z, unlike the campaign target's coordinate sum.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.name == "Cube") {
			StarSmartSurv star = other.GetComponentInParent<StarSmartSurv>();

			// Each axis is checked separately against an 8-unit margin, so a diagonal miss sends
			// two corrections.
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
