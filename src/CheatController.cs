/*
 * Toggles the Cheater PlayerPrefs key between two fixed strings and shows the stored string. The
 * object removes itself at start unless one of the two is already stored.
 */
using UnityEngine;
using UnityEngine.UI;
public class CheatController : MonoBehaviour {
    public Text theText;
    // Use this for initialization
    void Start () {
        if (PlayerPrefs.GetString("Cheater")!="78ddF3298VFFD@@fhf^d290")
        {
            if (PlayerPrefs.GetString("Cheater") != "78ddF3298VFFD@afhf^d290")
            {
                Destroy(gameObject);
            }
        }

        theText.text = PlayerPrefs.GetString("Cheater");
    }
    public void Switch()
    {
        // Any other stored value, including an absent key, switches to the first string.
        if (PlayerPrefs.GetString("Cheater") != "78ddF3298VFFD@@fhf^d290")
        {
            PlayerPrefs.SetString("Cheater", "78ddF3298VFFD@@fhf^d290");
        }
        else
        {
            PlayerPrefs.SetString("Cheater", "78ddF3298VFFD@afhf^d290");
        }
        theText.text = PlayerPrefs.GetString("Cheater");
    }
}
