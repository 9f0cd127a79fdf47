/*
 * Visual effect that stays hidden for startDelay, shows for lifetime, then fades and grows each
 * fixed step for 5 seconds before destroying itself.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {
	
	public float startDelay = 0f;
	public float lifetime = 6f;
	public float fadingRate = 0.5f;
	public float scaleRate = 1.1f;
	float transparency = 1f;
	bool transparencyActivated = false;
	
	// Use this for initialization
	IEnumerator Start () {
		
		renderer.enabled = false;
		
		yield return new WaitForSeconds (startDelay);
		
		renderer.enabled = true;
		
		yield return new WaitForSeconds (lifetime);
		
		transparencyActivated = true;
		
		yield return new WaitForSeconds (5f);
		
		Destroy (gameObject);
		
	}
	
	void FixedUpdate ()
	{
		
		if (transparencyActivated)
			FadeOut ();
		
		
	}
	
	void FadeOut ()
	{
		transparency -= fadingRate * Time.deltaTime;
		renderer.material.SetColor ("_Color", new Color (1f, 1f, 1f, transparency));
		// Uses x for a uniform scale and multiplies it by scaleRate per fixed step, so growth
		// depends on step count, not elapsed time.
		transform.localScale = transform.localScale.x * Vector3.one * scaleRate;
	}
	
	
}
