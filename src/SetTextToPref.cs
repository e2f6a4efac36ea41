using UnityEngine;
using UnityEngine.UI;

public class SetTextToPref : MonoBehaviour
{
    public string PrefName;
    public string VisibleName;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Text>().text = VisibleName + ": " + PlayerPrefs.GetInt(PrefName);
    }

}
