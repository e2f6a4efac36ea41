/*
 * Spawns a copy of its own object every Interval seconds.
 */
using UnityEngine;

public class Clone : MonoBehaviour {
    float Count;
    public float Interval = 1f;
	void Update () {
        Count += Time.deltaTime;
        if (Count >= Interval)
        {
            // Only the copy's Clone component is destroyed, so copies stay put and never spawn
            // further copies.
            Destroy(Instantiate(gameObject, gameObject.transform.position, gameObject.transform.rotation).GetComponent<Clone>());
            Count = 0;
        }
	}
}
