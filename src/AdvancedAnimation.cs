/*
 * Plays a boss part's animation: steps one after another on this object, each step reaching its
 * local position and rotation over its seconds. Active while playing; set on the component, it
 * plays from the scene's start. NextStep is the index of the step being played toward, and Active
 * turns false after the last one.
 */
using UnityEngine;

public class AdvancedAnimation : MonoBehaviour {

    public Vector3[] Positions;
    public Vector3[] Rotations;
    public float[] Seconds;
    public bool Active;
    public int NextStep;

    Vector3 FromPosition;
    Vector3 FromRotation;
    float Count;

	// Use this for initialization
	void Start () {
        if (Active)
            StartAnimations();
	}

    public void StartAnimations() {
        NextStep = 0;
        Count = 0;
        FromPosition = transform.localPosition;
        FromRotation = transform.localEulerAngles;
        Active = true;
    }

	// Update is called once per frame
	void Update () {
        if (!Active)
            return;

        Count += Time.deltaTime;
        float t = Count / Seconds[NextStep];
        transform.localPosition = Vector3.Lerp(FromPosition, Positions[NextStep], t);
        transform.localEulerAngles = Vector3.Lerp(FromRotation, Rotations[NextStep], t);

        if (t >= 1) {
            Count = 0;
            FromPosition = Positions[NextStep];
            FromRotation = Rotations[NextStep];
            NextStep++;
            if (NextStep >= Positions.Length) {
                Active = false;
            }
        }
	}
}
