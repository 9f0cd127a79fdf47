// Stand-in for the standard assets' CharacterMotor script (not available here): the game only
// finds it on the player and removes it.
using UnityEngine;

public class CharacterMotor : MonoBehaviour { }
