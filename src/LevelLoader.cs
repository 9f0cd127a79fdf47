using UnityEngine;

/// <summary>
/// Loads all the mechanisms that are required for the game to work.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    /// <summary>
    /// Hands over straight away to the scene at build index 1.
    /// </summary>
    public void Start()
    {
        // Start Level
        Application.LoadLevel(1);
    }
}
