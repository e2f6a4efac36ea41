/*
 * Pushes the Rigidbody along direction each physics step. Every interval seconds it reverses that
 * force and can flip the object 180 degrees about x or z. On each flip it may also set an enemy's
 * ShootAnimation active, but only while that enemy's Fire rechargeValue is at or below zero.
 */
using UnityEngine;

public class GravityChanger : MonoBehaviour
{
	public Vector3 direction;
	public float strengh = 9.8f;
	public float interval;
	public bool rotate;
	public bool rotateZ;
	
	/// <summary>
	/// ForceChangeGravity sets count to interval to force a flip on the next physics step.
	/// </summary>
	public float count;

	public GameObject enemyToSignal;

	void Start ()
	{
		// Starting at half the interval makes the first flip come after interval / 2 seconds.
		count = interval / 2;
	}

	void FixedUpdate ()
	{
		GetComponent<Rigidbody>().AddForce (direction * GetComponent<Rigidbody>().mass * strengh);

		count += Time.deltaTime;
		
		if (count >= interval)
		{
			strengh *= -1;

			if (rotate)
			{
                gameObject.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x + 180,
				                                                transform.localEulerAngles.y,
				                                                transform.localEulerAngles.z);
			}
			
			if (rotateZ)
			{
				Vector3 rot = gameObject.transform.localEulerAngles;
				rot = new Vector3(rot.x, rot.y, rot.z + 180);
                gameObject.transform.localEulerAngles = rot;
				
				if (GetComponent<LookAtPlayer>() != null)
				{
					// LookAtPlayer rewrites the rotation from BaseRotation each frame, so without
					// this update the z flip would be undone.
					GetComponent<LookAtPlayer>().BaseRotation.z = rot.z;
				}
			}
			
			count = 0;

			if (enemyToSignal != null)
			{
				if (enemyToSignal.GetComponent<Fire>().rechargeValue <= 0)
				{
					enemyToSignal.GetComponent<ShootAnimation>().active = true;
				}
			}
		}
	}
}
