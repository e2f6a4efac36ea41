/*
 * Feeds movement into the WalkAnimation on the same object each frame, from either the position
 * change since last frame (CalculateVelocity) or the Rigidbody's velocity. Any nonzero velocity
 * turns the animation on with speed set to the x velocity times 100; zero turns it off so the
 * limbs return to rest. localRotation is a quaternion whose y lies in -1..1, so adding 90 is
 * positive and directionModifier comes out 1.
 */
using UnityEngine;

public class WalkAnimationController : MonoBehaviour
{
    private Rigidbody player;
    public bool CalculateVelocity;

    private Vector3 previousPos;

    // Use this for initialization
    void Start ()
    {
        player = this.gameObject.GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(CalculateVelocity)
        {
            // previousPos starts at the zero vector, so the first frame measures the whole
            // position over deltaTime.
            Vector3 vel = (player.transform.position - previousPos) / Time.deltaTime;
            // Unity's Vector3 comparison is approximate, so very small position changes count as
            // standing still.
            if (vel != new Vector3(0, 0, 0))
            {
                player.GetComponent<WalkAnimation>().active = true;
                player.GetComponent<WalkAnimation>().speed = vel.x * 100f;
                player.GetComponent<WalkAnimation>().directionModifier = (int)Mathf.Sign(player.transform.localRotation.y + 90);
            }
            else
            {
                player.GetComponent<WalkAnimation>().active = false;
            }
            previousPos = player.transform.position;
        }
        else
        {
            if (player.velocity != new Vector3(0, 0, 0))
            {
                player.GetComponent<WalkAnimation>().active = true;
                player.GetComponent<WalkAnimation>().speed = player.velocity.x * 100f;
                player.GetComponent<WalkAnimation>().directionModifier = (int)Mathf.Sign(player.transform.localRotation.y + 90);
            }
            else
            {
                player.GetComponent<WalkAnimation>().active = false;
            }
        }
    }
}
