/*
 * Periodically checks this object's height. Once it is below minHeight, the object plays a sound
 * and shortly after is moved back to its start position and rotation.
 */
using UnityEngine;

public class NeverFallToInfinity : MonoBehaviour {
	private Vector3 startPosition;
	private Quaternion startRotation;
	public float checkInterval;
	public float minHeight;
	public AudioSource playOnReset;
	
	void Start () {
		startPosition = transform.position;
		startRotation = transform.rotation;
		InvokeRepeating ("CheckHeight", checkInterval, checkInterval);
	}

	void CheckHeight () {
		if (transform.position.y < minHeight) {
			playOnReset.Play();
			// The reset fires 0.2 s before the next check, so the object is normally back above
			// minHeight by then and is not queued twice.
			Invoke ("ResetPlayer", checkInterval - 0.2f);
		}
	}

	void ResetPlayer () {
		transform.position = startPosition;
		transform.rotation = startRotation;
	}
}
