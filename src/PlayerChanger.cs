/*
 * Switches to the next selectable player when clicked: it calls ChangePlayer.change, shows
 * nextPlayer and hides itself.
 */
using UnityEngine;

public class PlayerChanger : MonoBehaviour {

    public GameObject nextPlayer;

    void OnMouseDown()
    {
        GetComponent<ChangePlayer>().change();
        nextPlayer.SetActive(true);
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Each left click is also raycast, and the hit collider is matched by name, so any object
        // with this name triggers the switch.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.name == gameObject.name)
                {
                    OnMouseDown();
                }
            }
        }
    }
}
