// Stand-in for the CharacterMotor script of Unity's Standard Assets: PauseMenu only turns it off and on.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
}
