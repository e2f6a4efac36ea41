/*
 * Stores the Difficulty preference from a menu control. With secondMode it cycles through the text
 * labels and shows the current one; otherwise change saves the fixed difficulty set on the
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeDifficulty : MonoBehaviour {

    public int difficulty;
    public string[] text;
    public Text theText;
    public bool secondMode;


    // Use this for initialization
    void Start () {
        if (secondMode) {
            difficulty = PlayerPrefs.GetInt("Difficulty");
            UpdateText();
        }
	


	}

    public void change() {
        if (secondMode)
        {
            difficulty ++;

            // With three labels, 2 wraps back to 0.
            if (difficulty >= text.Length)
            {
                difficulty = 0;
            }

            UpdateText();
        }

        PlayerPrefs.SetInt("Difficulty", difficulty);
    }

    private void UpdateText()
    {
        theText.text = text[difficulty];
    }

}
