/*
 * Spawns the button state prefab only on the first Start in a run, since the static flag stays
 * set.
 */
using UnityEngine;

public class ButtonStateController : MonoBehaviour
{
    public GameObject buttonStatePrefab;

    public static bool buttonStateActive;

    public void Start ()
    {
        if (buttonStateActive == false)
        {
            buttonStateActive = true;
            Instantiate(buttonStatePrefab);
        }
    }
}
