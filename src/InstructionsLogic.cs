using UnityEngine;

public class InstructionsLogic : MonoBehaviour {
	
	public ButtonizerButton instrScreen;

	// Minimum time that the instruction screen should be shown for after the scene is loaded
	public float minShowTime;
	
	// Amount of time the fade out should take
	public float fadeOutTime;
	
	// Runtime helpers
	
	// How much time is left for the fade out
	float fadeOutTimeLeft;
	
	// Is the fade out currently enabled?
	bool fadeOutEnabled;
	
	// Has the player pressed a button so that the fade out has started?
	bool fadingOut;
	
	// Use this for initialization
	void Start () {
		// Input is ignored until minShowTime has passed.
		Invoke("EnableFadeOut", minShowTime);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(fadeOutEnabled)
		{
			// Update fading-out process
			if(fadingOut)
			{
				fadeOutTimeLeft -= Time.deltaTime;
				
				if(fadeOutTimeLeft >= 0)
				{
					// Alpha falls linearly from 1 to 0 across fadeOutTime.
					instrScreen.SetAlpha(fadeOutTimeLeft/fadeOutTime);
				}
				else
				{
					// Destroying this object ends the fade logic; the instruction button is a
					// separate object.
					Destroy(gameObject);
				}
				
			}
			// Watch for player input
			else if(Input.anyKey)
			{
				StartFadeOut();
			}		
		}
	}
	
	
	void EnableFadeOut()
	{
		fadeOutEnabled = true;
	}
	
	void StartFadeOut()
	{
		fadingOut = true;
		fadeOutTimeLeft = fadeOutTime;
	}
	
	void DoneFadingOut()
	{
	}
}
