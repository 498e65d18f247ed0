/*
 * On T, slows time for duration and eases back to normal; holding Left Shift keeps slowScale until
 * release.
 */
using UnityEngine;

public class TimeScaler : MonoBehaviour {

	public float slowScale;
	public float duration;
	float durationLeft;

	void Start () {
	
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.T)) {
			StartTimeScale ();
		}

		if (durationLeft > 0) {
			// durationLeft/duration falls from 1 to 0, so timeScale moves from slowScale to 1;
			// e.g. halfway with slowScale 0.2 gives 0.6.
			Time.timeScale = Mathf.Lerp (1, slowScale, durationLeft/ (duration));
			// deltaTime is scaled by timeScale, so the slowdown lasts longer than duration in real
			// seconds.
			durationLeft -= Time.deltaTime;
			if (durationLeft <= 0) {
				Time.timeScale = 1;
			}
		}
		if (Input.GetKeyDown(KeyCode.LeftShift)) {
			Time.timeScale = slowScale;
		}
		if (Input.GetKeyUp(KeyCode.LeftShift)) {
			Time.timeScale = 1f;
			// Releasing Shift also ends any running T slowdown.
			durationLeft = 0;
		}
	}

	void StartTimeScale () {
		durationLeft = duration;
		Time.timeScale = slowScale;
		Debug.Log ("Scaling Time");
	}
}
