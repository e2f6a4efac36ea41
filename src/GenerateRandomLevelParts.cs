/*
 * Spawns a random prefab from levelParts every distanceMultiplier units along x as the player, or
 * AdditionalPlayer, moves right. distance counts how many parts have been placed.
 */
using UnityEngine;

public class GenerateRandomLevelParts : MonoBehaviour
{
	public float distanceMultiplier = 5;
	public GameObject[] levelParts;
	public Vector3 offset;
	
	public GameObject AdditionalPlayer;

	float distance;

	GameObject player;
	
	void Start ()
	{
		player = GetComponent<PlayerSearcher> ().searchPlayer1();
	}
	
	void Update ()
	{
		if (player == null)
		{
			// When the player is gone, it is searched for again and distance resets to 0, so
			// placement restarts at x = offset.x.
			player = GetComponent<PlayerSearcher> ().searchPlayer1();
			distance = 0;
		}

		// With distanceMultiplier 5, parts go at x 0, 5, 10 and so on, plus offset.x, as the
		// player reaches those x values. At most one part is placed per player per frame.
		if (player.transform.position.x >= distance * distanceMultiplier)
		{
			Instantiate (levelParts[Random.Range (0, levelParts.Length)],
			             new Vector3 (distance * distanceMultiplier + offset.x, offset.y, offset.z),
			             new Quaternion ());
			
			distance++;
		}
        
        if (AdditionalPlayer != null)
        {
            // The second player shares distance, so whichever player is further right triggers the
            // next part.
            if (AdditionalPlayer.transform.position.x >= distance * distanceMultiplier)
            {
                Instantiate (levelParts [Random.Range (0, levelParts.Length)],
                             new Vector3 (distance * distanceMultiplier + offset.x, offset.y, offset.z),
                             new Quaternion ());

                distance++;
            }
        }
    }
}
