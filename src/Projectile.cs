using UnityEngine;
using System.Collections;

[System.Serializable]
public class Projectile : MonoBehaviour {

	public float speed = 5f;//velocity
	public float lifetime = 5f;// lifetime of projectile
	public GameObject remains;//debris
	public GameObject firingEffect;// fire splash
	public bool enemyProjectile = false;
	private Game game;//need to know if game running
	private bool activated = false;//set by the first SelfDestruct

	public IEnumerator Start(){
	    // find game
		if(!game) game = (Game)FindObjectOfType(typeof(Game));
		// Overrides the inspector speed on every spawn, e.g. a projectileSpeed of
		// 2 gives 5 + 3 = 8 units per second.
		speed = 5f + 1.5f * Game.projectileSpeed;//adjusts projectile speed
	    if(firingEffect) Instantiate(firingEffect, transform.position, transform.rotation);//create fire splash
		// The lifetime countdown runs even while the game state keeps the projectile still.
		yield return new WaitForSeconds(lifetime);// wait until lifetime finished
	    Destroy(gameObject, 0.0f);// delete projectile
	}

	public void Update (){
		if(!game) return;//no game found
		// Outside these states the projectile stays where it is.
		if(game.state == gameStates.InGame || game.state == gameStates.GameOver)//if game has started, projectiles move
		transform.Translate(0f,0f,speed*Time.deltaTime);// move projectile with given speed
	}

	public void OnCollisionEnter(Collision other){
		if(other.gameObject.tag == "WallStatic" || other.gameObject.tag == "WallDestructible" || other.gameObject.tag == "Spikes" || other.gameObject.tag == "SpikesFree"){// collision detection with walls (static/destructible, as well as spikes), for remains
			Debug.Log("Projectile-Wall Collision");//debug window
			SelfDestruct();
		}
	}
	
	public void SelfDestruct(){
	if(activated) return;//a second wall in the same step
	activated = true;
    if(remains) Instantiate(remains, transform.position, transform.rotation);//create debris
	Destroy(gameObject, 0.0f);
	}
}
