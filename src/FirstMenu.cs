/*
 * Menu button handlers that create the Level1 prefab from Resources, or quit the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstMenu : MonoBehaviour {


	public void getLevelOne() {
		Instantiate (Resources.Load ("Level1")); 
	}

	public void QuitGame(){
		Application.Quit ();		
	}

}
