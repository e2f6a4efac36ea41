/*
 * A click on this object's collider flips the sign of the player's Gravity y value, zeroing x and
 * z, and turns the player 180 degrees about x. A second click undoes both.
 */
using UnityEngine;

public class ChangeGravity : MonoBehaviour {

    public GameObject player;

    private void OnMouseDown()
    {
        player.GetComponent<Gravity>().gravityForThisObject = new Vector3(0, player.GetComponent<Gravity>().gravityForThisObject.y * -1, 0);
        player.transform.localEulerAngles = new Vector3(player.transform.localEulerAngles.x + 180, player.transform.localEulerAngles.y, player.transform.localEulerAngles.z);
    }
}
