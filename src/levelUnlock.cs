/*
 * Start and Update are empty, so attaching this changes no behaviour.
 */
using UnityEngine;

public class levelUnlock : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
