/*
 * When SaveLoad.getTxtureLmt returns 1, objects named Grass are deactivated, and others drop their
 * MeshRenderer and show their first child instead; otherwise nothing changes.
 */
using UnityEngine;

public class TreeHider : MonoBehaviour {
	private MeshRenderer mr;
	// Use this for initialization
	void Start () {
        if (SaveLoad.getTxtureLmt() == 1 && transform.name == "Grass") {
            gameObject.SetActive(false);
        }
        else if (SaveLoad.getTxtureLmt() == 1) {
            mr = GetComponent<MeshRenderer>();
            Destroy(mr);
            transform.GetChild(0).gameObject.SetActive(true);
        }
	}
}
