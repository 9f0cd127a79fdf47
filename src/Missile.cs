/*
 * Missile that flies straight along its forward axis and explodes when it touches a wall or spike
 * tag or when its lifetime ends. The explosion damages the player if in reach. It then deactivates
 * each wall element and enemy that WallManager lists within reach, removing them from those lists
 * and sometimes leaving pickups. Finally it spawns remains and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Missile : MonoBehaviour {
	
	public float explosionReach = 1.75f;
	public float speed = 5f;
	public float lifetime = 5f;
	
	public GameObject remainsMissile;
	public GameObject remainsWall;
	public GameObject firingEffect;
	
	Player player;
	
	ArrayList wallElementsInReach;
	ArrayList enemiesInReach;
	
	bool activated = false;
	
	void Awake ()
	{
		
		if (!player)
			player = (Player) FindObjectOfType (typeof (Player));
		
	}
	
	// Use this for initialization
	IEnumerator Start () {
		
		if (firingEffect)
			Instantiate (firingEffect, transform.position, transform.rotation);
		
		// Upgrade levels scale the missile: e.g. missileSpeed 2 gives 5 + 3 = 8 units per second,
		// and missilePower 1 gives a reach of 2.25.
		speed = 5 + 1.5f * Game.missileSpeed;
		explosionReach = 1.75f + 0.5f * Game.missilePower;
		
		wallElementsInReach = new ArrayList ();
		enemiesInReach = new ArrayList ();
		
		// When the lifetime runs out, the missile explodes just as it would on a wall hit.
		yield return new WaitForSeconds (lifetime);
		
		SelfDestruct ();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!player)
			player = (Player) FindObjectOfType (typeof (Player));
		
		// Moves along local z, the missile's forward direction.
		transform.Translate (0, 0, speed * Time.deltaTime);
		
	}
	
	void OnCollisionEnter (Collision other)
	{
		
		if (other.gameObject.CompareTag ("WallStatic") || other.gameObject.CompareTag ("WallDestructible") || other.gameObject.CompareTag ("Spikes") || other.gameObject.CompareTag ("SpikesFree"))
		{
		
			Debug.Log ("Projectile-Wall Collision");
			
			SelfDestruct ();
			
		}
		
	}
	
	void SelfDestruct ()
	{
		
		// A second wall touched in the same step calls this again before Destroy takes effect.
		if (activated)
			return;
		activated = true;
		
		// Checks the Player for Damage
		
		if (Vector3.Distance (transform.position, player.transform.position) <= explosionReach)
			player.TakeDamage (99);
		
		// Checks the walls for being destroyed
		
		foreach (GameObject wallElement in WallManager.wallElements)
			if (Vector3.Distance (transform.position, wallElement.transform.position) <= explosionReach)
			{
			
				// Walls and enemies are gathered first and removed from WallManager's lists only
				// afterwards, outside the loops that walk those lists.
				wallElementsInReach.Add (wallElement);
			
			}
		
		// Checks the enemies for being destroyed
		
		foreach (GameObject enemy in WallManager.enemies)
		{
			
			// Skips entries whose objects have been destroyed.
			if (enemy)
				if (Vector3.Distance (transform.position, enemy.transform.position) <= explosionReach)
				{
					
					enemiesInReach.Add (enemy);
					
				}
			
		}
		
		// Adds bonus gems upon destruction of walls and enemies
		
		foreach (GameObject wall in wallElementsInReach)
		{
			
			Debug.Log ("Wall Destroyed");
			
			if (remainsWall)
				Instantiate (remainsWall, wall.transform.position, wall.transform.rotation);
			
			// Range(0, 100) <= 25 matches 26 of 100 values, so about one wall in four drops a
			// random pickup, provided pickup prefabs exist.
			if (Random.Range (0, 100) <= 25 && WallManager.wallPickups.length >= 1)
			{
				
				Instantiate ((Object) WallManager.wallPickups[Random.Range (0, WallManager.wallPickups.length)], wall.transform.position, wall.transform.rotation);
				
			}
			
			WallManager.wallElements.Remove (wall);
			wall.SetActive (false);
			
		}
		
		foreach (GameObject enemy in enemiesInReach)
		{
			
			if (Random.Range (0, 100) <= 25 && WallManager.wallPickups.length >= 1)
			{
				
				Instantiate ((Object) WallManager.wallPickups[Random.Range (0, WallManager.wallPickups.length)], enemy.transform.position, enemy.transform.rotation);
				
			}
			
			WallManager.enemies.Remove (enemy);
			enemy.SetActive (false);
			
		}
		
		// Spawns a remains
		
		if (remainsMissile)
			Instantiate (remainsMissile, transform.position, transform.rotation);
		
		// Terminate the projectile
		Destroy (gameObject);
			
	}
	
}
