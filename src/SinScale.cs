/*
 * Pulses the starting scale by 1 + sin(time × Speed) / ChangeStrenght; for example, ChangeStrenght
 * 10 swings between 0.9 and 1.1 times.
 */
using UnityEngine;

public class SinScale : MonoBehaviour
{
    public float Speed;   
    public float ChangeStrenght;
    private Vector3 BaseScale;

    void Start() {
        BaseScale = gameObject.transform.localScale;
    }

    void Update() {
        float s = 1 + (Mathf.Sin(Time.timeSinceLevelLoad * Speed) / ChangeStrenght);

        gameObject.transform.localScale = BaseScale * s;
    }
}
