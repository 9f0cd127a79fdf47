using System;
using UnityEngine;

/// <summary>
/// Persistent menu and heads-up display; draws the screen matching the current game state, laid out
/// on a 960x640 design grid scaled to the real resolution.
/// </summary>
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
	
	private int index = 0;
	
	private Game game;
	
	private int mH = 86;
	private int mV = 54;
	
	public GUIStyle boxStyleName;
	
	public virtual void Awake()
	{
		// Survives scene loads so the interface is not rebuilt per level; GuiController makes sure
		// only one copy is created.
		DontDestroyOnLoad(gameObject);
	}
	
	public virtual void Update()
	{
		// Game may be created after this object or replaced by a scene load, so the reference is
		// looked up again while it is missing.
		if(!game)
			game = ((Game)(FindObjectOfType(typeof(Game))));
	}
	
	public virtual void OnGUI()
	{
		Gui thisScope = this;
		// The counter wraps at 100 so it never overflows; being even, the wrap keeps the odd/even
		// alternation intact.
		index += 1;
		if(index >= 100)
		{
			index = 0;
		}
		// Draws only on every other OnGUI call, e.g. calls 0, 2, 4 draw and 1, 3 return early.
		if((index % 2) != 0)
		{
			return;
		}
		// Without an assigned skin the default Unity skin is used and its font sizes are the ones
		// AdaptToScreen changes.
		if(skin)
		{
			GUI.skin = skin;
		}
		// Font sizes are set before any widget is drawn so the first frame already uses scaled
		// text.
		thisScope.AdaptToScreen();
		// Nothing is drawn until a Game object exists.
		if(game)
		{
			gameStates cse = ((gameStates)game.state);
			if(cse == gameStates.MainMenu)
			{
				thisScope.DisplayMainMenu();
			}
			else if(cse == gameStates.SelectShip)
			{
				thisScope.DisplaySelectShip();
			}
			else if(cse == gameStates.SelectColor)
			{
				thisScope.DisplaySelectColor();
			}
			else if(cse == gameStates.SelectName)
			{
				thisScope.DisplaySelectName();
			}
			else if(cse == gameStates.Highscores)
			{
				thisScope.DisplayHighscores();
			}
			else if(cse == gameStates.InGame)
			{
				thisScope.DisplayInGame();
			}
			else if(cse == gameStates.LevelComplete)
			{
				thisScope.DisplayLevelComplete();
			}
			else if(cse == gameStates.GameOver)
			{
				thisScope.DisplayGameOver();
			}
			else if(cse == gameStates.Paused)
			{
				thisScope.DisplayPaused();
			}
			else if(cse == gameStates.Loading)
			{
				thisScope.DisplayLoading();
			}
			else if(cse == gameStates.LevelIntro)
			{
				thisScope.DisplayLevelIntro();
			}
			else if(cse == gameStates.Credits)
			{
				thisScope.DisplayCredits();
			}
			else if(cse == gameStates.BuyGame)
			{
				thisScope.DisplayBuyGame();
			}
			else if(cse == gameStates.Title)
			{
				thisScope.DisplayTitle();		
			}
		}
	}
	
	/* GUI METHODS */
	
	private void DisplayMainMenu()
	{
		Gui thisScope = this;
		GUI.Label(thisScope.RectAdapt(30,10,900,450),thisScope.header);
		// Horizontal offsets use mH and vertical ones mV to pull buttons in from the edges;
		// right-side buttons subtract mH, left-side ones add it.
		if(GUI.Button(thisScope.RectAdapt(700 - mH,530 - mV,250,100),thisScope.buttonStartO))
		{
			thisScope.SwitchStateForward(gameStates.SelectShip);
		}
		if(GUI.Button(thisScope.RectAdapt(10 + mH,530 - mV,250,100),thisScope.buttonHighscoresU))
		{
			thisScope.SwitchStateForward(gameStates.Highscores);
		}
		if(GUI.Button(thisScope.RectAdapt(10 + mH,420 - mV,250,100),thisScope.buttonAboutY))
		{
			thisScope.SwitchStateForward(gameStates.Credits);
		}
	}
	
	private void DisplaySelectShip()
	{
		Gui thisScope = this;
		GUI.Label(thisScope.RectAdapt(280,70,400,100),"Select your ship!");
		if(GUI.Button(thisScope.RectAdapt(700 - mH,530 - mV,250,100),thisScope.buttonContinueO))
		{
			thisScope.SwitchStateForward(gameStates.SelectColor);
		}
		if(GUI.Button(thisScope.RectAdapt(10 + mH,275,50,100),thisScope.arrowLeft))
		{
			thisScope.CycleModel(- 1);
		}
		if(GUI.Button(thisScope.RectAdapt(900 - mH,275,50,100),thisScope.arrowRight))
		{
			thisScope.CycleModel(1);
		}
		if(GUI.Button(thisScope.RectAdapt(10 + mH,530 - mV,250,100),thisScope.buttonBackA))
		{
			thisScope.SwitchStateBackward(gameStates.MainMenu);
		}
		string text = "COPPERHEAD";
		// Any model other than 1 is shown with the first name.
		if(((Game)(Game.FindObjectOfType(typeof(Game)))).GetPlayer().currentModel == 1)
		{
			text = "BARRACUDA";
		}
		GUI.Label(thisScope.RectAdapt(280,500,400,200),text);
	}
	
	private void DisplaySelectColor()
	{
		Gui thisScope = this;
		GUI.Label(thisScope.RectAdapt(280,70,400,100),"Chose a color!");
		if(GUI.Button(thisScope.RectAdapt(700 - mH,530 - mV,250,100),thisScope.buttonContinueO))
		{
			thisScope.SwitchStateForward(gameStates.SelectName);
			// The coroutine is started on this object, so it runs under this persistent component.
			thisScope.StartCoroutine(game.NewName(false));
		}
		if(GUI.Button(thisScope.RectAdapt(10 + mH,530 - mV,250,100),thisScope.buttonBackA))
		{
			thisScope.SwitchStateBackward(gameStates.SelectShip);
		}
		if(GUI.Button(thisScope.RectAdapt(10 + mH,275,50,100),thisScope.arrowLeft))
		{
			thisScope.CycleColor(- 1);
		}
		if(GUI.Button(thisScope.RectAdapt(900 - mH,275,50,100),thisScope.arrowRight))
		{
			thisScope.CycleColor(1);
		}
		if(GUI.Button(thisScope.RectAdapt(355,530 - mV,250,100),thisScope.buttonCycleShadeU))
		{
		    thisScope.RandomizeColor();
		}
	}
	
	private void DisplaySelectName()
	{
		Gui thisScope = this;
		GUI.Label(thisScope.RectAdapt(280,70,400,100),"What's your name?");
		GUI.Label(thisScope.RectAdapt(160,500 - mV,640,200),game.playerName);
		if(GUI.Button(thisScope.RectAdapt(10 + mH,275,50,100),thisScope.arrowLeft))
		{
			// Both arrows request a new name the same way, so either direction just produces
			// another name.
			thisScope.StartCoroutine(game.NewName(true));
		}
		if(GUI.Button(thisScope.RectAdapt(900 - mH,275,50,100),thisScope.arrowRight))
		{
			thisScope.StartCoroutine(game.NewName(true));
		}
		if(GUI.Button(thisScope.RectAdapt(700 - mH,530 - mV,250,100),thisScope.buttonLetsGoO))
		{
			game.StartGame();
		}
		if(GUI.Button(thisScope.RectAdapt(10 + mH,530 - mV,250,100),thisScope.buttonBackA))
		{
			thisScope.SwitchStateBackward(gameStates.SelectColor);
		}
	}
	
	private void DisplayHighscores()
	{
		Gui thisScope = this;
		thisScope.DisplayHighScoreList();
		if(GUI.Button(thisScope.RectAdapt(10 + mH,530 - mV,250,100),thisScope.buttonBackA))
		{
			thisScope.SwitchStateBackward(gameStates.MainMenu);
		}
	}
	
	private void DisplayInGame()
	{
		Gui thisScope = this;
		thisScope.DisplayHealth();
		GUI.Label(thisScope.RectAdapt(750 - mH,10 + mV,200,50),"Score: " + game.score);
		GUI.Box(thisScope.RectAdapt(200 + mH,10 + mV,368,100),game.playerName,thisScope.boxStyleName);
		GUI.Label(thisScope.RectAdapt(10 + mH,455 - mV,200,100),thisScope.buttonMissileL2);
		GUI.Label(thisScope.RectAdapt(750 - mH,455 - mV,200,100),thisScope.buttonFireR2);
		// Trailing blank lines leave space inside the box for the missile icon and count drawn
		// over it.
		GUI.Box(thisScope.RectAdapt(10 + mH,510 - mV,150,120),("\nSpeed: " + Game.missileSpeed) + "\nStrength: " + Game.missilePower + "\n\n\n");
		GUI.Label(thisScope.RectAdapt(45 + mH,580 - mV,40,40),thisScope.iconMissile);
		GUI.Label(thisScope.RectAdapt(70 + mH,580 - mV,50,120),"x" + game.missiles);
		GUI.Box(thisScope.RectAdapt(800 - mH,510 - mV,150,120),("\nSpeed: " + Game.projectileSpeed) + "\nStrength: " + Game.projectilePower + "\n\n\n");
		GUI.Label(thisScope.RectAdapt(855 - mH,580 - mV,40,40),thisScope.iconProjectile);
	}
	
	private void DisplayLevelComplete()
	{
		Gui thisScope = this;
		GUI.Label(thisScope.RectAdapt(280,200,400,100),"Sub-Level Complete!");
		if(game.gotHealth)
		{
			GUI.Label(thisScope.RectAdapt(280,440 - mV,400,100),"Completion-Bonus:\n+1 Health");
		}
		// "F2" shows two decimals, e.g. 12.3456 displays as "12.35s".
		GUI.Label(thisScope.RectAdapt(10 + mH,10 + mV,200,50),"Time: " + game.timer.ToString("F2") + "s");
		GUI.Label(thisScope.RectAdapt(750 - mH,10 + mV,200,50),"Score: " + game.score);
		GUI.Box(thisScope.RectAdapt(200 + mH,10 + mV,368,100),game.playerName,thisScope.boxStyleName);
		if(GUI.Button(thisScope.RectAdapt(700 - mH,530 - mV,250,100),thisScope.buttonContinueO))
		{
			thisScope.StartCoroutine(game.LoadNextLevel());
		}
	}
	
	private void DisplayGameOver()
	{
		Gui thisScope = this;
		GUI.Label(thisScope.RectAdapt(10 + mH,10 + mV,200,50),"Time: " + game.timer.ToString("F2") + "s");
		GUI.Label(thisScope.RectAdapt(750 - mH,10 + mV,200,50),"Score: " + game.score);
		GUI.Box(thisScope.RectAdapt(200 + mH,10 + mV,368,100),game.playerName,thisScope.boxStyleName);
		GUI.Label(thisScope.RectAdapt(280,200,400,100),"Oh no, you are dead");
		GUI.Label(thisScope.RectAdapt(280,440,400,200),("But you got a score of " + game.score) + "!\nAwesome!");
		if(GUI.Button(thisScope.RectAdapt(700 - mH,530 - mV,250,100),thisScope.buttonAgainO))
		{
			thisScope.StartCoroutine(game.LoadMenu());
		}
		if(GUI.Button(thisScope.RectAdapt(10 + mH,530 - mV,250,100),thisScope.buttonHighscoresU))
		{
			thisScope.StartCoroutine(game.LoadHighScores());
		}
	}
	
	private void DisplayLoading()
	{
		Gui thisScope = this;
		GUI.Label(thisScope.RectAdapt(180,220,600,200),game.loadingMessage);
	}
	
	private void DisplayPaused()
	{
		Gui thisScope = this;
		GUI.Label(thisScope.RectAdapt(280,200,400,100),"- pausing -");
		if(GUI.Button(thisScope.RectAdapt(700 - mH,530 - mV,250,100),thisScope.buttonContinueO))
		{
			thisScope.StartCoroutine(game.PauseGame());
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
		Gui thisScope = this;
		GUI.Label(thisScope.RectAdapt(160,70,640,100),"Created by Jane Doe\n(www.maker.example)");
		GUI.Label(thisScope.RectAdapt(160,180,640,100),"Music by John Roe\n(www.music.example)");
		GUI.Label(thisScope.RectAdapt(160,290,640,100),"Unibody 8 by Underware\n(www.underware.nl)");
		GUI.Label(thisScope.RectAdapt(160,400,640,100),"iTween by Sam Poe\n(www.tween.example)");
		GUI.Label(thisScope.RectAdapt(160,510,640,100),"Button Graphics by Alex Moe");
		if(GUI.Button(thisScope.RectAdapt(10 + mH,530 - mV,250,100),thisScope.buttonBackA))
		{
			thisScope.SwitchStateBackward(gameStates.MainMenu);
		}
	}
	
	private void DisplayBuyGame()
	{
		Gui thisScope = this;
		if(GUI.Button(thisScope.RectAdapt(10 + mH,530,250,100),thisScope.buttonBackA))
		{
			thisScope.SwitchStateBackward(gameStates.MainMenu);
		}
	}

	/* GUI METHODS END */
	
	/* GUIElement METHODS */
	
	private void AdaptToScreen()
	{
		if(game)
		{
			// The flag lives on Game, so font sizes are set once and then kept; a later resolution
			// change does not rescale text.
			if(!game.hasAdaptedToScreen)
			{
				game.hasAdaptedToScreen = true;
				// Sizes scale with width from the 960 design width, e.g. 20 at 1920 wide becomes
				// 40; integer division rounds down.
				GUI.skin.box.fontSize = ((int)((12 * Screen.width) / 960));
				GUI.skin.button.fontSize = ((int)((20 * Screen.width) / 960));
				GUI.skin.label.fontSize = ((int)((20 * Screen.width) / 960));
				boxStyleName.fontSize = ((int)((12 * Screen.width) / 960));
			}
		}
	}

	private void DisplayHealth()
	{
		Gui thisScope = this;
		// Up to three hearts are drawn side by side 60 units apart; beyond that one heart with a
		// count keeps the row short.
		if(Game.health <= 3)
		{
			for(int i = 0; i < Game.health; i++)
			{
				GUI.Label(thisScope.RectAdapt(10 + mH + 60 * i,10 + mV,50,50),thisScope.heart);
			}
		}
		else
		{
			GUI.Label(thisScope.RectAdapt(10 + mH,10 + mV,50,50),thisScope.heart);
			GUI.Label(thisScope.RectAdapt(70 + mH,10 + mV,50,50),"x" + Game.health);
		}
	}
	
	private void DisplayHighScoreList()
	{
		Gui thisScope = this;
		int amountOfHighscores = game.localHighScorePoints.length;
		// At most seven entries fit on screen at 60 units per row.
		if(amountOfHighscores > 7)
		{
			amountOfHighscores = 7;
		}
		float yOffset = 10 + mV;
		for(int i = 0; i < amountOfHighscores; i++)
		{
			GUI.Box(thisScope.RectAdapt(160,((int)(yOffset + 60 * i)),50,50),string.Empty + (i + 1) + ".");
			// Names are read at the same index as points, so the names list must be at least as
			// long as the points list.
			GUI.Box(thisScope.RectAdapt(220,((int)(yOffset + 60 * i)),470,50),((object)(game.localHighScoreNames[i])).ToString());
			GUI.Box(thisScope.RectAdapt(700,((int)(yOffset + 60 * i)),100,50),((object)(game.localHighScorePoints[i])).ToString());
		}
	}
	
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
		// Multiplies before dividing so integer division loses little, e.g. x=480 at 1920 wide
		// gives 960; a 960x640 screen maps one to one.
		return new Rect((float)(x * Screen.width / 960),(float)(y * Screen.height / 640),(float)(width * Screen.width / 960),(float)(height * Screen.height / 640));
	}
}
