/*
 * Game is a MonoBehaviour that holds the session: score, health, weapon levels, the player's name,
 * the current screen state and the local highscore table. Awake keeps it alive across scene loads,
 * and the static fields also keep their values between scenes. Each frame, Update polls the
 * controllers, looks for a Player if it has none, advances the in-game timer and calls
 * ControllerInput. ControllerInput reads the current state and turns button presses into state
 * changes, scene loads or calls on the Player. Highscores are written to PlayerPrefs in
 * SubmitHighscore and read back into two parallel arrays in GetHighscores.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class Game : MonoBehaviour
{
	/// <summary>
	/// Each of the three clips is optional: its Blip method plays nothing when the clip is
	/// unassigned.
	/// </summary>
	public AudioClip audioBlipForward;
	public AudioClip audioBlipBackward;
	public AudioClip audioBlipCheck;
    /// <summary>
    /// Found in Update while it is null, so a Player in a newly loaded scene gets picked up.
    /// EndLevel, StartGame, RandomizeColor and the Cycle methods use it without a null check, so a
    /// Player must already have been found when they run.
    /// </summary>
    private Player player;
    /// <summary>
    /// Looked up once at the end of Start, which on scene 1 comes after the three-second title
    /// wait.
    /// </summary>
    private IAP iap;

    [HideInInspector]
    public nameGenerator nameGenerator = new nameGenerator();
    
	/// <summary>
	/// ControllerInput picks its branch from this value, and the SwitchState methods are the only
	/// places in this class that assign it.
	/// </summary>
	[HideInInspector]
	public gameStates state = gameStates.MainMenu;
	[HideInInspector]
	public int score = 0;
	/// <summary>
	/// UpgradeWeapons raises this to 2 when a missile upgrade is rolled and it is 1 or less.
	/// </summary>
	[HideInInspector]
	public int missiles = 3;
	[HideInInspector]
	public float timer = 0f;
    /// <summary>
    /// Cooldown flag for PauseGame, so a held button does not toggle pause on every frame.
    /// </summary>
    [HideInInspector]
	public bool hasPaused = false;
	[HideInInspector]
	public bool gotHealth = false;
    /// <summary>
    /// Cooldown flag for NewName. While it is false, calls to NewName do nothing.
    /// </summary>
    [HideInInspector]
    public bool canGetName = true;
    [HideInInspector]
    public bool hasAdaptedToScreen = false;
    
    /// <summary>
    /// Parallel arrays: entry i of the names belongs to entry i of the points. GetHighscores
    /// rebuilds both, highest score first, with at most ten entries.
    /// </summary>
    [HideInInspector]
    public Array localHighScoreNames;
    [HideInInspector]
    public Array localHighScorePoints;
    
	/// <summary>
	/// These statics survive scene loads without needing this instance, and ResetValues puts them
	/// back to their starting values.
	/// </summary>
	[System.NonSerialized]
	public static int currentLevel = 0;
	[System.NonSerialized]
	public static int health = 3;
	[System.NonSerialized]
	public static int missileSpeed = 1;
	[System.NonSerialized]
	public static int missilePower = 1;
	[System.NonSerialized]
	public static int projectileSpeed = 1;
	[System.NonSerialized]
	public static int projectilePower = 1;
	
	/// <summary>
	/// StartGame copies these from the Player and also writes them to PlayerPrefs.
	/// </summary>
	[System.NonSerialized]
	public static int currentModel = 0;
	[System.NonSerialized]
	public static int currentColor = 0;
	
	[HideInInspector]
	public string playerName = "";
	[HideInInspector]
	public string loadingMessage = "";
	
	public void Awake () {
		DontDestroyOnLoad (this.gameObject);
	}
	
	/// <summary>
	/// Build index 1 is treated as the menu scene: it shows Title for three seconds, loads
	/// highscores, then switches to MainMenu. Any other scene goes straight into play at level 1.
	/// The NewName call sets the first player name.
	/// </summary>
	public IEnumerator Start () {
		OuyaInput.SetContinuousScanning( true );
		OuyaInput.UpdateControllers();
        
        StartCoroutine(NewName());
		
		if (Application.loadedLevel == 1) {
			currentLevel = 0;
			SwitchStateSilent(gameStates.Title);
            GetHighscores();
			yield return new WaitForSeconds(3);
			SwitchStateSilent(gameStates.MainMenu);
		} else {
			currentLevel = 1;
			SwitchStateSilent(gameStates.InGame);
		}
        
        if (!iap)
			iap = (IAP) FindObjectOfType(typeof(IAP));
	}
	
	public void Update () {
		OuyaInput.UpdateControllers();
		if (!player)
			player = (Player) FindObjectOfType(typeof(Player));
		// The timer only runs in InGame, so time spent in menus, loading screens or pause is not
		// counted.
		if (state == gameStates.InGame)
			timer += Time.deltaTime;
		
		ControllerInput();
	}
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so choice is 0 to 3 and each of the four
	/// upgrades has a 1 in 4 chance. Both missile upgrades also make sure at least 2 missiles
	/// remain: with missiles 0 and choice 1, missiles becomes 2 and missilePower goes up by one.
	/// </summary>
	public void UpgradeWeapons () {
		int choice = Random.Range(0,4);
		
		if (choice == 0) {
			if (missiles <= 1) {
				missiles = 2;
			}
			++missileSpeed;
		} else if (choice == 1) {
			if (missiles <= 1) {
				missiles = 2;
			}
			++missilePower;
		} else if (choice == 2) {		
			++projectileSpeed;
		} else {
			++projectilePower;
		}
	}
	
	/// <summary>
	/// Random.Range(0,2) returns 0 or 1, so half of the completed levels grant one extra health.
	/// gotHealth records whether that happened on this level.
	/// </summary>
	public void EndLevel () {
		SwitchStateForward(gameStates.LevelComplete);
		
		player.EndLevel();
		
		gotHealth = false;
		if (Random.Range(0,2) == 0) {
			gotHealth = true;
			++health;
		}
	}
	
	public void GameOver () {
		SwitchStateForward(gameStates.GameOver);
        
		SubmitHighscore();
	}
    
    public void SwitchStateForward (gameStates newState) {
        PlayBlipForward();
        SwitchStateSilent(newState);
    }

    public void SwitchStateBackward (gameStates newState) {
        PlayBlipBackward();
        SwitchStateSilent(newState);
    }

    /// <summary>
    /// Only assigns the state and plays no sound. Start uses it to set the opening states.
    /// </summary>
    public void SwitchStateSilent (gameStates newState) {
        state = newState;
    }

    /// <summary>
    /// When the 0.25 s lockout is active, the call returns at once and the name stays the same.
    /// Because CustomizeName starts this on every frame the stick is held, the name changes at most
    /// about four times a second.
    /// </summary>
    public IEnumerator NewName(bool playSound = false) {
        // Switch through available names by pressing button
        if (canGetName) {
            if (playSound)
                PlayBlipCheck();
            
            canGetName = false;
            playerName = nameGenerator.getName();
            yield return new WaitForSeconds(0.25f);
            canGetName = true;
        }
    }
	
	/// <summary>
	/// Stores the chosen model and color in PlayerPrefs under playerModel and playerColor, and
	/// copies them into the statics.
	/// </summary>
	public void StartGame () {
		SwitchStateForward(gameStates.InGame);
		
		player.StartGame();
		currentModel = player.currentModel;
		PlayerPrefs.SetInt("playerModel", player.currentModel);
		currentColor = player.currentColor;
		PlayerPrefs.SetInt("playerColor", player.currentColor);
	}
	
	/// <summary>
	/// Setting currentLevel to 0 means the increment in LoadNextLevel makes the first played level
	/// 1. gotHealth, currentModel and currentColor are not reset here.
	/// </summary>
	public void ResetValues () {
		health = 3;
		score = 0;
		timer = 0;
		missiles = 3;
		missileSpeed = 1;
		missilePower = 1;
		projectileSpeed = 1;
		projectilePower = 1;
		currentLevel = 0;
        
        StartCoroutine(NewName());
	}
	
	/// <summary>
	/// The one-frame yield runs the reset, state change and highscore read after the frame in which
	/// the menu scene load was requested.
	/// </summary>
	public IEnumerator LoadMenu () {
		Application.LoadLevel(1);
		yield return 0;
		ResetValues();
		SwitchStateForward(gameStates.MainMenu);
        
        GetHighscores();
	}

    /// <summary>
    /// Does the same as LoadMenu but ends in Highscores. The state is set again one frame later, so
    /// the forward blip plays twice.
    /// </summary>
    public IEnumerator LoadHighScores () {
		Application.LoadLevel(1);
		yield return 0;
		ResetValues();
        
        GetHighscores();
        
		SwitchStateForward(gameStates.Highscores);
        yield return 0;
		SwitchStateForward(gameStates.Highscores);
	}
    
    /// <summary>
    /// numberOfScores holds the index of the last saved entry, and the new score goes at that index
    /// plus one. The first score saved is therefore name_001/score_001, and index 000 is never
    /// written. The padding only handles one and two digits, so index 1000 is stored as 1000.
    /// </summary>
    public void SubmitHighscore () {
        int currentIndex = PlayerPrefs.GetInt("numberOfScores");
        
        int nextIndex = currentIndex + 1;
        
        string indexFiller = nextIndex.ToString();
        // Make sure the index has three digits (e.g. 012)
        if (indexFiller.Length == 1) {
            indexFiller = "00" + indexFiller;
        } else if (indexFiller.Length == 2) {
            indexFiller = "0" + indexFiller;
        }
        
        PlayerPrefs.SetString("name_" + indexFiller, playerName);
        PlayerPrefs.SetInt("score_" + indexFiller, score);
        PlayerPrefs.SetInt("numberOfScores", nextIndex);
        
        Debug.Log("Highscore submitted: " + playerName + ": " + score + ", at index " + nextIndex);
    }
    
    /// <summary>
    /// First reads every stored entry into temporary arrays. Then, in each of ten passes, it takes
    /// the largest remaining score and sets it to 0 so that it cannot be chosen again.
    /// </summary>
    public void GetHighscores () {
        localHighScorePoints = new Array();
        localHighScoreNames = new Array();
        
        // Get all highscores and names
        int availableScores = PlayerPrefs.GetInt("numberOfScores");
        Array foundLocalHighScorePoints = new Array();
        Array foundLocalHighScoreNames = new Array();
        // The loop runs from 0 through availableScores, so it also reads 000. That key is never
        // written, so PlayerPrefs returns 0 and an empty string, and the entry is later skipped.
        for (int i = 0; i < availableScores + 1 ; i++) {
            string indexFiller = i.ToString();
            // Make sure the index has three digits (e.g. 012)
            if (indexFiller.Length == 1) {
                indexFiller = "00" + indexFiller;
            } else if (indexFiller.Length == 2) {
                indexFiller = "0" + indexFiller;
            }
            
            foundLocalHighScorePoints.Push(PlayerPrefs.GetInt("score_" + indexFiller));
            foundLocalHighScoreNames.Push(PlayerPrefs.GetString("name_" + indexFiller));
        }
        
        // Add the ten highest scores to this session's top ten
        for (int j = 0; j < 10 ; j++) {
            // Because the comparison is a strict >, equal scores are taken in index order. Once no
            // positive score is left, highestIndex stays at -1 and nothing is added. With scores
            // [0,50,80,50], the passes pick 80, then 50 at index 1, then 50 at index 3, and the
            // remaining passes add nothing.
            int highestScore = 0;
            string highestNextName = "";
            int highestIndex = -1;

            for(int a = 0; a < foundLocalHighScorePoints.length; a++) {
                if ((int)foundLocalHighScorePoints[a] > highestScore) {
                    highestScore = (int)foundLocalHighScorePoints[a];
                    highestNextName = (string)foundLocalHighScoreNames[a];
                    highestIndex = a;
                }
            }
            
            if (highestIndex >= 0)
                foundLocalHighScorePoints[highestIndex] = 0;
                        
            Debug.Log("Added to local highscores: " + j + ": " + highestNextName + ": " + highestScore);
            // Zero scores and unnamed entries are dropped, so the table can hold fewer than ten
            // rows.
            if (highestScore > 0 && highestNextName != "") {
                localHighScorePoints.Push(highestScore);
                localHighScoreNames.Push(highestNextName);
            }
        }
        
    }
	
	/// <summary>
	/// The camera tagged MainCamera is switched off and the Loading state is shown before the load
	/// of scene 2 is requested. currentLevel goes up first. After the two-second wait, Update has
	/// had frames to find the Player in the new scene before StartLevel is started on it.
	/// </summary>
	public IEnumerator LoadNextLevel () {
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		mainCamera.SetActive(false);
		
		UpdateLoadingMessage();
		SwitchStateForward(gameStates.Loading);
		
		++currentLevel;
		Application.LoadLevel(2);
		yield return new WaitForSeconds(2.0f);
		
		StartCoroutine(player.StartLevel());
		SwitchStateForward(gameStates.LevelIntro);
	}
	
	/// <summary>
	/// Switches between InGame and Paused, then ignores further calls for 0.5 s so that a held
	/// button causes only one toggle.
	/// </summary>
	public IEnumerator PauseGame () {
		if (!hasPaused) {
			hasPaused = true;
			if (state == gameStates.Paused)
				SwitchStateForward(gameStates.InGame);
			else
				SwitchStateForward(gameStates.Paused);
			yield return new WaitForSeconds(0.5f);
			hasPaused = false;
		}
	}
	
	public void UpdateLoadingMessage () {
		loadingMessage = nameGenerator.getLoadingMessage();
	}
	
	public Player GetPlayer () {
		return player;
	}
	
	public void BuyGame () {
        PlayBlipCheck();
        Debug.Log("Initiated Buy-Progress");
	}
	
	public void RandomizeColor () {
		player.RandomizeColor();
		PlayBlipCheck();
	}
	
	public void CycleModel (int direction) {
		StartCoroutine(player.CycleModel(direction));
	}
	
	public void CycleColor (int direction) {
		StartCoroutine(player.CycleColor(direction));
	}
	
	public void PlayBlipCheck () {
		if(audioBlipCheck)
			audio.PlayOneShot(audioBlipCheck);
	}
	
	void PlayBlipForward () {
		if(audioBlipForward)
			audio.PlayOneShot(audioBlipForward);
	}
	void PlayBlipBackward () {
		if(audioBlipBackward)
			audio.PlayOneShot(audioBlipBackward);
	}
    
	void CustomizeName () {
		// The left stick's x axis counts only at 0.3 or more, or at -0.3 or less. NewName's
		// own cooldown limits how fast names change.
		if (OuyaSDK.OuyaInput.GetAxis(OuyaSDK.OuyaController.PLAYER_1, OuyaSDK.OuyaController.AXIS_LS_X) >= 0.3f)
            StartCoroutine(NewName(true));
		else if (OuyaSDK.OuyaInput.GetAxis(OuyaSDK.OuyaController.PLAYER_1, OuyaSDK.OuyaController.AXIS_LS_X) <= -0.3f)
            StartCoroutine(NewName(true));
	}
	
	/// <summary>
	/// Pushing the stick right cycles by -1 and pushing it left cycles by +1. A new CycleModel
	/// coroutine starts on every frame the stick is past the threshold.
	/// </summary>
	void CustomizeCube () {
		if (OuyaSDK.OuyaInput.GetAxis(OuyaSDK.OuyaController.PLAYER_1, OuyaSDK.OuyaController.AXIS_LS_X) >= 0.3f)
			CycleModel(-1);
		else if (OuyaSDK.OuyaInput.GetAxis(OuyaSDK.OuyaController.PLAYER_1, OuyaSDK.OuyaController.AXIS_LS_X) <= -0.3f)
			CycleModel(1);
	}
	
	/// <summary>
	/// Uses the same stick mapping as CustomizeCube, but starts CycleColor instead.
	/// </summary>
	void CustomizeColor () {
		if (OuyaSDK.OuyaInput.GetAxis(OuyaSDK.OuyaController.PLAYER_1, OuyaSDK.OuyaController.AXIS_LS_X) >= 0.3f)
			CycleColor(-1);
		else if (OuyaSDK.OuyaInput.GetAxis(OuyaSDK.OuyaController.PLAYER_1, OuyaSDK.OuyaController.AXIS_LS_X) <= -0.3f)
			CycleColor(1);
	}
	
	/// <summary>
	/// There is one branch per state. Inside a branch the checks are separate ifs, so several can
	/// fire in the same frame, and a state change made by one check does not stop the later ones
	/// this frame. Most buttons also need their ButtonState flag to be set, but BUTTON_MENU and
	/// Escape are never gated.
	/// </summary>
	void ControllerInput () {
		if (state == gameStates.MainMenu) {
			if (ButtonState.O_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_O))
				SwitchStateForward(gameStates.SelectShip);
            if (ButtonState.U_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_U))
				SwitchStateForward(gameStates.Highscores);
            if (ButtonState.Y_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_Y))
				SwitchStateForward(gameStates.Credits);
		} else if (state == gameStates.Highscores) {
			if (ButtonState.A_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_A))
				SwitchStateBackward(gameStates.MainMenu);
			if (OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_MENU))
				SwitchStateBackward(gameStates.MainMenu);
		} else if (state == gameStates.SelectShip) {
			CustomizeCube();
			if (ButtonState.O_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_O))
				SwitchStateForward(gameStates.SelectColor);
			if (ButtonState.A_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_A))
				SwitchStateBackward(gameStates.MainMenu);
			if (OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_MENU))
				SwitchStateBackward(gameStates.MainMenu);
		} else if (state == gameStates.SelectColor) {
			CustomizeColor();
            if (ButtonState.U_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_U))
                RandomizeColor();
			if (ButtonState.O_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_O))
				SwitchStateForward(gameStates.SelectName);
			if (ButtonState.A_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_A))
				SwitchStateBackward(gameStates.SelectShip);
			if (OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_MENU))
				SwitchStateBackward(gameStates.MainMenu);
		} else if (state == gameStates.SelectName) {
			CustomizeName();
			if (ButtonState.U_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_U))
                StartCoroutine(NewName(true));
			if (ButtonState.O_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_O))
				StartGame();
			if (ButtonState.A_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_A))
				SwitchStateBackward(gameStates.SelectColor);
			if (OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_MENU))
				SwitchStateBackward(gameStates.MainMenu);
		} else if (state == gameStates.InGame) {
			// While the state stays InGame, player.Die is called on every frame in which health is
			// 0 or less.
			if (player)
				if (health <= 0)
					player.Die();
			if (Input.GetKey(KeyCode.Escape))
				StartCoroutine(PauseGame());
            if (ButtonState.Y_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_Y))
				StartCoroutine(PauseGame());
			if (OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_MENU))
				StartCoroutine(PauseGame());
		} else if (state == gameStates.LevelComplete) {
			if (ButtonState.O_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_O))
				StartCoroutine(LoadNextLevel());
            if (ButtonState.A_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_A))
				StartCoroutine(LoadMenu());
			if (OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_MENU))
				StartCoroutine(LoadMenu());
		} else if (state == gameStates.GameOver) {
			if (ButtonState.U_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_U))
				StartCoroutine(LoadHighScores());
			if (ButtonState.O_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_O))
				StartCoroutine(LoadMenu());
			if (OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_MENU))
				StartCoroutine(LoadHighScores());
		} else if (state == gameStates.Paused) {
			if (Input.GetKey(KeyCode.Escape))
				StartCoroutine(PauseGame());
			if (ButtonState.O_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_O))
				StartCoroutine(PauseGame());
			if (ButtonState.U_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_U))
				StartCoroutine(PauseGame());
			if (ButtonState.Y_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_Y))
				StartCoroutine(PauseGame());
			if (ButtonState.A_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_A))
				StartCoroutine(PauseGame());
			if (OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_MENU))
				StartCoroutine(PauseGame());
		} else if (state == gameStates.Credits) {
            if (ButtonState.A_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_A))
		    	SwitchStateBackward(gameStates.MainMenu);
        } else if (state == gameStates.BuyGame) {
			if (ButtonState.A_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_A))
				SwitchStateBackward(gameStates.MainMenu);
            if (ButtonState.O_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_O))
                BuyGame();
            if (ButtonState.Y_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_Y))
				SwitchStateBackward(gameStates.MainMenu);
			if (ButtonState.U_available && OuyaSDK.OuyaInput.GetButton(0, OuyaSDK.OuyaController.BUTTON_U))
				SwitchStateBackward(gameStates.MainMenu);
		}
	}
}
