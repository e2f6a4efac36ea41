/*
 * Resets saved progress: Level1Difficulty to -1, Achievement9 to 0 and NormalCompleted to 4.
 */
using UnityEngine;

public class ResetData : MonoBehaviour {

	public void Reset()
    {
        PlayerPrefs.SetInt("Level1Difficulty",-1);
        PlayerPrefs.SetInt("Achievement9", 0);
        PlayerPrefs.SetInt("NormalCompleted", 4);
    }
}
