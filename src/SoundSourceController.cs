/*
 * Creates the sound prefab only once; the static soundActive flag makes every later controller
 * skip it.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundSourceController : MonoBehaviour
{
	
	public GameObject soundPrefab;
	
	[NonSerialized]
	public static bool soundActive;
	
	public virtual void Start()
	{
		if(!soundActive)
		{
			soundActive = true;
			Instantiate(soundPrefab);
		}
	}
}
