/*
 * Removes its object at start when the saved Difficulty is below minimumDifficulty, but only if
 * Disabled has been cleared.
 */
using UnityEngine;

public class Difficult : MonoBehaviour {
    public int minimumDifficulty;
    public bool Disabled = true;
	void Start () {
        if (minimumDifficulty > PlayerPrefs.GetInt("Difficulty") && !Disabled)
        {
            Destroy(gameObject);
        }
	}
}
