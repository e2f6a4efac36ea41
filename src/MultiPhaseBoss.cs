/*
 * Every Rate seconds, loads the current phase's Places and Shot into the Shooter's DegreeBasedFire
 * and sets it Readying. It then steps Phase through a group of AmountInPhase phases, wrapping
 * within that group.
 */
using UnityEngine;

public class MultiPhaseBoss : MonoBehaviour
{
	public GameObject Shooter;
	public DegreeBasedFire[] Phases;
	public int Phase;
	public float Rate;
	float Count;
	
	public int AmountInPhase = 2;

	void Start ()
	{
		// Count starts at Rate so the first volley comes on the first frame.
		Count = Rate;
	}
	
	void Update ()
	{
		Count += Time.deltaTime;
		
		if (Count >= Rate)
		{
			DegreeBasedFire Script = Shooter.GetComponent<DegreeBasedFire>();
			
			// Places are appended to the shooter's list rather than replacing it.
			Script.Places.AddRange(Phases[Phase].Places);
			
			Script.Shot = Phases[Phase].Shot;
			
			Script.Readying = true;
			
			Count = 0;
			
			int PreviousPhase = Phase;
			
			Phase ++;
			
			// With AmountInPhase 2 the groups are 0-1, 2-3 and so on: phase 2 goes to 3, then back
			// to 2.
			if (PreviousPhase / AmountInPhase != Phase / AmountInPhase)
            {
				Phase = PreviousPhase / AmountInPhase * AmountInPhase;
			}
		}
	}
}
