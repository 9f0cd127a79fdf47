// The start: opens scene 0 (or the scene given), then runs the engine stand-in's frames as typed
// commands say and prints every new screen the GUI draws, as text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	static string lastScreen = "";

	static readonly Dictionary<string, int> buttons = new Dictionary<string, int> {
		{"O", OuyaController.BUTTON_O}, {"U", OuyaController.BUTTON_U}, {"Y", OuyaController.BUTTON_Y},
		{"A", OuyaController.BUTTON_A}, {"MENU", OuyaController.BUTTON_MENU}
	};

	static readonly Dictionary<string, int> axes = new Dictionary<string, int> {
		{"LS_X", OuyaController.AXIS_LS_X}, {"LS_Y", OuyaController.AXIS_LS_Y}, {"R_X", OuyaController.AXIS_R_X},
		{"R_Y", OuyaController.AXIS_R_Y}, {"L2", OuyaController.AXIS_L2}, {"R2", OuyaController.AXIS_R2}
	};

	public static void Main (string[] args)
	{
		Scenes.Register();
		Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			try {
				Do(word);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is KeyNotFoundException) {
				Console.WriteLine("? commands: wait S | O | U | Y | A | MENU | axis NAME VALUE | key NAME | click NAME | seed N | look");
			}
		}
	}

	static void Do (string[] word)
	{
		string command = word[0];
		if (command == "wait") {
			Run(float.Parse(word[1], System.Globalization.CultureInfo.InvariantCulture));
		} else if (buttons.ContainsKey(command)) {
			Tap(held => OuyaInput.SetButton(buttons[command], held));
		} else if (command == "axis") {
			OuyaInput.SetAxis(axes[word[1]], float.Parse(word[2], System.Globalization.CultureInfo.InvariantCulture));
		} else if (command == "key") {
			KeyCode key = (KeyCode) Enum.Parse(typeof(KeyCode), word[1], true);
			Tap(held => Input.SetKey(key, held));
		} else if (command == "click") {
			// The frame that takes the click still draws the old screen, so the screen is printed
			// only once the same frames as after a button have run.
			GUI.Click(string.Join(" ", word.Skip(1)));
			Engine.Run(0.1f);
			Run(0.02f);
		} else if (command == "seed") {
			UnityEngine.Random.seed = int.Parse(word[1]);
		} else if (command == "look") {
			Look();
		} else {
			throw new FormatException();
		}
	}

	// Holds a button or key for 0.1 s, then lets it go.
	static void Tap (Action<bool> hold)
	{
		hold(true);
		Run(0.1f);
		hold(false);
		Run(0.02f);
	}

	static void Run (float seconds) { Engine.Run(seconds, PrintScreen); }

	static void PrintScreen ()
	{
		var game = (Game) UnityEngine.Object.FindObjectOfType(typeof(Game));
		string screen = "--- " + (game ? game.state.ToString() : "no game") + " ---" + string.Concat(GUI.shown.Select(s => "\n" + s.Replace("\n", " / ")));
		if (screen != lastScreen) Console.WriteLine(screen);
		lastScreen = screen;
	}

	// The renderer's stand-in: where the player is, its ship and colour, the music's volume, and each
	// thing that can be touched, nearest first, with its colour.
	static void Look ()
	{
		var player = (Player) UnityEngine.Object.FindObjectOfType(typeof(Player));
		Vector3 here = player ? player.transform.position : Vector3.zero;
		Console.WriteLine("Player at " + here + (player && player.ship.activeSelf ? ", ship " + player.ship.name + ", " + Colour(player.ship.renderer) : " (no ship)"));
		var music = (SoundSource) UnityEngine.Object.FindObjectOfType(typeof(SoundSource));
		if (music) Console.WriteLine("Music volume " + music.audio.volume);
		foreach (var seen in Engine.Colliders().Select(c => new { c, away = Vector3.Distance(c.transform.position, here) }).OrderBy(s => s.away))
			if (!(seen.c is CharacterController))
				Console.WriteLine("  " + seen.c.name + " at " + seen.c.transform.position + ", " + seen.away.ToString("F1") + " away" + (seen.c.renderer ? ", " + Colour(seen.c.renderer) : ""));
		foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			Console.WriteLine("  text: " + text.text);
	}

	static string Colour (Renderer shown)
	{
		Color c = shown.material.color;
		return string.Format("colour ({0:F2}, {1:F2}, {2:F2})", c.r, c.g, c.b);
	}
}
