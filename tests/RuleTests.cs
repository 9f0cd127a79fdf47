/*
 * Checks game rules through the Play helpers: each test boots a fresh launch, sets game statics or
 * places prefabs near the player, runs frames, then asserts on saved preferences, shown boxes,
 * counts or object state.
 */
using UnityEngine;
using Xunit;
using static Play;

// The rules the game rests on, where a slip would go unseen by GameTests.
public class RuleTests
{
	[Fact]
	public void HighscoreKeysHaveThreeDigitsAndEmptyScoresAreLeftOut ()
	{
		Boot(0);
		// With nine scores stored, the next save must use the three-digit key score_010, and
		// name_009, which has no score, must not appear in the table.
		PlayerPrefs.SetInt("numberOfScores", 9);
		PlayerPrefs.SetString("name_009", "Nobody");
		Engine.Run(3.2f);
		Press(O); Press(O); Press(O); Press(O);
		TheGame.score = 10;
		// Zero health ends the game on the next frame, which saves the score.
		Game.health = 0;
		Engine.Frame();
		Assert.Equal(10, PlayerPrefs.GetInt("score_010"));
		Press(U);
		Assert.Equal(new[] { "1.", TheGame.localHighScoreNames[0].ToString(), "10" }, Boxes());
	}

	[Fact]
	public void AMissileUpgradeTopsTheMissilesUpToTwo ()
	{
		LevelCreator level = Arena();
		// Each try places a fresh crate, walks onto it and resets missiles to zero, until a pickup
		// raises a missile stat or 40 tries pass.
		for (int tries = 0; tries < 40 && Game.missileSpeed + Game.missilePower == 2; tries++) {
			TheGame.missiles = 0;
			Place(level.supplyCrate, 2);
			Engine.Frame();
			ThePlayer.transform.position += new Vector3(2, 0, 0);
			Engine.Frame();
		}
		Assert.Equal(3, Game.missileSpeed + Game.missilePower);
		Assert.Equal(2, TheGame.missiles);
	}

	[Fact]
	public void FromLevelFiveEveryEnemyPointHoldsAnEnemy ()
	{
		Boot(2);
		Game.currentLevel = 5;
		Engine.Run(1);
		Assert.Equal(16, GameObject.FindGameObjectsWithTag("Enemy").Length);
	}

	[Fact]
	public void MissilePowerWidensTheBlast ()
	{
		LevelCreator level = Arena();
		AimRight();
		Place(level.objects[0], 6);
		// This enemy stands off the wall at 6, so only the wider power-2 blast should reach it.
		GameObject near = Place(level.enemies[1], 4.9f, 2.5f);
		Object.Instantiate(level.wallManager);
		Engine.Frame();
		Pull(OuyaController.AXIS_L2);
		Assert.True(near.activeSelf);
		Game.missilePower = 2;
		Place(level.objects[0], 6);
		Object.Instantiate(level.wallManager);
		Engine.Frame();
		Pull(OuyaController.AXIS_L2);
		Assert.False(near.activeSelf);
	}

	[Fact]
	public void ATurretDoesNotSeeThroughAWall ()
	{
		LevelCreator level = Arena();
		var enemy = (Enemy) Place(level.enemies[0], 6).GetComponent(typeof(Enemy));
		Place(level.objects[0], 3);
		Engine.Run(2.5f);
		Assert.False(enemy.exclamationMark.activeSelf);
		Assert.Equal(3, Game.health);
	}
}
