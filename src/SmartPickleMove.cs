/*
 * Drives an enemy that speeds up by SpeedIncrease and faces the player while its Sight detects
 * one, and otherwise moves at base speed. Each physics step it picks the small or large Sight
 * object. With ChangeDirection off, the idle branch instead sets velocity and facing from which
 * side of XBase, the start local x, it is on. It tracks that side in PreviousSign.
 */
using UnityEngine;

public class SmartPickleMove : MonoBehaviour
{
    public bool ChangeDirection = true;
    public GameObject SightSmall;
    public GameObject SightLarge;
    public float SpeedIncrease;
    public GameObject[] Armor;

    public float XBase;

    private GameObject Sight;
    private float BaseSpeed;
    private EnemyStats enemyStats;
    private MoveProjectile moveProjectile;
    private LookAtPlayer lookAtPlayer;

    private int PreviousSign;

    void Start() {
        // Captured before the detection branch starts scaling speed.
        BaseSpeed = GetComponent<MoveProjectile>().speed;
        enemyStats = GetComponent<EnemyStats>();
        moveProjectile = GetComponent<MoveProjectile>();
        lookAtPlayer = GetComponent<LookAtPlayer>();
        XBase = transform.localPosition.x;
    }

    void FixedUpdate() {
        // setting the check 
        if (enemyStats.invincible > 0 || (Sight == SightLarge && Sight.GetComponent<Sight>().Detected)) {
            // The large sight is kept while it still detects the player, so a sighting persists
            // over the wider area.
            Sight = SightLarge;
        } else {
            Sight = SightSmall;
        }
        // Any armor piece still invincible forces the large sight, overriding the choice above.
        foreach (GameObject arm in Armor) {
            if (arm != null) {
                if (arm.GetComponent<EnemyStats>().invincible > 0) {
                    Sight = SightLarge;
                }
            }
        }


        // if detects player, move faster, else normal speed
        if (Sight.GetComponent<Sight>().Detected) {
            // 2 marks a fresh sighting, so the next idle step accepts whichever side of XBase the
            // enemy is on.
            PreviousSign = 2;
            if (ChangeDirection) {GetComponent<ChangeDirection>().enabled = false;}
            moveProjectile.speed = BaseSpeed * SpeedIncrease;
            
            lookAtPlayer.enabled = true;
        } else {
            if (ChangeDirection) {GetComponent<ChangeDirection>().enabled = true;}
            moveProjectile.speed = BaseSpeed;
            lookAtPlayer.enabled = false;

            if (!ChangeDirection) {
                moveProjectile.speed = 0;

                // Mathf.Sign returns 1 for zero, so sitting exactly on XBase counts as the
                // positive side.
                if (PreviousSign == 2 || PreviousSign == Mathf.Sign(this.transform.localPosition.x - XBase)) {
                    PreviousSign = (int) Mathf.Sign(this.transform.localPosition.x - XBase);
                    Debug.Log(PreviousSign + ", " + this.transform.localPosition.x + "-" + XBase);
                    gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.right.x * BaseSpeed, gameObject.GetComponent<Rigidbody>().velocity.y);
                    // Sign +1 keeps BaseRotation.y; sign -1 gives BaseRotation.y - 180, facing the
                    // other way.
                    transform.localEulerAngles = new Vector3(lookAtPlayer.BaseRotation.x, lookAtPlayer.BaseRotation.y -90 + (90 * PreviousSign), lookAtPlayer.BaseRotation.z);
                } else {
                    // After crossing XBase the sign no longer matches, and 0 matches neither sign,
                    // so this branch repeats until the next sighting.
                    PreviousSign = 0;
                    transform.localEulerAngles = new Vector3(lookAtPlayer.BaseRotation.x, lookAtPlayer.BaseRotation.y-90, lookAtPlayer.BaseRotation.z);
                }
            }
        }
    }

}
