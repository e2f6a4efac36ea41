/*
 * Each frame, once the current phase's animation stops, hides that phase and starts the next one
 * within its group of AmountInPhase phases, wrapping back to the group's first phase.
 */
using UnityEngine;

public class MultiPhaseBossAlt : MonoBehaviour {

    public GameObject[] Phases;
    public AdvancedAnimation[] PhaseAnimations;

    public int NextPhase = 0;
    public int Phase = 0;
    private int MinPhase = 0;
    public int AmountInPhase = 2;

	// Update is called once per frame
	void Update ()
    {
	    if(!PhaseAnimations[Phase].Active)
        {
            Phases[Phase].SetActive(false);
            Phase = NextPhase;
            MinPhase = Phase / AmountInPhase;
            Phases[Phase].SetActive(false);
            Phase += 1;
            // With AmountInPhase 2, Phase 1 becomes 2 with MinPhase 0, so it wraps to 0; Phase 2
            // becomes 3 and stays.
            if (Phase % AmountInPhase == 0) { Phase = MinPhase * AmountInPhase; }
            PhaseAnimations[Phase].StartAnimations();
            Phases[Phase].SetActive(true);
            if (Phases[Phase].GetComponent<Fire>() != null) {
                Phases[Phase].GetComponent<Fire>().rechargeValue = 0;
                Phases[Phase].GetComponent<EnemyFireAI>().count = 0;
            }

            NextPhase = Phase;
        }

	}
}
