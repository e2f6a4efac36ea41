/*
 * Cycles graphics quality through High, Medium and Low, applying a Unity quality level and a label
 * each time and saving the step under the Quality key.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeQuality : MonoBehaviour {
    public Text theText;
    int TheQuality;
	// Use this for initialization
	void Start () {
        // One is subtracted because change() adds it back, which restores the saved step. With no
        // key, the default 1 becomes 0 and then 1, so a first run shows Medium.
        TheQuality = PlayerPrefs.GetInt("Quality", 1)-1;
        change();
	}
	
    public void change()
    {
        TheQuality ++;
        if (TheQuality > 2 || TheQuality < 0)
        {
            TheQuality = 0;
        }
        
        PlayerPrefs.SetInt("Quality", TheQuality);
        switch (TheQuality)
        {
            case 0:             
                QualitySettings.SetQualityLevel(5);
                theText.text = "High Quality";
                break;
            case 1:
                QualitySettings.SetQualityLevel(2);
                theText.text = "Medium Quality";
                break;
            case 2:
                QualitySettings.SetQualityLevel(0);
                theText.text = "Low Quality";
                break;
        }
    }
}
