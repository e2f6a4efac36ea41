using UnityEngine;
using UnityEngine.SceneManagement;
public class SetMusic : MonoBehaviour
{
    public int musicID;
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("Music", musicID);
    }
}
