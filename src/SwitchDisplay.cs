/*
 * Each time a random interval between MinInterval and MaxInterval elapses, deactivates the shown
 * camera object and activates a different random one; the first frame switches at once because
 * CurrentInterval starts at 0.
 */
using UnityEngine;

public class SwitchDisplay : MonoBehaviour
{
    public GameObject[] Cameras;
    public float MaxInterval;
    public float MinInterval;
    private float Count = 0;

    private float CurrentInterval;
    private int CurrentCamera;


    void Update()
    {
        Count += Time.deltaTime;
        if (Count >= CurrentInterval)
        {
            Count -= CurrentInterval;
            Cameras[CurrentCamera].SetActive(false);
            // The int Range excludes its top, giving 0..Length-2, and picks at or above the
            // current index shift up one to skip it: with 3 cameras and current 1, 0 stays 0 and 1
            // becomes 2.
            int newcam = Random.Range(0, Cameras.Length - 1);
            if (newcam >= CurrentCamera)
            {
                newcam++;
            }
            CurrentCamera = newcam;
            Cameras[CurrentCamera].SetActive(true);
            CurrentInterval = Random.Range(MinInterval, MaxInterval);
        }
    }
}
