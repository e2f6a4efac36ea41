/*
 * Toggles NumberOfPlayers between 1 and 2 and shows a label for it; a stored 0 becomes 1 at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePlayersNumber : MonoBehaviour {

    public Text theText;

    public void switchAmount()
    {
        // Taking the value from 3 swaps 1 and 2: 1 gives 2, and 2 gives 1.
        PlayerPrefs.SetInt("NumberOfPlayers", PlayerPrefs.GetInt("NumberOfPlayers") * -1 + 3);
        UpdateText();
    }

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("NumberOfPlayers") == 0)
        {
            PlayerPrefs.SetInt("NumberOfPlayers", 1);
        }

        UpdateText();
	}

    void UpdateText()
    {
        if(PlayerPrefs.GetInt("NumberOfPlayers") == 1)
        {
            theText.text = "One player";
        } else if(PlayerPrefs.GetInt("NumberOfPlayers") == 2)
        {
            theText.text = "Two players";
        }
    }
}
