/*
 * Faces this object toward the player along x by switching between BaseRotation and BaseRotation
 * turned 180 degrees in y, with a dead zone of MarginOfError.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
	public float MarginOfError;

	public Vector3 BaseRotation;
	public bool Flip;
	
	GameObject MainCamera;
	GameObject Player1;

	void Start ()
	{
		MainCamera = GameObject.Find ("Main Camera");

		Player1 = MainCamera.GetComponent<PlayerSearcher> ().searchPlayer1();

		// A zero BaseRotation counts as unset and is taken from the current rotation.
		// GravityChanger also writes its z when flipping.
		if (BaseRotation == Vector3.zero)
		{
			BaseRotation = gameObject.transform.localEulerAngles;
		}

		if (Flip)
		{
			BaseRotation.y += 180;
		}
	}
	
	void Update ()
	{
		// Inside the margin the last facing is kept unchanged.
		if (Mathf.Abs (Player1.transform.position.x - gameObject.transform.position.x) < MarginOfError)
		{
			return;
		}

		if (Player1.transform.position.x > gameObject.transform.position.x)
		{
			gameObject.transform.localEulerAngles = new Vector3(BaseRotation.x, 
			                                                    BaseRotation.y + 180, 
			                                                    BaseRotation.z);	
		}
		else
		{
			gameObject.transform.localEulerAngles = BaseRotation;
        }
	}
}
