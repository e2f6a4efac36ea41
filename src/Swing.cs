/*
 * Rocks the object by adding direction × delta × sin(time × speed) to the raw z component of its
 * starting rotation quaternion, not to an angle.
 */
using UnityEngine;

public class Swing : MonoBehaviour
{
    public float delta = 1.5f;
    public float speed = 2.0f;
    public float direction = 1;
    private Quaternion startPos;

    void Start()
    {
        startPos = transform.rotation;
    }
    
    void Update()
    {
        Quaternion v = startPos;
        v.z = v.z + (direction * (delta * Mathf.Sin(Time.time * speed))); 
        transform.rotation = v;
    }
}
