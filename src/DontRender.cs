/*
 * Hides this object's renderer on wake while leaving the object itself active.
 */
using UnityEngine;

public class DontRender : MonoBehaviour 
{
	void Awake () 
	{
		renderer.enabled = false;
	}
	
	void Update () 
	{
	
	}
}
