/*
 * Records the first player's recent positions every TrackRate seconds while Tracking. Each sample
 * shifts Places one slot toward the end, dropping the oldest, and stores the newest at index 0;
 * unfilled slots stay at the zero vector. Mark stops recording and spawns an active Marker copy at
 * every stored place.
 */
using UnityEngine;

public class PlayerTracker : MonoBehaviour {

    public PlayerSearcher ThePlayers;
    public float TrackRate;
    public int MemorySize;
    public bool Tracking = true;

    public Vector3[] Places;
    GameObject TrackedPlayer;
    float Count;
    public GameObject Marker;

	// Use this for initialization
	void Start () {
        if (ThePlayers == null)
            ThePlayers = GameObject.Find("Main Camera").GetComponent<PlayerSearcher>();

        Places = new Vector3[MemorySize];

        TrackedPlayer = ThePlayers.searchPlayer1();
	}
	
	// Update is called once per frame
	void Update () {
        Count += Time.deltaTime;
        if(Count >= TrackRate && Tracking)
        {
            // Subtracting keeps leftover time, so samples stay on the TrackRate grid.
            Count -= TrackRate;
            for (int i = Places.Length-2; i >= 0; i--)
            {
                Places[i+1] = Places[i];
            }
            Places[0] = TrackedPlayer.transform.position;
        }
	}

    public void Mark()
    {
        Tracking = false;
        foreach (Vector3 place in Places)
        {
            GameObject marker = Instantiate(Marker, place, Marker.transform.rotation);
                marker.SetActive(true);
        }
    }
}
