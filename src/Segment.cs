using UnityEngine;

public class Segment : MonoBehaviour
{
    /// <summary>
    /// Kept as a string so leading zeros survive.
    /// </summary>
    public string id = "00"; //Segment identification number as a string.
}
