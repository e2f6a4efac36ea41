/*
 * Each frame, tints every material on the Indicator's renderer by how far a Fire component's
 * rechargeValue has gone negative relative to its rechargeTime. The tint blends between the Off
 * and On colours.
 */
using UnityEngine;

public class FireIndicator : MonoBehaviour
{
	public GameObject Indicator;
	public GameObject FireObject;
	public Color Off;
	public Color On;
	public bool Square;

	Material[] myMaterials;

	void Start()
	{
		if (Indicator == null)
		{
			Indicator = gameObject;
		}
		
		if (FireObject == null)
		{
			FireObject = gameObject;
		}
		
		myMaterials = Indicator.GetComponent<Renderer>().materials;
	}
	
	void Update ()
	{
		// Percent weights Off and 1 - Percent weights On. For example, rechargeValue -1 with
		// rechargeTime 4 gives 0.25, which is a quarter Off and three quarters On. Any
		// rechargeValue at or above zero clamps to 0, which is fully On.
		float Percent = Mathf.Clamp01(-FireObject.GetComponent<Fire>().rechargeValue / FireObject.GetComponent<Fire>().rechargeTime);
		
		foreach (Material i in myMaterials)
		{
			if (!Square)
			{
				i.color = new Color(Off.r * Percent + On.r * (1 - Percent), 
					Off.g * Percent + On.g * (1 - Percent), 
					Off.b * Percent + On.b * (1 - Percent));
			}
			else
			{
				// Squaring each blended channel darkens mid tones, so 0.5 becomes 0.25. Alpha
				// keeps the Color constructor's default of 1.
				i.color = new Color(Mathf.Pow(Off.r * Percent + On.r * (1 - Percent), 2), 
					Mathf.Pow(Off.g * Percent + On.g * (1 - Percent), 2), 
					Mathf.Pow(Off.b * Percent + On.b * (1 - Percent), 2));
			}
		}
    }
}
