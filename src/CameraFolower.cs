/*
 * Slides the camera along x toward the midpoint of both players each frame, and starts it at
 * altPos when ViewMode is nonzero.
 */
using UnityEngine;

public class CameraFolower : MonoBehaviour {
    public float smoothSpeed;
    public GameObject player1, player2;
    public Vector3 altPos = new Vector3(0, 1, -14.53f);
    // Use this for initialization
    void Start()
    {
        if(PlayerPrefs.GetInt("ViewMode") != 0)
        { gameObject.transform.position = altPos; }
    }

    // Update is called once per frame
    void Update()
    {
        //checks to see if there is an empty player refrence,
        //if so finds a player and assigns it.
        if (player1 == null || player2 == null )
        {

            // Runs again whenever either reference is null. With one player, both references point
            // to the same object, so the midpoint is that player's x.
            player1 = GetComponent<PlayerSearcher>().searchPlayer1();
            if(PlayerPrefs.GetInt("NumberOfPlayers") != 1) {
                player2 = GetComponent<PlayerSearcher>().searchPlayer2();
            } else {
                player2 = player1;
            }
        }


        //finds a target position
        float newX = Mathf.Lerp(transform.position.x, (player1.transform.position.x + player2.transform.position.x) / 2, smoothSpeed * Time.deltaTime);

        // The lerp factor is smoothSpeed × deltaTime: with 5 and 0.02 s the camera closes 10% of
        // the gap per frame, while y and z stay fixed.
        transform.position = new Vector3(newX, transform.position.y, transform.position.z);
    }
}
