/*
 * Flips an integer preference to |value − 1|, so 0 becomes 1 and 1 becomes 0.
 */
using UnityEngine;

public class ChangePref : MonoBehaviour {

    public string PrefName;
  public void Change() {
        PlayerPrefs.SetInt(PrefName, Mathf.Abs(PlayerPrefs.GetInt(PrefName)-1));
        Debug.Log(PrefName + "," + PlayerPrefs.GetInt(PrefName));
    }
}
