/*
 * Teleports any tagged object that hits an active portal to a random other portal chosen by the
 * PortalController, which each portal joins at Start. The controller makes the destination
 * inactive with Count 0.2, and LateUpdate reactivates it once Count runs out, so an arrival is not
 * sent straight on. Each teleport leaves a light with a CheckpointLight at the arrival point.
 */
using UnityEngine;

public class Portal : MonoBehaviour {
    public GameObject PortalControllerObject;

    public bool Active = true;
    public float Count;

	// Use this for initialization
	void Start () {
	    if(PortalControllerObject == null)
        {
            PortalControllerObject = GameObject.Find("PortalController");
        }

        PortalControllerObject.GetComponent<PortalController>().Portals.Add(gameObject);
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(Count <= 0)
        {
            Active = true;
        }
        Count -= Time.deltaTime;
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag != "Untagged" && Active)
        {
            if (PortalControllerObject == null)
            {
                PortalControllerObject = GameObject.Find("PortalController");
            }

            col.gameObject.transform.position = PortalControllerObject.GetComponent<PortalController>().RandomPortal(gameObject);

            GameObject temp = new GameObject("The Light");
            Light l = temp.AddComponent<Light>();
            l.intensity = 4;
            temp.transform.position = col.gameObject.transform.position;
            temp.AddComponent<CheckpointLight>();
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag != "Untagged" && !Active)
        {
            Active = true;
        }
    }
}
