/*
 * While a Cube-tagged collider stays inside this trigger, pushes its parent rigidbody straight
 * away from this object with force pushPower.
 */
using UnityEngine;

public class PushCubesFromPlayer : MonoBehaviour {

	public float pushPower;

	void Start () {
	
	}

	void OnTriggerStay (Collider other) {
		if (other.tag == "Cube") {
			Vector3 pushDirection = other.transform.position - transform.position;
			pushDirection.Normalize ();
			pushDirection = pushDirection * pushPower;
			// Force goes to the parent, so the tagged collider must sit on a child of the
			// rigidbody.
			other.transform.parent.rigidbody.AddForce (pushDirection);
		}
	}

}
