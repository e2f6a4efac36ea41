/*
 * Begins loading, asynchronously, the scene named in SceneLoader.SceneToLoad as soon as this
 * object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
	void Start ()
	{
		SceneManager.LoadSceneAsync (SceneLoader.SceneToLoad);
	}
}
