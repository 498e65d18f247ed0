/*
 * Serializable record of an imported SVG: its path and name, canvas size, button IDs and current
 * transform.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable()]
public class ButtonizerFileInfo 
{
	public string svgPath;
	public string svgName;
	public float canvasWidth;
	public float canvasHeight;
	
	public List<string> buttonIDs;
	
	
	public Vector2 currentSVGTransform;
	
	void Start()
	{
		
	}
	
	void Update()
	{
	
	}
}
