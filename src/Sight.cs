/*
 * Reports whether a player-tagged collider has stayed in this trigger recently. Each stay resets
 * the timer, and Detected clears once Delay seconds pass without one.
 */
using UnityEngine;

public class Sight : MonoBehaviour
{
    public bool Detected;
    private bool OtherDetected;

    private float Count;
    public float Delay = 0.2f;

    void LateUpdate() {
        
        if (Count >= Delay) {
            Detected = false;
        }

        Count += Time.deltaTime;
    }

    void OnTriggerStay(Collider other) {
        if (other.gameObject.tag == "Player") {
            Detected = true;
            Count = 0;
        }
    }

}
