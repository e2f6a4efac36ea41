/*
 * Pins the object to a fixed world position and local rotation every frame, also applying it at
 * Start.
 */
using UnityEngine;

public class TruePositionLock : MonoBehaviour
{
    public Vector3 Position;
    public Vector3 Rotation;

    void Start()
    {
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position = Position;
        gameObject.transform.localEulerAngles = Rotation;
    }
}
