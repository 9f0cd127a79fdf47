/*
 * Keeps its game object alive across scene loads by calling DontDestroyOnLoad on wake.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingCamera : MonoBehaviour
{
	
	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
