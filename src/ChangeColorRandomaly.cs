/*
 * At start, tints the first material with a random entry of Colors, and any index can be picked.
 */
using UnityEngine;

public class ChangeColorRandomaly : MonoBehaviour {

    public Color[] Colors;
    // Use this for initialization
    void Start () {
	    gameObject.GetComponent<Renderer>().materials[0].color = Colors[Random.Range(0,Colors.Length)]; 
	}
}
