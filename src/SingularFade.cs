/*
 * Hides the renderer for startDelay seconds, shows it for lifetime seconds, then lowers its colour
 * alpha by fadingRate per second in FixedUpdate. The object is destroyed five seconds after fading
 * begins. At the default rate of 0.5, alpha reaches zero after two seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SingularFade : MonoBehaviour
{
	
	private float transparency = 1;
	
	private bool transparencyActivated;
	
	public float startDelay;
	
	public float lifetime = 6;
	
	public float fadingRate = 0.5F;
	
	public virtual IEnumerator Start()
	{
		((Renderer) GetComponent(typeof(Renderer))).enabled = false;
		yield return new WaitForSeconds(startDelay);
		((Renderer) GetComponent(typeof(Renderer))).enabled = true;
		yield return new WaitForSeconds(lifetime);
		transparencyActivated = true;
		yield return new WaitForSeconds(5);
		Destroy(gameObject);
	}
	
	public virtual void FixedUpdate()
	{
		if(transparencyActivated)
		{
			FadeOut();
		}
	}
	
	private void FadeOut()
	{
		transparency -= fadingRate * Time.deltaTime;
		((Renderer) GetComponent(typeof(Renderer))).material.SetColor("_Color",new Color(1,1,1,transparency));
	}
}
