/*
 * Holds a single SlowFactor setting and has no behaviour of its own.
 */
using UnityEngine;

public class SlowOnTouch : MonoBehaviour
{
    public float SlowFactor;
}
