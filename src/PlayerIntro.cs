/*
 * Shows only the intro ship matching Game.currentModel, tinted with the player's current color,
 * slides it to this object's height over two seconds, then destroys this object.
 */
using UnityEngine;
using System.Collections;

public class PlayerIntro : MonoBehaviour
{

    public GameObject playerIntroDisplay;
    public GameObject[] ships;

    public IEnumerator Start()
    {
        int currentModel = Game.currentModel;
        int currentColor = Game.currentColor;

        Player player = (Player)FindObjectOfType(typeof(Player));

        for (int i = 0; i < ships.Length; i++)
        {
            if (i == currentModel)
            {
                ships[i].SetActive (true);
                // The matched ship becomes the one tinted and moved; with no match the inspector
                // value is kept.
                playerIntroDisplay = ships[i];
            }

            else
                ships[i].SetActive (false);
        }

        playerIntroDisplay.renderer.materials[0].color = player.colors[currentColor];

        MoveIn ();
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }

    private void MoveIn()
    {
        iTween.MoveTo(playerIntroDisplay.gameObject, iTween.Hash("y", transform.position.y, "time", 2f, "easetype", "easeOutCubic"));
    }
}
