/*
 * Toggles game time between running (1) and paused (0).
 */
using UnityEngine;

public class Pause : MonoBehaviour {

    public void ThePause()
    {
        Time.timeScale = 1f-Time.timeScale;
    }
}
