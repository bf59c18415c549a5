/*
 * Copies the parent's Text into this object's Text on each GUI event.
 */
using UnityEngine;
using UnityEngine.UI;

public class TXTRepeater : MonoBehaviour {

	void OnGUI()
	{
		GetComponent<Text>().text = transform.parent.GetComponent<Text>().text ;
	}
}
