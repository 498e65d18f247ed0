/*
 * F12 toggles a bird's-eye view. It hides the player and GUI and shows a separate camera. While
 * the view is on, this object spins about its vertical axis at turnSpeed degrees per second.
 */
using UnityEngine;

public class BirdView : MonoBehaviour 
{
	private bool isActive;
	
	public GameObject player;
	public GameObject gui;
	public GameObject birdViewCam;
	
	public float turnSpeed;
		
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.F12))
		{
			isActive = !isActive;
			
			if(isActive)
			{
				Activate();
			}
			else
			{
				Deactivate();
			}	
		}
		
		
		if(isActive)
		{
			transform.Rotate(0, turnSpeed * Time.deltaTime, 0);
			
		}
	}
	
	void Activate() 
	{
		player.SetActive(false);
		gui.SetActive(false);
		
		birdViewCam.SetActive(true);
	}
	
	void Deactivate() 
	{
		birdViewCam.SetActive(false);
		
		gui.SetActive(true);
		player.SetActive(true);
	}
}
