/*
 * Menu button that saves the character under "Viewing" as this player's choice in PlayerPrefs.
 * Each frame it labels itself by whether that choice matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectPlayer2 : MonoBehaviour
{
    public Text displayText;
    public int PlayerNumber = 2;

    public void Select()
    {
        PlayerPrefs.SetInt("SelectedPlayer" + PlayerNumber, PlayerPrefs.GetInt("Viewing"));
    }
    void Update()
    {
        // Unset keys read as 0, so character 0 shows as selected by default.
        if (PlayerPrefs.GetInt("SelectedPlayer" + PlayerNumber) == PlayerPrefs.GetInt("Viewing"))
        {
            displayText.text = "Selected Player " + PlayerNumber;
        }
        else
        {
            displayText.text = "Select Player " + PlayerNumber;
        }
    }
}
