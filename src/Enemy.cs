/*
 * Turret-style enemy that idles by spinning. When it has line of sight to the Player-tagged
 * object, it turns toward that object and fires timed salvos of projectiles. Update derives a
 * state from health and visibility every frame and acts on it, while FixedUpdate refreshes
 * visibility only periodically. Projectile hits lower health and flash the display, and once
 * health is below zero the next Update spawns remains and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	
	/// <summary>
	/// Death needs health below zero, not at zero: e.g. with 1 damage per hit, 4 reaches 0 after
	/// four hits and only the fifth kills.
	/// </summary>
	int health = 4;
	
	public int bulletsPerSalvo = 5;
	public float reloadTimeBullet = 0.3f;
	public float reloadTimeSalvo = 3.5f;
	public float activationRange = 10f;
	
	public GameObject targettingRing;
	public GameObject targettingArrow;
	public GameObject projectile;
	public GameObject remains;
	public GameObject pickup;
	public GameObject display;
	public GameObject exclamationMark;
	public GameObject eye;
	
	public AudioClip audioHit;
	
	public Material materialLightUp;
	Material materialBasic;
	
	GameObject player;
	bool canFire = true;
	bool canFireSalvo = true;
	bool canSeePlayer = false;
	
	int index = 0;
	
	/// <summary>
	/// 0 patrolling, 1 target sighted, 2 dead; recomputed by CheckState every frame.
	/// </summary>
	int state;
	bool playerInRange = false;
	
	Game game;
	
	// Use this for initialization
	void Start () {
		
		if (exclamationMark)
			exclamationMark.SetActive (false);
		
		// Keeps the first display material so Flash can restore it after lighting up.
		materialBasic = display.renderer.materials[0];
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!game)
			game = (Game) FindObjectOfType (typeof (Game));
		if (!player)
			player = GameObject.FindGameObjectWithTag ("Player");
		
		CheckState ();
		
		if (state == 0) // Patrolling
		{
			
			display.transform.Rotate (0, 25 * Time.deltaTime, 0);
			eye.transform.Rotate (0, -15 * Time.deltaTime, 0);
			
			if (exclamationMark.activeSelf)
				exclamationMark.SetActive (false);
			
		}
		
		else if (state == 1) // Target Sighted
		{
			
			// Started every frame while sighted; each extra Fire ends at once because canFireSalvo
			// stays false until the running salvo's reload finishes.
			StartCoroutine (Fire ());
			
			display.transform.LookAt (player.transform.position);
			Vector3 displayAngles = display.transform.localEulerAngles;
			displayAngles.x = 0;
			displayAngles.z = 0;
			// Zeroing pitch and roll leaves only yaw, so the display turns horizontally toward the
			// player without tilting.
			display.transform.localEulerAngles = displayAngles;
			
			if (playerInRange)
			{
				eye.transform.LookAt (player.transform.position);
				Vector3 eyeAngles = eye.transform.localEulerAngles;
				eyeAngles.x = 0;
				eyeAngles.z = 0;
				eye.transform.localEulerAngles = eyeAngles;
			}
			
			if (!exclamationMark.activeSelf)
				exclamationMark.SetActive (true);
			
		}
		
		else if (state == 2) // Dead
			SelfDestruct ();
		
	}
	
	void FixedUpdate ()
	{
		
		// With index starting at 0, the check runs on every 51st fixed step: 50 increments, then
		// one reset-and-check call.
		if (index >= 50)
		{
			index = 0;
			CheckPlayerVisibility ();
		}
		
		else
			index++;
		
	}
	
	void OnTriggerEnter (Collider other)
	{
	
		if (other.CompareTag ("Projectile"))
		{
			
			Debug.Log ("Projectile-Enemy Collision");
			
			other.SendMessage ("SelfDestruct", SendMessageOptions.DontRequireReceiver);
			
			int damage = Game.projectilePower;
			TakeDamage (damage);
			
		}
		
	}
	
	void CheckState ()
	{
		if (health < 0)
		{
			health = 0;
			state = 2;
		}
		
		else if (canSeePlayer)
			state = 1;
		
		else
			state = 0;
	}
	
	IEnumerator Fire ()
	{
		
		// With defaults a salvo fires 5 bullets 0.3 s apart, then waits 3.5 s, so the next salvo
		// can start about 5 s after this one began.
		if (game && game.state == gameStates.InGame && canFireSalvo)
		{
			
			canFireSalvo = false;
			
			// The if is the loop body; canFire is restored at the end of each iteration, so each
			// iteration fires one projectile.
			for (int bulletsFired = 0; bulletsFired < bulletsPerSalvo; bulletsFired++)
			if (canFire)
			{
				
				canFire = false;
				
				targettingRing.transform.LookAt (player.transform.position);
				Vector3 ringAngles = targettingRing.transform.localEulerAngles;
				ringAngles.x = 0;
				ringAngles.z = 0;
				targettingRing.transform.localEulerAngles = ringAngles;
				
				if (projectile)
					Instantiate (projectile, targettingArrow.transform.position, targettingArrow.transform.rotation);
				
				yield return new WaitForSeconds (reloadTimeBullet);
				
				canFire = true;
				
			}
			
			yield return new WaitForSeconds (reloadTimeSalvo);
			
			canFireSalvo = true;
			
		}
		
	}
	
	void CheckPlayerVisibility ()
	{
		
		if (player)
		{
			
			if (Vector3.Distance (new Vector3 (transform.position.x, transform.position.y + 0.5f, transform.position.z), player.transform.position) <= activationRange)
			{
				
				playerInRange = true;
				
				RaycastHit objectSeen = new RaycastHit ();
				
				Vector3 lineOfSight = new Vector3 (player.transform.position.x, player.transform.position.y + 0.5f, player.transform.position.z) -
					new Vector3 (transform.position.x, transform.position.y + 0.5f, transform.position.z);
				// The ray starts at the enemy's own position; if it hits nothing, canSeePlayer
				// keeps its previous value.
				if (Physics.Raycast (transform.position, lineOfSight, out objectSeen))
				{
					
					if (objectSeen.transform == player.transform)
						canSeePlayer = true;
					
					else
						canSeePlayer = false;
					
				}
				
			}
			
			else
			{
				
				canSeePlayer = false;
				playerInRange = false;
				
			}
			
		}
		
		else
		{
			
			canSeePlayer = false;
			playerInRange = false;
			
		}
		
	}
	
	void TakeDamage (int damage)
	{
		
		// Coroutines cannot start on an inactive object, so the flash is skipped then while damage
		// still applies.
		if (gameObject.activeSelf)
			StartCoroutine (Flash ());
		
		if (audioHit)
			audio.PlayOneShot (audioHit);
		
		health -= damage;
	}
	
	IEnumerator Flash ()
	{
		
		display.renderer.material = materialLightUp;
		
		yield return new WaitForSeconds (0.1f);
		
		display.renderer.material = materialBasic;
		
	}
	
	void SelfDestruct ()
	{
		
		// Integer Random.Range excludes 100, so 0..50 is 51 of 100 values: a 51% pickup chance.
		if (Random.Range (0, 100) <= 50 && pickup)
			Instantiate (pickup, transform.position, transform.rotation);
		
		if (remains)
			Instantiate (remains, transform.position, transform.rotation);
		
		Destroy (gameObject);
	}
	
}
