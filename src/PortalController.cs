/*
 * After dropping destroyed entries, picks a random registered portal other than Origin. It marks
 * that portal inactive for 0.2 seconds and returns its position.
 */
using System.Collections.Generic;
using UnityEngine;

public class PortalController : MonoBehaviour {

    public List<GameObject> Portals;

	public Vector3 RandomPortal(GameObject Origin) {
        Portals.RemoveAll(t => t == null);

        List<GameObject> copyList = new List<GameObject>();
        copyList.AddRange(Portals);

        copyList.Remove(Origin);

        int rand = Random.Range(0, copyList.Count);

        copyList[rand].GetComponent<Portal>().Active = false;
        copyList[rand].GetComponent<Portal>().Count = 0.2f;

        return copyList[rand].transform.position;
    }
}
