/*
 * Shows the Icons sprite indexed by the stored SelectedPlayer preference for playerNumber, for
 * example SelectedPlayer2 for player 2, and index 0 when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeImageToPlayer : MonoBehaviour {


    public int playerNumber = 1;

    public Sprite[] Icons;
    // Use this for initialization
    void Start () {
        gameObject.GetComponent<Image>().sprite = Icons[PlayerPrefs.GetInt("SelectedPlayer" + playerNumber)];
    }
}
