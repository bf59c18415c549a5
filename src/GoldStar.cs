/*
 * A spinning pickup whose first child turns 6 degrees about Z each physics step; when the object
 * named StarSmart(Clone) enters its trigger, it tells the main camera's SwipeGameController, plays
 * a sound and destroys itself.
 */
using UnityEngine;

public class GoldStar : MonoBehaviour {
	private Transform Gstar;
	private SwipeGameController sgc;
	// Use this for initialization
	void Start () {
	
		Gstar = transform.GetChild(0);
		GameObject camera = GameObject.FindWithTag ("MainCamera");
		if (camera != null)
		{
			sgc = camera.GetComponent <SwipeGameController>();
		}
		if (camera == null)
		{
			Debug.Log ("Cannot find 'MainCamera' script");
		}
	}

	void FixedUpdate(){
		Gstar.Rotate (new Vector3(0,0,6));
	}

	void OnTriggerEnter(Collider other){

		if (other.name == "StarSmart(Clone)") {
			sgc.GoldStarCounter();
			sgc.PlaySound("GoldenStar");
			Destroy(gameObject);
		}

	}
}
