using UnityEngine;

/// <summary>
/// What hangs on a cuttable rope; cutting the rope lets it go.
/// </summary>
public class BlockRope : MonoBehaviour {

	public Rigidbody hanging;

	public void RopeCut() {
		hanging.isKinematic = false;
	}
}
