using UnityEngine;
using UnityEngine.UI;

public class TotalBestTime : MonoBehaviour
{

    public Text DisplayText;

    // Start is called before the first frame update
    void Start()
    {
        float totalScore = 0; //total score var to hold 

        // Iterate through levels
        for (int i = PlayerPrefs.GetInt("LastWorldPlayed") * 5; i < (PlayerPrefs.GetInt("LastWorldPlayed") + 1) * 5; i++) {
            //Add level time to totalScore
            totalScore += PlayerPrefs.GetFloat("HighScoreLevel" + (i + 1) + "Dif" + PlayerPrefs.GetInt("Difficulty"));
        }

        // Show best time
        DisplayText.text = "Finished world " + (PlayerPrefs.GetInt("LastWorldPlayed") + 1) + "!\n\nTotal best time: " + totalScore;
    }
}
