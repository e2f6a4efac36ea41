/*
 * Each frame copies the followed transform's world y onto this object and keeps its own x and z.
 */
using UnityEngine;

public class FollowObjectUpDown : MonoBehaviour {

    public Transform ToFollow;

	// Update is called once per frame
	void Update () {
        transform.position = new Vector3(transform.position.x, ToFollow.position.y, transform.position.z);
	}
}
