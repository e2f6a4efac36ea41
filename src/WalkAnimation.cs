/*
 * Swings the legs about their local z axis and the hands about local x between +changeDegree and
 * -changeDegree while active, reversing at each limit; when inactive it bobs the hands vertically
 * (if idle) and eases every limb back toward zero. Leg angles are read back from the transforms in
 * Unity's 0..360 form, while hand angles are kept signed in Hand1Rotation and Hand2Rotation.
 * Leg1's direction drives the rest through the leg2M, legToHandD and hand2M multipliers, keeping
 * the limbs in fixed phase. speed, directionModifier and active are set each frame by
 * WalkAnimationController.
 */
using UnityEngine;

public class WalkAnimation : MonoBehaviour
{
    public bool active;
    public bool idle = true;

    public GameObject Leg1;
    public GameObject Leg2;
    public GameObject Hand1;
    public GameObject Hand2;

    private Vector3 Hand1BasePos;
    private Vector3 Hand2BasePos;
    private Vector3 Hand1Rotation;
    private Vector3 Hand2Rotation;

    public bool handLock;

    public float speed = 10f;

    public float changeDegree = 19;
    public int directionModifier = 1;

    public int leg1D = 1;
    private int leg2D = -1;
    public int hand1D = -1;
    private int hand2D = 1;

    public int leg2M = -1;
    public int hand2M = -1;

    public int legToHandD = -1;

    public bool logging;

    public float idleSpeed = 0.25f;
    public float idleModifier = 0.25f;

    private int idleDireection = 1;

    // Use this for initialization
    void Start ()
    {
		
        Hand1BasePos = Hand1.transform.localPosition;
        Hand2BasePos = Hand2.transform.localPosition;
        Hand1Rotation = Hand1.transform.localEulerAngles;
        Hand2Rotation = Hand2.transform.localEulerAngles;
        
    }
	
	// Update is called once per frame
	void Update ()
    {

        if (logging)
            Debug.Log("Hand1: " + Hand1Rotation + " hand2: " + Hand2Rotation);

        // Keeps speed's sign equal to directionModifier's, so a negative speed from the controller
        // is turned positive when the modifier is 1.
        if (Mathf.Sign(speed) != Mathf.Sign(directionModifier))
            speed = speed * -1;

        if (active)
        {
            Vector3 temp = Leg1.transform.localEulerAngles;
            // A z from changeDegree to 180 means the leg swung past the forward limit: with
            // changeDegree 19, z 21 is clamped to 19 and the leg turns back.
            if (temp.z >= changeDegree && temp.z <= 180)
            {
                leg1D = -1;
                temp.z = changeDegree;
            }
            else if(temp.z <= (360 - changeDegree) && temp.z >= 180)
            {
                // z from 180 to 360-changeDegree is past the backward limit, e.g. 330 is clamped
                // to 341, which is -19.
                leg1D = 1;
                temp.z = 360 - changeDegree;
            }
            Leg1.transform.localEulerAngles = new Vector3(temp.x, temp.y, temp.z + (Time.deltaTime * speed * leg1D));


            temp = Leg2.transform.localEulerAngles;
            if (temp.z >= changeDegree && temp.z <= 180)
            {
                leg2D = -1;
                temp.z = changeDegree;
            }
            else if (temp.z <= (360 - changeDegree) && temp.z >= 180)
            {
                leg2D = 1;
                temp.z = 360 - changeDegree;
            }

            // The check above only clamps Leg2; its direction always follows Leg1, opposite while
            // leg2M is -1.
            leg2D = leg1D * leg2M;

            Leg2.transform.localEulerAngles = new Vector3(temp.x, temp.y, temp.z + (Time.deltaTime * speed * leg2D));


            // The stored signed angle is used so the hand can be compared directly against
            // -changeDegree without wrap-around.
            temp = Hand1Rotation;





            if (temp.x >= changeDegree)
            {
                hand1D = -1;
                temp.x = changeDegree;
            }
            else if (temp.x <= -changeDegree)
            {
                hand1D = 1;
                temp.x = -changeDegree;
            }


            // As with Leg2, hand1D is replaced by one derived from Leg1, so the branches above
            // only clamp.
            hand1D = legToHandD * leg1D;



            // With handLock set, Hand1 and its stored angle stay frozen, but hand1D is still
            // computed and Hand2 keeps moving.
            if (handLock == false)
            {
                Hand1.transform.localEulerAngles = new Vector3(temp.x + (Time.deltaTime * speed * hand1D), temp.y, temp.z);

                Hand1Rotation = new Vector3(temp.x + (Time.deltaTime * speed * hand1D), temp.y, temp.z);
            }


            temp = Hand2Rotation;
            if (temp.x >= changeDegree)
            {
                hand2D = -1;
                temp.x = changeDegree;
            }
            else if (temp.x <= -changeDegree)
            {
                hand2D = 1;
                temp.x = -changeDegree;
            }

            // Hand2's direction follows Hand1's through hand2M even when Hand1 is locked.
            hand2D = hand1D * hand2M;

            Hand2.transform.localEulerAngles = new Vector3(temp.x + (Time.deltaTime * speed * hand2D), temp.y, temp.z);
            Hand2Rotation = new Vector3(temp.x + (Time.deltaTime * speed * hand2D), temp.y, temp.z);
        }
        else
        {

            // Both hands move up or down by idleSpeed per second, turning when Hand1 leaves a band
            // of idleModifier around its starting height; Hand2 shares the direction.
            if (idle)
            {
                Hand1.transform.localPosition = new Vector3(Hand1.transform.localPosition.x, Hand1.transform.localPosition.y + (idleDireection * idleSpeed * Time.deltaTime), Hand1.transform.localPosition.z);
                Hand2.transform.localPosition = new Vector3(Hand2.transform.localPosition.x, Hand2.transform.localPosition.y + (idleDireection * idleSpeed * Time.deltaTime), Hand2.transform.localPosition.z);
                if (Hand1.transform.localPosition.y > Hand1BasePos.y + idleModifier)
                {
                    idleDireection = -1;
                }
                if (Hand1.transform.localPosition.y < Hand1BasePos.y - idleModifier)
                {
                    idleDireection = 1;
                }
            }

            // Return-to-rest rate in degrees per second; the controller overwrites speed once
            // movement resumes.
            speed = 200;

            Vector3 temp = Leg1.transform.localEulerAngles;
            // Angles up to 180 are positive tilts and move down; larger ones are negative tilts
            // and move up.
            if (temp.z <= 180)
            {
                leg1D = -1;
            }
            else if (temp.z >= 180)
            {
                leg1D = 1;
            }

            // The int cast truncates, so any z below 2 or from 359 upward counts as at rest and
            // stops the leg.
            if ((int)temp.z >= 359 || (int)temp.z <= 1)
            {
                leg1D = 0;
            }
            
            Leg1.transform.localEulerAngles = new Vector3(temp.x, temp.y, temp.z + (Time.deltaTime * speed * leg1D));



            temp = Leg2.transform.localEulerAngles;
            if (temp.z <= 180)
            {
                leg2D = -1;
            }
            else if (temp.z >= 180)
            {
                leg2D = 1;
            }

            if ((int)temp.z >= 359 || (int)temp.z <= 1)
            {
                leg2D = 0;
            }

            Leg2.transform.localEulerAngles = new Vector3(temp.x, temp.y, temp.z + (Time.deltaTime * speed * leg2D));











            temp = Hand1Rotation;
            // Signed hand angles move toward zero; the truncation check below stops them anywhere
            // between -2 and 2 exclusive.
            if (temp.x > 0)
            {
                hand1D = -1;
            }
            else if (temp.x < 0)
            {
                hand1D = 1;
            }

            if ((int)temp.x <= 1 && (int)temp.x >= -1)
            {
                hand1D = 0;
            }

            if (handLock == false)
            {

                Hand1.transform.localEulerAngles = new Vector3(temp.x + (Time.deltaTime * speed * hand1D), temp.y, temp.z);
                Hand1Rotation = new Vector3(temp.x + (Time.deltaTime * speed * hand1D), temp.y, temp.z);
            }


            temp = Hand2Rotation;
            if (temp.x > 0)
            {
                hand2D = -1;
            }
            else if (temp.x < 0)
            {
                hand2D = 1;
            }

            if ((int)temp.x >= -1 && (int)temp.x <= 1)
            {
                hand2D = 0;
            }


            Hand2.transform.localEulerAngles = new Vector3(temp.x + (Time.deltaTime * speed * hand2D), temp.y, temp.z);
            Hand2Rotation = new Vector3(temp.x + (Time.deltaTime * speed * hand2D), temp.y, temp.z);



            // In the active branch leg1D changes only at a limit, so a leg left at 0 would never
            // start swinging without this reset; the other three directions are recomputed from
            // leg1D there.
            if (leg1D == 0)
            {
                leg1D = 1;
            }
            if (leg2D == 0)
            {
                leg2D = -1;
            }
            if (hand1D == 0)
            {
                hand1D = -1;
            }
            if (hand2D == 0)
            {
                hand2D = -1;
            }


        }
        
    }
}
