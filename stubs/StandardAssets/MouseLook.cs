// Stand-in for the MouseLook script of Unity's Standard Assets: only the sensitivities that PauseMenu sets.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
	public float sensitivityX = 15;
	public float sensitivityY = 15;
}
