/*
 * Pauses on Escape and resumes through HidePauseScreen, and manages mouse sensitivity and y-axis
 * inversion. Saved preferences load in Start and are written back on hide. The slider edits
 * senseFactor only while the pause screen shows, and the new value reaches the MouseLook
 * components only on hide. ShootCubes calls HalfMouseSense and ResetMouseSense around charging,
 * and WinMessageLogic reuses StartPauseGame and StopPauseGame.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public MouseLook mouseLookX;
	public MouseLook mouseLookY;
	public GameObject cubeShooter;
	public CharacterMotor characterMotor;
	public float mouseSenseX;
	public float mouseSenseY;
	public float senseFactorMin;
	public float senseFactorMax;
	private float  senseFactor;
	public Rect sliderRect;
	public GameObject pauseMenuButtonizer;
	private bool pauseScreenShowing;
	private bool gameIsPaused;

	// Display of invert y axis
	public GameObject checkBox;
	private bool invertY;

	void Start () {
		// sliderRect is set as fractions of the screen; e.g. x 0.25 on an 800 pixel wide screen
		// becomes 200.
		sliderRect = UnNormalizeRect (sliderRect);

		senseFactor = PlayerPrefs.GetFloat ("SenseFactor");
		invertY = IntToBool(PlayerPrefs.GetInt ("InvertY"));
		// A missing or zero saved factor falls back to 1, so sensitivity never starts at zero.
		if (senseFactor == 0) {
			senseFactor = 1;
		}
		SetMouseSense (senseFactor, invertY);

		checkBox.SetActive (invertY);
	}
	bool IntToBool (int i) {
		if (i == 0) {
			return false;
		} else {
			return true;
		}
	}
	int BoolToInt (bool b) {
		if (b == false) {
			return 0;
		}
		else {
			return 1;
		}
	}

	void Update () {
		// Escape only opens the menu, and the gameIsPaused check keeps it from reopening during
		// any pause, including the win screen.
		if (!gameIsPaused && Input.GetKeyUp (KeyCode.Escape)) {
			ShowPauseScreen();
		}
	}

	void OnGUI () {
		if (pauseScreenShowing) {
			senseFactor = GUI.HorizontalSlider (sliderRect, senseFactor, 
			                                        senseFactorMin,
			                                        senseFactorMax);
		}
	}

	public void ToggleInvertY () {
		invertY = !invertY;
		checkBox.SetActive (invertY);
	}

	/// <summary>
	/// Inversion negates the y sensitivity; e.g. mouseSenseY 5 with factor 2 gives -10.
	/// </summary>
	void SetMouseSense (float factor, bool invertYAxis)
	{
		mouseLookX.sensitivityX = mouseSenseX * factor;
		if (invertYAxis) {
			mouseLookY.sensitivityY = - mouseSenseY * factor;
		}
		else {
			mouseLookY.sensitivityY = mouseSenseY * factor;
		}

	}

	public void HalfMouseSense () {
		// Halves only the applied value and leaves senseFactor unchanged, so ResetMouseSense
		// restores the full setting.
		SetMouseSense (senseFactor / 2, invertY);
	}

	public void ResetMouseSense () {
		SetMouseSense (senseFactor, invertY);
	}

	void ShowPauseScreen () {
		pauseScreenShowing = true;
		StartPauseGame ();
		pauseMenuButtonizer.SetActive (true);
	}

	public void HidePauseScreen () {
		pauseScreenShowing = false;
		StopPauseGame ();
		pauseMenuButtonizer.SetActive (false);
		SetMouseSense (senseFactor, invertY);
		PlayerPrefs.SetFloat ("SenseFactor", senseFactor);
		PlayerPrefs.SetInt ("InvertY", BoolToInt (invertY));
	}

	public void StartPauseGame () {
		gameIsPaused = true;
		mouseLookX.enabled = false;
		mouseLookY.enabled = false;
		characterMotor.enabled = false;
		// Releases held or automatic fire before the shooter object is deactivated.
		FindObjectOfType<ShootCubes>().StopAnyShooting();
		cubeShooter.SetActive (false);
		// Unlocks the cursor so it can be used on the menu.
		Screen.lockCursor = false;
	}

	public void StopPauseGame () {
		gameIsPaused = false;
		mouseLookX.enabled = true;
		mouseLookY.enabled = true;
		characterMotor.enabled = true;
		cubeShooter.SetActive (true);
		Screen.lockCursor = true;
	}

	Rect UnNormalizeRect (Rect rect) {
		rect.x *= Screen.width;
		rect.y *= Screen.height;
		rect.width *= Screen.width;
		rect.height *= Screen.height;
		return rect;
	}
}
