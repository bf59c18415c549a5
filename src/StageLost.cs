using UnityEngine;


/// <summary>
/// Loss panel; its buttons go on to the SwipeGameController found at Start.
/// </summary>
public class StageLost : MonoBehaviour {

	private SwipeGameController sgc;

	void Start()
	{
		GameObject cameraX = GameObject.FindWithTag ("MainCamera");
		if (cameraX != null) {
			sgc = cameraX.GetComponent<SwipeGameController>();
		}
		if (cameraX == null) {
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
