/*
 * Tracks an enemy's health against player projectiles and drives the on-screen enemy lifebar, with
 * health scaled by the saved Difficulty. Collisions and triggers route hits into Damage, which
 * subtracts projectile damage, starts an invincibility window that Update shows as a color flash,
 * and resizes the bar. When Update finds health at zero, a multi-phase boss refills for its next
 * phase group. Otherwise the death path updates counters and checks achievements, then destroys
 * the object, fades it out to restart the scene, or, with a Win component, fades it so that Win
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class EnemyStats : MonoBehaviour {
    //public varibles.
    public float health;
    public float invincabilityTime;
    public Color invColor;
    public Color regColor;
    public int materialNumber;
    public GameObject pickleWall;
    public bool indestructible;
    public bool destroyProjectilesOnHit;
    public bool RestartOnDeath;
    public bool MultiPhase;
    public bool MultiPhaseAlt;
    public Image lifebar;
    public Sprite icon;
    public GameObject ParticleOnDeath;

    //Private varibles.
    public float invincible;
    public float maxHealth;
    private Image LifebarBG;
    private Image EnemyIcon;
    private Image LifebarBBG;
    float lifebarMultiplier = 2;
    void Start () {
        if (!indestructible)
        {
            // Difficulty 0 halves health and Difficulty 2 multiplies it by 1.5. The bar multiplier
            // divides 2 by the same factor, so a full bar is always twice the unscaled health
            // wide: base 50 at Difficulty 0 gives health 25 times 4, which is 100 units.
            health *= (PlayerPrefs.GetInt("Difficulty") * 0.5f + 0.5f);
            lifebarMultiplier = 2 / (PlayerPrefs.GetInt("Difficulty") * 0.5f + 0.5f);
        }
        maxHealth = health;
        // The bar is used only when lifebar was assigned, and the reference is then replaced by
        // the object named LifebarE.
        if(lifebar != null)
        {
            lifebar = GameObject.Find("LifebarE").GetComponent<Image>();
            lifebar.rectTransform.sizeDelta = new Vector2(health * lifebarMultiplier, 30);
            GameObject.Find("LifebarEBG").GetComponent<Image>().rectTransform.sizeDelta = new Vector2(maxHealth * lifebarMultiplier, 30);
            GameObject.Find("EnemyIcon").GetComponent<Image>().sprite = icon;
            UpdateLifebar();
        }
	}
	
	void Update () {
        //Flashing.
        if(invincible > 0)
        {
            var mats = this.gameObject.GetComponent<Renderer>().materials;
            mats[materialNumber].color = invColor;
            this.gameObject.GetComponent<Renderer>().materials = mats;
        }
        else
        {
            var mats = this.gameObject.GetComponent<Renderer>().materials;
            mats[materialNumber].color = regColor;
            this.gameObject.GetComponent<Renderer>().materials = mats;
        }
        invincible -= Time.deltaTime;
        //Gets destroyed when there's no life.
        if (health <= 0)
        {
            
            if (MultiPhase)
            {
                var phases = GetComponent<MultiPhaseBoss>();
                // Jumps to the first entry of the next group of AmountInPhase phases. With whole
                // numbers, AmountInPhase 3 and Phase 4 give 3 times 2, so Phase becomes 6.
                phases.Phase = (phases.AmountInPhase)*(phases.Phase / (phases.AmountInPhase)+1);
                // The boss refills and lives on while the new group is below Phases.Length divided
                // by AmountInPhase. With 9 phases in groups of 3, reaching group 3 falls through
                // to death.
                if (phases.Phase / (phases.AmountInPhase) < phases.Phases.Length / (phases.AmountInPhase))
                {
                    health = maxHealth;
                    UpdateLifebar();
                    return;
                }
            }
            if (MultiPhaseAlt)
            {
                var phases = GetComponent<MultiPhaseBossAlt>();
                // The alternate boss takes the same step from Phase but stores the result in
                // NextPhase, which the group test and the lifebar hue then read.
                phases.NextPhase = (phases.AmountInPhase) * (phases.Phase / (phases.AmountInPhase) + 1);
                if (phases.NextPhase / (phases.AmountInPhase) < phases.Phases.Length / (phases.AmountInPhase))
                {
                    health = maxHealth;
                    UpdateLifebar();
                    return;
                }
            }
            if (ParticleOnDeath != null)
            {
                Instantiate(ParticleOnDeath, new Vector3(transform.position.x, 0, 0), transform.rotation);
            }
            if (pickleWall != null)
            {
                // Each kill takes one point straight from the linked wall, bypassing its Damage
                // checks, so a wall with health 3 needs three linked kills.
                pickleWall.GetComponent<EnemyStats>().health -= 1;
            }
            if (PlayerPrefs.GetInt("Shout") == 1)
            {
                AudioClip testAudioClip = Resources.Load("Ah") as AudioClip;
                AudioSource source = GameObject.Find("Main Camera").GetComponent<AudioSource>();
                source.volume = PlayerPrefs.GetFloat("VoiceoverVolume");
                source.PlayOneShot(testAudioClip);
            }
            // Indestructible and restart-on-death objects do not add to KillCount.
            if (!indestructible && !RestartOnDeath)
            {
                PlayerPrefs.SetInt("KillCount", PlayerPrefs.GetInt("KillCount")+1);
            }
            Debug.Log("Killed num. " + PlayerPrefs.GetInt("KillCount")+" at "+Time.fixedUnscaledTime + " named " + name);
            if (name.ToUpperInvariant().Contains("HEALER"))
            {
                PlayerPrefs.SetInt("HealerKillCount", PlayerPrefs.GetInt("HealerKillCount") + 1);
                Debug.Log("Killed healer number " + PlayerPrefs.GetInt("HealerKillCount"));
            }
            // Achievements are checked after the counters change, so they see the new totals.
            GameObject.Find("Main Camera").GetComponent<AchievementController>().CheckAchievements();
            if (this.gameObject.GetComponent<Win>() != null)
            {
                // The Win path slows time, fades this object, and disables each player's
                // PlayerStats and Fade so no player can die meanwhile. Fade with restartOnDeath
                // then calls Win.win when fully transparent.
                Time.timeScale = 0.2f;
                if (this.gameObject.GetComponent<Fade>() == null)
                    this.gameObject.AddComponent<Fade>();

                this.gameObject.GetComponent<Fade>().speed = 1.5f;
                GameObject[] players = new GameObject[2];
                players[0] = GameObject.Find("Main Camera").GetComponent<PlayerSearcher>().searchPlayer1();
                players[0].GetComponent<PlayerStats>().enabled = false;
                if (players[0].GetComponent<Fade>() != null)
                    players[0].GetComponent<Fade>().enabled = false;
                if(PlayerPrefs.GetInt("NumberOfPlayers") > 1)
                {
                    players[1] = GameObject.Find("Main Camera").GetComponent<PlayerSearcher>().searchPlayer2();
                    players[1].GetComponent<PlayerStats>().enabled = false;
                    if (players[1].GetComponent<Fade>() != null)
                        players[1].GetComponent<Fade>().enabled = false;
                }
                this.gameObject.GetComponent<Fade>().restartOnDeath = true;
                this.gameObject.GetComponent<Fade>().makeTransperent = true;
                // Only this component is removed, so the death path cannot run again while the
                // object stays to fade.
                DestroyImmediate(this);
            }
            else
            {
                if (!RestartOnDeath)
                    Destroy(gameObject);
                else
                {
                    // Fade at speed 3 with restartOnDeath records a Player 1 win and reloads the
                    // scene when done. Disabling this component stops Update from repeating the
                    // death path.
                    if (this.gameObject.GetComponent<Fade>() == null)
                        this.gameObject.AddComponent<Fade>();
                    this.gameObject.GetComponent<Fade>().speed = 3;
                    this.gameObject.GetComponent<Fade>().restartOnDeath = true;
                    this.gameObject.GetComponent<Fade>().makeTransperent = true;
                    enabled = false;
                }
            }
        }
	}
    //Shoots/Lives.
    void OnCollisionEnter(Collision col)
    {
        Damage(col.gameObject);
    }
    void OnTriggerEnter(Collider other)
    {
        // Triggers damage only an object tagged Player, while collisions reach Damage for any
        // object.
        if (this.gameObject.tag != "Player")
            return;

        Damage(other.gameObject);
    }
    private void Damage(GameObject gameObject)
    {
        // Only PlayerShot and Damager tags hurt, and such objects must carry a MoveProjectile
        // component.
        if (gameObject.tag == "PlayerShot" || gameObject.tag == "Damager")
        {
            if (indestructible)
            {
                Debug.Log("Can't be destroyed by destroy effect or damage.");
                // Hits on indestructible objects change nothing except a counter for names
                // containing HoloShield.
                if (name.Contains("HoloShield"))
                {
                    PlayerPrefs.SetInt("HoloShieldsAttacked", PlayerPrefs.GetInt("HoloShieldsAttacked") + 1);
                    Debug.Log("They resist your swords!");

                }
                else
                {
                    Debug.Log(name + " is a Pickle Wall.");
                }
                return;
            }
            // A hit lands when invincibility has run out or the projectile ignores it. Zero-damage
            // projectiles leave both health and the invincibility timer untouched.
            if (invincible <= 0 || gameObject.GetComponent<MoveProjectile>().ignoreInvincible)
            {
                //Invincibility.
                if(gameObject.GetComponent<MoveProjectile>().damage == 0)
                {
                    return;
                }
                // Each landed hit restarts the invincibility window, during which Update shows
                // invColor.
                invincible = invincabilityTime;
                health -= gameObject.GetComponent<MoveProjectile>().damage;
                if(gameObject.GetComponent<MoveProjectile>().ignoreInvincible)
                {
                    // A projectile that ignores invincibility spends its damage here, so it lands
                    // only once even if it keeps touching.
                    gameObject.GetComponent<MoveProjectile>().damage = 0;
                }
                if (gameObject.GetComponent<MoveProjectile>().particleOnDeath != null)
                {
                    Instantiate(gameObject.GetComponent<MoveProjectile>().particleOnDeath, gameObject.transform.position, gameObject.transform.rotation);
                }
                if (gameObject.GetComponent<MoveProjectile>().destroyOnHit || destroyProjectilesOnHit)
                {
                    Destroy(gameObject);
                }
                lifebar = GameObject.Find("LifebarE").GetComponent<Image>();
                lifebar.rectTransform.sizeDelta = new Vector2(health * lifebarMultiplier, 30);
                GameObject.Find("LifebarEBG").GetComponent<Image>().rectTransform.sizeDelta = new Vector2(maxHealth * lifebarMultiplier, 30);
                GameObject.Find("EnemyIcon").GetComponent<Image>().sprite = icon;
                if (MultiPhase || MultiPhaseAlt)
                {
                    UpdateLifebar();
                }
                lifebar.gameObject.GetComponent<Lifebar>().Flash();
            }
        }
    }
    /// <summary>
    /// Sizes the bar from current and maximum health, caching the name lookups. For multi-phase
    /// bosses it also colors the bar by phase group.
    /// </summary>
    public void UpdateLifebar()
    {
        if(lifebar == null)
        {
            lifebar = GameObject.Find("LifebarE").GetComponent<Image>();
        }
        lifebar.rectTransform.sizeDelta = new Vector2(health * lifebarMultiplier, 30);
        if (LifebarBG == null)
        {
            LifebarBG = GameObject.Find("LifebarEBG").GetComponent<Image>();
        }
        LifebarBG.rectTransform.sizeDelta = new Vector2(maxHealth * lifebarMultiplier, 30);
        if (EnemyIcon == null)
        {
            EnemyIcon = GameObject.Find("EnemyIcon").GetComponent<Image>();
        }
        EnemyIcon.sprite = icon;
        if (MultiPhase || MultiPhaseAlt)
        {
            float hue;
            float hue2;
            if (MultiPhase)
            {
                var phases = GetComponent<MultiPhaseBoss>();
                 // hue is the current group divided by the last group index: with 3 groups, group
                 // 0 gives 0, group 1 gives 0.5 and group 2 gives 1. hue2 is the same value for
                 // the next group.
                 hue = (phases.Phase/phases.AmountInPhase) / ((phases.Phases.Length / (phases.AmountInPhase) - 1f));
                 hue2 = ((phases.Phase / phases.AmountInPhase) + 1f) / ((phases.Phases.Length / (phases.AmountInPhase) - 1f));
            
            }
            else
            {
                var phases = GetComponent<MultiPhaseBossAlt>();
                 hue = (phases.NextPhase / phases.AmountInPhase) / ((phases.Phases.Length / (phases.AmountInPhase) - 1f));
                 hue2 = ((phases.NextPhase/phases.AmountInPhase)+1f) / ((phases.Phases.Length / (phases.AmountInPhase) - 1f));
            }
			// hue 0 gives cyan (0,1,1) and hue 1 gives red (1,0,0), keeping the bar's alpha.
			lifebar.color = new Color(hue, 1-hue, 1-hue, lifebar.color.a);
            if (LifebarBBG == null)
            {
                LifebarBBG = GameObject.Find("LifebarEBBG").GetComponent<Image>();
            }
            // The bar behind shows the next group's color at full width. After the last group hue2
            // exceeds 1, so that bar collapses to width 0.
            if (hue2 <= 1)
            {
                LifebarBBG.color = new Color(hue2, 1 - hue2, 1 - hue2, lifebar.color.a);
                LifebarBBG.rectTransform.sizeDelta = new Vector2(maxHealth * lifebarMultiplier, 30);
            }
            else
            {
                LifebarBBG.rectTransform.sizeDelta = new Vector2(0, 30);
            }
            lifebar.gameObject.GetComponent<Lifebar>().BaseColor = lifebar.color;
            lifebar.gameObject.GetComponent<Lifebar>().Flash();
        }
    }
}
