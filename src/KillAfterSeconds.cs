using UnityEngine;

public class KillAfterSeconds : MonoBehaviour 
{
	public float seconds;
	
	void Awake()
	{
		// The delay is read once in Awake, so later edits to seconds have no effect.
		Invoke("Kill", seconds);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Kill()
	{
		Destroy(this.gameObject);
	}
}
