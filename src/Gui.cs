/*
 * Draws every menu screen and the in-game HUD with Unity's immediate-mode GUI, picking the screen
 * on each OnGUI pass from the state of the Game object found in Update. Positions are given in a
 * 960x640 reference layout and scaled to the real screen by RectAdapt, and AdaptToScreen scales
 * font sizes once per Game. Buttons forward to Game through thin wrappers or start Game's
 * coroutines on this component. The object survives scene loads, so it searches for Game again
 * whenever the reference becomes null.
 */
using System;
using UnityEngine;

[Serializable]
public class Gui : MonoBehaviour
{
	
	public GUISkin skin;
	
	public Texture arrowLeft;
	public Texture arrowRight;
	public Texture heart;
	public Texture header;
	public Texture nuclearWombat;
	public Texture iconMissile;
	public Texture iconProjectile;
	public Texture buttonStartO;
	public Texture buttonAboutY;
	public Texture buttonBuyGameA;
	public Texture buttonHighscoresU;
	public Texture buttonBackA;
	public Texture buttonContinueO;
	public Texture buttonLetsGoO;
	public Texture buttonCycleShadeU;
	public Texture buttonMissileL2;
	public Texture buttonFireR2;
	public Texture buttonAgainO;
	public Texture buttonBuyGameO;
	
	/// <summary>
	/// Pass counter read by OnGUI; after each increment it holds 1 to 99 or 0.
	/// </summary>
	private int index = 0;
	
	private Game game;
	
	/// <summary>
	/// Insets in reference units: left elements add mH and right ones subtract it, top ones add mV
	/// and bottom ones subtract it, so a Back button at 10 lands at x 96.
	/// </summary>
	private int mH = 86;
	private int mV = 54;
	
	public GUIStyle boxStyleName;
	
	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public virtual void Update()
	{
		// Unity's null check turns false once the Game object is destroyed, so the search reruns
		// until a Game exists; until then OnGUI draws nothing.
		if(!game)
			game = (Game) FindObjectOfType(typeof(Game));
	}
	
	public virtual void OnGUI()
	{
		// Only even counts draw, so every other OnGUI call returns early; the parity holds across
		// the wrap: 98 draws, 99 skips, and 100 resets to 0, which draws.
		index += 1;
		if(index >= 100)
		{
			index = 0;
		}
		if((index % 2) != 0)
		{
			return;
		}
		if(skin)
		{
			// Set before AdaptToScreen so the scaled font sizes are written into this skin's
			// styles.
			GUI.skin = skin;
		}
		AdaptToScreen();
		if(game)
		{
			// One screen is drawn per pass; LevelIntro and Title map to empty methods, and an
			// unlisted state draws nothing.
			gameStates currentState = game.state;
			if(currentState == gameStates.MainMenu)
			{
				DisplayMainMenu();
			}
			else if(currentState == gameStates.SelectShip)
			{
				DisplaySelectShip();
			}
			else if(currentState == gameStates.SelectColor)
			{
				DisplaySelectColor();
			}
			else if(currentState == gameStates.SelectName)
			{
				DisplaySelectName();
			}
			else if(currentState == gameStates.Highscores)
			{
				DisplayHighscores();
			}
			else if(currentState == gameStates.InGame)
			{
				DisplayInGame();
			}
			else if(currentState == gameStates.LevelComplete)
			{
				DisplayLevelComplete();
			}
			else if(currentState == gameStates.GameOver)
			{
				DisplayGameOver();
			}
			else if(currentState == gameStates.Paused)
			{
				DisplayPaused();
			}
			else if(currentState == gameStates.Loading)
			{
				DisplayLoading();
			}
			else if(currentState == gameStates.LevelIntro)
			{
				DisplayLevelIntro();
			}
			else if(currentState == gameStates.Credits)
			{
				DisplayCredits();
			}
			else if(currentState == gameStates.BuyGame)
			{
				DisplayBuyGame();
			}
			else if(currentState == gameStates.Title)
			{
				DisplayTitle();		
			}
		}
	}
	
	/* GUI METHODS */
	
	private void DisplayMainMenu()
	{
		GUI.Label(RectAdapt(30,10,900,450),header);
		if(GUI.Button(RectAdapt(700 - mH,530 - mV,250,100),buttonStartO))
		{
			SwitchStateForward(gameStates.SelectShip);
		}
		if(GUI.Button(RectAdapt(10 + mH,530 - mV,250,100),buttonHighscoresU))
		{
			SwitchStateForward(gameStates.Highscores);
		}
		if(GUI.Button(RectAdapt(10 + mH,420 - mV,250,100),buttonAboutY))
		{
			SwitchStateForward(gameStates.Credits);
		}
	}
	
	private void DisplaySelectShip()
	{
		GUI.Label(RectAdapt(280,70,400,100),"Select your ship!");
		if(GUI.Button(RectAdapt(700 - mH,530 - mV,250,100),buttonContinueO))
		{
			SwitchStateForward(gameStates.SelectColor);
		}
		if(GUI.Button(RectAdapt(10 + mH,275,50,100),arrowLeft))
		{
			CycleModel(- 1);
		}
		if(GUI.Button(RectAdapt(900 - mH,275,50,100),arrowRight))
		{
			CycleModel(1);
		}
		if(GUI.Button(RectAdapt(10 + mH,530 - mV,250,100),buttonBackA))
		{
			SwitchStateBackward(gameStates.MainMenu);
		}
		string text = "COPPERHEAD";
		// Looks Game up again rather than using the cached field; model 1 shows the second name,
		// and every other index shows the first.
		if(((Game) FindObjectOfType(typeof(Game))).GetPlayer().currentModel == 1)
		{
			text = "BARRACUDA";
		}
		GUI.Label(RectAdapt(280,500,400,200),text);
	}
	
	private void DisplaySelectColor()
	{
		GUI.Label(RectAdapt(280,70,400,100),"Chose a color!");
		if(GUI.Button(RectAdapt(700 - mH,530 - mV,250,100),buttonContinueO))
		{
			SwitchStateForward(gameStates.SelectName);
			// The coroutine runs on this persistent component, so it keeps running after the state
			// switch.
			StartCoroutine(game.NewName(false));
		}
		if(GUI.Button(RectAdapt(10 + mH,530 - mV,250,100),buttonBackA))
		{
			SwitchStateBackward(gameStates.SelectShip);
		}
		if(GUI.Button(RectAdapt(10 + mH,275,50,100),arrowLeft))
		{
			CycleColor(- 1);
		}
		if(GUI.Button(RectAdapt(900 - mH,275,50,100),arrowRight))
		{
			CycleColor(1);
		}
		if(GUI.Button(RectAdapt(355,530 - mV,250,100),buttonCycleShadeU))
		{
		    RandomizeColor();
		}
	}
	
	private void DisplaySelectName()
	{
		GUI.Label(RectAdapt(280,70,400,100),"What's your name?");
		GUI.Label(RectAdapt(160,500 - mV,640,200),game.playerName);
		// Both arrows start the same NewName(true) coroutine, so no direction is passed.
		if(GUI.Button(RectAdapt(10 + mH,275,50,100),arrowLeft))
		{
			StartCoroutine(game.NewName(true));
		}
		if(GUI.Button(RectAdapt(900 - mH,275,50,100),arrowRight))
		{
			StartCoroutine(game.NewName(true));
		}
		if(GUI.Button(RectAdapt(700 - mH,530 - mV,250,100),buttonLetsGoO))
		{
			game.StartGame();
		}
		if(GUI.Button(RectAdapt(10 + mH,530 - mV,250,100),buttonBackA))
		{
			SwitchStateBackward(gameStates.SelectColor);
		}
	}
	
	private void DisplayHighscores()
	{
		DisplayHighScoreList();
		if(GUI.Button(RectAdapt(10 + mH,530 - mV,250,100),buttonBackA))
		{
			SwitchStateBackward(gameStates.MainMenu);
		}
	}
	
	private void DisplayInGame()
	{
		DisplayHealth();
		GUI.Label(RectAdapt(750 - mH,10 + mV,200,50),"Score: " + game.score);
		GUI.Box(RectAdapt(200 + mH,10 + mV,368,100),game.playerName,boxStyleName);
		GUI.Label(RectAdapt(10 + mH,455 - mV,200,100),buttonMissileL2);
		GUI.Label(RectAdapt(750 - mH,455 - mV,200,100),buttonFireR2);
		// The newlines pad the text so the missile icon and count, drawn at y 580, fit inside the
		// box.
		GUI.Box(RectAdapt(10 + mH,510 - mV,150,120),("\nSpeed: " + Game.missileSpeed) + "\nStrength: " + Game.missilePower + "\n\n\n");
		GUI.Label(RectAdapt(45 + mH,580 - mV,40,40),iconMissile);
		GUI.Label(RectAdapt(70 + mH,580 - mV,50,120),"x" + game.missiles);
		GUI.Box(RectAdapt(800 - mH,510 - mV,150,120),("\nSpeed: " + Game.projectileSpeed) + "\nStrength: " + Game.projectilePower + "\n\n\n");
		GUI.Label(RectAdapt(855 - mH,580 - mV,40,40),iconProjectile);
	}
	
	private void DisplayLevelComplete()
	{
		GUI.Label(RectAdapt(280,200,400,100),"Sub-Level Complete!");
		// The bonus line appears only when Game reports a health gain.
		if(game.gotHealth)
		{
			GUI.Label(RectAdapt(280,440 - mV,400,100),"Completion-Bonus:\n+1 Health");
		}
		// Two decimals, so a timer of 12.3 shows as "12.30s".
		GUI.Label(RectAdapt(10 + mH,10 + mV,200,50),"Time: " + game.timer.ToString("F2") + "s");
		GUI.Label(RectAdapt(750 - mH,10 + mV,200,50),"Score: " + game.score);
		GUI.Box(RectAdapt(200 + mH,10 + mV,368,100),game.playerName,boxStyleName);
		if(GUI.Button(RectAdapt(700 - mH,530 - mV,250,100),buttonContinueO))
		{
			StartCoroutine(game.LoadNextLevel());
		}
	}
	
	private void DisplayGameOver()
	{
		GUI.Label(RectAdapt(10 + mH,10 + mV,200,50),"Time: " + game.timer.ToString("F2") + "s");
		GUI.Label(RectAdapt(750 - mH,10 + mV,200,50),"Score: " + game.score);
		GUI.Box(RectAdapt(200 + mH,10 + mV,368,100),game.playerName,boxStyleName);
		GUI.Label(RectAdapt(280,200,400,100),"Oh no, you are dead");
		GUI.Label(RectAdapt(280,440,400,200),("But you got a score of " + game.score) + "!\nAwesome!");
		if(GUI.Button(RectAdapt(700 - mH,530 - mV,250,100),buttonAgainO))
		{
			StartCoroutine(game.LoadMenu());
		}
		if(GUI.Button(RectAdapt(10 + mH,530 - mV,250,100),buttonHighscoresU))
		{
			StartCoroutine(game.LoadHighScores());
		}
	}
	
	private void DisplayLoading()
	{
		GUI.Label(RectAdapt(180,220,600,200),game.loadingMessage);
	}
	
	private void DisplayPaused()
	{
		GUI.Label(RectAdapt(280,200,400,100),"- pausing -");
		if(GUI.Button(RectAdapt(700 - mH,530 - mV,250,100),buttonContinueO))
		{
			// Continue goes back through Game's PauseGame coroutine, and no state is switched
			// here.
			StartCoroutine(game.PauseGame());
		}
	}
	
	private void DisplayLevelIntro()
	{
	}
	
	private void DisplayTitle()
	{
	}
	
	private void DisplayCredits()
	{
		GUI.Label(RectAdapt(160,70,640,100),"Created by Jane Doe\n(www.maker.example)");
		GUI.Label(RectAdapt(160,180,640,100),"Music by John Roe\n(www.music.example)");
		GUI.Label(RectAdapt(160,290,640,100),"Unibody 8 by Underware\n(www.underware.nl)");
		GUI.Label(RectAdapt(160,400,640,100),"iTween by Sam Poe\n(www.tween.example)");
		GUI.Label(RectAdapt(160,510,640,100),"Button Graphics by Alex Moe");
		if(GUI.Button(RectAdapt(10 + mH,530 - mV,250,100),buttonBackA))
		{
			SwitchStateBackward(gameStates.MainMenu);
		}
	}
	
	private void DisplayBuyGame()
	{
		// This y skips the mV inset, so the button sits lower than Back on the other screens.
		if(GUI.Button(RectAdapt(10 + mH,530,250,100),buttonBackA))
		{
			SwitchStateBackward(gameStates.MainMenu);
		}
	}

	/* GUI METHODS END */
	
	/* GUIElement METHODS */
	
	private void AdaptToScreen()
	{
		if(game)
		{
			// The flag lives on Game, so fonts are scaled once per Game instance and by width
			// only; at 1920 wide, labels become 40 and boxes 24, and integer division truncates,
			// so width 1000 gives 20.
			if(!game.hasAdaptedToScreen)
			{
				game.hasAdaptedToScreen = true;
				GUI.skin.box.fontSize = 12 * Screen.width / 960;
				GUI.skin.button.fontSize = 20 * Screen.width / 960;
				GUI.skin.label.fontSize = 20 * Screen.width / 960;
				boxStyleName.fontSize = 12 * Screen.width / 960;
			}
		}
	}

	private void DisplayHealth()
	{
		// Up to three hearts are drawn 60 units apart; above three, one heart and an "x" count
		// appear, so health 5 shows a heart and "x5". Health of zero or less draws nothing.
		if(Game.health <= 3)
		{
			for(int i = 0; i < Game.health; i++)
			{
				GUI.Label(RectAdapt(10 + mH + 60 * i,10 + mV,50,50),heart);
			}
		}
		else
		{
			GUI.Label(RectAdapt(10 + mH,10 + mV,50,50),heart);
			GUI.Label(RectAdapt(70 + mH,10 + mV,50,50),"x" + Game.health);
		}
	}
	
	private void DisplayHighScoreList()
	{
		// At most seven rows; they start at 64 (10 + mV) and step by 60, so the seventh sits at
		// 424. Names use the same index, so there must be at least as many names as points shown.
		int amountOfHighscores = game.localHighScorePoints.length;
		if(amountOfHighscores > 7)
		{
			amountOfHighscores = 7;
		}
		int yOffset = 10 + mV;
		for(int i = 0; i < amountOfHighscores; i++)
		{
			GUI.Box(RectAdapt(160,yOffset + 60 * i,50,50),(i + 1) + ".");
			GUI.Box(RectAdapt(220,yOffset + 60 * i,470,50),game.localHighScoreNames[i].ToString());
			GUI.Box(RectAdapt(700,yOffset + 60 * i,100,50),game.localHighScorePoints[i].ToString());
		}
	}
	
	/// <summary>
	/// These wrappers hand UI requests to Game, which holds the selection and state logic.
	/// </summary>
	private void CycleModel(int direction)
	{
		game.CycleModel(direction);
	}
	
	private void CycleColor(int direction)
	{
		game.CycleColor(direction);
	}
	
	private void RandomizeColor()
	{
		game.RandomizeColor();
	}
	
	private void SwitchStateForward(gameStates newState)
	{
		game.SwitchStateForward(newState);
	}
	
	private void SwitchStateBackward(gameStates newState)
	{
		game.SwitchStateBackward(newState);
	}
	
	/* GUIElement METHODS END */
	
	//Converting coordinates for adaptive resolution standard size: 960x640
	private Rect RectAdapt(int x, int y, int width, int height)
	{
		// Multiplies before the integer division; on 1920x1080, (30,10,900,450) becomes x 60, y
		// 16, width 1800, height 759, because 10*1080/640 truncates 16.875.
		return new Rect(x * Screen.width / 960,y * Screen.height / 640,width * Screen.width / 960,height * Screen.height / 640);
	}
}
