/*
 * Drives the player ship from OUYA controller input. During play the left stick moves it along
 * diagonally mapped axes, the right stick aims a targeting ring, and the triggers fire projectiles
 * and missiles behind cooldown coroutines. Scene 1 shows a random model with a jittered color,
 * framed by the menu camera's pose, while scene 2 takes model and color from Game. Damage is
 * subtracted from Game.health with a brief material flash, and the Game state read each frame
 * decides whether input runs, the ring idles or the camera hides.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Player : MonoBehaviour {

	public float speed = 20.0f;
	public int currentModel = 0;
	public int currentColor = 0;

	public GameObject targettingRing;
	public GameObject targettingArrow;
	public GameObject projectile;
	public GameObject missile;
	public GameObject introDisplay;
	public GameObject ship;
	public GameObject remains;
	public AudioClip audioHit;
	
	public Material materialLightUp;

	public Camera gameCamera;
	public Camera menuCamera;
	
	public GameObject[] ships;
	public GameObject[] trails;
	public Color[] colors;
	public Mesh[] models;

	public float reloadTimeProjectile = 0.25f;
	public float reloadTimeMissile = 0.6f;
	
	private Material materialBasic;
	
	private Vector3 basicPosition;
	private Quaternion basicRotation;

	/// <summary>
	/// One lockout shared by CycleModel and CycleColor, so either blocks the other for 0.25
	/// seconds.
	/// </summary>
	private bool hasCycled = false;

	private bool canFireMissile = true;
	private bool canFire = true;

	private LevelEnder levelEnder; 
	private Game game;
	
	public void  Awake (){
		if (!levelEnder){
			levelEnder = (LevelEnder) FindObjectOfType(typeof(LevelEnder));
		}
		if (!game){
			game = (Game) FindObjectOfType(typeof(Game));
		}
		
		// The camera's scene pose is kept so StartGame and StartLevel can restore it after the
		// menu framing.
		basicPosition = gameCamera.transform.position;
		basicRotation = gameCamera.transform.rotation;
		
		if (Application.loadedLevel == 1){
			currentModel = Random.Range(0,this.models.Length);
			currentColor = Random.Range(0,this.colors.Length);
			gameCamera.transform.position = menuCamera.transform.position;
			gameCamera.transform.rotation = menuCamera.transform.rotation;
		}
		else if (Application.loadedLevel == 2){
			menuCamera.gameObject.SetActive(false);
			// Both cameras start inactive here; Update reactivates the game camera once the state
			// is not Loading.
			gameCamera.gameObject.SetActive(false);
			currentModel = Game.currentModel;
			currentColor = Game.currentColor;
			gameCamera.transform.position = basicPosition;
			gameCamera.transform.rotation = basicRotation;
		}
		
		this.SetShip(currentModel);
		if (Application.loadedLevel == 1){
			this.RandomizeColor();
		}
		
		menuCamera.enabled = false;
		
		this.materialBasic = ship.renderer.materials[0];
	}
	
	public void  Update (){
		if (!levelEnder){
			levelEnder = (LevelEnder) FindObjectOfType(typeof(LevelEnder));
		}
		if (!game){
			game = (Game) FindObjectOfType(typeof(Game));
		}
		
		if (game.state == gameStates.InGame){
			Movement();
			Targetting();
			
			// Fire and FireMissile are started on every frame a trigger is past halfway, and their
			// own flags make the extra calls do nothing.
			if (OuyaSDK.OuyaInput.GetAxisRaw( OuyaController.PLAYER_1, OuyaController.AXIS_R2) > 0.5f){
				StartCoroutine(Fire());
			}
			if (OuyaSDK.OuyaInput.GetAxisRaw( OuyaController.PLAYER_1, OuyaController.AXIS_L2) > 0.5f){
				StartCoroutine(FireMissile());
			}
			
			OuyaInput.UpdateControllers();
		}
		else if (
			game.state == gameStates.MainMenu 
			|| game.state == gameStates.SelectShip 
			|| game.state == gameStates.SelectColor 
			|| game.state == gameStates.SelectName
			|| game.state == gameStates.Highscores
			|| game.state == gameStates.Credits
			|| game.state == gameStates.BuyGame	
		){
			ShipRotation();
		}

		
		if (game.state == gameStates.Loading){
			gameCamera.gameObject.SetActive(false);
		}
		else if (!gameCamera.gameObject.activeSelf){
			gameCamera.gameObject.SetActive(true);
		}
	}
	
	public void  OnTriggerEnter ( Collider other  ){
		if (game){
			if (game.state == gameStates.InGame || game.state == gameStates.GameOver){
				if(other.CompareTag("ProjectileEnemy")){
					Debug.Log("PlayerHit");
					TakeDamage(1);
					((Projectile)other.GetComponent(typeof(Projectile))).SelfDestruct();
				}
			}
		}
	}
	
	public void  TakeDamage ( int damage  ){
		if (this.gameObject.activeSelf){
			// StartCoroutine cannot run on an inactive GameObject, so the flash is skipped then.
			StartCoroutine(Flash());
		}
		
		if (audioHit){
			this.audio.PlayOneShot(audioHit);
		}
		// Only subtracts; this method neither checks for death nor calls Die, and KillZone's 100
		// is applied the same way.
		Game.health -= damage;
	}
	
	public void  Die (){
		Debug.Log("Game Over");
		
		game.GameOver();
		if (remains){
			Instantiate(remains,this.transform.position,this.transform.rotation);
		}
		ship.SetActive(false);
	}
	
	public void  RandomizeColor (){
		float range = 0.25f;
		Color color = this.colors[currentColor];
		// Each channel is offset by up to 0.25 either way, for example red 0.5 lands between 0.25
		// and 0.75. materialBasic is refreshed so Flash restores this tint.
		ship.renderer.material.color = new Color(color.r + Random.Range(-range,range),color.g + Random.Range(-range,range),color.b + Random.Range(-range,range));
		
		this.AdaptTrails();
		this.materialBasic = ship.renderer.materials[0];
	}
	
	public void  EndLevel (){
		Debug.Log("Level Ended");
		
		this.transform.position = levelEnder.transform.position;
		gameCamera.transform.parent = null;
		float targetY = levelEnder.transform.position.y - 5;
		// Motor and controller are removed before iTween lowers the ship to 5 units below the
		// LevelEnder over 2 seconds, easing in.
		Destroy((CharacterMotor) this.gameObject.GetComponent(typeof(CharacterMotor)));
		Destroy((CharacterController) this.gameObject.GetComponent(typeof(CharacterController)));
		iTween.MoveTo(this.gameObject,new Hashtable{{"y",targetY},{"time",2.0f},{"easetype","easeInCubic"}});
	}
	
	public IEnumerator CycleModel ( int direction  ){
		if (!hasCycled){
			hasCycled = true;
			currentModel += direction;
			// Wraps both ways: with 4 models, index 3 plus 1 becomes 0 and 0 minus 1 becomes 3.
			if (currentModel > models.Length-1){
				currentModel = 0;
			}
			else if (currentModel<=-1){
				currentModel = models.Length-1;
			}
			
			game.PlayBlipCheck();
			SetShip(this.currentModel);
			yield return new WaitForSeconds(0.25f);
			hasCycled = false;
		}
	}
	
	public IEnumerator CycleColor ( int direction  ){
		if (!hasCycled){
			hasCycled = true;
			currentColor += direction;
			if (currentColor > colors.Length-1){
				currentColor = 0;
			}
			else if (currentColor<=-1){
				currentColor = colors.Length-1;
			}
			
			game.PlayBlipCheck();
			ship.renderer.materials[0].color = this.colors[currentColor];
			yield return new WaitForSeconds(0.25f);
			hasCycled = false;
		}
	}
	
	public void  StartGame (){
		this.materialBasic = ship.renderer.materials[0];
		
		gameCamera.transform.position = basicPosition;
		gameCamera.transform.rotation = basicRotation;
		
		ship.transform.localEulerAngles = new Vector3(0,180,0);
		this.AdaptTrails();
	}
	
	public IEnumerator StartLevel (){
		ship.SetActive(false);
		
		gameCamera.transform.position = basicPosition;
		gameCamera.transform.rotation = basicRotation;
		this.AdaptTrails();
		
		Instantiate(introDisplay,this.transform.position,this.transform.rotation);

		// The ship stays hidden while the intro display plays for 2 seconds, and switching to
		// InGame then enables Update's input handling.
		yield return new WaitForSeconds(2.0f);
		ship.SetActive(true);
		
		game.SwitchStateSilent(gameStates.InGame);
	}
	
	private IEnumerator  Flash (){
		// Swaps in the light-up material for 0.1 seconds, then restores materialBasic, which is
		// why color changes refresh that field.
		ship.renderer.material = materialLightUp;
		
		yield return new WaitForSeconds(0.1f);
		
		ship.renderer.material = materialBasic;			
	}
	
	private void  ShipRotation (){
		this.targettingRing.transform.Rotate(0, 15 *Time.deltaTime,0);
	}
	
	private void  SetShip ( int currentShip  ){
		// Only the chosen index is left active and becomes ship, then the current color and trail
		// tint are applied to it.
		for (int i = 0;i<ships.Length;i++){
			if ( i == currentShip ){
				ships[i].SetActive(true);
				ship = ships[i];
			}
			else {
				ships[i].SetActive(false);
			}
		}
		
		Color color = this.colors[currentColor];
		ship.renderer.materials[0].color = color;
		
		this.AdaptTrails();
		this.materialBasic = ship.renderer.materials[0];
	}
	
	
	private void  AdaptTrails (){
		Color color = ship.renderer.material.color;
		// Trails take the ship color at half alpha on four shader color properties, and inactive
		// trails are skipped.
		color.a = 0.5f;
		foreach (GameObject trail in this.trails){
			if (trail.activeSelf){
				trail.renderer.material.SetColor("_MainColor",color);
				trail.renderer.material.SetColor("_TintColor",color);
				trail.renderer.material.SetColor("_SpecColor",color);
				trail.renderer.material.SetColor("_Emission",color);
			}
		}
	}

	
	private IEnumerator  Fire (){
		if (canFire){
			canFire = false;
			
			if (projectile){
				Instantiate(projectile,this.targettingArrow.transform.position,this.targettingArrow.transform.rotation);
			}
			
			// canFire stays false for reloadTimeProjectile, 0.25 seconds by default, so a held
			// trigger fires about four shots a second.
			yield return new WaitForSeconds(this.reloadTimeProjectile);
			canFire = true;			
		}
	}

	private IEnumerator  FireMissile (){
		// Needs at least one missile in Game; each shot takes one, and reloadTimeMissile sets the
		// cooldown.
		if (canFireMissile && game.missiles >=1){
			canFireMissile = false;
			
			if (missile){
				Instantiate(missile,this.targettingArrow.transform.position,this.targettingArrow.transform.rotation);
			}
			
			game.missiles--;
			yield return new WaitForSeconds(this.reloadTimeMissile);
			canFireMissile = true;			
		}
	}

	
	private void  Movement (){
		CharacterController controller = (CharacterController) this.GetComponent(typeof(CharacterController));

		// The stick is rotated onto the ground diagonals as x = LX + LY and z = LX − LY. Full
		// right (1,0) gives (1,0,1), length about 1.41, which is normalized to about
		// (0.71,0,0.71).
		Vector3 inputVec = new Vector3(OuyaSDK.OuyaInput.GetAxis( OuyaController.PLAYER_1, OuyaController.AXIS_LS_X)+OuyaSDK.OuyaInput.GetAxis( OuyaController.PLAYER_1, OuyaController.AXIS_LS_Y),0,OuyaSDK.OuyaInput.GetAxis( OuyaController.PLAYER_1, OuyaController.AXIS_LS_X)-OuyaSDK.OuyaInput.GetAxis( OuyaController.PLAYER_1, OuyaController.AXIS_LS_Y)); 
		
		if (inputVec.magnitude > 1f){
			inputVec.Normalize();
		}
		
		// Input shorter than 0.2 counts as dead zone; otherwise speed, 20 units per second at full
		// tilt, scales the move.
		if (inputVec.magnitude >0.2f || inputVec.magnitude <-0.2f){
			controller.Move(inputVec*this.speed*Time.deltaTime);	
		}
	}
	
	private void  Targetting (){
		// The right stick uses the same diagonal mapping, and the ring looks at the point that far
		// behind the player, so it faces opposite that vector.
		Vector3 lookTarget = this.transform.position - new Vector3(OuyaSDK.OuyaInput.GetAxis( OuyaController.PLAYER_1, OuyaController.AXIS_R_X)+OuyaSDK.OuyaInput.GetAxis( OuyaController.PLAYER_1, OuyaController.AXIS_R_Y),0,OuyaSDK.OuyaInput.GetAxis( OuyaController.PLAYER_1, OuyaController.AXIS_R_X)-OuyaSDK.OuyaInput.GetAxis( OuyaController.PLAYER_1, OuyaController.AXIS_R_Y));
		this.targettingRing.transform.LookAt(lookTarget);
	}
}
