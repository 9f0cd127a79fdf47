using UnityEngine;

public class WallManager : MonoBehaviour
{
	/// <summary>
	/// Static lists are rebuilt in Start, so they only hold the objects found in the current scene.
	/// </summary>
	public static UnityScript.Lang.Array wallPickups;					//Array that stores all the pickups in the level.
	public static UnityScript.Lang.Array wallElements;					//Array that gets all tagged walls in the scene.
	public static UnityScript.Lang.Array enemies;						//Array that stores all the enemies in the level.

	public GameObject[] wallGems;

	public void Start ()
	{
		// Destructible walls and free spikes share one list.
		GameObject[] wallsDestructible = GameObject.FindGameObjectsWithTag("WallDestructible");	//Array of all destructible walls
		GameObject[] spikesFree = GameObject.FindGameObjectsWithTag("SpikesFree");	//Array of all floor spikes

		wallElements = new UnityScript.Lang.Array();
		foreach (GameObject wd in wallsDestructible)
			wallElements.Push(wd);
		foreach (GameObject sf in spikesFree)
			wallElements.Push(sf);
		GameObject[] enemiesThingies = GameObject.FindGameObjectsWithTag("Enemy");

		enemies = new UnityScript.Lang.Array();
		foreach (GameObject d in enemiesThingies)
			enemies.Push(d);

		wallPickups = new UnityScript.Lang.Array();
		foreach (GameObject gem in wallGems)
			wallPickups.Push(gem);
	}
}
