/*
 * Paces an enemy's shots with its own countdown, gated by a boss phase and an animation step. It
 * fires either through ShootAnimation or directly through Fire.
 */
using UnityEngine;

public class EnemyFireAI : MonoBehaviour {
    public float count;
    public bool noAnimation;
    public AdvancedAnimation AnimationBased;
    public int SpecificStep;
    public MultiPhaseBossAlt boss;
    public int MinPhase;
	
	void FixedUpdate () {
        if (boss!=null)
        {
            if (boss.NextPhase<MinPhase)
            {
                return;
            }
        }
		count -= Time.deltaTime;
        if (count <= 0)
        {
            if (AnimationBased != null)
            {
                // The countdown stays at or below zero here, so firing is retried each step until
                // the animation reaches SpecificStep.
                if (AnimationBased.NextStep != SpecificStep)
                {
                    return;
                }
            }
            if (!noAnimation)
            {
                GetComponent<ShootAnimation>().active = true;
            }
            else
            {
                GetComponent<Fire>().shoot();
            }
            count = GetComponent<Fire>().rechargeTime;
            // Zeroing Fire's own recharge leaves this countdown as the only pace for shots.
            GetComponent<Fire>().rechargeValue = 0;
        }
	}
}
