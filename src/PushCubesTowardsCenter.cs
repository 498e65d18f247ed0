/*
 * While a Cube-tagged collider stays in contact, pushes its parent rigidbody toward this object's
 * start position with a constant force of pushPower.
 */
using UnityEngine;

public class PushCubesTowardsCenter : MonoBehaviour {

	public float pushPower;
	Vector3 center;

	void Start () {
		// The center is captured once, so moving this object later does not move the target.
		center = transform.position;
	}

	void OnCollisionStay (Collision collision) {
		Collider other = collision.collider;
		if (other.tag == "Cube") {
			Vector3 pushDirection = center - other.transform.position;
			pushDirection.Normalize ();
			pushDirection = pushDirection * pushPower;
			other.transform.parent.rigidbody.AddForce (pushDirection, ForceMode.Force);
		}
	}
}
