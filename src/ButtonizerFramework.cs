/*
 * Runtime side of the SVG-based GUI buttons. Each ButtonizerButton sits under a parent Buttonizer,
 * which supplies default textures, sounds and the canvas size. In Start,
 * ButtonCoords.CalculateRect turns the button's stored coordinates into a pixel rectangle. Every
 * frame, Update maps mouse and hotkey input into press and release handling, which swaps textures,
 * plays sounds and fires TriggerEvent actions; OnGUI then draws the current texture and name.
 * ButtonAnimation cycles idle frames on a timer, and other scripts can push a button or change its
 * texture, rotation and alpha.
 */
using UnityEngine;


[System.Serializable()]
public class ButtonAnimation
{
	public Texture2D[] frames;
	private int currentFrameIndex;
	
	public float speedInFPS;
	
	/// <summary>
	/// Seconds between frames; 10 fps gives 0.1.
	/// </summary>
	public float GetWaitInterval()
	{
		return 1 / speedInFPS;
	}
	
	/// <summary>
	/// Advances before reading, so with three frames successive calls return frames 1, 2, 0, 1 and
	/// so on. An empty array logs a warning and returns null, which SetCurrentTexture ignores.
	/// </summary>
	public Texture2D GetNextTexture()
	{
		if(frames.Length == 0)
		{
			Debug.LogWarning("ButtonizerButton: Trying to play animation without any frames! Please add animation frames or disable animation.");
			return null;
		}
		
		currentFrameIndex++;
	
		if(currentFrameIndex >= frames.Length)
		{
			currentFrameIndex = 0;
		}
		
		return frames[currentFrameIndex];
	}
}

[System.Serializable()]
public class ButtonCoords
{
	public Vector2 centerPoint;
	public Vector2 widthAndHeight;
	
	/// <summary>
	/// Pixel rectangle with a top-left origin, filled by CalculateRect and used both for drawing
	/// and for mouse hit tests.
	/// </summary>
	public Rect drawRect;
		
	/// <summary>
	/// Both vectors are fractions of the SVG canvas here; CalculateRect overwrites them with pixel
	/// values, so it expects fractional values on entry.
	/// </summary>
	public ButtonCoords(Vector2 newCenterPoint, Vector2 newWidthAndHeight)
	{
		centerPoint = newCenterPoint;
		widthAndHeight = newWidthAndHeight;
	}
	
	/// <summary>
	/// Fits the canvas aspect ratio into the screen, leaving equal margins on one axis, then scales
	/// the fractional center and size to pixels. stretchMenu scales positions to the full screen
	/// instead, and stretchButtons, or a background while stretchMenu is set, scales the size to
	/// the full screen.
	/// </summary>
	public void CalculateRect(Buttonizer buttonizer, bool isBackgroundTexture)
	{
		Vector2 currentScreen = new Vector2(Screen.width, Screen.height);
		Vector2 originalScreen = new Vector2(buttonizer.fileInfo.canvasWidth, buttonizer.fileInfo.canvasHeight);
		
		Vector2 menuScreen = Vector2.zero;
		
		float offsetScale;
		Vector2 offsetVector;
		
		Vector2 normCurrent = currentScreen;
		Vector2 normOriginal = originalScreen;
		// Comparing unit vectors compares aspect ratios: a smaller x component means the screen is
		// relatively taller than the canvas.
		normCurrent.Normalize();
		normOriginal.Normalize();
		
		// Example: a 1024x768 canvas (x 0.8) on an 800x800 screen (x about 0.707) gives an 800x600
		// menu with a 100-pixel top offset.
		if(normCurrent.x <= normOriginal.x)
		{
			// Set menu size to the the screen width					
			offsetScale = currentScreen.x; 			
		
			menuScreen = new Vector2(offsetScale, offsetScale * (originalScreen.y / originalScreen.x));  					
				
			// Calculate menu centering offset
			offsetVector = new Vector2(0, (currentScreen.y - menuScreen.y) / 2);
		}
		else 
		{
			// Set menu size to the screen height
			offsetScale = currentScreen.y; 
			
			// Width is the height divided by the canvas ratio: a 1024x768 canvas on a 1600x900
			// screen gives a 1200x900 menu offset 200 pixels from the left.
			menuScreen = new Vector2(offsetScale / (originalScreen.y / originalScreen.x), offsetScale);
			
			offsetVector = new Vector2((currentScreen.x - menuScreen.x) / 2, 0);
		}
		
		if(buttonizer.stretchMenu)
			centerPoint = MultiplyVectors(centerPoint, currentScreen);
		else
		{
			centerPoint = MultiplyVectors(centerPoint, menuScreen);
			centerPoint += offsetVector;
		}
		
		if(buttonizer.stretchButtons || (isBackgroundTexture && buttonizer.stretchMenu))
			widthAndHeight = MultiplyVectors(widthAndHeight, currentScreen);
		else		
			widthAndHeight = MultiplyVectors(widthAndHeight, menuScreen);
		
		
		float halfWidth = widthAndHeight.x / 2;
		float halfHeight = widthAndHeight.y / 2;
		
		// Rect takes a top-left corner, so the center is moved back by half the size on each axis.
		drawRect = new Rect(centerPoint.x - halfWidth, centerPoint.y - halfHeight, widthAndHeight.x, widthAndHeight.y);
	}
	
	private Vector2 MultiplyVectors(Vector2 v1, Vector2 v2)
	{
		Vector2 output = new Vector2(v1.x * v2.x, v1.y * v2.y);
		return output;
	}
}

[System.Serializable()]
public class ButtonSounds
{
	public AudioClip up;
	public AudioClip over;
	public AudioClip down;
}

[System.Serializable()]
public class ButtonTextures
{
	public Texture2D up;
	public Texture2D over;
	public Texture2D down;
}

[System.Serializable()]
public class ButtonTriggers
{
	public enum TriggerType
	{
		LoadScene,
		CallMethod,
		QuitApplication
	}
	public TriggerType type;
	
	
	public string loadScene;
	
	public MonoBehaviour triggerScript;
	
	public string triggerMethod = "Enter method name";	
	public int loadSceneIndex;
	
	
	/// <summary>
	/// LoadScene loads by name unless the name is empty or the literal "None". CallMethod sends
	/// triggerMethod by name to triggerScript, so the method is looked up at runtime.
	/// QuitApplication logs a message, then asks the player to quit.
	/// </summary>
	public void Trigger()
	{
		if(type == TriggerType.LoadScene)
		{
			if(loadScene != "None" && loadScene != string.Empty)
			{			
				Application.LoadLevel(loadScene);
			}
		}
		
		else if(type == TriggerType.CallMethod)
		{
			if(triggerScript != null)				
			{
				triggerScript.SendMessage(triggerMethod);
			}
			
			else Debug.LogWarning("Buttonizer: The script you're trying to call a method on is not set.");
			
		}
		
		else if(type == TriggerType.QuitApplication)
		{
			Debug.Log("Buttonizer: If this was a built game, it would quit now!");
			Application.Quit();
		}
	}
}

[System.Serializable()]
public class TriggerEvent
{
	public enum TriggerType
	{
		LoadScene,
		CallMethod,
		QuitApplication,
	}
	
	public TriggerType type;
	
	public string loadScene;
	
	public MonoBehaviour triggerScript;
	public string triggerMethod = "Enter method name";	
	public int loadSceneIndex;
	
	
	/// <summary>
	/// Same dispatch as ButtonTriggers.Trigger but with its own enum; a button holds one instance
	/// for press and one for release.
	/// </summary>
	public void Trigger()
	{
		if(type == TriggerType.LoadScene)
		{
			if(loadScene != "None" && loadScene != string.Empty)
			{			
				Application.LoadLevel(loadScene);
			}
		}
		
		else if(type == TriggerType.CallMethod)
		{
			if(triggerScript != null)				
			{
				triggerScript.SendMessage(triggerMethod);
			}
			
			else Debug.LogWarning("Buttonizer: The script you're trying to call a method on is not set.");
			
		}
		
		else if(type == TriggerType.QuitApplication)
		{
			Debug.Log("Buttonizer: If this was a built game, it would quit now!");
			Application.Quit();
		}
	}
}


[System.Serializable()]
public class ButtonizerButton : MonoBehaviour
{
	
	
	
	// references
	private Buttonizer buttonizer;
	/// <summary>
	/// Taken from the Buttonizer object, so all its buttons share one source.
	/// </summary>
	private AudioSource audioSource;
	
	// child objects			
	public TriggerEvent mouseUpEvent;
	public TriggerEvent mouseDownEvent;
	public ButtonTextures textures;
	public ButtonSounds sounds;
	public ButtonCoords coords;
	
	public ButtonAnimation buttonAnimation;
	
	// Runtime helpers
	private Texture2D myCurrentTexture;
	/// <summary>
	/// mouseOver and previousMouseOver detect hover edges so entering and leaving react once;
	/// mouseDown blocks repeated presses and freezes hover tracking while held.
	/// </summary>
	private bool mouseOver;
	private bool previousMouseOver;
	private bool mouseDown;
	public bool isBackground;
	public bool drawButtonName;
	/// <summary>
	/// A higher GUI.depth is drawn further back; Start adds one for backgrounds so buttons draw
	/// over them.
	/// </summary>
	public int myGUIDepth = 0;
	public bool isAnimated = false;
	public string imageID;
	
	public KeyCode hotKey;
	
	private float currentTextureRotation;
	private float currentAlpha = 1.0f;
	
	/// <summary>
	/// Simulates a press from code: it presses now and releases after howLong seconds via Invoke by
	/// name, running the full release path including the delayed mouseUpEvent.
	/// </summary>
	public void Push(float howLong)
	{
		OnMouseDown();
 		Invoke("OnMouseUp", howLong);
    }
	

	/// <summary>
	/// Prepares a newly created button from SVG data. Its name becomes the ID and so also the drawn
	/// label. With empty textures and sounds, Start falls back to the Buttonizer defaults.
	/// </summary>
	public void Initialize(string newImageID, Vector2 newCenterPoint, Vector2 newWidthAndHeight)
	{
		imageID = newImageID;
		
		gameObject.name = newImageID;
		
		drawButtonName = true;
		
		mouseUpEvent = new TriggerEvent();
		
		textures = new ButtonTextures();
		
		sounds = new ButtonSounds();
		
		coords = new ButtonCoords(newCenterPoint, newWidthAndHeight);
		
		buttonAnimation = new ButtonAnimation();
	}

	//------------------------------------------------------------------
	//  Initialization
	//------------------------------------------------------------------	
	void Start ()
	{		
		// Get reference to Buttonizer 
		buttonizer = transform.parent.GetComponent<Buttonizer>();
		
		// Start needs a parent carrying a Buttonizer, and that object's AudioSource, since
		// defaults and sounds come from them.
		audioSource = buttonizer.gameObject.GetComponent<AudioSource>();
		
		// Calculate the framing rectangle for our texture push
		coords.CalculateRect(buttonizer, isBackground);
		
		// Set up texture
		
		if(textures.up == null)
		{
			textures.up = buttonizer.defaultUp;
		}
		
		if(textures.down == null)
		{
			textures.down = buttonizer.defaultDown;
		}
		
		if(textures.over == null)
		{
			textures.over = buttonizer.defaultOver;
		}
		
		
		myCurrentTexture = textures.up;
		
		
		// Set up sounds
		
		if(sounds.down == null)
		{
			sounds.down = buttonizer.soundDown;
		}
		
		if(sounds.up == null)
		{
			sounds.up = buttonizer.soundUp;
		}
		
		if(sounds.over == null)
		{
			sounds.over = buttonizer.soundOver;
		}
		
		
		if(isAnimated)
		{
			// The frame interval serves as both the first delay and the repeat period; frames
			// advance only while the button is idle.
			InvokeRepeating("AnimateTexture", buttonAnimation.GetWaitInterval(), buttonAnimation.GetWaitInterval());
		}
		
		if(isBackground)
		{
			myGUIDepth += 1;
		}
		
		if(myCurrentTexture == null)
			Debug.LogWarning("Buttonizer: Button " + gameObject.name + " has no texture! Please assign one or set a default texture on the Buttonizer.");
	}
	
	//------------------------------------------------------------------
	//  Runtime
	//------------------------------------------------------------------	
	void Update()
	{
		// Backgrounds only draw; they take no mouse or hotkey input.
		if(!isBackground)
		{
			Vector2 mousePos = CalcMousePos();
	
			if(Input.GetMouseButtonDown(0) && coords.drawRect.Contains(mousePos))
			{
				OnMouseDown();
			}
			
			// Hotkey press and release use the same handlers as the mouse, so both share one
			// mouseDown state.
			if(Input.GetKeyDown(hotKey))
			{
				OnMouseDown();
			}
			
			if(Input.GetKeyUp(hotKey))
			{
				OnMouseUp();
			}
			
			// A release counts anywhere on screen, as long as this button is in its down state.
			if(mouseDown && Input.GetMouseButtonUp(0))
			{
				OnMouseUp();
			}
				
	
			// Hover is frozen while held, so the down texture stays until release.
			if(!mouseDown)
			{
				UpdateMouseOver(mousePos);
			}
		
		}
	}
	
	//------------------------------------------------------------------
	//  Mouse Handling
	//------------------------------------------------------------------	
	private void OnMouseDown()
	{
		// The guard makes overlapping presses, such as mouse and hotkey together, fire
		// mouseDownEvent only once per hold.
		if(!mouseDown)
		{
			SetCurrentTexture(textures.down);
			
			PlaySound(sounds.down);
			
			mouseDownEvent.Trigger();
			
			mouseDown = true;
		}
	}
	
	private void OnMouseUp()
	{	
		if(mouseOver && textures.over != null)
		{			
			SetCurrentTexture(textures.over);
		}
		else
		{
			SetCurrentTexture(textures.up);			
		}
		
		PlaySound(sounds.up);
		
		
		// Get length of up sound (if any) and schedule up event accordingly
		float delay = 0;
		
		if(sounds.up != null)
		{
			delay = sounds.up.length;
		}
		
		// The delay equals the up clip's length, so a 0.4-second clip fires mouseUpEvent 0.4
		// seconds after release; with no clip the delay is zero.
		Invoke ("TriggerMouseUp", delay);
		
		
		mouseDown = false;
	}

	private void TriggerMouseUp()
	{
		mouseUpEvent.Trigger();
	}
	
	private void UpdateMouseOver(Vector2 mousePos)
	{
		if(coords.drawRect.Contains(mousePos))
		{
			mouseOver = true;
		}
		else
		{
			mouseOver = false;
		}
		
		// Acts only on transitions: entering shows the over texture and plays the hover sound
		// once, and leaving restores up.
		if(mouseOver && !previousMouseOver)
		{
			SetCurrentTexture(textures.over);
			PlaySound(sounds.over);
		}
		
		else if(!mouseOver && previousMouseOver)
		{
			SetCurrentTexture(textures.up);
		}
		
		previousMouseOver = mouseOver;
	}
	
	//------------------------------------------------------------------
	//  Rendering and other visuals
	//------------------------------------------------------------------	
	
	private void PlaySound(AudioClip clip)
	{
		// The source is shared, so any clip is skipped while another is still playing rather than
		// stacked.
		if(!audioSource.isPlaying && clip != null)
		{
			audioSource.PlayOneShot(clip);
		}
	}
	
	private void AnimateTexture()
	{		
		// Animation runs only when idle, so it doesn't override the down or over textures.
		if(!mouseDown && !mouseOver)
		{
			SetCurrentTexture(buttonAnimation.GetNextTexture());
		}
	}
	
	public void SetCurrentTexture(Texture2D newTexture)
	{
		// Null is ignored, so a missing texture or an empty animation keeps the last one shown.
		if(newTexture != null)
		{	
			myCurrentTexture = newTexture;
		}
	}
	
	public void SetCurrentRotation(float newRotation)
	{
		currentTextureRotation = newRotation;
	}
	
	void OnGUI()
	{
		GUI.depth = myGUIDepth;
		
		DrawButton();				
	}
	
	private void DrawButton()
	{
		//--------------------------------------------
		// Draw Texture (if any is assigned)
		//--------------------------------------------		
		if(myCurrentTexture != null)
		{
			// RotateAroundPivot changes GUI.matrix, affecting everything drawn after it in this
			// OnGUI call, the name label included.
			if(currentTextureRotation != 0)
				GUIUtility.RotateAroundPivot(currentTextureRotation, coords.centerPoint);
			
			if(currentAlpha < 1)
			{
				// Only alpha changes, and the old color is restored afterwards so later GUI
				// drawing isn't faded.
				Color current = GUI.color;
				GUI.color = new Color(current.r, current.g, current.b, currentAlpha);
				
				GUI.DrawTexture(coords.drawRect, myCurrentTexture, ScaleMode.StretchToFill);
			
				GUI.color = current;
			}
			else
			{
				GUI.DrawTexture(coords.drawRect, myCurrentTexture, ScaleMode.StretchToFill);
				
			}
		}	
	
				
		//--------------------------------------------
		// Draw button name (text)
		//--------------------------------------------	
		if(drawButtonName && !isBackground)
		{
			// The label shows gameObject.name, which CubeBuffer rewrites to display the queued
			// numbers.
			GUI.Label(coords.drawRect, gameObject.name, buttonizer.buttonGUIStyle);
		}
	}
	
	public void SetAlpha(float newAlpha)
	{
		currentAlpha = newAlpha;
	}
	
	//------------------------------------------------------------------
	//  Utility Methods
	//------------------------------------------------------------------
	
	
	private Vector2 CalcMousePos()
	{
		Vector3 inputCoords = Input.mousePosition;
		
		Vector2 mousePos;
		mousePos.x = inputCoords.x;
		// Input.mousePosition counts y from the bottom, but GUI rects count from the top; on a
		// 768-pixel screen, a mouse y of 700 becomes 68.
		mousePos.y = Screen.height - inputCoords.y;

		return mousePos;
	}
}
