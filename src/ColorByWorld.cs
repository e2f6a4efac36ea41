/*
 * Colors a text by the last world played, using that saved index into ColorsOfWorlds, which needs
 * an entry for each index.
 */
using UnityEngine;
using UnityEngine.UI;
public class ColorByWorld : MonoBehaviour {
    public Text TextToColor;
    public Color[] ColorsOfWorlds;
	// Use this for initialization
	void Start () {
        TextToColor.color = ColorsOfWorlds[PlayerPrefs.GetInt("LastWorldPlayed")];
	}
}
