/*
 * Applies its own gravity force each physics step, direction × mass × strengh, and negates strengh
 * whenever its sign matches player one's gravity y, so the pull stays opposite the player's. On
 * each flip it can also turn the object 180 degrees about x or z. When LookAtPlayer is present,
 * the x turn goes into that component's BaseRotation instead.
 */
using UnityEngine;

public class SmartGravityChange : MonoBehaviour
{
    public Vector3 direction;
    public float strengh = 9.8f;
    public float DetectionRange = 2f;
    public bool rotate;
    public bool rotateZ;

    private Gravity Player;
    private LookAtPlayer lookAtPlayer;

    void Start()
    {
        // Player one is looked up only once, at start.
        Player = GameObject.Find("Main Camera").GetComponent<PlayerSearcher>().searchPlayer1().GetComponent<Gravity>();
        lookAtPlayer = GetComponent<LookAtPlayer>();
    }

    void FixedUpdate()
    {
        GetComponent<Rigidbody>().AddForce(direction * GetComponent<Rigidbody>().mass * strengh);

        // For example, player gravity y of -9.8 with strengh 9.8 changes nothing; once the player
        // flips to +9.8, strengh becomes -9.8.
        if (Mathf.Sign(Player.gravityForThisObject.y) == Mathf.Sign(strengh)) {
            strengh *= -1;

            if (rotate) {
                if (lookAtPlayer == null) {
                    gameObject.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x + 180, this.transform.localEulerAngles.y, this.transform.localEulerAngles.z);
                } else {
                    lookAtPlayer.BaseRotation = new Vector3(lookAtPlayer.BaseRotation.x + 180, lookAtPlayer.BaseRotation.y, lookAtPlayer.BaseRotation.z);
                }
            }

            if (rotateZ) {
                Vector3 eulerAngles = gameObject.transform.localEulerAngles;
                eulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, eulerAngles.z + 180);
                gameObject.transform.localEulerAngles = eulerAngles;

                if (GetComponent<LookAtPlayer>() != null) {
                    GetComponent<LookAtPlayer>().BaseRotation.z = eulerAngles.z;
                }
            }
        }
    }
}
