/*
 * Reads the saved "Score" preference once at start and hides one of two object groups, writing the
 * stored count into a name when a score exists.
 */
using UnityEngine;

public class DisplayScore : MonoBehaviour {
	
	public GameObject[] deactivateForShowScore;
	public GameObject[] deactivateForNoScore;
	public GameObject setScoreText;

	void Start () {
		int score = PlayerPrefs.GetInt ("Score");
		// A stored zero counts as no score, and GetInt also returns zero when the key was never
		// saved.
		if (score == 0) {
			DeactivateAll (deactivateForNoScore);
		}
		else {
			setScoreText.name = "Least shots needed: " + score;
			DeactivateAll (deactivateForShowScore);
		}
	}

	void DeactivateAll (GameObject[] objects) {
		foreach(GameObject g in objects) {
			g.SetActive(false);
		}
	}
}
