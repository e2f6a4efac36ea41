/*
 * Runs one navigation action through change, either from the UI or while the ActivateKeyCode
 * button is held. A start button sends players with Level below 2 to Level1. A menu transition
 * switches canvases. Otherwise the named scene loads, optionally destroying the current Main
 * Camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SwitchScene : MonoBehaviour
{
    public string scene;
    public bool destroyCurrentCam;
    public bool TransitMenu;
    public int TargetMenu;
    public CanvasSwitcher Switcher;
    public bool StartButton;
    public string ActivateKeyCode = string.Empty;

    
    public void change() {

        if (StartButton && PlayerPrefs.GetInt("Level") < 2) {
            SceneLoader.LoadScene("Level1");
            return;
        }
        if (TransitMenu) {
            Switcher.Switch(TargetMenu);
            return;
        }
        if (destroyCurrentCam) {
            GameObject cam = GameObject.Find("Main Camera");
            SceneLoader.LoadScene(scene);
            Destroy(cam);
        } else {
            SceneLoader.LoadScene(scene);
        }
    }

    void Update() {
        if (ActivateKeyCode != string.Empty) {
            // GetButton stays true while held, so change can run on several frames.
            if (Input.GetButton(ActivateKeyCode)) {
                change();
            }
        }
    }

    void Start() {
        if (TransitMenu) {Switcher = GameObject.Find("Canvas").GetComponent<CanvasSwitcher>();}
    }
}
