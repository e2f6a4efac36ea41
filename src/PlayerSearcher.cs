/*
 * Returns the chosen player objects by the indexes saved in the SelectedPlayer1 and
 * SelectedPlayer2 preferences. An assigned array entry is preferred, with a scene search by the
 * name at the same index as fallback.
 */
using UnityEngine;

public class PlayerSearcher : MonoBehaviour {

    public GameObject[] players;
    public string[] playerNames;
    public GameObject[] players2;
    public string[] playerNames2;

	public GameObject searchPlayer1 () {
        if (players[PlayerPrefs.GetInt("SelectedPlayer1")] != null)
            return players[PlayerPrefs.GetInt("SelectedPlayer1")];
        else
            return GameObject.Find(playerNames[PlayerPrefs.GetInt("SelectedPlayer1")]);
	}
	
	public GameObject searchPlayer2 () {
        // In single-player mode this returns null, so callers must allow for no second player.
        if (PlayerPrefs.GetInt("NumberOfPlayers") == 1)
            return null;

        if (players2[PlayerPrefs.GetInt("SelectedPlayer2")] != null)
            return players2[PlayerPrefs.GetInt("SelectedPlayer2")];
        else
            return GameObject.Find(playerNames2[PlayerPrefs.GetInt("SelectedPlayer2")]);
	}
}
