/*
 * Exits the player application when quit is called; the editor ignores it.
 */
using UnityEngine;

public class Quit : MonoBehaviour {

    public void quit() {
        Application.Quit();
    }
}
