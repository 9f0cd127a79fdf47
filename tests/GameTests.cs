/*
 * Each test brings the game to a starting point with the Play helpers, then feeds input (OuyaInput
 * buttons and axes, keys, GUI clicks) and advances simulated time with Engine.Run or single
 * Engine.Frame calls before checking the game state, static Game values, PlayerPrefs and the GUI
 * text in GUI.shown. Axis values stay set across frames, so tests put an axis back to zero once
 * the run that needs it is over. Static values such as Game.health and Game.projectilePower are
 * set by a test right before the step that depends on them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// One test for each thing the game does, driven as a person at the start would drive it.
public class GameTests
{
	[Fact]
	public void StartUpShowsTheTitleThenTheMainMenuWithSingleLastingObjects ()
	{
		// Booting scene 0 must already have loaded scene 1 within 0.1 s, in the Title state.
		Boot(0);
		Engine.Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(gameStates.Title, TheGame.state);
		var title = (TitleDisplay) Object.FindObjectOfType(typeof(TitleDisplay));
		// After 1.1 s in all, the title graphic has grown past scale 1.
		Engine.Run(1);
		Assert.True(title.titleGraphic.localScale.x > 1);
		// At 3.2 s in all the title is gone and the main menu shows its three buttons.
		Engine.Run(2.1f);
		Assert.Equal(gameStates.MainMenu, TheGame.state);
		Assert.False(title.gameObject.activeSelf);
		Assert.True(Shows("Button: buttonStartO") && Shows("Button: buttonHighscoresU") && Shows("Button: buttonAboutY"));
		// Loading scene 1 a second time must not add a second copy of any of these five objects
		// that last across loads.
		Application.LoadLevel(1);
		Engine.Run(0.1f);
		foreach (System.Type t in new[] { typeof(Game), typeof(Gui), typeof(ButtonState), typeof(SoundSource), typeof(LoadingCamera) })
			Assert.Equal(1, Count(t));
	}

	[Fact]
	public void MenuButtonsOpenTheirScreensAndAHeldButtonActsOnce ()
	{
		MainMenu();
		Press(O);
		Assert.Equal(gameStates.SelectShip, TheGame.state);
		// O opens ship selection, A goes back, U opens highscores and MENU goes back; the two
		// clicks repeat the O and A steps through the GUI.
		Press(A);
		Assert.Equal(gameStates.MainMenu, TheGame.state);
		Press(U);
		Assert.Equal(gameStates.Highscores, TheGame.state);
		Press(MENU);
		Assert.Equal(gameStates.MainMenu, TheGame.state);
		Click("buttonStartO");
		Assert.Equal(gameStates.SelectShip, TheGame.state);
		Click("buttonBackA");
		// O held for a full second from the main menu stops at ship selection; a repeat would have
		// reached colour selection, as the second O in the next tests does.
		OuyaInput.SetButton(O, true);
		Engine.Run(1);
		Assert.Equal(gameStates.SelectShip, TheGame.state);
	}

	[Fact]
	public void ShipSelectionStepsWithWrapAroundAtMostEveryQuarterSecond ()
	{
		MainMenu();
		Press(O);
		int first = ThePlayer.currentModel;
		// With two ships the model toggles between first and 1 - first; the first step comes
		// within 0.2 s and the next after 0.3 s, so steps are at least a quarter second apart.
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 1);
		Engine.Run(0.2f);
		Assert.Equal(1 - first, ThePlayer.currentModel);
		Engine.Run(0.1f);
		Assert.Equal(first, ThePlayer.currentModel);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 0);
		Engine.Run(0.3f);
		// The 0.3 s run after letting go lets the quarter-second limit pass, so the arrow click
		// steps at once.
		Click("arrowRight");
		Engine.Frame();
		Assert.Equal(1 - first, ThePlayer.currentModel);
		Assert.True(ThePlayer.ships[1 - first].activeSelf && !ThePlayer.ships[first].activeSelf);
		Assert.True(Shows(ThePlayer.currentModel == 1 ? "Label: BARRACUDA" : "Label: COPPERHEAD"));
	}

	[Fact]
	public void ColourSelectionCyclesTheColoursAndShadesAndTheTrailFollows ()
	{
		MainMenu();
		Press(O);
		Press(O);
		int first = ThePlayer.currentColor;
		// Three colours: with first = 2, step 1 gives (2 + 1) % 3 = 0, and step 3 comes back to 2;
		// each step must also recolour the ship.
		for (int step = 1; step <= 3; step++) {
			Click("arrowRight");
			Engine.Run(0.3f);
			Assert.Equal((first + step) % 3, ThePlayer.currentColor);
			Assert.Equal(ThePlayer.colors[ThePlayer.currentColor], ThePlayer.ship.renderer.material.color);
		}
		// U from colour selection leaves the ship in a shade of the chosen colour, off by at most
		// 0.25 in each channel.
		Press(U);
		Color chosen = ThePlayer.colors[first], shade = ThePlayer.ship.renderer.material.color;
		Assert.NotEqual(chosen, shade);
		Assert.True(System.Math.Abs(shade.r - chosen.r) <= 0.25f && System.Math.Abs(shade.g - chosen.g) <= 0.25f && System.Math.Abs(shade.b - chosen.b) <= 0.25f);
		Press(O);
		Press(O);
		// In play the first trail is tinted with that shade at alpha 0.5.
		shade.a = 0.5f;
		Assert.Equal(shade, ThePlayer.trails[0].renderer.material.GetColor("_TintColor"));
	}

	[Fact]
	public void NameSelectionGivesAnotherNameAtMostEveryQuarterSecond ()
	{
		MainMenu();
		Press(O);
		Press(O);
		Press(O);
		string first = TheGame.playerName;
		// A generated name holds a space and is shown as a label.
		Assert.Contains(" ", first);
		Assert.True(Shows("Label: " + first));
		Press(U);
		Assert.NotEqual(first, TheGame.playerName);
		// The wait clears the quarter-second limit left by the U press before the stick is held
		// left.
		Engine.Run(0.3f);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, -1);
		int changes = 0;
		for (int frame = 0; frame < 30; frame++) {
			string before = TheGame.playerName;
			Engine.Frame();
			if (TheGame.playerName != before) changes++;
		}
		// Thirty held frames give just three name changes, where a change each frame would give
		// thirty.
		Assert.Equal(3, changes);
	}

	[Fact]
	public void LetsGoStartsPlayWithTheChoiceSavedAndTheHud ()
	{
		MainMenu();
		Press(O);
		Press(O);
		Press(O);
		// The third O reaches name selection; the LetsGo click then starts play and saves model
		// and colour both in PlayerPrefs and in the static Game fields.
		Click("buttonLetsGoO");
		Engine.Frame();
		Assert.Equal(gameStates.InGame, TheGame.state);
		Assert.Equal(ThePlayer.currentModel, PlayerPrefs.GetInt("playerModel"));
		Assert.Equal(ThePlayer.currentColor, PlayerPrefs.GetInt("playerColor"));
		Assert.Equal(ThePlayer.currentModel, Game.currentModel);
		Assert.Equal(ThePlayer.currentColor, Game.currentColor);
		// The HUD starts with three hearts, score 0, the player's name, a count of x3, and speed
		// and strength at 1.
		Assert.Equal(3, GUI.shown.Count(s => s == "Label: heart"));
		Assert.True(Shows("Label: Score: 0") && Shows("Box: " + TheGame.playerName) && Shows("Label: x3"));
		Assert.Contains("\nSpeed: 1\nStrength: 1\n\n\n", Boxes());
	}

	[Fact]
	public void TheLeftStickFliesTheShipAndTheRightStickTurnsTheRing ()
	{
		InGame();
		// A stick value of 0.1 does not move the ship.
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 0.1f);
		Engine.Run(0.1f);
		Assert.Equal(Vector3.zero, ThePlayer.transform.position);
		// Both axes at 1 for 0.1 s end at x = 2 and z = 0.
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 1);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_Y, 1);
		Engine.Run(0.1f);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 0);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_Y, 0);
		Assert.Equal(2f, ThePlayer.transform.position.x, 3);
		Assert.Equal(0f, ThePlayer.transform.position.z, 3);
		// Aiming right turns the ring so its forward axis is +x.
		AimRight();
		Assert.Equal(1f, ThePlayer.targettingRing.transform.forward.x, 3);
	}

	[Fact]
	public void ProjectilesFlyAlongTheAimStopAtWallsAndDamageByPower ()
	{
		LevelCreator level = Arena();
		AimRight();
		// A wall ten units out along the aim stays active although the shots meet it.
		GameObject wall = Place(level.objects[0], 10);
		// R2 held for 0.6 s fires three projectiles, all at z = 200.
		OuyaInput.SetAxis(OuyaController.AXIS_R2, 1);
		Engine.Run(0.6f);
		OuyaInput.SetAxis(OuyaController.AXIS_R2, 0);
		Assert.Equal(3, Count(typeof(Projectile)));
		Assert.All(Object.FindObjectsOfType(typeof(Projectile)), p => Assert.Equal(200f, ((Projectile) p).transform.position.z, 3));
		// 1.5 s later no projectile is left.
		Engine.Run(1.5f);
		Assert.Equal(0, Count(typeof(Projectile)));
		Assert.True(wall.activeSelf);
		Object.Destroy(wall);
		// At power 1 the enemy survives two shots and falls on the third; at power 3 one shot is
		// enough.
		GameObject thingie = Place(level.enemies[1], 4);
		Pull(OuyaController.AXIS_R2);
		Pull(OuyaController.AXIS_R2);
		Assert.True(thingie);
		Pull(OuyaController.AXIS_R2);
		Assert.False(thingie);
		Game.projectilePower = 3;
		thingie = Place(level.enemies[1], 4);
		Pull(OuyaController.AXIS_R2);
		Assert.False(thingie);
	}

	[Fact]
	public void MissilesAreCountedAndBlowUpWallsSpikesAndEnemiesInReach ()
	{
		LevelCreator level = Arena();
		AimRight();
		// A wall, spikes and a turret near a point six units out, and a wall five units aside from
		// it; a wall manager is added for the blast.
		GameObject wall = Place(level.objects[0], 6), spikes = Place(level.objects[1], 6, 2), turret = Place(level.enemies[0], 6, -2), far = Place(level.objects[0], 6, 5);
		Object.Instantiate(level.wallManager);
		Engine.Frame();
		// One missile brings the count from 3 to 2; within 0.5 s the three near objects are gone,
		// the far wall stays and health stays 3.
		Pull(OuyaController.AXIS_L2);
		Assert.Equal(2, TheGame.missiles);
		Engine.Run(0.5f);
		Assert.False(wall.activeSelf || spikes.activeSelf || turret.activeSelf);
		Assert.True(far.activeSelf);
		Assert.Equal(3, Game.health);
		// From one missile two pulls end at zero, not below.
		TheGame.missiles = 1;
		Pull(OuyaController.AXIS_L2);
		Pull(OuyaController.AXIS_L2);
		Assert.Equal(0, TheGame.missiles);
		// Six seconds later no missile is left.
		Engine.Run(6);
		Assert.Equal(0, Count(typeof(Missile)));
		// A wall 2.5 units out puts the player in the blast, which takes health below zero.
		Place(level.objects[0], 2.5f);
		TheGame.missiles = 1;
		Pull(OuyaController.AXIS_L2);
		Assert.True(Game.health < 0);
	}

	[Fact]
	public void ATurretPatrolsThenSpotsAndShootsThePlayerAndFallsAfterFiveDamage ()
	{
		LevelCreator level = Arena();
		// Health 100 keeps the turret's shots from ending the game.
		Game.health = 100;
		GameObject turret = Place(level.enemies[0], 30);
		var enemy = (Enemy) turret.GetComponent(typeof(Enemy));
		// Far away the turret only patrols: its display turns within 1.5 s and no exclamation mark
		// shows.
		float turned = enemy.display.transform.localEulerAngles.y;
		Engine.Run(1.5f);
		Assert.NotEqual(turned, enemy.display.transform.localEulerAngles.y);
		Assert.False(enemy.exclamationMark.activeSelf);
		// Six units away, within 3 s it spots the player and hits at least once.
		turret.transform.position = ThePlayer.transform.position + new Vector3(6, 0, 0);
		Engine.Run(3);
		Assert.True(enemy.exclamationMark.activeSelf);
		Assert.True(Game.health < 100);
		AimRight();
		// A power-4 shot leaves it standing and a power-1 shot then destroys it, so it falls after
		// five damage.
		Game.projectilePower = 4;
		Pull(OuyaController.AXIS_R2);
		Assert.True(turret);
		Game.projectilePower = 1;
		Pull(OuyaController.AXIS_R2);
		Assert.False(turret);
	}

	[Fact]
	public void PickupsGiveScoreAMissileAndAnUpgrade ()
	{
		LevelCreator level = Arena();
		var gems = ((WallManager) level.wallManager.GetComponent(typeof(WallManager))).wallGems;
		// Two small gems, a second kind of gem and a supply crate, laid along the aim.
		GameObject[] placed = { Place(gems[0], 0), Place(gems[0], 3), Place(gems[1], 6), Place(level.supplyCrate, 9) };
		// The gem at the player's own spot gives 100 points on the first frame.
		Engine.Frame();
		Assert.Equal(100, TheGame.score);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 0.5f);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_Y, 0.5f);
		// Half-stick movement for 0.6 s collects the rest: score 200, four missiles, and the four
		// upgrade values, each 1 at the start, summing to 5.
		Engine.Run(0.6f);
		Assert.Equal(200, TheGame.score);
		Assert.Equal(4, TheGame.missiles);
		Assert.Equal(5, Game.missileSpeed + Game.missilePower + Game.projectileSpeed + Game.projectilePower);
		Assert.DoesNotContain(placed, p => p);
	}

	[Fact]
	public void EnemyShotsTakeOneHealthSpikesTakeAllAndDeathStoresTheScore ()
	{
		LevelCreator level = Arena();
		GameObject shot = ((Enemy) level.enemies[0].GetComponent(typeof(Enemy))).projectile;
		// An enemy shot three units to the right, turned to face the player, takes health from 3
		// to 2.
		Object.Instantiate(shot, ThePlayer.transform.position + new Vector3(3, 0, 0), Quaternion.Euler(0, -90, 0));
		Engine.Run(1);
		Assert.Equal(2, Game.health);
		TheGame.score = 1234;
		// Spikes take at least 92 health, from 2 down to -90 or less, and end the game.
		Place(level.objects[1], 3);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 0.5f);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_Y, 0.5f);
		Engine.Run(0.3f);
		Assert.True(Game.health <= -90);
		Assert.Equal(gameStates.GameOver, TheGame.state);
		Assert.False(ThePlayer.ship.activeSelf);
		Assert.True(Shows("Label: Time: " + TheGame.timer.ToString("F2") + "s") && Shows("Label: Score: 1234"));
		// The name and score are stored under the _001 keys.
		Assert.Equal(TheGame.playerName, PlayerPrefs.GetString("name_001"));
		Assert.Equal(1234, PlayerPrefs.GetInt("score_001"));
	}

	[Fact]
	public void ALaserTrapSwitchesWithAPreWarmKillsAndGoesWithAConnector ()
	{
		LevelCreator level = Arena();
		var laser = (Laser) Place(level.objects[2], 0).GetComponent(typeof(Laser));
		// At 0.1 s only the pre-warm shows; by 1.6 s the laser is on and has taken at least 100
		// health, from 3 to -97 or less.
		Engine.Run(0.1f);
		Assert.True(laser.laserPreWarm.activeSelf && !laser.laser.activeSelf);
		Engine.Run(1.5f);
		Assert.True(laser.laser.activeSelf);
		Assert.True(Game.health <= -97);
		// Health is restored so the later laser steps run with the player alive.
		Game.health = 3;
		Engine.Run(3);
		// By 4.6 s the pre-warm is off and by 6.1 s the laser too.
		Assert.False(laser.laserPreWarm.activeSelf);
		Engine.Run(1.5f);
		Assert.False(laser.laser.activeSelf);
		// Switching off connector01 removes the laser by the next frame.
		laser.connector01.SetActive(false);
		Engine.Frame();
		Assert.False(laser);
	}

	[Fact]
	public void ReachingTheLevelEndCompletesTheLevelAndTheShipSinks ()
	{
		InGame();
		// Full right for 0.3 s reaches the level end.
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 1);
		Engine.Run(0.3f);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 0);
		Assert.Equal(gameStates.LevelComplete, TheGame.state);
		Assert.True(Shows("Label: Sub-Level Complete!") && Shows("Label: Time: " + TheGame.timer.ToString("F2") + "s"));
		// The +1 Health label shows only when gotHealth is set, and health is then 4 instead of 3.
		Assert.Equal(TheGame.gotHealth, Shows("Label: Completion-Bonus:\n+1 Health"));
		Assert.Equal(TheGame.gotHealth ? 4 : 3, Game.health);
		// 2.1 s later the ship has sunk to y = -5.
		Engine.Run(2.1f);
		Assert.Equal(-5f, ThePlayer.transform.position.y, 3);
	}

	[Fact]
	public void ContinueLoadsAGeneratedSubLevelWithTheIntroAndKeepsTheGame ()
	{
		InGame();
		TheGame.score = 500;
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 1);
		Engine.Run(0.3f);
		OuyaInput.SetAxis(OuyaController.AXIS_LS_X, 0);
		int health = Game.health;
		// O after the level end starts loading with a message on screen.
		Press(O);
		Assert.Equal(gameStates.Loading, TheGame.state);
		Assert.True(TheGame.loadingMessage.Length > 0 && Shows("Label: " + TheGame.loadingMessage));
		Engine.Run(2);
		// After 2 s scene 2 holds 16 segments at distinct positions, the start at z = 0 and the
		// exit at z = -30 or below, plus at least one supply pickup.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(gameStates.LevelIntro, TheGame.state);
		var segments = Object.FindObjectsOfType(typeof(Segment)).Cast<Segment>().ToArray();
		Assert.Equal(16, segments.Select(s => s.transform.position.ToString()).Distinct().Count());
		Assert.Equal(0f, segments.Single(s => s.id == "start").transform.position.z);
		Assert.True(segments.Single(s => s.id == "exit").transform.position.z <= -30);
		Assert.Contains(Object.FindObjectsOfType(typeof(Pickup)), p => ((Pickup) p).type == pickupTypes.Supply);
		// The player stands on the StartPoint, and the intro shows only the chosen ship with the
		// text Sub-Level 1.
		Assert.Equal(GameObject.FindGameObjectWithTag("StartPoint").transform.position, ThePlayer.transform.position);
		var intro = (PlayerIntro) Object.FindObjectOfType(typeof(PlayerIntro));
		Assert.True(intro.ships[Game.currentModel].activeSelf && !intro.ships[1 - Game.currentModel].activeSelf);
		Assert.Equal("Sub-Level 1", ((TextMesh) Object.FindObjectOfType(typeof(TextMesh))).text);
		// After 2.1 s of intro play resumes with score and health kept from before.
		Engine.Run(2.1f);
		Assert.Equal(gameStates.InGame, TheGame.state);
		Assert.True(ThePlayer.ship.activeSelf);
		Assert.Equal(500, TheGame.score);
		Assert.Equal(health, Game.health);
	}

	[Fact]
	public void EscapeYAndMenuPauseOnceAndContinueResumes ()
	{
		InGame();
		// Escape, Y and MENU each pause; O and the continue button each resume.
		Key(KeyCode.Escape);
		Assert.Equal(gameStates.Paused, TheGame.state);
		Assert.True(Shows("Label: - pausing -"));
		Engine.Run(0.5f);
		Press(O);
		Assert.Equal(gameStates.InGame, TheGame.state);
		Engine.Run(0.5f);
		Press(Y);
		Assert.Equal(gameStates.Paused, TheGame.state);
		Engine.Run(0.5f);
		Click("buttonContinueO");
		Assert.Equal(gameStates.InGame, TheGame.state);
		Engine.Run(0.5f);
		Press(MENU);
		Assert.Equal(gameStates.Paused, TheGame.state);
	}

	[Fact]
	public void AfterGameOverAgainResetsToTheMenuAndUShowsHighscores ()
	{
		InGame();
		TheGame.score = 70;
		TheGame.missiles = 0;
		// Health 0 ends the game within one frame.
		Game.health = 0;
		Engine.Frame();
		Assert.Equal(gameStates.GameOver, TheGame.state);
		Press(U);
		Assert.Equal(gameStates.Highscores, TheGame.state);
		// A, then four O presses, leads from highscores back into play, which health 0 ends again.
		Press(A);
		Press(O);
		Press(O);
		Press(O);
		Press(O);
		Game.health = 0;
		Engine.Frame();
		// O after game over resets the game: main menu in scene 1, score 0, three missiles, health
		// 3, level 0.
		Press(O);
		Assert.Equal(gameStates.MainMenu, TheGame.state);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(TheGame.score == 0 && TheGame.missiles == 3 && Game.health == 3 && Game.currentLevel == 0);
	}

	[Fact]
	public void HighscoresListTheBestSevenWithTheirNames ()
	{
		Boot(0);
		// Eight stored scores, 100 for Pilot 1 up to 800 for Pilot 8.
		PlayerPrefs.SetInt("numberOfScores", 8);
		for (int i = 1; i <= 8; i++) {
			PlayerPrefs.SetString("name_00" + i, "Pilot " + i);
			PlayerPrefs.SetInt("score_00" + i, i * 100);
		}
		// 3.2 s reaches the main menu, and four O presses start play.
		Engine.Run(3.2f);
		Press(O);
		Press(O);
		Press(O);
		Press(O);
		TheGame.score = 450;
		string name = TheGame.playerName;
		Game.health = 0;
		Engine.Frame();
		// Dying with 450 appends a ninth entry, score_009.
		Assert.Equal(9, PlayerPrefs.GetInt("numberOfScores"));
		Assert.Equal(450, PlayerPrefs.GetInt("score_009"));
		Click("buttonHighscoresU");
		Engine.Run(0.1f);
		Assert.Equal(gameStates.Highscores, TheGame.state);
		string[] boxes = Boxes();
		// 21 boxes are seven rows of rank, name and score; indices 2, 5, 8 and so on are scores
		// and 1, 4, 7 names.
		Assert.Equal(21, boxes.Length);
		// Scores run from highest down and stop at seven, so 200 and 100 drop out and 450 falls
		// between 500 and 400.
		Assert.Equal(new[] { "800", "700", "600", "500", "450", "400", "300" }, boxes.Where((b, i) => i % 3 == 2));
		Assert.Equal(new[] { "Pilot 8", "Pilot 7", "Pilot 6", "Pilot 5", name, "Pilot 4", "Pilot 3" }, boxes.Where((b, i) => i % 3 == 1));
	}

	[Fact]
	public void CreditsShowAndGoBack ()
	{
		MainMenu();
		Press(Y);
		Assert.Equal(gameStates.Credits, TheGame.state);
		// Y opens the credits, and both A and the back button return to the main menu.
		Assert.Contains(GUI.shown, s => s.StartsWith("Label: Music by"));
		Press(A);
		Assert.Equal(gameStates.MainMenu, TheGame.state);
		Press(Y);
		Click("buttonBackA");
		Assert.Equal(gameStates.MainMenu, TheGame.state);
	}

	[Fact]
	public void MSwitchesTheMusicOffAndOn ()
	{
		MainMenu();
		AudioSource music = ((SoundSource) Object.FindObjectOfType(typeof(SoundSource))).audio;
		// M sets the music volume to 0, and another M after 0.3 s puts it back to 1.
		Key(KeyCode.M);
		Assert.Equal(0f, music.volume);
		Engine.Run(0.3f);
		Key(KeyCode.M);
		Assert.Equal(1f, music.volume);
	}

	[Fact]
	public void TheMenuArenaFillsItsPointsAndVariesColours ()
	{
		Boot(0);
		Engine.Run(0.2f);
		// After 0.2 s no object tagged CreationPointObject is left, and the menu arena creator
		// holds child transforms.
		Assert.Empty(GameObject.FindGameObjectsWithTag("CreationPointObject"));
		var creator = (LevelCreatorMainMenu) Object.FindObjectOfType(typeof(LevelCreatorMainMenu));
		Assert.True(creator.GetComponentsInChildren(typeof(Transform)).Length > 1);
		// Material.GetColor gives white for a colour never set, so a colour other than white shows
		// that the arena coloured its floor and level ender.
		Assert.NotEqual(new Color(1, 1, 1), GameObject.FindGameObjectWithTag("Floor").renderer.material.color);
		Assert.NotEqual(new Color(1, 1, 1), GameObject.FindGameObjectWithTag("LevelEnder").renderer.material.color);
	}

	[Fact]
	public void TheInputTestShowsUPressedOHeldAndTheStartupDelay ()
	{
		Boot(3);
		Engine.Frame();
		// The input test shows a box for U, one for O and one for the startup delay, all False at
		// first.
		Assert.Equal(new[] { "U False", "O False", "False" }, Boxes());
		OuyaInput.SetButton(U, true);
		OuyaInput.SetButton(O, true);
		Engine.Frame();
		// In the first frame both buttons read True; in the next, U, only pressed, goes False
		// while O, held, stays True.
		Assert.Equal(new[] { "U True", "O True", "False" }, Boxes());
		Engine.Frame();
		Assert.Equal(new[] { "U False", "O True", "False" }, Boxes());
		// After ten seconds the third box reads True, so the startup delay has passed.
		Engine.Run(10);
		Assert.Equal("True", Boxes()[2]);
	}
}
