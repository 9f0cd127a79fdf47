/*
 * Builds a level on a grid of creation points four columns wide. A start segment goes in a random
 * top-row column, then a path steps sideways or down one segment at a time until it drops past the
 * fourth row and ends in an exit. Unused points then get filler segments, tagged object and enemy
 * points are filled by chance, a supply crate is placed, and the player spawns at the StartPoint.
 * A temporary audio listener covers the time from Awake until then.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelCreator : MonoBehaviour {
	
	public GameObject colorAdapterPrefab;
	public GameObject playerPrefab;
	public GameObject wallManager;
	public GameObject tempAudioListener;
	public GameObject supplyCrate;
	
	public GameObject[] enemies;
	public GameObject[] objects;
	public GameObject[] segments00;
	public GameObject[] segments01;
	public GameObject[] segments02;
	public GameObject[] segments02b;
	public GameObject[] segments03;
	public GameObject[] segmentsStart;
	public GameObject[] segmentsExit;
	
	public Transform[] creationPointsLevel;
	
	public GameObject allTemplates;
	
		
	private int positionCurrent;
	private string newDirection = string.Empty;
	private GameObject lastSegment;
	private int currentRow;
	
	private bool isCreating = true;
	
	private float waitTime ;
	
	private bool isCounting = true;
	private int counter;
	
	private GameObject startPoint;
	
	private int chanceOfEnemy = 30;
	
	private GameObject listener;

	public void  Awake (){
		listener = ((GameObject) Instantiate(this.tempAudioListener));
	}
	
	public IEnumerator  Start (){
		// Percent threshold compared with Random.Range(0,100), raised by 15 per level; for example
		// level 2 gives 60, so rolls 0 to 60 pass.
		chanceOfEnemy = (30 + 15 * Game.currentLevel);
		
		if (this.creationPointsLevel.Length <= 0){
			Debug.Log("Assign level-creation-points");
			yield break;
		}
		
		// The integer Random.Range excludes its upper bound, so the start is index 0 to 3, the top
		// row.
		positionCurrent = Random.Range(0,4);
		
		Instantiate(GetSegment(segmentsStart), creationPointsLevel[positionCurrent].position, creationPointsLevel[positionCurrent].rotation);
		Destroy(creationPointsLevel[positionCurrent].gameObject);
		
		DetermineStartDirection();
		
		while(isCreating){
			PlaceSegment();
			yield return new WaitForSeconds(waitTime);
		}
		
		// Points used by the path were destroyed and now test false, so only unused points receive
		// a filler segment.
		foreach (Transform sidePosition in creationPointsLevel){
			if (sidePosition){
				Instantiate(GetSegment(segments00), sidePosition.position, sidePosition.rotation);
				Destroy(sidePosition.gameObject);
				yield return new WaitForSeconds(waitTime);	
			}
		}
		
		isCounting = false;
		
		if (allTemplates){
			allTemplates.SetActive(false);
		}
		
		Instantiate(colorAdapterPrefab);

		yield return null;
		
		
		GameObject[] creationPointsObject = GameObject.FindGameObjectsWithTag("CreationPointObject");

		
		GameObject currentCreationPoint = creationPointsObject[Random.Range(0,creationPointsObject.Length)];
		Instantiate(supplyCrate, currentCreationPoint.transform.position, currentCreationPoint.transform.rotation);
		// FindGameObjectsWithTag returns only active objects, and deactivating the crate's point
		// makes the loop below skip it. Rolls 0 to 70 pass, so about 71 percent of the other
		// points get an object.
		currentCreationPoint.SetActive(false);
		
		foreach (GameObject creationPointObject in creationPointsObject){
			if (creationPointObject.activeSelf){
				if (this.objects.Length > 0 && Random.Range(0,100) <= 70){
					GameObject newObject = (GameObject) Instantiate(objects[Random.Range(0,objects.Length)], creationPointObject.transform.position, creationPointObject.transform.rotation);
					newObject.transform.parent = this.transform;
				}
				creationPointObject.SetActive(false);
			}
		}
		
		GameObject[] creationPointsEnemies = GameObject.FindGameObjectsWithTag("CreationPointEnemy");
		
		foreach (GameObject creationPointEnemy in creationPointsEnemies){
			if (this.enemies.Length > 0 && Random.Range(0,100) <= this.chanceOfEnemy){
				GameObject newEnemy = (GameObject) Instantiate(enemies[Random.Range(0,enemies.Length)], creationPointEnemy.transform.position, creationPointEnemy.transform.rotation);
				newEnemy.transform.parent = this.transform;
			}
			creationPointEnemy.SetActive(false);	
		}
		
		Instantiate(this.wallManager);
		// Yielding a plain value waits one frame before the StartPoint is looked up.
		yield return 2;
		
		startPoint = GameObject.FindGameObjectWithTag("StartPoint");
		Instantiate(playerPrefab, startPoint.transform.position, startPoint.transform.rotation);
		
		Destroy(this.listener);
	}
	
	public void  Update (){
		if (isCounting){
			counter++;
		}
	}
	
	private void  PlaceSegment (){
		if (newDirection == "right" ){
			positionCurrent++;
			lastSegment = (GameObject) Instantiate(GetSegment(segments01), creationPointsLevel[positionCurrent].position, creationPointsLevel[positionCurrent].rotation);
			Destroy(creationPointsLevel[positionCurrent].gameObject);
		}
		else if (newDirection == "left"){
			this.positionCurrent--;
			lastSegment = (GameObject) Instantiate(GetSegment(segments01), creationPointsLevel[positionCurrent].position, creationPointsLevel[positionCurrent].rotation);
			Destroy(creationPointsLevel[positionCurrent].gameObject);
		}
		else if (newDirection == "down"){
			CreateSegmentBelow();
		}
		
		// In the leftmost column the path always drops a row, then picks down on rolls 0 to 33 or
		// turns right.
		if (positionCurrent%4 == 0 || positionCurrent == 0){
			CreateSegmentBelow();
			
			if (Random.Range(0,100) <=33){
				newDirection = "down";
			}
			else {
				newDirection = "right";
			}
		}
		else if ((this.positionCurrent+1)%4==0){
			CreateSegmentBelow();
			
			if (Random.Range(0,100) <= 33){
				newDirection = "down";
			}
			else {
				newDirection = "left";	
			}
		}
		else if (Random.Range(0,100) <= 20){
			newDirection = "down";
		}
	}
	
	private void  CreateSegmentBelow (){
		// Adding 4 gives the point directly below, for example 2 becomes 6 in row 1.
		this.positionCurrent += 4;
		this.currentRow++;
		
		Vector3 lastPosition = new Vector3();
		GameObject prefab = GetSegment(segments02b);
		if (Random.Range(0,100) < 50){
			prefab = GetSegment(segments03);
		}
		
		// Moving below the fourth row ends generation, and the last segment is swapped in place
		// for an exit. Destroy takes effect at frame end, so lastSegment's rotation is still
		// readable.
		if (currentRow >3){
			lastPosition = lastSegment.transform.position;
			Destroy(lastSegment);
			lastSegment = (GameObject) Instantiate(GetSegment(segmentsExit), lastPosition, lastSegment.transform.rotation);
			isCreating = false;
		}
		else {		
			// A previous segment whose id is neither 02 nor 02b is replaced in place, by a 02
			// piece when the new row is 1 or by a 02b piece for rows 2 and 3.
			if (lastSegment && ((Segment) lastSegment.GetComponent(typeof(Segment))).id != "02b" && ((Segment) lastSegment.GetComponent(typeof(Segment))).id != "02"){
				lastPosition = lastSegment.transform.position;
				Destroy(lastSegment);
				
				if (this.currentRow == 2 || this.currentRow == 3){
					Instantiate(GetSegment(segments02b), lastPosition, lastSegment.transform.rotation);
				}
				else {
					Instantiate(GetSegment(segments02), lastPosition, lastSegment.transform.rotation);	
				}
			}
			lastSegment = (GameObject) Instantiate(prefab, creationPointsLevel[positionCurrent].position, creationPointsLevel[positionCurrent].rotation);
			Destroy(creationPointsLevel[positionCurrent].gameObject);
		}
	}
	
	private void  DetermineStartDirection (){
		// A start in an edge column can only head inward. Otherwise Random.Range(1,6) gives 1 to
		// 5, so left and right each get two chances in five and down gets one.
		if (positionCurrent%4 == 0 || positionCurrent == 0){
			newDirection = "right";
		}
		else if ((positionCurrent+1)%4==0){
			newDirection = "left";	
		}
		else{ 
			int roll = Random.Range(1,6);
			if (roll == 1 || roll == 2){
				newDirection = "left";
			}
			else if (roll == 3 || roll == 4){
				newDirection = "right";	
			}
			else {
				newDirection = "down";
			}
		}
	}
	
	private GameObject GetSegment ( GameObject[] inputArray  ){
		// Picks a uniformly random element, so the array must be non-empty.
		return inputArray[Random.Range(0,inputArray.Length)];
	}
}
