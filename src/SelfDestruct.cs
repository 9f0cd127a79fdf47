/*
 * Destroys its game object once lifetime seconds (five by default) have passed after Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SelfDestruct : MonoBehaviour
{
	
	public float lifetime = 5;
	// Use this for initialization
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(lifetime);
		Destroy(gameObject);
	}
}
