/*
 * Aims this object at the first player found through the main camera's PlayerSearcher, or at a
 * tracked place when a PlayerTracker is set. It can then reduce that aim to a fixed up-or-down
 * tilt (YOnly) or to a z roll (YOnlyAlt). In YOnly mode, the tilt's sign also sets the y gravity
 * of a Fire component on the same object.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
	public bool YOnly;
	public bool YOnlyAlt;
	public float Modifier;
	public PlayerTracker tracker;
	public int TrackPlace;

	GameObject MainCamera;
	GameObject Player1;

	Vector3 Rotation;
	Vector3 BaseRotation;

	private Fire TheFire;

	void Start ()
	{
		MainCamera = GameObject.Find ("Main Camera");

		Player1 = MainCamera.GetComponent<PlayerSearcher> ().searchPlayer1();

		if (YOnly)
		{
			Rotation = gameObject.transform.localEulerAngles;
			BaseRotation = Rotation;
			TheFire = GetComponent<Fire> ();
		}
	}
	
	void Update ()
	{
		// This LookAt always runs first, so lookEuler below holds a fresh aim even without a
		// tracker. A tracker then overrides it.
		gameObject.transform.LookAt (Player1.transform);
		
		if (tracker != null)
		{
			gameObject.transform.LookAt(tracker.Places[TrackPlace]);
		}
		
		if (YOnly)
        {
			Vector3 lookEuler = gameObject.transform.localEulerAngles;
			if (lookEuler.x > 180)
			{
				lookEuler.x -= 360;
			}
			
			// Angles above 180 are made negative first, so 350 becomes -10 and the sign separates
			// up from down. Mathf.Sign returns 1 for zero.
			Rotation.x = BaseRotation.x + Mathf.Sign(lookEuler.x) * 90;
			
			if (TheFire != null)
			{
				TheFire.gravity.y = -Mathf.Sign(lookEuler.x);
			}

			gameObject.transform.localEulerAngles = Rotation;
		}
		else if (YOnlyAlt)
		{
			Vector3 lookEuler = gameObject.transform.localEulerAngles;
			
			Rotation.z = lookEuler.x + Modifier;
			// Subtracting 360 before the C# remainder gives an equivalent negative angle. For
			// example, x 30 with Modifier 10 gives -320, the same orientation as 40.
			Rotation.z -= 360;
			Rotation.z %= 360;

			gameObject.transform.localRotation = Quaternion.Euler(Rotation);
        } 
	}
}
