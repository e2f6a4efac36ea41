/*
 * A trigger that, at most once per second, negates the vertical gravity of an entering Gravity
 * object, or makes an entering GravityChanger flip on its next step. Its material shows
 * ActiveColor while ready and InactiveColor during the one-second cooldown.
 */
using UnityEngine;

public class ForceChangeGravity : MonoBehaviour
{
	public Color ActiveColor;
	public Color InactiveColor;

	float Count;

	Material TheMaterial;

	void Start ()
	{
		TheMaterial = gameObject.GetComponent<Renderer>().materials[0];
	}
	
	void Update () 
	{
		Count += Time.deltaTime;
		
		if (Count > 1)
		{
			TheMaterial.color = ActiveColor;
		}
		else
		{
			TheMaterial.color = InactiveColor;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (Count > 1)
		{
			// The reset happens before the component checks, so any entering collider, even one
			// with neither component, uses up the charge.
			Count = 0;
			
			GameObject ColliderObject = other.gameObject;
			
			if (ColliderObject.GetComponent<Gravity>() != null)
			{
				// The x and z gravity components are discarded; only y is kept, negated.
				ColliderObject.GetComponent<Gravity>().gravityForThisObject = 
					new Vector3(0, ColliderObject.GetComponent<Gravity>().gravityForThisObject.y * -1, 0);
				
				if (ColliderObject.tag == "Player" || ColliderObject.tag == "Enemy")
				{
					// Player and Enemy objects are also turned 180 degrees about x to match the
					// reversed gravity.
					ColliderObject.transform.localEulerAngles = new Vector3(
						ColliderObject.transform.localEulerAngles.x + 180,
						ColliderObject.transform.localEulerAngles.y,
						ColliderObject.transform.localEulerAngles.z);
				}
			}
			else
			{
				GravityChanger DirectionChanger = ColliderObject.GetComponent<GravityChanger>();
				
				if (DirectionChanger != null)
				{
					// Setting count to interval makes the GravityChanger's next FixedUpdate meet
					// count >= interval and flip.
					DirectionChanger.count = DirectionChanger.interval;
				}
			}
		}
	}
}
