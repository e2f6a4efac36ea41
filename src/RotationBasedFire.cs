/*
 * Fires the sibling Fire component each time the watched Rotate's y angle (x if XBased) crosses
 * into a new Interval-wide band.
 */
using UnityEngine;

public class RotationBasedFire : MonoBehaviour
{
	public Rotate Base;
	public float Interval;
	public bool XBased;

	private Fire fire;
	private int Previous;

	void Start()
    {
    	fire = GetComponent<Fire>();
    }

    void Update()
    {
    	float RotationValue = Base.rotation.y;
    	if (XBased)
    	{
    		RotationValue = Base.rotation.x;
    	}

    	// With Interval 30, going from 29 to 31 changes the band from 0 to 1 and fires once.
    	if ((int)(RotationValue / Interval) != Previous)
    	{
    		Previous = (int)(RotationValue / Interval);
    		fire.shoot();
    	}
    }
}
