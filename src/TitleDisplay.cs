/*
 * Grows the title graphic every physics step for duration seconds after start, and deactivates
 * this object once the game leaves the title state.
 */
using UnityEngine;
using System.Collections;

public class TitleDisplay : MonoBehaviour {
	
	public Transform titleGraphic;
	public float duration = 3;
	public float scaleRate = 1.1f;
	
	private bool scaleActivated;
	private Game game;
	
	public virtual IEnumerator Start() {
		scaleActivated = true;
		yield return new WaitForSeconds(duration);
		scaleActivated = false;
	}
	
	public virtual void Update () {
		if(!game) game = (Game)FindObjectOfType(typeof(Game));
		if(game.state != gameStates.Title) gameObject.SetActive(false);
	}
	
	public virtual void FixedUpdate() {
		if(scaleActivated) Scale();
	}
	
	void Scale() {
		// Rebuilds a uniform scale from x alone, so 1 becomes 1.1, then 1.21.
		if(titleGraphic) titleGraphic.localScale = titleGraphic.localScale.x * Vector3.one * scaleRate;
	}
}
