/*
 * Sets the mesh texture to Player1 when NumberOfPlayers is 1 or unset, and to Player2 for any
 * other stored value.
 */
using UnityEngine;

public class Help : MonoBehaviour {

    public Texture Player1;
    public Texture Player2;

// Use this for initialization
void Start () {
        if(PlayerPrefs.GetInt("NumberOfPlayers", 1) == 1)
        GetComponent<MeshRenderer>().material.mainTexture = Player1;
        else
            GetComponent<MeshRenderer>().material.mainTexture = Player2;
    }
}
