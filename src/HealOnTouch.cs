/*
 * Pickup that adds healAmount to the touching player's PlayerStats health, with no cap, and then
 * destroys itself.
 */
using UnityEngine;

public class HealOnTouch : MonoBehaviour
{
	public float healAmount;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			other.GetComponent<PlayerStats> ().health += healAmount;
			
			Destroy(gameObject);
		}
	}
}
