/*
 * Deals 100 damage to any collider tagged Player that enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class KillZone : MonoBehaviour {

	public void  OnTriggerEnter ( Collider other  ){
		if(other.CompareTag("Player")){
			((Player)other.GetComponent(typeof(Player))).TakeDamage(100);
		}
	}
}
