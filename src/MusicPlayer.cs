/*
 * Plays an intro clip and then switches the attached AudioSource to a loop clip. It survives scene
 * loads and sets volume by scene index.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {
	AudioSource audioSource;
	float introLength;
	public float correctionInterval;
	public AudioClip intro;
	public AudioClip loop;
	public float volumeInMenu;
	public float volumeInGame;

	void Start () {
		audioSource = GetComponent<AudioSource> ();

		// Switches correctionInterval seconds before the intro ends; e.g. a 12 s intro with 0.1
		// correction switches at 11.9 s.
		introLength = intro.length - correctionInterval;
		Invoke ("SwitchToLoop", introLength);

		DontDestroyOnLoad (gameObject);
		// Each player destroys all others in its Start, so the one whose Start runs last keeps
		// playing across scenes.
		MusicPlayer[] musicPlayers = FindObjectsOfType<MusicPlayer> ();
		foreach (MusicPlayer m in musicPlayers) {
			if (m != this) {
				Destroy(m.gameObject);
			}
		}
	}

	void OnLevelWasLoaded (int levelIndex) {
		//Just to make sure, does not seem to always be assigned
		if (audioSource == null) {
			audioSource = GetComponent<AudioSource> ();
		}

		// Scene index 0 gets the menu volume; every other index gets the game volume.
		if (levelIndex == 0) {
			audioSource.volume = volumeInMenu;
		} else {
			audioSource.volume = volumeInGame;
		}
	}
	void SwitchToLoop () {
		audioSource.clip = loop;
		audioSource.Play ();
	}
}
