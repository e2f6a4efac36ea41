/*
 * Toggles a saved ViewMode flag between 0 for Normal View and 1 for Far View, with a matching
 * label.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeView : MonoBehaviour {
    public Text theText;
	// Use this for initialization
	void Start () {
        // Two toggles leave the stored mode as it was saved but set the label to match it.
        change();
        change();
	}
    public void change()
    {
        if (PlayerPrefs.GetInt("ViewMode") != 0)
        {
            PlayerPrefs.SetInt("ViewMode", 0);
            theText.text = "Normal View";
        }
        else
        {
            PlayerPrefs.SetInt("ViewMode", 1);
            theText.text = "Far View";
        }
    }
}
