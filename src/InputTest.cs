/*
 * A diagnostic behaviour that shows controller 0's input on screen. Update records whether U was
 * pressed this frame and whether O is held, and a coroutine in Start sets a third flag after ten
 * seconds. OnGUI prints all three flags in boxes at fixed pixel positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Indices for buttons can be seen here:
// https://github.com/Ouya/ouya-sdk-examples/wiki/OuyaControllerMapping

[Serializable]
public class InputTest : MonoBehaviour
{
	
	public bool state01;
	public bool state02;
	public bool state03;
	
	//Test startup delay for getting input from OUYA framework
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(10);
		state03 = true;
	}

	public virtual void Update()
	{
		if(OuyaSDK.OuyaInput.GetButtonDown(0,OuyaController.BUTTON_U))
		{
			state01 = true;
		}
		else
		{
			state01 = false;
		}
		if(OuyaSDK.OuyaInput.GetButton(0,OuyaController.BUTTON_O))
		{
			state02 = true;
		}
		else
		{
			state02 = false;
		}
	}
	
	public virtual void OnGUI()
	{
		GUI.Box(new Rect(410,120,100,100),"U " + state01);
		GUI.Box(new Rect(410,10,100,100),"O " + state02);
		GUI.Box(new Rect(410,230,100,100),state03.ToString());
	}
}
