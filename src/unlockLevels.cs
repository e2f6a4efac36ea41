/*
 * Hides Start objects for each level above the saved Level up to maxLevel, plus PVP objects
 * numbered level/5 + 1; Level 3 with maxLevel 5 hides Start4, Start5, PVP1 and PVP2.
 */
using UnityEngine;
using UnityEngine.UI;

public class unlockLevels : MonoBehaviour
{
    public int maxLevel;

    void Start()
    {
        for (int i = PlayerPrefs.GetInt("Level") + 1; i <= maxLevel; i++) {
            GameObject startI = GameObject.Find("Start" + i);
            if (startI != null) {
                startI.SetActive(false);
            }

            GameObject pvpI = GameObject.Find("PVP" + ((i/5)+1));
            if (pvpI != null) {
                pvpI.SetActive(false);
            }
        }
    }
}
