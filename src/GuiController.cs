using System;
using UnityEngine;

[Serializable]
public class GuiController : MonoBehaviour
{
	
	public GameObject guiPrefab;
	
	//Use this to create the GUI only once
	[NonSerialized]
	public static bool guiActive;
	
	public virtual void Start()
	{
		// The static flag persists across scenes, so the GUI prefab is instantiated only by the
		// first controller to start.
		if(!guiActive)
		{
			guiActive = true;
			Instantiate(guiPrefab);
		}
	}
}
