using UnityEngine;

public class HandleCursorLocking : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Locks and hides the cursor for the whole scene.
		Screen.lockCursor = true;
	}

}
