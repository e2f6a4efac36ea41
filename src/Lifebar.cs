/*
 * Flash turns the lifebar image white, and each frame eases it back toward the colour it had at
 * Start.
 */
using UnityEngine;

public class Lifebar : MonoBehaviour
{
	public Color BaseColor;
	public float FadeSpeed = 2;

	public void Flash ()
	{
		GetComponent<UnityEngine.UI.Image> ().color = Color.white;
	}	
	
	void Start ()
	{
		BaseColor = GetComponent<UnityEngine.UI.Image> ().color;
	}
	
	void Update ()
	{
		// This is a weighted average: with FadeSpeed 2 and deltaTime 0.02, about 1% of the
		// remaining gap closes per frame.
		GetComponent<UnityEngine.UI.Image> ().color =
			(BaseColor * Time.deltaTime + GetComponent<UnityEngine.UI.Image> ().color * FadeSpeed) / (FadeSpeed + Time.deltaTime);
    }
}
