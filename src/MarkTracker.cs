/*
 * Calls Mark on the scene's PlayerTracker, found by name, every time this object is enabled.
 */
using UnityEngine;

public class MarkTracker : MonoBehaviour
{
	public PlayerTracker TheTracker;
	
	void Awake ()
	{
		// Awake runs before the first OnEnable, so the tracker is found before Mark is first
		// called.
		TheTracker = GameObject.Find ("PlayerTracker").GetComponent<PlayerTracker>();
	}
	
	void OnEnable ()
	{
		TheTracker.Mark();
	}
	
	void Update ()
	{
	}
}
