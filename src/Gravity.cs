/*
 * Pushes the Rigidbody each physics step with a mass-scaled force, so its acceleration is
 * gravityForThisObject times strengh.
 */
using UnityEngine;

public class Gravity : MonoBehaviour
{
	public Vector3 gravityForThisObject;
	public float strengh = 9.8f;

	void FixedUpdate ()
	{
		GetComponent<Rigidbody>().AddForce (gravityForThisObject * GetComponent<Rigidbody>().mass * strengh);
    }
}
