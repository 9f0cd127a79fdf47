using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SoundSource : MonoBehaviour
{
	
	//Disables and reenables music
	private float volume = 1;
	
	private bool hasSwitched;
	
	[NonSerialized]
	public static bool musicOn = true;
	
	public virtual void Awake()
	{
		// Music survives scene loads; SoundSourceController makes sure only one instance is
		// created.
		DontDestroyOnLoad(gameObject);
	}
	
	public virtual void Start()
	{
		// The volume set in the inspector is remembered so it can be restored when music is
		// switched back on.
		volume = audio.volume;
	}
	
	public virtual void Update()
	{
		if(Input.GetKey(KeyCode.M))
		{
			// GetKey fires every frame while M is held; the hasSwitched gate keeps it to one toggle
			// per 0.3 seconds.
			StartCoroutine(SwitchMusic());
		}
	}
	
	public virtual IEnumerator SwitchMusic()
	{
		if(!hasSwitched)
		{
			hasSwitched = true;
			// musicOn is static, so its value survives scene loads and is shared by every
			// instance.
			musicOn = !musicOn;
			if(musicOn)
			{
				audio.volume = volume;
			}
			else
			{
				audio.volume = 0;
			}
			//For performance reasons
			yield return new WaitForSeconds(0.3F);
			hasSwitched = false;
		}
	}
}
