/*
 * Serializable pair of a MonoBehaviour and a method name, so Call can invoke that method by name
 * through SendMessage.
 */
using UnityEngine;

[System.Serializable]
public class MethodCaller {
	//A variable to choose the Script containing the Method
	public MonoBehaviour onScript;
	public string callMethod;
	//Constructor
	public MethodCaller(MonoBehaviour targetScript, string methodToCall) {
		onScript = targetScript;
		callMethod = methodToCall;
	}
	public void Call () {
		if(onScript == null) {
			Debug.LogWarning("MethodCaller has no script to call method on!");
			return;
		}
		// Only an empty name is caught here; any other string goes to SendMessage unchecked.
		if(callMethod == string.Empty) {
			Debug.LogWarning("MethodCaller has no valid string as method name");
			return;
		}
		onScript.SendMessage(callMethod);
	}
}
