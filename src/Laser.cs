/*
 * Toggles the laser object on a repeating cycle. Before each switch-on it shows the prewarm object
 * for 1.5 seconds. It destroys this object once either connector is missing or inactive.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Laser : MonoBehaviour {

	public float interval = 3;
	
	public GameObject laser;
	public GameObject laserPreWarm;
	
	private bool isCycling;
	
	public GameObject connector01;
	public GameObject connector02;
	
	public void  Update (){
		if (!connector01 || !connector02 || !connector01.activeSelf || !connector02.activeSelf){
			Destroy(this.gameObject);
		}
			
		
		// Started every frame, but isCycling makes each extra coroutine exit at once, so one cycle
		// lasts 1.5 seconds plus interval.
		StartCoroutine(CycleLaser());	
	}
	
	private IEnumerator  CycleLaser (){
		
		if (!isCycling){
			isCycling = true;
			if (laserPreWarm){
				laserPreWarm.SetActive(!laser.activeSelf);
			}
			yield return new WaitForSeconds(1.5f);
			if (laser){
				laser.SetActive(!laser.activeSelf);	
			}
			if (laserPreWarm){
				laserPreWarm.SetActive(false);
			}
		
			yield return new WaitForSeconds(interval);
			isCycling = false;
		}
	}
}
