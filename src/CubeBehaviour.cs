/*
 * Runs a numbered cube in a 2048-style physics game. Each cube shows 2 to the power of its stage
 * plus one on all its child text meshes and takes its colors from colorSets. When two cubes of the
 * same stage collide, this one absorbs the other, moves to their midpoint with their averaged
 * velocity and advances a stage, playing a merge sound. Reaching stage 10 (2048) notifies
 * WinMessageLogic, and a recurring check destroys cubes that fall too low.
 */
using UnityEngine;


[System.Serializable]
public class ColorSet
{
	public Color bodyColor;
	public Color textColor;
}

public class CubeBehaviour : MonoBehaviour {

	private int startIndex;

	public Renderer bodyRenderer;
	public ColorSet[] colorSets;
	public float textScale;
	private TextMesh[] myTexts;
	private int stageIndex;
    
	// kill cubes below this world height
	private float minHeight = -100;
	private float heightCheckInterval = 20f; // seconds
	
	private AudioSource mergeSoundPlayer;
	public AudioClip mergeSound1;
	public AudioClip mergeSound2;
	public AudioClip mergeSound3;

	void Awake () 
	{
		myTexts = GetComponentsInChildren<TextMesh>();
		
		// Starts one below startIndex so the next increment lands on it and applies its number and
		// colors; a 4 from CubeBuffer adds one more step, giving stage 1 showing 4.
		stageIndex = startIndex - 1;
        
		IncStageIndex();	
		
		// if the CubeBuffer hands out a 4, increase stage index an extra step
		if(FindObjectOfType<CubeBuffer>().TakeCube() == 4)
		{
			IncStageIndex();
		}
		
		
        //scale text
        ScaleTexts( textScale );


		// HeightCheck reschedules itself every 20 seconds until the cube is at -100 or lower.
		Invoke("HeightCheck", heightCheckInterval);
    }
	
	void HeightCheck()
	{
		if(transform.position.y <= minHeight)
		{
			Destroy(this.gameObject);
		}
		else
		{
			Invoke("HeightCheck", heightCheckInterval);
		}
	}

    void ScaleTexts(float scale)
    {
        Vector3 scaleVec = new Vector3(scale, scale, scale);

        foreach (TextMesh t in myTexts)
        {
            t.transform.localScale = scaleVec;
        }
    }

	void OnCollisionEnter(Collision collision)
	{	
		Collider other = collision.collider;
		
		if(other.tag == "Cube")
		{
			CubeBehaviour otherCubeBehaviour = other.transform.root.GetComponent<CubeBehaviour>();
			// Only equal stages merge; the other cube's root object is destroyed, leaving this one
			// to carry the doubled number.
			if(otherCubeBehaviour.GetStageIndex() == stageIndex)
			{
				Vector3 newPosition = (other.transform.position + this.transform.position ) / 2;
				
				// Try to guess the velocity of the new (bigger) cube after collision
				Vector3 newVelocity = (this.rigidbody.velocity + other.transform.parent.rigidbody.velocity) / 2;
				
				
				Destroy(other.transform.root.gameObject);
				
				
				this.transform.position = newPosition;
				this.rigidbody.velocity = newVelocity;
				
				IncStageIndex();
            
				PlayMergeSound();
                
				if (stageIndex == 10)
				{
					FindObjectOfType<WinMessageLogic>().On2048Created(transform);
				}
			}		
		}
	}
	
	void PlayMergeSound()
	{
		if(mergeSoundPlayer == null)
		{
			mergeSoundPlayer = GameObject.Find("Merge Sound Player").GetComponent<AudioSource>();
		}
		
		mergeSoundPlayer.transform.position = transform.position;
		
		mergeSoundPlayer.PlayOneShot(GetMergeSound(stageIndex));
	}
	
	/// <summary>
	/// Stages 0 to 5 (2 to 64) use the first clip, 6 to 9 (128 to 1024) the second, and 10 and
	/// above the third.
	/// </summary>
	AudioClip GetMergeSound(int newStageIndex)
	{
		if(newStageIndex < 6)
			return mergeSound1;
		
		if(newStageIndex < 10)
			return mergeSound2;
		
		return mergeSound3;
	}
	
	void IncStageIndex()
	{
		stageIndex++;
		// Stage 10 gives 2^11 = 2048.
		SetDisplayedNumber( (int)Mathf.Pow(2, stageIndex+1) );
		
		ColorSet colorSet;
		try
		{
			colorSet = colorSets[stageIndex];
		} catch {
			Debug.LogWarning("Color set index out of range at stage " + stageIndex + "!");
			colorSet = colorSets[colorSets.Length-1];
		}            
		
		SetColors(colorSet);
	}
	
	void SetDisplayedNumber(int newNumber)
	{
		string displayedNumber = newNumber.ToString();
		
		foreach (TextMesh t in myTexts)
		{
			t.text = displayedNumber;    
		}
		
	}
	
	void SetColors(ColorSet colorSet)
	{
		bodyRenderer.material.color = colorSet.bodyColor;
		
		foreach(TextMesh t in  myTexts)
		{
			t.renderer.material.SetColor("_Color", colorSet.textColor);        
		}
	}
	
	public int GetStageIndex()
	{
		return stageIndex;
	}	
}
