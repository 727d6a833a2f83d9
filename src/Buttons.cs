/*
 * Handles menu and level-select buttons; each object's name picks its action, and a press swaps
 * its sprite to blue until release. Level state lives in PlayerPrefs: "ImageCount" is the
 * previewed index, "LevelLock" the highest unlocked index, "Count" the number parsed from the
 * level name, and "LevelName" the scene to load. Play, Restart and Next load scenes by name, while
 * Left and Right only move the preview within SpriteName.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class Buttons : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared with BallController, which uses it for the leaderboard and
    /// best-record keys.
    /// </summary>
    public static int PlayedLevel = 0;
    public Sprite Layer_Orange;
    public Sprite Layer_Blue;
    private string LevelName = "Level";
    private int LevelCout;
    /// <summary>
    /// Preview sprites indexed by level; a sprite's name doubles as the scene name Play loads.
    /// </summary>
    public Sprite[] SpriteName = new Sprite[100];
    public GameObject LevelImage;
    private int ImageCount;
    private string LoadName;
    private int index;
    public static int LevelLock;



    void Start()
    {
        // Exceptions are swallowed; for example, a LevelLock past the array end leaves the preview
        // unchanged.
        try
        {
            // ImageCount is still 0 here, so this checks that the first preview slot is filled.
            if (SpriteName[ImageCount] != null)
            {
                LevelLock = PlayerPrefs.GetInt("LevelLock", LevelLock);
               
                // The menu opens on the highest unlocked level.
                LevelImage.GetComponent<SpriteRenderer>().sprite = SpriteName[LevelLock];
                ImageCount = LevelLock;
                PlayerPrefs.SetInt("ImageCount", ImageCount);
            }
        }
        catch
        {
        }
    }

    private void OnMouseDown()
    {
        GetComponent<SpriteRenderer>().sprite = Layer_Blue;
    }

    private void OnMouseUp()
    {
        GetComponent<SpriteRenderer>().sprite = Layer_Orange;
    }

    /// <summary>
    /// OBJECT PRESSED
    /// </summary>
    /// 

    private void OnMouseUpAsButton()
    {
        switch (gameObject.name)
        {
            case "Play":
                Debug.Log(ImageCount);
                // Example: sprite "Level3" loads scene "Level3", and StoreLevelNumber saves 3
                // under "Count".
                LoadName = LevelImage.GetComponent<SpriteRenderer>().sprite.name;
                LevelName = LoadName;
                PlayerPrefs.SetString("LevelName", LevelName);
                StoreLevelNumber();
                Application.LoadLevel(LevelName);
                break;
            case "Restart":
                LevelName = PlayerPrefs.GetString("LevelName");
                Application.LoadLevel(LevelName);
                break;
            case "Menu":
               
                Application.LoadLevel("Menu");
                break;
            case "Next Button":
                ImageCount = PlayerPrefs.GetInt("ImageCount", ImageCount);
                Debug.Log("ImageCount" + ImageCount);
                LevelLock = PlayerPrefs.GetInt("LevelLock", LevelLock);
                // Postfix ++ compares the old value. ImageCount 2 with LevelLock 2 unlocks 3 and
                // stores ImageCount 3. ImageCount 1 with LevelLock 3 just stores 2.
                if (ImageCount++ >= LevelLock)
                {
                    LevelLock++;
                    Debug.Log("Playedlvl = " + PlayedLevel);
                    Debug.Log("LevelLock"+LevelLock);
                    Debug.Log("ImageCount NextButton" + ImageCount);
                    PlayerPrefs.SetInt("LevelLock", LevelLock);
                }
                PlayerPrefs.SetInt("ImageCount", ImageCount);
                PlayerPrefs.GetInt("Count", LevelCout);
                PlayedLevel = LevelCout;
                PlayerPrefs.SetInt("PlayedLevel", PlayedLevel);
                // With LevelName at its initial "Level" and "Count" 3, PlayedLevel becomes 3 and
                // the scene "Level4" loads.
                LevelCout = PlayerPrefs.GetInt("Count");
                PlayedLevel = LevelCout;
                PlayerPrefs.SetInt("PlayedLevel", PlayedLevel);
                Debug.Log("PlayedLevel = " + PlayedLevel);
                LevelCout++;
                Debug.Log("LevelCout = " + LevelCout);
                LevelName = LevelName + LevelCout;
                PlayerPrefs.SetString("LevelName", LevelName);
                PlayerPrefs.SetInt("Count", LevelCout);
                Application.LoadLevel(LevelName);
                break;
            case "Right":
                
                try
                {
                    ImageCount = PlayerPrefs.GetInt("ImageCount", ImageCount);
                    LevelLock = PlayerPrefs.GetInt("LevelLock", LevelLock);
                    // Right stops at LevelLock. An index past the array end, or an empty slot
                    // failing on .name, throws and is caught, so the preview stays put.
                    if (SpriteName[ImageCount + 1].name != string.Empty && ImageCount < LevelLock)
                    {
                        ImageCount++;
                        Debug.Log("ImageCount " + ImageCount);
                        // PlayedLevel follows the previewed index.
                        PlayedLevel = ImageCount;
                        LevelImage.GetComponent<SpriteRenderer>().sprite = SpriteName[ImageCount];
                        PlayerPrefs.SetInt("ImageCount", ImageCount);
                    }
                }
                catch
                {
                }
                break;
            case "Left":
                ImageCount = PlayerPrefs.GetInt("ImageCount", ImageCount);
                try { 
                // Left has no lock check; at index 0, SpriteName[-1] throws, the exception is
                // caught, and the preview stays at 0.
                if (SpriteName[ImageCount - 1].name != string.Empty)
                {
                    ImageCount--;
                    PlayedLevel = ImageCount;
                    LevelImage.GetComponent<SpriteRenderer>().sprite = SpriteName[ImageCount];
                    PlayerPrefs.SetInt("ImageCount", ImageCount);
                    }
                }
                catch
                {
                }
                break;
        }

    }
    private void StoreLevelNumber()
    {
        // Only the last digit group is kept: "Level12" gives 12. A name without digits leaves
        // index at its previous value, 0 at first.
        string[] LevelNames = { LoadName };
            foreach (string name in LevelNames)
            {
                int[] numbers = Regex.Matches(name, @"\d+").Cast<Match>().Select(x => int.Parse(x.Value)).ToArray();
                foreach (int num in numbers)
                {
                    index = num;
                }
            LevelCout = index;
            PlayerPrefs.SetInt("Count", LevelCout);
            }
    }
}
