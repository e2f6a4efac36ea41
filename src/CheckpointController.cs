/*
 * Keeps one checkpoint holder alive across scene loads. At start it moves player 1 to startPos and
 * a second player one unit left of it.
 */
using UnityEngine;

public class CheckpointController : MonoBehaviour {
    public Vector3 startPos;
    public bool DontAffectPos;
	// Use this for initialization
    public void Awake()
    {
        DontDestroyOnLoad(this);
        // The count includes this object, so every later copy destroys itself and the first one
        // survives.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            DestroyImmediate(gameObject);
        }
    }
	public void Start ()
    {
        if (DontAffectPos)
            return;

        gameObject.GetComponent<PlayerSearcher>().searchPlayer1().GetComponent<Transform>().position = startPos;
        if (PlayerPrefs.GetInt("NumberOfPlayers") != 1)
        {
            gameObject.GetComponent<PlayerSearcher>().searchPlayer2().GetComponent<Transform>().position = new Vector3(startPos.x-1, startPos.y, startPos.z);
        }
	}
}
