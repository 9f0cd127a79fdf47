/*
 * Creates gamePrefab once; the static gameActive flag stops any later Start from creating it
 * again.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public GameObject gamePrefab;
	[System.NonSerialized]
	public static bool gameActive = false;
	
 	public void Start () {
		if (!gameActive) {
			gameActive = true;
			Instantiate(gamePrefab);
		}
	}
}
