using UnityEngine;


/*
 *	Main class for Buttonizer. Contains runtime data:
 *	canvas coordinates from the SVG file and references to each button.
 * 
*/
public class Buttonizer : MonoBehaviour 
{
	
	// Information about the SVG file
	public ButtonizerFileInfo fileInfo;
	
	 // Default textures for the various button states
	public Texture2D defaultUp;
	 
	public Texture2D defaultOver;
	 
	public Texture2D defaultDown;
	 
	// Sounds to use for the different button states (optional)
	public AudioClip soundOver;	

	public AudioClip soundDown;	
	
	public AudioClip soundUp;	
	
	
	public GUIStyle buttonGUIStyle;
	
	
	// OnGUI tabs
	public bool stretchMenu;
	
	public bool stretchButtons;
	
	public bool foldOutTextures;
	
	public bool foldOutSettings;
	
	public bool foldOutSounds;
	
	public bool foldOutButtonTextures;
	
	public bool foldOutButtonSounds;

	
	
	public string importTexturesTo = "Assets/Buttonizer/Imported Textures/";
	
	
	//------------------------------------------------------------------
	//  Initialization
	//------------------------------------------------------------------	
	void Start()
	{
		// Adjust button font size based on screen resolution:
	   	float s = Screen.width / 1024.0f;  
	
		// Runs once in Start, so a later resolution change does not rescale the font.
		buttonGUIStyle.fontSize = (int)(buttonGUIStyle.fontSize * s);
	}
	
	//------------------------------------------------------------------
	//  ALWAYS RUNNING
	//------------------------------------------------------------------	
	void Update()
	{
	}
	
}
