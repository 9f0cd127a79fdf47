/*
 * Gives every floor, level-end and wall object a slight random color shift at scene start,
 * optionally painting destructible walls one shared color first and putting a random texture on
 * some objects.
 */
using UnityEngine;
using System.Linq;

//  --------------------------------------------
//  ColorAdapter
//  --------------------------------------------
public class ColorAdapter : MonoBehaviour
{
    public GameObject[] objectsToBeColored;
    public GameObject[] wallsToBeColored;
    private float colorRange = 0.075f;
    public bool assignNewTextures = false;
    public Texture[] newTextures;
    public bool assignNewColor = false;
    public Color[] newColors;
    private int chanceOfTexture = 30;



    public void Start ()
    {
        //Floor
        objectsToBeColored = objectsToBeColored.Concat(GameObject.FindGameObjectsWithTag("Floor")).ToArray();
        //AntiWall
        objectsToBeColored = objectsToBeColored.Concat(GameObject.FindGameObjectsWithTag("LevelEnder")).ToArray();

        //Wall
        objectsToBeColored = objectsToBeColored.Concat(GameObject.FindGameObjectsWithTag("WallStatic")).ToArray();
        objectsToBeColored = objectsToBeColored.Concat(GameObject.FindGameObjectsWithTag("WallDestructible")).ToArray();
        Color wallColor;
        Color assignColor;
        // The length check keeps the index pick valid; destructible walls also sit in
        // objectsToBeColored, so the loop below still jitters this shared color.
        if (assignNewColor && newColors.Length >= 1)
        {
            wallsToBeColored = wallsToBeColored.Concat(GameObject.FindGameObjectsWithTag("WallDestructible")).ToArray();
            assignColor = newColors[Random.Range(0, newColors.Length)];
            foreach (GameObject wall in wallsToBeColored)
                wall.renderer.material.color = assignColor;
        }

        //Assign random colors and textures
        for (int o = 0; o < objectsToBeColored.Length; o++)
        {
            // Skips array slots whose object is gone or has no renderer.
            if (objectsToBeColored[o] && objectsToBeColored[o].renderer)
            {
            //Color
                wallColor = objectsToBeColored[o].renderer.material.color;
                Color newColor;
                // Equal red and green are taken as a grey, so one offset from red is used for all
                // channels: red 0.5 with offset 0.03 gives (0.53, 0.53, 0.53).
                if (Mathf.Approximately(wallColor.r, wallColor.g)) //Add the same random to each color
                {
                    float randomShade = wallColor.r + Random.Range(-colorRange, colorRange);
                    newColor = new Color(randomShade, randomShade, randomShade);
                }
                else //Assign each color separately
                {
                    // Each channel moves by its own offset of at most 0.075 either way; alpha is
                    // 1.
                    newColor = new Color(wallColor.r + Random.Range(-colorRange, colorRange), wallColor.g + Random.Range(-colorRange, colorRange), wallColor.b + Random.Range(-colorRange, colorRange));
                }

                objectsToBeColored[o].renderer.material.color = newColor;

            //Texture
                if (assignNewTextures && newTextures.Length >= 1 && Random.Range(0, 100) <= chanceOfTexture)
                {
                    // Reached on 31 percent of objects: the int Random.Range(0, 100) gives 0 to 99
                    // and values up to 30 pass.
                    objectsToBeColored[o].renderer.material.SetTexture("_MainTex", newTextures[Random.Range(0, newTextures.Length)]);
                }
            }
        }
    }
}
