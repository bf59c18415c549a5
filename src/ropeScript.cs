/*
 * A cuttable rope whose parent's name picks its role at Start. When a star clone enters it, it
 * calls BlockRope.RopeCut or, on a pendulum, destroys the FixedJoint on the parent's first child.
 * It then plays the cut sound and deactivates itself. A pendulum's creak pauses while timeScale is
 * 0 and resumes at 1.
 */
using UnityEngine;

public class ropeScript : MonoBehaviour {
	private BlockRope blockrope;
	public AudioClip RopeCut;
	private AudioSource creak;
	private bool paused;
	private bool pendulum; 

	void Start () {
		if (transform.parent.name == "BlocknRope" || transform.parent.name == "TargetnRope") {
			blockrope = GetComponentInParent<BlockRope>();
		} else if (transform.parent.name == "PendulumTarget"){
			pendulum = true;
			creak = GetComponent<AudioSource>();
		}
	}

	void Update(){
		// The paused flag makes each change act once. A timeScale other than 0 or 1 leaves the
		// creak as it is.
		if (pendulum && Time.timeScale == 0 && !paused) {
			creak.Pause();
			paused = true;
		}
		if (pendulum && Time.timeScale == 1 && paused) {
		
			creak.Play();
			paused = false;
		}
	}
	
	void OnTriggerEnter(Collider col){
		if (col.name == "StarSmart(Clone)" || col.name == "StarSmartSurvival(Clone)") {
			if (transform.parent.name == "BlocknRope" || transform.parent.name == "TargetnRope") {
				blockrope.RopeCut ();
			} else if (transform.parent.name == "PendulumTarget") {
				FixedJoint hinge = transform.parent.GetChild(0).GetComponent<FixedJoint>();
				Destroy(hinge);
			}

			AudioSource.PlayClipAtPoint (RopeCut, transform.position, 0.6f);
			// Deactivating the rope prevents any further cuts.
			gameObject.SetActive (false);
		}
	}
}
