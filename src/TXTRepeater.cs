using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the parent's Text into this one each GUI pass, keeping a duplicate label in step.
/// </summary>
public class TXTRepeater : MonoBehaviour {

	void OnGUI()
	{
		Text down = transform.GetComponent<Text>() ;
		string up = transform.parent.GetComponent<Text>().text;
		down.text = up ;
	}
}
