/*
 * Keeps this object only when the saved Quality is 0 with Reverse off, or nonzero with Reverse on;
 * otherwise it is destroyed in Awake.
 */
using UnityEngine;

public class HighQualityOnly : MonoBehaviour
{
	public bool Reverse;

	void Awake ()
	{
		if (PlayerPrefs.GetInt ("Quality") != 0 && !Reverse ||
		    PlayerPrefs.GetInt ("Quality") == 0 && Reverse)
		{
			Destroy (gameObject);
		}
	}
}
