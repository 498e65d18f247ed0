/*
 * Fires cube prefabs forward from this transform when Fire1 is released, with extra power if the
 * button was held, and toggles timed autofire on Fire2. Holding Fire1 past increasePowerAfter
 * starts charging, which brings a sound, progress bars and halved mouse sensitivity through
 * PauseMenu until release. Every shot increases shotCount and writes it into the display object's
 * name. WinMessageLogic reads the count, and PauseMenu calls StopAnyShooting.
 */
using UnityEngine;

public class ShootCubes : MonoBehaviour {

	float powerFactor = 1f;
	public GameObject cubePrefab;
	public float shootForce;
	public float autofirePowerFactor;
	public float autoFireInterval;
	public GameObject autoFireLabel;
	bool autoFiring;

	bool lmbDown;
	bool isCharging;
	float lmbDownTime;
	public float increasePowerAfter;
	public float increasePowerMaxTime;
	public float increasePowerFactor;
	public GameObject chargeBarDrawer;
	DrawProgressBar[] progressBars; 

	int shotCount;
	public ButtonizerButton shotCountDisplay;

	public AudioSource audioBasicShot;
	public AudioSource audioChargedShot;
	public AudioClip soundBasicShot;
	public AudioClip soundChargingShot;
	public AudioClip soundChargedShot;

	public int GetShotCount () {
		return shotCount;
	}
	
	void Start () {
		shotCountDisplay.name = "0";
		// Progress bars are gathered once here; bars created later are never updated.
		progressBars = FindObjectsOfType<DrawProgressBar> ();
		chargeBarDrawer.SetActive (false);
	 }
	
	void Update () {
		if (Input.GetButtonDown ("Fire1")) {
			// Pressing Fire1 cancels autofire, because the next scheduled AutoFire sees autoFiring
			// false and stops the chain.
			StopAutoFiring ();
			lmbDown = true;
			lmbDownTime = 0;
		}
		if (Input.GetButtonUp ("Fire1")) {
			GetLmbUp ();
		}

		if (lmbDown) {
			lmbDownTime += Time.deltaTime;
			// Power grows only between the two times; held past increasePowerMaxTime, powerFactor
			// keeps its last value.
			if (lmbDownTime > increasePowerAfter && 
			    lmbDownTime < increasePowerMaxTime) {
				// Turn on audio and bar when charging starts
				if (!isCharging) {
					isCharging = true;
					audioChargedShot.PlayOneShot (soundChargingShot);
					chargeBarDrawer.SetActive (true);
					FindObjectOfType<PauseMenu>().HalfMouseSense();
				}
				powerFactor = PowerFunction (lmbDownTime);
				// Progress counts from the press, so the bar starts at increasePowerAfter divided
				// by increasePowerMaxTime, not at zero.
				float progress = lmbDownTime / increasePowerMaxTime;
				foreach (DrawProgressBar d in progressBars) {
					d.SetProgress (progress);
				}
			}
		}
		if (Input.GetButtonDown ("Fire2")) {
			autoFiring = !autoFiring; //Invert
			autoFireLabel.SetActive (autoFiring);
			// Cancelling first keeps only one invoke chain; when toggled off, the AutoFire call
			// below does nothing.
			CancelInvoke ("AutoFire");
			AutoFire ();
		}
	}
	void StopAutoFiring () {
		autoFiring = false;
		autoFireLabel.SetActive (false);
	}

	public void StopAnyShooting () {
		GetLmbUp ();
		StopAutoFiring ();
	}

	void GetLmbUp () {
		if (lmbDown) {
			lmbDown = false;
			if (isCharging) {
				FindObjectOfType<PauseMenu>().ResetMouseSense();
			}
			isCharging = false;
			// A release before charging starts shoots at powerFactor 1.
			ShootTheCube (powerFactor);
			powerFactor = 1f;
			chargeBarDrawer.SetActive (false);
		}
	}

	float PowerFunction (float x) {
		// Logarithmic growth: with increasePowerFactor 2, holding for 1 s gives 2 × ln 2 + 1,
		// about 2.39.
		return Mathf.Log (x + 1f) * increasePowerFactor + 1f;
	}

	void AutoFire () {
		if (autoFiring) {
			ShootTheCube (autofirePowerFactor);
			Invoke ("AutoFire", autoFireInterval);
		}
	}

	void ShootTheCube (float powerFactor = 1f) {
		Vector3 currentPosition = transform.position;
		GameObject shotCube = (GameObject) Instantiate (cubePrefab, currentPosition, transform.rotation);
		Vector3 shootDirection = transform.forward * shootForce * powerFactor;
		shotCube.rigidbody.AddForce (shootDirection);
		shotCount++;
		shotCountDisplay.name = shotCount.ToString ();
		// A power of 1 or less plays the basic sound, which includes autofire when
		// autofirePowerFactor is at most 1; stronger shots stop the charging sound first.
		if (powerFactor <= 1) {
			audioBasicShot.PlayOneShot (soundBasicShot);
		} else {
			audioChargedShot.Stop ();
			audioChargedShot.PlayOneShot (soundChargedShot);
		}
	}
}
