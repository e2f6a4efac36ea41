using UnityEngine;

public class ToggleWorld : MonoBehaviour
{

    public GameObject[] WorldObjects;

    // Start is called before the first frame update
    void Start()
    {
        WorldObjects[PlayerPrefs.GetInt("LastWorldPlayed")].SetActive(true);
    }
}
