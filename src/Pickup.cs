/*
 * Spinning collectable. When the Player-tagged object enters its trigger, it applies one effect
 * chosen by its type to the Game and then destroys itself: Gems add pointValue to the score,
 * Missiles add one missile, and Supplies upgrade weapons.
 */
using UnityEngine;

public enum pickupTypes {Gem, Missile, Supply};

public class Pickup : MonoBehaviour {
	
	public float rotateSpeed = 10f; // Celestial Rotational Speed
	public int pointValue = 100;
	public GameObject remains;
	
	public GameObject remainsMissile;
	
	public GameObject remainsSupply;
	
	public pickupTypes type = pickupTypes.Gem;
	
	bool activated = false;
	
	Game game;
	
	// Update is called once per frame
	void Update () {
		
		transform.Rotate (0, rotateSpeed * Time.deltaTime, 0);
		
		if (!game)
			game = (Game) FindObjectOfType (typeof (Game));
		
	}
	
	void OnTriggerEnter (Collider other)
	{
		
		if (other.CompareTag ("Player"))
			SelfDestruct ();
		
	}
	
	void SelfDestruct ()
	{
		
		// Destroy takes effect after the frame, so this flag keeps a second trigger in the same
		// frame from awarding twice.
		if (!activated)
		{
		
			activated = true;
			
			// Repeats the lookup in case the trigger fires before Update has found Game.
			if (!game)
				game = (Game) FindObjectOfType (typeof (Game));
			
			if (type == pickupTypes.Gem)
			{
				
				game.score += pointValue;
				
				if (remains)
					Instantiate (remains, transform.position, transform.rotation);
				
			}
			
			else if (type == pickupTypes.Missile)
			{
				
				game.missiles += 1;
				if (remainsMissile)
					Instantiate (remainsMissile, transform.position, transform.rotation);
				
			}
			
			else if (type == pickupTypes.Supply)
			{
				
				game.UpgradeWeapons ();
				if (remainsSupply)
					Instantiate (remainsSupply, transform.position, transform.rotation);
				
			}
			
			Destroy (gameObject);
		
		}
		
	}
	
}
