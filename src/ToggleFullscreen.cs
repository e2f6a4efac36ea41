using UnityEngine;
using UnityEngine.UI;

public class ToggleFullscreen : MonoBehaviour
{
    public Text text;
	// Use this for initialization
	void Start ()
    {
        UpdateText();
	}
	
    public void Click()
    {
        Screen.fullScreen = !Screen.fullScreen;
        UpdateText();
        Screen.SetResolution((int)(Screen.width * (Screen.fullScreen ? 1 : .9f)), (int)(Screen.height * (Screen.fullScreen ? 1 : .9f)), Screen.fullScreen);
    }

    void UpdateText()
    {
        if (Screen.fullScreen)
        {
            text.text = "Fullscreen";
        }
        else
        {
            text.text = "Windowed";
        }
    }
}
