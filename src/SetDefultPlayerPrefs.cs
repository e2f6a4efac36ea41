/*
 * Seeds stored preferences only on the first run, guarded by the FirstTime flag. A saved Level
 * above 1 sets BetaTester, then Level resets to 1 and both volumes to full.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDefultPlayerPrefs : MonoBehaviour
{
    void Awake() {
        if (PlayerPrefs.GetInt("FirstTime", 0) == 0)
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("BetaTester", 0);

            // If beta tester
            if (PlayerPrefs.GetInt("Level", 1) > 1) {PlayerPrefs.SetInt("BetaTester", 1);}
            PlayerPrefs.SetInt("Level", 1);

            //Volume
            PlayerPrefs.SetFloat("MusicVolume", 1f);
            PlayerPrefs.SetFloat("VoiceoverVolume", 1f);
        }
    }
}
