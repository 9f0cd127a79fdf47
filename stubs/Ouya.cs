// Stand-in for the OUYA controller (a device, not available here): the host holds and releases
// buttons and sets each axis; the game reads them under both of the SDK's spellings.
using System.Collections.Generic;
using UnityEngine;

public class OuyaController
{
	public const int PLAYER_1 = 0;
	public const int AXIS_LS_X = 0, AXIS_LS_Y = 1, AXIS_R_X = 2, AXIS_R_Y = 3, AXIS_L2 = 4, AXIS_R2 = 5;
	public const int BUTTON_O = 96, BUTTON_A = 97, BUTTON_Y = 98, BUTTON_U = 99, BUTTON_MENU = 100;
}

public class OuyaInput
{
	static HashSet<int> held = new HashSet<int>();
	static Dictionary<int, int> changedAt = new Dictionary<int, int>();
	static Dictionary<int, float> axes = new Dictionary<int, float>();

	public static void SetContinuousScanning (bool scanning) { }
	public static void UpdateControllers () { }

	public static bool GetButton (int player, int button) { return player == 0 && held.Contains(button); }
	public static bool GetButtonDown (int player, int button) { return GetButton(player, button) && ChangedThisFrame(button); }
	public static bool GetButtonUp (int player, int button) { return player == 0 && !held.Contains(button) && ChangedThisFrame(button); }
	public static float GetAxis (int player, int axis) { float v; return player == 0 && axes.TryGetValue(axis, out v) ? v : 0f; }
	public static float GetAxisRaw (int player, int axis) { return GetAxis(player, axis); }

	static bool ChangedThisFrame (int button) { int frame; return changedAt.TryGetValue(button, out frame) && frame == Time.frameCount; }

	// The host holds or releases a button; the change is seen from the next frame on.
	public static void SetButton (int button, bool down)
	{
		if (held.Contains(button) != down) changedAt[button] = Time.frameCount + 1;
		if (down) held.Add(button); else held.Remove(button);
	}

	// The host sets an axis, kept until set again.
	public static void SetAxis (int axis, float value) { axes[axis] = value; }
}

namespace OuyaSDK
{
	public class OuyaController : global::OuyaController { }
	public class OuyaInput : global::OuyaInput { }
}
