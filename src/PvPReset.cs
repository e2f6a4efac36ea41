/*
 * Sets up head-to-head play while this object exists. Awake saves the player count and difficulty,
 * then forces two players, difficulty 1 and zero wins for both. OnDestroy writes the saved count
 * and difficulty back.
 */
using UnityEngine;

public class PvPReset : MonoBehaviour {
    int NumOfPlayers;
    int Difficulty;
    bool IsReset = false;

	// Use this for initialization
	void Awake () {
        if (IsReset)
            return;

        Debug.Log(gameObject.name+" resets!");
        NumOfPlayers = PlayerPrefs.GetInt("NumberOfPlayers");
        Difficulty = PlayerPrefs.GetInt("Difficulty");

        PlayerPrefs.SetInt("NumberOfPlayers", 2);
        PlayerPrefs.SetInt("Difficulty", 1);
        PlayerPrefs.SetInt("Player1Wins", 0);
        PlayerPrefs.SetInt("Player2Wins", 0);

        IsReset = true;
    }
	
	void OnDestroy() {
        PlayerPrefs.SetInt("NumberOfPlayers", NumOfPlayers);
        PlayerPrefs.SetInt("Difficulty", Difficulty);

        Destroy(this);
    }
}
