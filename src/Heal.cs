using UnityEngine;
using System.Collections.Generic;

public class Heal : MonoBehaviour
{
	public float amount;
	private List<GameObject> PicklesInRange = new List<GameObject>();

	void Update()
	{
		foreach (GameObject PicklesInRangeElement in PicklesInRange.ToArray())
		{
			if (PicklesInRangeElement == null)
			{
				PicklesInRange.Remove(PicklesInRangeElement);
				continue;
				}

			EnemyStats Health = PicklesInRangeElement.GetComponent<EnemyStats> ();
			
			if (Health == null)
			{
				continue;
			}

			if (Health.health < Health.maxHealth)
			{
				Health.health += amount * Time.deltaTime;
				
				if (Health.health > Health.maxHealth)
				{
					Health.health = Health.maxHealth;
				}
				
				Health.UpdateLifebar ();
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
