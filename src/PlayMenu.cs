/*
 * Pause menu that finds the SwipeGameController on the MainCamera-tagged object at start and
 * passes continue, restart and exit to it. Escape shows the exit confirmation, or hides it if it
 * is already open.
 */
using UnityEngine;

public class PlayMenu : MonoBehaviour {

	private SwipeGameController swipeGameController;
	public Canvas Exitter ;

	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.FindWithTag ("MainCamera");
		if (camera != null) {
			swipeGameController = camera.GetComponent<SwipeGameController>();
		}
		if (camera == null) {
			Debug.Log ("Cannot find 'MainCamera' script");
		}
	}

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

		swipeGameController.WaitResume();
		// Resumes through the controller, then destroys this menu object.
		Destroy (this.gameObject);
	}

	public void Restart () {
		swipeGameController.Restart();
	}

	public void ShowExitter () {
		Exitter.gameObject.SetActive(true) ;
	}
	
	public void Exit(bool yn)
	{
		// A confirmed exit goes to the controller; a declined one only hides the confirmation.
		if(yn)
			swipeGameController.Exit(true) ;

		if(!yn)
		{Exitter.gameObject.SetActive(false) ;
		}
	}
}
