/*
 * Heals each Enemy-tagged object inside this trigger at amount health per second, capped at
 * maxHealth, and refreshes its lifebar.
 */
using UnityEngine;
using System.Collections.Generic;

public class Heal : MonoBehaviour
{
	public float amount;
	private List<GameObject> PicklesInRange = new List<GameObject>();

	void Update()
	{
		// Iterating over a copy lets destroyed entries be removed from the list during the loop.
		foreach (GameObject Pickle in PicklesInRange.ToArray())
		{
			if (Pickle == null)
			{
				PicklesInRange.Remove(Pickle);
				continue;
				}

			EnemyStats Stats = Pickle.GetComponent<EnemyStats> ();
			
			if (Stats == null)
			{
				continue;
			}

			if (Stats.health < Stats.maxHealth)
			{
				Stats.health += amount * Time.deltaTime;
				
				// This cap keeps the last partial step from overshooting maxHealth.
				if (Stats.health > Stats.maxHealth)
				{
					Stats.health = Stats.maxHealth;
				}
				
				Stats.UpdateLifebar ();
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			PicklesInRange.Add(other.gameObject);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			PicklesInRange.Remove(other.gameObject);
		}
	}
}
