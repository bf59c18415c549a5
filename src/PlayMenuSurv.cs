/*
 * Finds the time-attack controller on the object tagged MainCamera at Start and forwards resume,
 * restart and exit to it, while Escape toggles the exit confirmation.
 */
using UnityEngine;

/// <summary>
/// Pause panel for time attack; works like PlayMenu but uses SurvGameController.
/// </summary>
public class PlayMenuSurv : MonoBehaviour {

	private SurvGameController survGameController;
	public Canvas Exitter ;

	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.FindWithTag ("MainCamera");
		if (camera != null) {
			survGameController = camera.GetComponent<SurvGameController>();
		}
		if (camera == null) {
			Debug.Log ("Cannot find 'MainCamera' script");
		}
	}
	
	/// <summary>
	/// With the confirmation open, Escape cancels it; otherwise Escape opens it.
	/// </summary>
	void LateUpdate()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if(Exitter.isActiveAndEnabled)
			{Exit(false) ;}
			else {ShowExitter() ;}
		}
	}

	public void Continue () {

		survGameController.WaitResume();
		Destroy (this.gameObject);
	}

	public void Restart () {
		survGameController.Restart();
	}

	public void ShowExitter () {
		Exitter.gameObject.SetActive(true) ;
	}

	/// <summary>
	/// Only true passes the exit on to the controller; false just hides the confirmation canvas.
	/// </summary>
	public void Exit(bool yn)
	{
		if(yn)
			survGameController.Exit(true) ;

		if(!yn)
		{Exitter.gameObject.SetActive(false) ;
		}
	}
}
