/*
 * Plays a timed sequence of commentary lines, and only the component whose PlayerID matches
 * SelectedPlayer1 keeps running. A matching copy that is not on the object named Main Camera adds
 * a new component there, copies PlayerID and the entries into it, and removes itself. The camera
 * copy then passes both checks in its own Start.
 */
using UnityEngine;


public class MultiCommentry : MonoBehaviour {

    public int PlayerID;

    public CommentryInfo[] commentries;
    int Current;

    float TimeToNext;
    float Count;

    Commentry commentry;
	// Use this for initialization
	void Start () {

        if (PlayerPrefs.GetInt("SelectedPlayer1") != PlayerID) { //Only start this if we are the selected player.
            DestroyImmediate(this);
            return;
        }

        if (gameObject.name != "Main Camera") {//Whawh this is not in main camera, thsi is pretty shitty.
            GameObject cam =  GameObject.Find("Main Camera");
            cam.AddComponent<MultiCommentry>();
            var script = cam.GetComponent<MultiCommentry>();
            script.PlayerID = PlayerID;
            script.commentries = new CommentryInfo[commentries.Length];
            for (int i = 0; i < commentries.Length; i++) {
                script.commentries[i] = commentries[i];
            }
            DestroyImmediate(this);
            return;
        }
        Count = 0;
        commentry = new Commentry();
    }
	
	// Update is called once per frame
	void Update () {
        if (commentries == null || Current >= commentries.Length)
            return;

        Count += Time.deltaTime;

        // TimeToNext starts at 0, so the first line plays on the first frame and each timeout is
        // the wait before the next line: timeouts 3 and 5 play lines at 0, 3 and 8 seconds.
        // Resetting Count to 0 drops any overshoot.
        if(Count >= TimeToNext) {
            Count = 0;
            SetCommentry(commentries[Current]);
            TimeToNext = commentries[Current].timeout;
            Current++;
        }
	}

    private void SetCommentry(CommentryInfo info) {
        commentry.text = info.text;
        commentry.timeout = info.timeout;
        commentry.voiceOver = info.voiceOver;
        commentry.spriteID = info.spriteID;
        commentry.setCommentry(false);
    }
}
