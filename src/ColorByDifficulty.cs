/*
 * Tints the attached Text with the entry of Colors whose index equals the stored Difficulty, which
 * reads as 0 when unset.
 */
using UnityEngine;
using UnityEngine.UI; 

public class ColorByDifficulty : MonoBehaviour {

    public Color[] Colors;

	// Use this for initialization
	void Start () {
        GetComponent<Text>().color = Colors[PlayerPrefs.GetInt("Difficulty")];
	}
}
