/*
 * Spins the object each frame by a per-axis speed in degrees per second, keeping its own rotation
 * vector rather than reading the transform back. When a limit is passed, the whole speed vector
 * reverses.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public Vector3 speed, rotation;
	public float speedMultiplier = 1;

	public bool Limit;
	public Vector3 maxAngles;

	public bool AdvancedLimit;
	public Vector3 BottomMax;
	public Vector3 UpperMax = new Vector3(360,360,360);

    void Start()
    {
        rotation = gameObject.transform.localEulerAngles;
		// The multiplier is applied only once, so later edits to speedMultiplier do nothing.
		speed *= speedMultiplier;
    }

    void Update()
    {
    	rotation.x += speed.x * Time.deltaTime;
		rotation.y += speed.y * Time.deltaTime;
		rotation.z += speed.z * Time.deltaTime;
        gameObject.transform.localEulerAngles = rotation;

        if (Limit)
        {
        	// The test uses absolute angles, so a maxAngles.x of 45 bounces the object between
        	// about -45 and 45.
        	if (maxAngles.x < Mathf.Abs(rotation.x) || maxAngles.y < Mathf.Abs(rotation.y) || maxAngles.z < Mathf.Abs(rotation.z))
			{
				speed *= -1;
			}
		}
		if (AdvancedLimit)
        {
        	// Flips only while heading further past a bound, so an object already outside does not
        	// flip back every frame.
        	if (BottomMax.x > rotation.x && speed.x < 0 || BottomMax.y > rotation.y && speed.y < 0 || BottomMax.z > rotation.z && speed.z < 0
        		|| UpperMax.x < rotation.x && speed.x > 0 || UpperMax.y < rotation.y && speed.y > 0 || UpperMax.z < rotation.z && speed.z > 0)
			{
				speed *= -1;
			}
		}
    }
}
