/*
 * Instantiates the camera prefab only once; the static flag makes every later controller, in any
 * scene, skip it.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingCameraController : MonoBehaviour
{
	
	public GameObject cameraPrefab;
	
	[NonSerialized]
	public static bool cameraActive;
	
	public virtual void Start()
	{
		if(!cameraActive)
		{
			cameraActive = true;
			Instantiate(cameraPrefab);
		}
	}
}
