using UnityEngine;

public class Instantiator : MonoBehaviour {

	public GameObject[] instatiateThese;
	
	void Awake() 
	{
		foreach(GameObject g in instatiateThese)
		{
			// Only instantiate if there's no copy of this gameObject in the scene
			 if(GameObject.Find(g.name) == null)
			{
				GameObject spawn = (GameObject) GameObject.Instantiate(g);
				
				// Remove "Clone" in name
				spawn.name = spawn.name.Replace("(Clone)", string.Empty);
				
				// Persist through level loadings
				DontDestroyOnLoad(spawn);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
