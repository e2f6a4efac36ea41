/*
 * While active, turns the hand's local x rotation by speed degrees per second and locks the
 * WalkAnimation hand pose. Once the turn reaches 360 degrees it resets the hand to (0, 90, 0) and
 * deactivates.
 */
using UnityEngine;

public class ShootAnimation : MonoBehaviour
{
    public bool active;
    public GameObject hand;
    public float speed;

    Vector3 pos;
    float count;

    // Update is called once per frame
    void Update()
    {
        if (active) {
            gameObject.GetComponent<WalkAnimation>().handLock = true;
            pos.x += Time.deltaTime * speed;
            count += Time.deltaTime * speed;
            hand.transform.localEulerAngles = pos;

            // Mathf.Abs lets a negative speed count the same way, and Fire.shoot is called on
            // every frame from 180 degrees until the reset at 360.
            if (Mathf.Abs(count) >= 180f) {
                gameObject.GetComponent<Fire>().shoot();
            }
            if (Mathf.Abs(count) >= 360f) {
                active = false;
                hand.transform.localEulerAngles = new Vector3(0, 90);
                pos = hand.transform.localEulerAngles;
                count = 0;
            }
        } else {
            pos = hand.transform.localEulerAngles;
            count = 0;
            gameObject.GetComponent<WalkAnimation>().handLock = false;
        }
    }
}
