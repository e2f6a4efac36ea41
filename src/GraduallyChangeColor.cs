/*
 * Cycles the renderer's second material between FirstColor and SecondColor along a sine of the
 * time since the level loaded.
 */
using UnityEngine;

public class GraduallyChangeColor : MonoBehaviour
{
	public Color FirstColor;
	public Color SecondColor;

	Material TheMaterial;

	void Start ()
	{
		TheMaterial = gameObject.GetComponent<Renderer>().materials[1];
	}
    
	void Update ()
	{
		// Percent runs from 0 to 1 with a period of 2π seconds. It is 0.5 at load and 1, pure
		// FirstColor, at about 1.57 s.
		float Percent = (1 + Mathf.Sin(Time.timeSinceLevelLoad)) / 2;
		
		TheMaterial.color = new Color(FirstColor.r * Percent + SecondColor.r * (1 - Percent),
		                           FirstColor.g * Percent + SecondColor.g * (1 - Percent),
		                           FirstColor.b * Percent + SecondColor.b * (1 - Percent));
	}
}
