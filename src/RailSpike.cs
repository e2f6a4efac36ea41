/*
 * Moves a hazard along a list of rail points, reversing at either end or, in LoopMode, starting
 * over from point 0. ExactMode interpolates its position each frame, taking 1 / Speed seconds per
 * segment. Otherwise it sets velocity along the segment from CurrentPart to NextPart and advances
 * when its offset from NextPart changes sign. With TrackPlayer, the rail is rebuilt from the
 * PlayerTracker's stored positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class RailSpike : MonoBehaviour {

    public List<Transform> RailParts;
    public float Speed = 5;
    public int NextPart = 1;
    public bool LoopMode = false;
    public bool ExactMode = false;
    public bool TrackPlayer = false;

    PlayerTracker TheTracker;

    int NextDirection = 1;

    float Count = 0;
    int CurrentPart;
    /// <summary>
    /// Signs of the y and x offsets from NextPart on the previous frame; a change means NextPart
    /// was passed.
    /// </summary>
    int[] PreviousSign = new int[2];

    Rigidbody rigidbody;

	// Use this for initialization
	void Start () {

        rigidbody = GetComponent<Rigidbody>();

        if (TrackPlayer)
        {
            TheTracker = GameObject.Find("PlayerTracker").GetComponent<PlayerTracker>();
            TheTracker.Tracking = true;
            RailParts.Clear();
            // Walks Places backwards, so the oldest sample becomes point 0 and the newest the last
            // point.
            for(int i = TheTracker.MemorySize-1; i >= 0; i--)
            {
                Transform t = new GameObject().transform;
                t.position = TheTracker.Places[i];

                RailParts.Add(t);
            }
        }

        float yDif = transform.position.y - RailParts[NextPart].position.y;
        float xDif = transform.position.x - RailParts[NextPart].position.x;

        PreviousSign[0] = (int)Mathf.Sign(yDif);
        PreviousSign[1] = (int)Mathf.Sign(xDif);

    }
	
	// Update is called once per frame
	void Update () {
		if(ExactMode)
        {
            Count += Time.deltaTime;
            float multiplier = Count * Speed;
            // With Speed 2 a segment takes 0.5 s: at Count 0.6 the multiplier is 1.2, so the rail
            // steps on, Count becomes 0.1 and the multiplier 0.2.
            if(multiplier >= 1)
            {
                CurrentPart = NextPart;
                // At an end point the direction flips; in LoopMode NextPart is set to 0 and
                // becomes 1 after the increment below.
                if (CurrentPart == RailParts.Count - 1 || CurrentPart == 0)
                {
                    if (!LoopMode)
                    {
                        NextDirection *= -1;
                    }
                    else
                    {
                        NextDirection = 1;
                        NextPart = 0;
                        Debug.Log("Next is " + NextPart);
                    }
                }
                NextPart += NextDirection;

                Count -= 1f / Speed;
                multiplier--;
            }
            // Interpolates x and y only; z is left unchanged.
            transform.position = new Vector3(RailParts[NextPart].position.x * multiplier + RailParts[CurrentPart].position.x * (1-multiplier), RailParts[NextPart].position.y * multiplier + RailParts[CurrentPart].position.y * (1 - multiplier), transform.position.z);
            
        }
        else
        {
            float yDif = transform.position.y - RailParts[NextPart].position.y;
            float xDif = transform.position.x - RailParts[NextPart].position.x;

            float yDifP = RailParts[CurrentPart].position.x - RailParts[NextPart].position.x;
            float xDifP = RailParts[CurrentPart].position.y - RailParts[NextPart].position.y;

            // A sign change counts only on an axis where the segment spans more than one unit.
            if (((int)Mathf.Sign(yDif) != PreviousSign[0] && Mathf.Abs(xDifP) > 1) || ((int)Mathf.Sign(xDif) != PreviousSign[1] && Mathf.Abs(yDifP) > 1))
            {
                CurrentPart = NextPart;
                if (CurrentPart == RailParts.Count - 1 || CurrentPart == 0)
                {
                    if (!LoopMode)
                    {
                        NextDirection *= -1;
                    }
                    else
                    {
                        NextDirection = 1;
                        NextPart = 0;
                        Debug.Log("Next is " + NextPart);
                    }
                }
                NextPart += NextDirection;

                // Recomputed against the new NextPart, so the stored signs belong to the new
                // segment.
                yDif = transform.position.y - RailParts[NextPart].position.y;
                xDif = transform.position.x - RailParts[NextPart].position.x;
            }

            PreviousSign[0] = (int)Mathf.Sign(yDif);
            PreviousSign[1] = (int)Mathf.Sign(xDif);

            // yDifP holds the segment's x span and xDifP its y span. From (4,0) to (0,3):
            // atan(-3/4) is about -0.64, and adding pi gives about 2.5, i.e. direction (-0.8,
            // 0.6), toward NextPart. A vertical segment gets pi added too (Mathf.Sign(0) is 1),
            // so it heads down when xDifP is positive and up when it is negative.
            float angle = Mathf.Atan(xDifP / yDifP);
            if (yDifP == 0)
                angle = Mathf.PI * 0.5f * Mathf.Sign(xDifP);

            if (Mathf.Sign(yDifP) > 0)
                angle += Mathf.PI;

            rigidbody.velocity = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * Speed;
        }

	}
}
