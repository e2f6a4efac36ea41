using UnityEngine;
using UnityEngine.UI;

public class DifficultyByNumber : MonoBehaviour {
    public Sprite[] Sprites;
    public int LevelNumber;
    // Use this for initialization
    void Start () {
        GetComponent<Image>().sprite = Sprites[PlayerPrefs.GetInt("Level"+LevelNumber+"Difficulty", -1)+1];
    }
	// Update is called once per frame
	void Update () {
		
	}
}
