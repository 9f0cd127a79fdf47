/*
 * Keeps four static flags telling whether the O, U, Y and A buttons of controller 0 are free, on a
 * game object kept across scene loads.
 */
using UnityEngine;

public class ButtonState : MonoBehaviour
{
    public static bool O_available = true;
    public static bool U_available = true;
    public static bool Y_available = true;
    public static bool A_available = true;

    public void Awake ()
    {
        //Don't destroy - Keep the same state throughout the whole game
        DontDestroyOnLoad (gameObject);
    }

    /// <summary>
    /// Marks all four buttons free again, whatever their flags held before.
    /// </summary>
    public void OnApplicationLoadedLevel (int level)
    {
        O_available = true;
        U_available = true;
        Y_available = true;
        A_available = true;
    }

    public void Update ()
    {

    }

    /// <summary>
    /// Runs after every Update, so scripts reading a flag in Update still see it free on the press
    /// frame; up checks follow down checks, so pressing and releasing in one frame leaves it free.
    /// </summary>
    public void LateUpdate ()
    {
        if (OuyaSDK.OuyaInput.GetButtonDown(0, OuyaController.BUTTON_O))
        {
            O_available = false;
        }
        if (OuyaSDK.OuyaInput.GetButtonDown(0, OuyaController.BUTTON_U))
        {
            U_available = false;
        }
        if (OuyaSDK.OuyaInput.GetButtonDown(0, OuyaController.BUTTON_Y))
        {
            Y_available = false;
        }
        if (OuyaSDK.OuyaInput.GetButtonDown(0, OuyaController.BUTTON_A))
        {
            A_available = false;
        }
        if (OuyaSDK.OuyaInput.GetButtonUp(0, OuyaController.BUTTON_O))
        {
            O_available = true;
        }
        if (OuyaSDK.OuyaInput.GetButtonUp(0, OuyaController.BUTTON_U))
        {
            U_available = true;
        }
        if (OuyaSDK.OuyaInput.GetButtonUp(0, OuyaController.BUTTON_Y))
        {
            Y_available = true;
        }
        if (OuyaSDK.OuyaInput.GetButtonUp(0, OuyaController.BUTTON_A))
        {
            A_available = true;
        }
    }
}
