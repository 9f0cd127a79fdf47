/*
 * Floating effect that rises from the start and stays invisible for startDelay with its rotation
 * reset. It then shows and fades all its renderers until it is destroyed lifetime seconds later.
 */
using UnityEngine;
using System.Collections;

public class PickupEffect : MonoBehaviour {
	
	public float startDelay = 0f;
	public float fadingRate = 0.5f;
	public float moveSpeed = 1f;
	float transparency = 1f;
	bool transparencyActivated = false;
	
	Component[] rendererObjects;
	public float lifetime = 5f;
	
	void Awake ()
	{
		
		// Includes this object's own renderer as well as those of its children.
		rendererObjects = GetComponentsInChildren (typeof (Renderer));
		
	}

	// Use this for initialization
	IEnumerator Start () {
		
		foreach (Renderer individualRenderer in rendererObjects)
			individualRenderer.enabled = false;
		
		transform.localEulerAngles = Vector3.zero;
		
		yield return new WaitForSeconds (startDelay);
		
		foreach (Renderer individualRenderer in rendererObjects)
			individualRenderer.enabled = true;
		
		transparencyActivated = true;
		
		yield return new WaitForSeconds (lifetime);
		
		Destroy (gameObject);
		
	}
	
	void FixedUpdate ()
	{
		
		Vector3 position = transform.position;
		// Rising starts immediately, even while the renderers are still hidden.
		position.y += moveSpeed * Time.deltaTime;
		transform.position = position;
		
		if (transparencyActivated)
			FadeOut ();
		
		
	}
	
	void FadeOut ()
	{
		// With fadingRate 0.5, alpha reaches 0 after 2 seconds of the default 5-second lifetime.
		transparency -= fadingRate * Time.deltaTime;
		
		foreach (Renderer individualRenderer in rendererObjects)
			individualRenderer.material.SetColor ("_Color", new Color (1f, 1f, 1f, transparency));
	}
	
}
