using UnityEngine;

/*
 * This script just draws some progress bars-- it's up to the user of this script to
 * dynamically adjust the progress of how it shows up.
 * 
 * E.g. to show a health bar, you would do GetComponent<DrawProgressBar>().SetProgress(currHealth / maxHealth);
 */

public class DrawProgressBar : MonoBehaviour {

	public enum GrowthDirection
	{
		LeftToRight,
		RightToLeft,
		Upwards,
		Downwards,
	}
	
	// The position and size of the progress bar as a fraction of the screen's width and height
	public Rect normalizedPositionRectangle;
	
	
	// internally, use pixels positions instead of normalized coordinates
	private Rect positionRectangle;
	private Rect barBaseRect;
	
	
	// We will nest the bar in another rect to 'grow' it into a direction. That's more flexible than ordinarily altering the 
	// bar rect while hardcoding a growth direction
	private Rect barGUIGroupRect;
	private Rect barRectWithinGroup;
	
	
	// Some sample textures to work with
	public Texture2D backgroundTexture;
	public Texture2D progressBarTexture;
	
	// Inset the bar a little bit by X, Y pixels
	public Vector2 progressBarPadding;
	
	public GrowthDirection growthDirection;
	
	// Initialitazion
	void Awake() {
	
		// normalized screen coordinatess to screen coordinates
		positionRectangle = UnNormalizeRect(normalizedPositionRectangle);
		

		// Padding is applied on both sides, so width shrinks by twice padding.x.
		barBaseRect = new Rect (
			positionRectangle.x + progressBarPadding.x, 
			positionRectangle.y + progressBarPadding.y, 
			positionRectangle.width - (progressBarPadding.x * 2), 
			positionRectangle.height - (progressBarPadding.y * 2)
		);
		
		// The group rect clips the bar; shrinking it reveals only part of the full size texture.
		barGUIGroupRect = barBaseRect;
		barRectWithinGroup = barBaseRect;
		
		// The inner rect that is actually shown is positioned within the GUI "group" rect. That allows us to determine which "side"
		// is considered the origin, 0 percent progress, of the bar. Initially the inner rect is aligned with the top left corner
		// so that it "grows" towards the lower right corner.
		barRectWithinGroup.x = 0;
		barRectWithinGroup.y = 0;
		
		
		// Initialize bar to 30% progress
		UpdateCurrentForegroundRect(0.30f);
		
	}
	
	// Public method for easy runtime updates from other scripts
	public void SetProgress(float progress)
	{
		// Clamped to 0..1 here; Awake passes its value directly.
		progress = Mathf.Clamp(progress, 0, 1);
		
		UpdateCurrentForegroundRect(progress);
		
	}
	
	// Update the GUI group and inner foreground rect
	private void UpdateCurrentForegroundRect(float progress) 
	{ 
		
		switch(growthDirection)
		{
		
			case GrowthDirection.LeftToRight:
	
				// Grow from left to right
				barGUIGroupRect.width = barBaseRect.width * progress;
				break;
			
			//--------------------------------------------------------
			
			case GrowthDirection.RightToLeft:
				UpdateRightToLeft(progress);
				break;
				
			//--------------------------------------------------------
			
			case GrowthDirection.Downwards:
				barGUIGroupRect.height = barBaseRect.height * progress;
				break;
			//--------------------------------------------------------
			
			case GrowthDirection.Upwards:
				UpdateUpwards(progress);
				break;
		}

	} // UpdateCurrentForegroundRect		

	private void UpdateRightToLeft(float progress)
	{
		float maxWidth = barBaseRect.width;
		float currentWidth = maxWidth * progress;
		float padding = maxWidth - currentWidth;
		
		barGUIGroupRect.width = barBaseRect.width * progress;
		// The group's right edge stays fixed and the inner rect is offset negatively so the
		// texture stays aligned. Example: width 200 at 0.25 gives group x plus 150 and inner x
		// minus 150.
		barGUIGroupRect.x = barBaseRect.x + padding;
		barRectWithinGroup.x = -padding;
		
	} // UpdateRightToLeft	

	private void UpdateUpwards(float progress) 
	{
		float maxHeight = barBaseRect.height;
		float currentHeight = maxHeight * progress;
		
		float vertPadding = maxHeight - currentHeight;
		
		barGUIGroupRect.height = barBaseRect.height * progress;
		// Same trick vertically: the bottom edge stays fixed as the bar grows upward.
		barGUIGroupRect.y = barBaseRect.y + vertPadding;
		barRectWithinGroup.y = -vertPadding;
		
	} // UpdateUpwards
	
	void OnGUI() 
	{	
		// Drawn before the bar, so the bar lies over it.
		if(backgroundTexture != null)
			GUI.DrawTexture(positionRectangle, backgroundTexture);

		GUI.BeginGroup(barGUIGroupRect);
		
		GUI.DrawTexture(barRectWithinGroup, progressBarTexture);
	
		GUI.EndGroup();

	}
	
	// Convert rectangle with normalized relative coordinates to one with absolute coordinates
	private Rect UnNormalizeRect(Rect rect)
	{
		// Take position coordinates directly from screen resolution since they're a fraction of to the screen width and height
	 	rect.x = rect.x * Screen.width;
		rect.y = rect.y * Screen.height;
		
		// Since these are a fraction of the screen's size, we will just take
		// absolute screen coordinates, but scale by the same fraction
		rect.width = rect.width * Screen.width;
		rect.height = rect.height * Screen.height;
		
		return rect;
		
	}
}
