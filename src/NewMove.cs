/*
 * Pushes a Rigidbody sideways while this object is held down with the mouse, with one instance per
 * direction button. Pressing a button clears the clicking flag on its partner in otherDirection,
 * so only one direction pushes at a time. Each physics step pins the body to z = 0, turns it, adds
 * an impulse, feeds WalkAnimation and clamps horizontal speed.
 */
using UnityEngine;

public class NewMove : MonoBehaviour
{
    public Rigidbody player;
    public Vector3 direction;
    public float force;
    public float maxSpeed = 1f;
    public GameObject otherDirection;
    public bool clicking = false;

    void OnMouseDown()
    {
        startMove();
        otherDirection.GetComponent<NewMove>().clicking = false;
    }

    void OnMouseUp()
    {
        stopMove();
    }

    void startMove()
    {
        clicking = true;
    }

    void stopMove()
    {
        clicking = false;
    }

    void FixedUpdate()
    {
        Vector3 pos = player.transform.localPosition;
        pos.z = 0;
        player.transform.localPosition = pos;

        if (clicking)
        {
            // Positive y gravity means the body is upside down, so its yaw gets an extra 180
            // degrees to keep transform.right pointing the chosen way.
            if (player.GetComponent<Gravity>().gravityForThisObject.y > 0)
                player.transform.localEulerAngles = new Vector3(player.transform.localEulerAngles.x, direction.y + 180, player.transform.localEulerAngles.z);
            else
                player.transform.localEulerAngles = new Vector3(player.transform.localEulerAngles.x, direction.y, player.transform.localEulerAngles.z);

            player.AddForce(player.transform.right * force, ForceMode.Impulse);
        }

        if (player.velocity != new Vector3(0, 0, 0))
        {
            player.GetComponent<WalkAnimation>().active = true;
            player.GetComponent<WalkAnimation>().speed = player.velocity.x*100;
            player.GetComponent<WalkAnimation>().directionModifier = (int)Mathf.Sign(player.transform.localRotation.y+90);
        }
        else
        {
            player.GetComponent<WalkAnimation>().active = false;
        }
        // The clamp keeps the sign and zeroes z: with maxSpeed 1 and velocity.x -1.4, the new x is
        // -1.
        if (Mathf.Abs(player.velocity.x) >= maxSpeed)
            player.velocity = new Vector3(maxSpeed*Mathf.Sign(player.velocity.x), player.velocity.y);
    }
}
