/*
 * Shows the win screen once, on the first On2048Created call. It records the shots used, saves a
 * new lowest score, pauses play and swaps to a win camera aimed at the given cube.
 * StopShowingWinScreen undoes the pause and the camera swap.
 */
using UnityEngine;

public class WinMessageLogic : MonoBehaviour {
	public GameObject myButtonizer;
	public GameObject setShotsUsedText;
	bool alreadyShowedOnce;
	public GameObject winCamera;
	public GameObject normalCamera;

	public void On2048Created (Transform winCube) {
		if (!alreadyShowedOnce){
			alreadyShowedOnce = true;
			StartShowingWinScreen (winCube);
		}
	}

	void StartShowingWinScreen (Transform winCube) {
		float shotsNeeded = FindObjectOfType<ShootCubes> ().GetShotCount ();
		setShotsUsedText.name = "Shots used: " + shotsNeeded;
		float highscore = PlayerPrefs.GetInt ("Score");
		// If highscore was 0
		if (highscore == 0) {
			// A stored 0 means no score yet, so infinity lets any count become the score.
			highscore = Mathf.Infinity;
		}
		// Lower is better: e.g. 40 shots against a stored 55 becomes the new score.
		if (shotsNeeded < highscore) {
			setShotsUsedText.name += " - Highscore!";
			PlayerPrefs.SetInt ("Score", (int) shotsNeeded);
		}

		myButtonizer.SetActive (true);
		// Pausing also stops shooting and unlocks the cursor for the win screen buttons.
		FindObjectOfType<PauseMenu> ().StartPauseGame ();
		normalCamera.SetActive (false);
		winCamera.SetActive (true);
		winCamera.GetComponent<LerpCamera> ().target = winCube;
	}

	public void OnWinCamDone () {

	}

	public void StopShowingWinScreen () {
		myButtonizer.SetActive (false);
		FindObjectOfType<PauseMenu> ().StopPauseGame ();
		winCamera.SetActive (false);
		normalCamera.SetActive (true);
	}
}
