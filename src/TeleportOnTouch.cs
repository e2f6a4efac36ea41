/*
 * When a player-tagged object collides, finds the object named BaseBoundsName and moves it to the
 * player's x, with y and z set to zero.
 */
using System;
using UnityEngine;

public class TeleportOnTouch : MonoBehaviour
{
    public Vector3 target;
    public GameObject baseBounds;
    public String BaseBoundsName = "Base Bounds";

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            
            baseBounds = null;
            if (baseBounds) {
                col.gameObject.transform.position = target;
            } else {
                baseBounds = GameObject.Find(BaseBoundsName);
                baseBounds.transform.position = new Vector3(col.gameObject.transform.position.x, 0, 0);
            }
        }
    }
}
