/*
 * Drives character selection. In increasePlayer mode it steps the shown character forward or back
 * by Direction and toggles the matching playerName object and texts. The shared Viewing preference
 * carries the current index between instances. When SetPlayer is set, change stores the index
 * under SelectedPlayer plus selectedPlayrNum.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePlayer : MonoBehaviour {

    // Integer that decides what object should be set to true and what should be false.
    public int player;
    //If this is after the number of players (does not set player!)
    public bool increasePlayer;
    public int selectedPlayrNum = 1;
    //An array of players and descriptions.
    public string[] playerDescription;
    public string[] playerVisibleName;
    public GameObject[] playerName;
    // the UI text component to set the description too.
    public Text description;
    public Text nameText;
    public int Direction = 1;
    //To set the preference.
    public bool SetPlayer = true;
    public int maxPlayer = 4;

    // Use this for initialization
    void Start() {
        if(increasePlayer) {
            player = PlayerPrefs.GetInt("SelectedPlayer" + selectedPlayrNum);
            PlayerPrefs.SetInt("Viewing",player);
            playerName[player].SetActive(true);
            description.text = playerDescription[player];
            nameText.text = playerVisibleName[player];
        }
    }

   

    public void change() {

       
         //Fisrt disable the old object.
         if (increasePlayer) {
            player = PlayerPrefs.GetInt("Viewing");
            playerName[player].SetActive(false);
            // The index wraps within 0..maxPlayer−1: with maxPlayer 4, 3 + 1 becomes 0 and 0 − 1
            // becomes 3, so the arrays need maxPlayer entries.
            player += Direction;
            if (player >= maxPlayer) {
                player = 0;
            } else if(player < 0) {
                player = maxPlayer-1;
            }
           

            //then enable the new one.
            playerName[player].SetActive(true);
            //And set the text.
            description.text = playerDescription[player];
            nameText.text = playerVisibleName[player];
        }

        //finaly set player prefs so the next time you load into the level it will contain the correct player.
        if (SetPlayer) {
            // Without increasePlayer, player is the value set on the component, so change stores
            // that fixed index.
            PlayerPrefs.SetInt("SelectedPlayer" + selectedPlayrNum, player);
        }
        PlayerPrefs.SetInt("Viewing", player);
    }
}
