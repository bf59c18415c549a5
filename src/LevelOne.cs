/*
 * Opens the mainMenu prefab from Resources and loads scene a1, a2 or a3 for numbers 1 to 3; any
 * other number does nothing.
 */
using UnityEngine;

public class LevelOne : MonoBehaviour {


	public void getMainMenu()
	{
		Instantiate (Resources.Load ("mainMenu"));
	}

	public void ChooseStage(int num)
	{
		if(num == 1)
		{
			Application.LoadLevel("a1") ;
		}
		if(num == 2)
		{
			Application.LoadLevel("a2") ;
		}
		if(num == 3)
		{
			Application.LoadLevel("a3") ;
		}
	}
}
