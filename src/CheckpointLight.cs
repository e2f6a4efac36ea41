using UnityEngine;

public class CheckpointLight : MonoBehaviour {
    float count;
	
	// Update is called once per frame
	void Update () {
        count += Time.deltaTime;
        if (count >= .1f)
        {
            Destroy(gameObject);
        }
	}
}
