/*
 * Turns FullBody to one of two yaws 180 degrees apart when its world x drops below Min or rises
 * above Max. Between them the rotation is left unchanged.
 */
using UnityEngine;

public class FlipOnEdge : MonoBehaviour
{
	public GameObject FullBody;
	public float Min;
	public float Max;
	public int BaseSign = 1;
	
	Vector3 Rotation;

	void Start ()
	{
		Rotation = FullBody.transform.localEulerAngles;
	}
	
	void Update ()
	{
		if (FullBody.transform.position.x < Min)
		{
			// This uses integer division: BaseSign 1 gives 1, which adds 180 degrees, and -1 gives
			// 0. The Max branch uses the opposite sign.
			FullBody.transform.localEulerAngles = new Vector3(Rotation.x, Rotation.y + 180 * ((BaseSign + 1) / 2), Rotation.z);
		}
		else if (FullBody.transform.position.x > Max)
		{
			FullBody.transform.localEulerAngles = new Vector3(Rotation.x, Rotation.y + 180 * ((-BaseSign + 1) / 2), Rotation.z);
		}
    }
}
