/*
 * Gives its rigidbody a one-time spin at Start from x, y and z in local axes, regardless of mass.
 */
using UnityEngine;

public class Torque : MonoBehaviour {
	private Rigidbody rb;
	public float x;
	public float y;
	public float z;
	// Use this for initialization
	void Start () {
	
		rb = GetComponent<Rigidbody> ();
		rb.AddRelativeTorque (x, y, z, ForceMode.VelocityChange);
	}
}
