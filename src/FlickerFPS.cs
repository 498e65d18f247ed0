/*
 * Measures mouse speed every frame and, at each measureInterval, compares it with a random
 * threshold. When the speed is higher, the fpsText object's name changes to 2047 FPS for a random
 * length, then back to 2048 FPS.
 */
using UnityEngine;

public class FlickerFPS : MonoBehaviour {

	public GameObject fpsText;
	public float measureInterval;
	public float mouseSpeedThresholdMin;
	public float mouseSpeedThresholdMax;
	public float flickerLengthMin;
	public float flickerLengthMax;

	private Vector3 lastFrameMousePos;
	private float currentMouseSpeed;

	// Use this for initialization
	void Start () {
		lastFrameMousePos = Input.mousePosition;
		InvokeRepeating ("CheckMouseSpeed", measureInterval, measureInterval);
	}

	void Update () {
		// Speed is screen pixels moved since the last frame per second; e.g. 10 pixels over 0.02 s
		// gives 500.
		currentMouseSpeed = (lastFrameMousePos - Input.mousePosition).magnitude 
							/ Time.deltaTime;
		lastFrameMousePos = Input.mousePosition;
	}
	void CheckMouseSpeed () {
		float threshold = Random.Range (mouseSpeedThresholdMin,
		                                mouseSpeedThresholdMax);
		if (currentMouseSpeed > threshold) {
			StartFlicker ();
		}
	}
	void StartFlicker () {
		SetFps (2047);
		float flickerLength = Random.Range (flickerLengthMin, flickerLengthMax);
		// A flicker started while another is pending schedules a second StopFlicker, and the first
		// to fire restores the name.
		Invoke ("StopFlicker", flickerLength);
	}
	void StopFlicker () {
		SetFps (2048);
	}

	void SetFps (int newNumber) {
		fpsText.name = newNumber.ToString() + " FPS";
	}
}
