using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the start does: the start's scenes, the controller stand-in, frames.
public static class Play
{
	public const int O = OuyaController.BUTTON_O, U = OuyaController.BUTTON_U, Y = OuyaController.BUTTON_Y, A = OuyaController.BUTTON_A, MENU = OuyaController.BUTTON_MENU;

	// A fresh launch: no objects, no saved preferences, the game's statics as they start.
	public static void Boot (int scene, int seed = 1)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = seed;
		GameController.gameActive = GuiController.guiActive = ButtonStateController.buttonStateActive = false;
		LoadingCameraController.cameraActive = SoundSourceController.soundActive = false;
		SoundSource.musicOn = ButtonState.O_available = ButtonState.U_available = ButtonState.Y_available = ButtonState.A_available = true;
		Game.currentLevel = Game.currentModel = Game.currentColor = 0;
		Game.health = 3;
		Game.missileSpeed = Game.missilePower = Game.projectileSpeed = Game.projectilePower = 1;
		foreach (int b in new[] { O, U, Y, A, MENU }) OuyaInput.SetButton(b, false);
		for (int axis = 0; axis < 6; axis++) OuyaInput.SetAxis(axis, 0);
		Scenes.Register();
		Engine.Load(scene);
	}

	public static void MainMenu () { Boot(0); Engine.Run(3.2f); }

	// From the main menu through ship, colour and name into play in the menu arena.
	public static void InGame () { MainMenu(); Press(O); Press(O); Press(O); Press(O); }

	// A sub-level with the player moved far from everything the generator placed.
	public static LevelCreator Arena ()
	{
		Boot(2);
		Engine.Run(1);
		ThePlayer.transform.position = new Vector3(200, 0, 200);
		Engine.Run(0.1f);
		return (LevelCreator) Object.FindObjectOfType(typeof(LevelCreator));
	}

	public static void Press (int button) { Tap(held => OuyaInput.SetButton(button, held)); }
	public static void Key (KeyCode key) { Tap(held => Input.SetKey(key, held)); }

	// Holds a button or key for 0.1 s, then lets it go.
	static void Tap (System.Action<bool> hold)
	{
		hold(true);
		Engine.Run(0.1f);
		hold(false);
		Engine.Run(0.02f);
	}

	public static void Click (string content) { GUI.Click(content); Engine.Frame(); }

	// Holds a trigger (R2 or L2) for one shot, then waits out the reload.
	public static void Pull (int axis)
	{
		OuyaInput.SetAxis(axis, 1);
		Engine.Run(0.1f);
		OuyaInput.SetAxis(axis, 0);
		Engine.Run(0.6f);
	}

	// Aims the targetting ring along +x.
	public static void AimRight () { OuyaInput.SetAxis(OuyaController.AXIS_R_X, -0.5f); OuyaInput.SetAxis(OuyaController.AXIS_R_Y, -0.5f); Engine.Frame(); }

	public static GameObject Place (GameObject prefab, float dx, float dz = 0)
	{
		return (GameObject) Object.Instantiate(prefab, ThePlayer.transform.position + new Vector3(dx, 0, dz), Quaternion.identity);
	}

	public static Game TheGame { get { return (Game) Object.FindObjectOfType(typeof(Game)); } }
	public static Player ThePlayer { get { return (Player) Object.FindObjectOfType(typeof(Player)); } }
	public static int Count (System.Type type) { return Object.FindObjectsOfType(type).Length; }
	public static bool Shows (string line) { return GUI.shown.Contains(line); }
	public static string[] Boxes () { return GUI.shown.Where(s => s.StartsWith("Box: ")).Select(s => s.Substring(5)).ToArray(); }
}
