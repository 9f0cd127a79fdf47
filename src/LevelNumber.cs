/*
 * Shows "Sub-Level" plus Game.currentLevel on this object's TextMesh at start.
 */
using UnityEngine;

public class LevelNumber : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Sub-Level " + Game.currentLevel;
	}
}
