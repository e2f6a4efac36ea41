/*
 * Deactivates its object at start unless the stored BetaTester preference is nonzero.
 */
using UnityEngine;

public class BetaTesterOnly : MonoBehaviour {
    void Start() {
        if (PlayerPrefs.GetInt("BetaTester", 0) == 0) {
            gameObject.SetActive(false);
        }
	}
}
