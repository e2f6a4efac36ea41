/*
 * Sets the transform to a target world rotation and position. This happens once at Start, after
 * which the component removes itself, or every physics step when ConstantRotation or
 * ConstantPosition is set. BaseOnStart takes the current pose as the target, and KeepDirection
 * leaves z rotation as it is.
 */
using UnityEngine;

public class LockRotation : MonoBehaviour
{
	public bool ConstantRotation;
	public bool ConstantPosition;
	public bool BaseOnStart;
	public bool KeepDirection;
	
	public Vector3 Rotation;
	public Vector3 Position;

	public bool AffectPositon = true;

	public void Start ()
	{
		if (BaseOnStart)
		{
			Rotation = transform.eulerAngles;
			Position = transform.position;
		}

		if (transform.eulerAngles != Rotation)
		{
			if (!KeepDirection)
			{
				transform.eulerAngles = Rotation;
            }
			else
			{
				transform.eulerAngles = new Vector3(Rotation.x, Rotation.y, transform.eulerAngles.z);
			}
		}
		if (!ConstantRotation && !ConstantPosition)
		{
			// Position is written only in this one-shot case and only when AffectPositon is set.
			// With ConstantRotation alone, position is never forced.
			if (transform.position != Position && AffectPositon)
			{
				transform.position = Position;
            }
			
			Destroy(this);
		}
	}

	void FixedUpdate()
	{
		if (ConstantRotation && transform.eulerAngles != Rotation)
		{
			transform.eulerAngles = KeepDirection ? new Vector3(Rotation.x, Rotation.y, transform.eulerAngles.z) : Rotation;
		}
		
		if (ConstantPosition && transform.position != Position)
		{
			transform.position = Position;
		}
	}
}
