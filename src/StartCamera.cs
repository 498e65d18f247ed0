/*
 * On Space, blends the linked camera to a 60 degree perspective over 5 s and moves and turns this
 * transform for moveTime seconds.
 */
using UnityEngine;

public class StartCamera : MonoBehaviour {
	
	public MatrixBlender matrixBlender;
	public Vector3 moveSpeed;
	public Vector3 turnSpeed;
	bool isMoving;
	public float moveTime;
	public float moveSpeedScale;

	void Start () {

	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)){
			ChangeProjection();
		}
		if (isMoving) {
			// Movement is in local space and per second, scaled by moveSpeedScale.
			transform.Translate (moveSpeed * Time.deltaTime * moveSpeedScale);
			transform.Rotate (turnSpeed * Time.deltaTime * moveSpeedScale);
		}
	}
	
	void ChangeProjection () {
		var targetAspect = (float)Screen.width / (float)Screen.height;
		matrixBlender.BlendToMatrix(
			Matrix4x4.Perspective(60, targetAspect, .3f, 1000),
			5);
		isMoving = true;
		// Cancelling first means another Space press restarts the full moveTime instead of ending
		// at the earlier timer.
		CancelInvoke ("StopMoving");
		Invoke ("StopMoving", moveTime);
	}

	void StopMoving () {
		isMoving = false;
	}
}
