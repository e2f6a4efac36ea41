/*
 * Derives achievements from counters and flags stored in PlayerPrefs. Each newly met one is saved
 * under "Achievement" plus its index and announced once through the Commentry and
 * CommentryController components on the same object. Start allocates the name arrays and runs the
 * check. On the achievement screen it then lays out an icon and a label for every saved
 * achievement and gives each icon its full description. The sprite index is the achievement index
 * in every array, key and grid slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementController : MonoBehaviour
{
   

    /// <summary>
    /// Index i is achievement i, and this array's length sizes both string arrays, so it needs at
    /// least 15 entries.
    /// </summary>
    public Sprite[] AchievementSprites;
    
    private string[] AchievementStrings;
    private string[] AchievementDescriptions;
    public bool AchievementScreen;

    public Image AchievementIcon;
    public Text AchievementText;

    public GameObject TheCanvas;

    public int AmountInRow = 5;
    
    /// <summary>
    /// The tiers are separate ifs, so a KillCount of 100 meets all three kill checks in one call;
    /// missing keys read as 0.
    /// </summary>
    public void CheckAchievements(){
        if (PlayerPrefs.GetInt("KillCount") >= 1) {
            UnlockAchievemnt("Pickle Destroyer", "Kill 1 Pickle.", 0);
        }
        if (PlayerPrefs.GetInt("KillCount") >= 10)
        {
            UnlockAchievemnt("Pickle Obliterator", "Kill 10 Pickles.", 1);
        }
        if (PlayerPrefs.GetInt("KillCount") >= 100)
        {
            UnlockAchievemnt("Pickle Annihilator", "Kill 100 Pickles.", 2);
        }

        if (PlayerPrefs.GetInt("DeathCount") >= 1)
        {
            UnlockAchievemnt("Die", "Die 1 time.", 3);
        }
        if (PlayerPrefs.GetInt("DeathCount") >= 10)
        {
            UnlockAchievemnt("Die a lot", "Die 10 times.", 4);
        }
        if (PlayerPrefs.GetInt("DeathCount") >= 100)
        {
            UnlockAchievemnt("Die a lot more", "Die 100 times.", 5);
        }

        if(PlayerPrefs.GetInt("HoloShieldsAttacked") >= 20)
        {
            UnlockAchievemnt("They're invincible!", "Attack 20 Holo-Shield Pickles.", 6);
        }

        if(PlayerPrefs.GetInt("HealerKillCount") >= 10)
        {
            UnlockAchievemnt("But they're harmless!", "Kill 10 Healer Pickles.", 7);
        }

        if(PlayerPrefs.GetInt("KilledByFreezer",0) == 1)
        {
            UnlockAchievemnt("Frozen solid", "Get killed by an ice shard.", 8);
        }

        if(PlayerPrefs.GetInt("NormalCompleted",0) >= 5)
        {
            UnlockAchievemnt("Normal training", "Finish 5 levels on normal or above.", 9);
        }

        if (PlayerPrefs.GetInt("NormalCompleted", 0) >= 15)
        {
            UnlockAchievemnt("Totally normal", "Finish 15 levels on normal or above.", 10);
        }

        if (PlayerPrefs.GetInt("NormalCompleted", 0) >= 25)
        {
            UnlockAchievemnt("All finished", "Finish 25 levels on normal or above.", 11);
        }

        if (PlayerPrefs.GetInt("HardCompleted", 0) >= 5)
        {
            UnlockAchievemnt("Vetern", "Finish 5 levels on hard.", 12);
        }
        if (PlayerPrefs.GetInt("HardCompleted", 0) >= 15)
        {
            UnlockAchievemnt("Expert", "Finish 15 levels on hard.", 13);
        }
        if (PlayerPrefs.GetInt("HardCompleted", 0) >= 25)
        {
            UnlockAchievemnt("Master", "Finish 25 levels on hard.", 14);
        }
    }

    /// <summary>
    /// Always fills in the name and description, but the saved key and the announcement happen only
    /// once per index.
    /// </summary>
    private void UnlockAchievemnt(string Name, string Description, int ImageID) {
        AchievementStrings[ImageID] = Name;
        AchievementDescriptions[ImageID] = Description;
        if (PlayerPrefs.GetInt("Achievement" + ImageID) != 1) {
            PlayerPrefs.SetInt("Achievement" + ImageID, 1);
            try
            {
                // If either component is absent, accessing it throws and the catch only logs, with
                // the key already saved.
                Commentry commentry = GetComponent<Commentry>();
                CommentryController controller = GetComponent<CommentryController>();
                commentry.text = "Achievement unlocked: " + Name;
                commentry.spriteID = 0;
                
                // Slot 0 is borrowed for the achievement sprite, matching spriteID 0, and is
                // restored after setCommentry returns.
                Sprite SpriteToRestore = controller.Icons[0];
                controller.Icons[0] = AchievementSprites[ImageID];
                commentry.setCommentry(true);

                controller.Icons[0] = SpriteToRestore;
            }
            catch
            {
                Debug.Log("No commentry");
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Must come before CheckAchievements, which writes into these arrays.
        AchievementStrings =  new string[AchievementSprites.Length];
        AchievementDescriptions = new string[AchievementSprites.Length];
        CheckAchievements();
        if (AchievementScreen)
        {
            for (int i = 0; i < AchievementSprites.Length; i++)
            {
                // Only keys equal to 1 are shown, but each keeps slot i, so locked achievements
                // leave gaps; names exist only for conditions met during this run's check.
                if (PlayerPrefs.GetInt("Achievement" + i) == 1)
                {
                    //Spawn at the top.
                    GameObject Spawned = Instantiate(AchievementIcon.gameObject, TheCanvas.transform);
                    // The icon template must carry an AchievementDescription, whose text is set
                    // below.
                    GameObject SpawnedText = Instantiate(AchievementText.gameObject, TheCanvas.transform);
                    //Set Image
                    Spawned.GetComponent<Image>().sprite = AchievementSprites[i];
                    SpawnedText.GetComponent<Text>().text = AchievementStrings[i];
                    //Set Pos
                    Spawned.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(((i % AmountInRow) - AmountInRow/2) * Spawned.GetComponent<Image>().rectTransform.sizeDelta.x,
                                                                                                -(Spawned.GetComponent<Image>().rectTransform.sizeDelta.y + SpawnedText.GetComponent<Text>().rectTransform.sizeDelta.y) * (i / AmountInRow));
                    // Slot i sits in column i % AmountInRow and row i / AmountInRow, and each row
                    // drops by icon height plus label height, with the label one icon height below
                    // its icon. With AmountInRow 5, 100-unit icons and 30-unit labels, i = 7 gives
                    // x (2 − 2) × 100 = 0, the icon at y −130 and the label at y −230.
                    SpawnedText.GetComponent<Text>().rectTransform.anchoredPosition = new Vector3(((i % AmountInRow) - AmountInRow/2) * Spawned.GetComponent<Image>().rectTransform.sizeDelta.x,
                                                                                                -(Spawned.GetComponent<Image>().rectTransform.sizeDelta.y + SpawnedText.GetComponent<Text>().rectTransform.sizeDelta.y) * (i / AmountInRow) - Spawned.GetComponent<Image>().rectTransform.sizeDelta.y);
                    //Set Description
                    Spawned.GetComponent<AchievementDescription>().Description = AchievementStrings[i] + ": " + AchievementDescriptions[i];
                    
                }
            }
        }
    }

}
