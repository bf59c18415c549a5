/*
 * Dismisses a notice by playing a click and deactivating its own object.
 */
using UnityEngine;

public class NotifCloser : MonoBehaviour {

	public AudioClip click ;

	public void CloseThis()
	{
		AudioSource.PlayClipAtPoint (click, transform.position, 0.1f);
		gameObject.SetActive(false) ;
	}
}
