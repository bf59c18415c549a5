/*
 * Buttons on the lost-stage screen send restart, exit and next-stage requests to the
 * SwipeGameController found on the main camera at start; if there is no camera, only a log is
 * written.
 */
using UnityEngine;


public class StageLost : MonoBehaviour {

	private SwipeGameController sgc;

	void Start()
	{
		GameObject camera = GameObject.FindWithTag ("MainCamera");
		if (camera != null) {
			sgc = camera.GetComponent<SwipeGameController>();
		}
		if (camera == null) {
			Debug.Log ("Cannot find 'MainCamera' script");
		}
	}

	public void Restart() {
		sgc.Restart();
	}

	public void ShowExitter() {
		sgc.ShowExitter ();
	}

	public void Next() {
		sgc.NextStage ();
	}

}
