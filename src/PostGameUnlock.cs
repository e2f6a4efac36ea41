/*
 * Deactivates its object unless every key made of PlayerPrefToCheck plus a number from 1 to 25
 * holds a positive value; a missing key reads as -1.
 */
using UnityEngine;

public class PostGameUnlock : MonoBehaviour
{
    public string PlayerPrefToCheck;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 1; i < 26; i++)
        {
            if (PlayerPrefs.GetInt(PlayerPrefToCheck + i,-1) <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
