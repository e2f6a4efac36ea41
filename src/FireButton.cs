using UnityEngine;
//Because there isn't a Unity monobehavior that does this already.
public class FireButton : MonoBehaviour {
    public GameObject player;
	//Let the player fire.
    void OnMouseDown()
    {
        player.GetComponent<Fire>().shoot();
    }
}
