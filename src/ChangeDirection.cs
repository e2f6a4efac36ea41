/*
 * Each frame sets the object's y rotation from its z angle once x reaches boundryR, and to 180
 * degrees more once x reaches boundryL.
 */
using UnityEngine;

public class ChangeDirection : MonoBehaviour
{
    public float boundryL, boundryR;
    // Update is called once per frame
    void Update()
    {
        if (gameObject.transform.position.x >= boundryR)
        {
            gameObject.transform.localEulerAngles = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.z, gameObject.transform.localEulerAngles.z);
        }
        // This check runs second, so if the boundaries overlap it wins.
        if (gameObject.transform.position.x <= boundryL)
        {
            gameObject.transform.localEulerAngles = new Vector3(gameObject.transform.localEulerAngles.x, 180 + gameObject.transform.localEulerAngles.z, gameObject.transform.localEulerAngles.z);

        }
    }

    void OldUpdate()
    {
    }
}
