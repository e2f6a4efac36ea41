/*
 * Removes this object on Android unless Reverse is set, and with Reverse removes it everywhere
 * except Android; on Android, disableCoOp also forces NumberOfPlayers to 1.
 */
using UnityEngine;

public class PCOnly : MonoBehaviour {

    public bool disableCoOp;
    public bool Reverse;
	// Use this for initialization
	void Start () {
        if (Application.platform == RuntimePlatform.Android)
        {
            if(Reverse)
            {
                return;
            }
            else
            {
                Destroy(gameObject);
                if(disableCoOp)
                {
                    PlayerPrefs.SetInt("NumberOfPlayers", 1);
                }
            }
        }
        else
        {
            if (Reverse)
            {
                Destroy(gameObject);
            }
        }
	}
}
