/*
 * Ends the level once when the player enters this trigger, calling EndLevel on the scene's Game
 * object.
 */
using UnityEngine;

public class LevelEnder : MonoBehaviour
{
    private Game game;
    private bool levelEnded = false;

    public void Update()
    {
        // Looks up Game each frame until one is found.
        if (!game)
        {
            game = (Game)FindObjectOfType(typeof(Game));
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            EndLevel();
        }
    }

    //  --------------------------------------------
    //  EndLevel
    //  --------------------------------------------
    private void EndLevel()
    {
        // Ignores repeated entries after the first.
        if (levelEnded == false)
        {
            levelEnded = true;
            game.EndLevel();
        }
    }
}
