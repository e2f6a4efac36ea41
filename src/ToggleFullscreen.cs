using UnityEngine;
using UnityEngine.UI;

public class ToggleFullscreen : MonoBehaviour
{
    public Text text;
	// Use this for initialization
	void Start ()
    {
        UpdateText(Screen.fullScreen);
	}
	
    // The switch takes effect at the end of the frame, so the new value is kept here.
    public void Click()
    {
        bool fullScreen = !Screen.fullScreen;
        UpdateText(fullScreen);
        Screen.SetResolution((int)(Screen.width * (fullScreen ? 1 : .9f)), (int)(Screen.height * (fullScreen ? 1 : .9f)), fullScreen);
    }

    void UpdateText(bool fullScreen)
    {
        if (fullScreen)
        {
            text.text = "Fullscreen";
        }
        else
        {
            text.text = "Windowed";
        }
    }
}
