using UnityEngine;

public class LerpCamera : MonoBehaviour {

	// The transform the camera moves towards
	public Transform target;
	
	// The camera transform that is moved
	public Transform myCamera;
	
	// The lower this value, the slower the lerp. 1 is a good value.
	[Range(0.1f, 5f)]
	public float lerpSpeed;
	
	// What to call when the camera reached the target
	public MethodCaller callWhenReady;
	
	// How close the camera has to be to the target to be interpreted as "arrived"
	public float sleepTolerance = 0.1f;
	
	
	// Helper distance variable
	private float distanceToTarget = Mathf.Infinity;
	
	void Awake () {

	}
	
	void Update () 
	{
		// A missing target counts as arrival.
		if(target == null)
		{
			OnReachTarget();
		}
		else
		{
			// Lerp by speed times deltaTime approaches the target exponentially and never exactly
			// reaches it, hence the tolerance.
			myCamera.position = Vector3.Lerp(myCamera.position, target.position, lerpSpeed * Time.deltaTime);
			myCamera.LookAt(target);
			
			distanceToTarget = (target.position - myCamera.position).magnitude;
			
			// Sleep only script when target is close enough
			if(distanceToTarget < sleepTolerance)
			{
				OnReachTarget();
			}
		}
	}
	
	void OnReachTarget()
	{
		callWhenReady.Call();
		// Removes only this component, so arrival fires once.
		Destroy(this);
	}
}
