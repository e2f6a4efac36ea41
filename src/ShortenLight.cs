/*
 * Shrinks this object along local y while either raycast along its up axis hits within its current
 * half-height, then grows it back toward its starting height once clear. Local x shifts to
 * compensate, and x and z scale follow the starting x/y ratio.
 */
using UnityEngine;

public class ShortenLight : MonoBehaviour
{
    public float ScaleModifier;

    private Vector3 BasePos;
    private Vector3 BaseScale;
    private float BaseRatio;


    void Start() {
        BasePos = gameObject.transform.localPosition;
        BaseScale = gameObject.transform.localScale;
        BaseRatio = gameObject.transform.localScale.x / gameObject.transform.localScale.y;
    }

    void Update() {

        if (CheckRay()) {
            // Each step takes 0.02 off the y scale and moves local x by 0.01 / ScaleModifier; for
            // example, ScaleModifier 2 moves 0.005 per step.
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.y * BaseRatio, gameObject.transform.localScale.y - 0.02f, gameObject.transform.localScale.y * BaseRatio);
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + (0.01f / ScaleModifier), gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);

            // Recursing repeats the shrink within the same frame until neither ray hits.
            Update();
        } else {
            // Growth stops as soon as a ray hits again or y reaches the starting height.
            while (!CheckRay() && gameObject.transform.localScale.y < BaseScale.y) {
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.y * BaseRatio, gameObject.transform.localScale.y + 0.02f, gameObject.transform.localScale.y * BaseRatio);
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - (0.01f / ScaleModifier), gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            }
        }
    }

    private bool CheckRay () {
        // The upward ray is 0.2 shorter than the downward one, and both lengths shrink with the
        // scale.
        return Physics.Raycast(gameObject.transform.position, -gameObject.transform.up, gameObject.transform.localScale.y/2) || Physics.Raycast(gameObject.transform.position, gameObject.transform.up, gameObject.transform.localScale.y/2 - 0.2f);
    }
}
