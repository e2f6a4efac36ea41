/*
 * Drives the player Rigidbody along movement at speed 5 while this object's named input button is
 * held or the object is held down with the mouse. It stops the player when none of Up, Down, Left
 * or Right is held. Each physics step, it turns the player's WalkAnimation on while moving and off
 * when stopped.
 */
using UnityEngine;

/*
 * Movement for globalized top-down movement controls.
 */
 
public class moveGlobal : MonoBehaviour
{
    public Rigidbody player;
    public Vector3 movement = new Vector3(1,0,0);
    public string direction;
    
    private bool clicking;
    
    void Update ()
    {
        if (Input.GetButton(direction))
        {
            player.velocity = movement * 5;
        }
        if (!Input.GetButton("Down") && !Input.GetButton("Up") && !Input.GetButton("Right") && !Input.GetButton("Left"))
            {
                player.velocity = new Vector3 (0, 0, 0);
            }
    }
    
    void FixedUpdate ()
    {
        // clicking is set by OnMouseDown and cleared by OnMouseUp, so a held mouse press keeps
        // re-applying the velocity.
        if (clicking)
        {
            player.velocity = movement * 5;
        }
        
        if (player.velocity != new Vector3(0, 0, 0))
        {
            player.GetComponent<WalkAnimation>().active = true;
        }
        else
        {
            player.GetComponent<WalkAnimation>().active = false;
        }
    }
    
    void OnMouseDown()
    {
        startMove();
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
        // movement * 0 is the zero vector, which stops the player on release.
        player.velocity = movement * 0;
    }
}
