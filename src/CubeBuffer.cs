using UnityEngine;


/*
 * Boss class for the cube spawning buffer. Stores the next two upcoming cube numbers
 * and updates the UI accordingly when a new number is pulled from the buffer.
 * 
 * */

public class CubeBuffer : MonoBehaviour {
	
	// Chance to get a "4" as a new number
	public float chanceOfNrFour;
	
	public ButtonizerButton cubeButton1;
	public ButtonizerButton cubeButton2;
	public ButtonizerButton cubeButton3;
	
	public Texture2D texNo2;
	public Texture2D texNo4;
	
	private int cube1 = 2;
	private int cube2 = 4;
	private int cube3 = 2;
	
	void Start () 
	{
		UpdateDisplayedCubes();
	}
	
	// DEBUG
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Return))
		{
			TakeCube();
		}
	}
	
	/// <summary>
	/// Returns the oldest number and shifts the queue, drawing a new one at the back.
	/// </summary>
	public int TakeCube()
	{
		int takenCube = cube3;
		
		MoveCubesOneStep();
		
		UpdateDisplayedCubes();
		
		return takenCube;
	}
	
	void MoveCubesOneStep()
	{
		cube3 = cube2;
		cube2 = cube1;
		cube1 = NewCubeNumber();
	}
	
	void UpdateDisplayedCubes()
	{
		// Button names drive the label that ButtonizerButton draws.
		cubeButton1.name = cube1.ToString();
		cubeButton1.SetCurrentTexture( BackgroundTexForNumber(cube1) );
		
		cubeButton2.name = cube2.ToString();
		cubeButton2.SetCurrentTexture( BackgroundTexForNumber(cube2) );
		
		cubeButton3.name = cube3.ToString();
		cubeButton3.SetCurrentTexture( BackgroundTexForNumber(cube3) );
	}
	
	Texture2D BackgroundTexForNumber(int n)
	{
		if(n == 2)
			return texNo2;
		
		return texNo4;
	}
	
	int NewCubeNumber()
	{
		float r = Random.Range(0f, 1f);
		
		// Example: chanceOfNrFour 0.1 gives a 4 about one time in ten.
		if(r <= chanceOfNrFour)
		{
			return 4;
		}
		else
		{
			return 2;
		}
	}
}
