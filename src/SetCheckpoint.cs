/*
 * Reacts once to a player-tagged collider entering this trigger. It destroys the listed objects
 * and activates others, then moves the Main Camera's CheckpointController start position to this
 * object. Players found through the camera's PlayerSearcher are moved to the checkpoint if an
 * activated object whose name contains both PICKLE and WALL (any case) lies at a greater x than
 * they do. An optional light marks the spot, and the trigger object then destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetCheckpoint : MonoBehaviour
{
    public GameObject[] DestroyOnTouch;
    public GameObject[] CreateOnTouch;
    public bool Flash = true;

    public bool triggerComment;

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            // Only runs when triggerComment is set, so this object then needs a Commentry
            // component.
            if (triggerComment) {GetComponent<Commentry>().setCommentry(false);}
            foreach (GameObject o in DestroyOnTouch) {
                if (o != null) {
                    Destroy(o);
                }
            }

            GameObject cam = GameObject.Find("Main Camera");
            PlayerSearcher searcher = cam.GetComponent<PlayerSearcher>();
            // The second slot stays null unless NumberOfPlayers is above 1, and the wall loop
            // below indexes this array up to NumberOfPlayers, so that count must not exceed 2.
            GameObject[] player = new GameObject[2];
            player[0] = searcher.searchPlayer1();
            if (PlayerPrefs.GetInt("NumberOfPlayers") > 1) {
                player[1] = searcher.searchPlayer2();
            }


            foreach (GameObject o in CreateOnTouch) {
                if (o != null) {
                    o.SetActive(true);

                    if (o.name.ToUpper().Contains("PICKLE") && o.name.ToUpper().Contains("WALL")){
                        for (int i = 0; i < PlayerPrefs.GetInt("NumberOfPlayers"); i++) {
                            if (player[i].transform.position.x < o.transform.position.x) {
                                player[i].transform.position = gameObject.transform.position;
                            }
                        }
                    }
                }
            }

            cam.GetComponent<CheckpointController>().startPos = gameObject.transform.position;

            if (Flash) {
                GameObject newGameobject = new GameObject("The Light");
                Light lightComp = newGameobject.AddComponent<Light>();
                lightComp.intensity = 4;

                newGameobject.transform.position = gameObject.transform.position;
                newGameobject.AddComponent<CheckpointLight>();
            }
            Destroy(gameObject);
        }
    }

    IEnumerator DelayedFunction(float time, GameObject lightGameObject) {
        yield return new WaitForSeconds(time);
        Destroy(lightGameObject);
        Destroy(gameObject);
    }
}
