using UnityEngine;

public class LoadScene : MonoBehaviour {

	void Start () 
	{	
		// Loads the scene at build index 1 immediately.
		Application.LoadLevel(1);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
