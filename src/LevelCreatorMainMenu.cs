/*
 * Spawns the color adapter and waits one frame. Each active CreationPointObject then gets a random
 * child prefab on rolls 0 to 80, about 81 percent, and every such point is disabled. Finally the
 * wall manager is spawned.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelCreatorMainMenu : MonoBehaviour {

	public GameObject colorAdapterPrefab;
	public GameObject wallManager;
	
	public GameObject[] objects;
	
	
	public IEnumerator  Start (){
		Instantiate(colorAdapterPrefab);

		yield return null;
		
		GameObject[] creationPointsObject = GameObject.FindGameObjectsWithTag("CreationPointObject");
		
		foreach (GameObject creationPointObject in creationPointsObject){
			if (creationPointObject.activeSelf){
				if (this.objects.Length > 0 && Random.Range(0,100) <= 80){
					GameObject newObject = (GameObject) Instantiate(objects[Random.Range(0,objects.Length)], creationPointObject.transform.position, creationPointObject.transform.rotation);
					newObject.transform.parent = this.transform;
				}
				creationPointObject.SetActive(false);
			}
		}
		
		Instantiate(this.wallManager);
	}
}
