/*
 * Swings this object about its local X or Z axis. While Readying it turns back by 90 degrees at
 * Speed degrees per second, then turns forward to its starting angle, firing Shot through the Fire
 * component on Shooter as the angle passes each value in Places. A place is removed once used, so
 * it fires only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class DegreeBasedFire : MonoBehaviour {
    public float Speed;
    public List<float> Places;
    public GameObject Shot;
    public GameObject Shooter;
    public bool Readying;
    public bool XAxis;
    /// <summary>
    /// Rotation is the working angle written back each frame; Base is the starting angle.
    /// </summary>
    Vector3 Rotation;
    Vector3 Base;
	// Use this for initialization
	void Start () {
        if (Shooter == null)
            Shooter = this.gameObject;

        Rotation = this.gameObject.transform.localEulerAngles;
        Base = Rotation;
	}

    // Update is called once per frame
    void Update()
    {
        if (XAxis)
        {
            if (Readying)
            {
                // Clamps at Base minus 90 and ends readying; with Base 0 and Speed 180 this takes
                // half a second.
                if (Rotation.x > Base.x-90)
                {
                    Rotation.x -= Time.deltaTime*Speed;
                }
                else
                {
                    Rotation.x = Base.x - 90;
                    Readying = false;
                }
            }
            else
            {
                if (Rotation.x < Base.x)
                {
                    Rotation.x += Time.deltaTime * Speed;
                    // A copy is iterated because matched places are removed from the list inside
                    // the loop. Places are raw angles compared with the rising value, so with Base
                    // 0 they lie between -90 and 0.
                    foreach (float f in Places.ToArray())
                    {
                        if (Rotation.x >= f)
                        {
                            Shooter.GetComponent<Fire>().shot = Shot;
                            // Fire.shoot only spawns when its recharge has run out, yet the place
                            // is removed either way.
                            Shooter.GetComponent<Fire>().shoot();
                            Places.Remove(f);
                        }
                    }
                }
                else
                {
                    Rotation.x = Base.x;
                }
            }
        }
        else
        {
            if (Readying)
            {
                if (Rotation.z > Base.z - 90)
                {
                    Rotation.z-= Time.deltaTime * Speed;
                }
                else
                {
                    Rotation.z = Base.z - 90;
                    Readying = false;
                }
            }
            else
            {
                if (Rotation.z < Base.z)
                {
                    Rotation.z += Time.deltaTime * Speed;
                    foreach (float f in Places.ToArray())
                    {
                        if (Rotation.z >= f)
                        {
                            Shooter.GetComponent<Fire>().shot = Shot;
                            Shooter.GetComponent<Fire>().shoot();
                            Places.Remove(f);
                        }
                    }
                }
                else
                {
                    Rotation.z = Base.z;
                }
            }
        }
        gameObject.transform.localEulerAngles = Rotation;
	}
}
