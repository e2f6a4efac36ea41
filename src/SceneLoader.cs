/*
 * Saves the target scene name in a static field, then opens the LoadingScreen scene with time
 * unpaused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneLoader
{
	public static string SceneToLoad;

	public static void LoadScene(string sceneToLoad)
	{
		Time.timeScale = 1;
		SceneToLoad = sceneToLoad;
		SceneManager.LoadScene("LoadingScreen");
	}
}
