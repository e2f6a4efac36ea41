/*
 * Keeps a player's health, freeze slowdown, hit immunity and HUD bars. Start hides objects not
 * chosen for their slot, links the camera's NewerMove with the same playerNumber and sizes the
 * bars. Update then recovers speed, pushes it to NewerMove, tints the material, starts the death
 * fade and redraws the bars. Tagged damage sources subtract MoveProjectile damage, and Ice
 * triggers scale Speed down to a floor.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    public float health;
    float baseHealth;
    public float maxSpeed;
    const float SpeedRecoverySpeed = 0.1f;
    /// <summary>
    /// Current speed cap, kept between MaxFreeze * maxSpeed and maxSpeed; ice lowers it and Update
    /// restores it.
    /// </summary>
    float Speed;
    public float invincabilityTime;
    public Color invColor;
    public Color regColor;
    public int materialNumber = 0;
    /// <summary>
    /// Seconds of immunity left; it keeps falling below zero, and any value at or below zero lets
    /// damage through.
    /// </summary>
    float invincible = 0;

    public int ID;
    public int playerNumber = 1;
    public bool notAPlayer = false;
    public bool OnlyCheckActive = false;
    public bool NoDamage = false;

    public bool SpecificFirebar;
    public Image firebarBG;
    public Image firebar;

    const float lifebarMultiplier = 2;
    const float firebarMultiplier = 30;

    const float FreezeModifier = 0.5f;
    const float MaxFreeze = 0.5f;


    Image lifebar;
    bool Flashed = false;

    NewerMove newerMove;

    // Use this for initialization
    void Start()
    {
        Speed = maxSpeed;
        baseHealth = health;

        if (notAPlayer)
            return;
        // Hidden when ID is not the saved choice for this slot or the slot exceeds the player
        // count, e.g. playerNumber 2 with NumberOfPlayers 1.
        if (PlayerPrefs.GetInt("SelectedPlayer" + playerNumber) != ID || PlayerPrefs.GetInt("NumberOfPlayers") < playerNumber)
            gameObject.SetActive(false);
        else
        {
            if (notAPlayer)
                return;
            // These objects only need the selection check, so the component removes itself before
            // any bar or movement linking.
            if (OnlyCheckActive)
            {
                Destroy(this);
                return;
            }

            var moves = GameObject.Find("Main Camera").GetComponents<NewerMove>();

            // If several NewerMove components match, the last one wins.
            foreach (var move in moves)
            {
                if (move.playerNumber == playerNumber)
                {
                    move.maxSpeed = Speed;
                    newerMove = move;
                }
            }

            // Only player 1 sizes the shared HUD bars: width is value times multiplier and height
            // is 30, so health 50 gives a 100-wide life bar.
            if (playerNumber == 1)
            {
                lifebar = GameObject.Find("LifebarP").GetComponent<Image>();
                GameObject.Find("LifebarPBG").GetComponent<Image>().rectTransform.sizeDelta = new Vector2(health * lifebarMultiplier, firebarMultiplier);
                lifebar.rectTransform.sizeDelta = new Vector2(health * lifebarMultiplier, firebarMultiplier);
                if (!SpecificFirebar)
                    firebar = GameObject.Find("FirebarP").GetComponent<Image>();
                GameObject.Find("FirebarPBG").GetComponent<Image>().rectTransform.sizeDelta = new Vector2(gameObject.GetComponent<Fire>().rechargeTime * firebarMultiplier, firebarMultiplier);
                firebar.rectTransform.sizeDelta = new Vector2(gameObject.GetComponent<Fire>().rechargeTime * firebarMultiplier, firebarMultiplier);

            }

            if (SpecificFirebar)
            {
                firebarBG.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(gameObject.GetComponent<Fire>().rechargeTime * firebarMultiplier, firebarMultiplier);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Recovers 10% of maxSpeed per second: with maxSpeed 5, Speed climbs from 2.5 back to full
        // in five seconds, then is clamped.
        if (Speed < maxSpeed)
            Speed += maxSpeed * SpeedRecoverySpeed * Time.deltaTime;
        if (Speed > maxSpeed)
            Speed = maxSpeed;

        if (newerMove != null)
            newerMove.maxSpeed = Speed;

		// Red is lowered and green raised by FreezeModifier * (maxSpeed / Speed - 1), so Speed at
		// half of maxSpeed shifts them by 0.5. Outside immunity, regColor is also scaled by the
		// remaining health fraction.
		if (invincible > 0 && !NoDamage)
        {
            Material[] mats = gameObject.GetComponent<Renderer>().materials;
            mats[materialNumber].color = new Color(invColor.r - FreezeModifier * (maxSpeed / Speed-1), invColor.g + FreezeModifier * (maxSpeed / Speed-1), invColor.b + FreezeModifier * (maxSpeed / Speed - 1), mats[materialNumber].color.a);
            gameObject.GetComponent<Renderer>().materials = mats;

        }
        else if (!NoDamage)
        {
            Material[] mats = gameObject.GetComponent<Renderer>().materials;
            mats[materialNumber].color = new Color(regColor.r * (health / baseHealth) - FreezeModifier * (maxSpeed / Speed-1), regColor.g * (health / baseHealth) + FreezeModifier * (maxSpeed / Speed-1), regColor.b * (health / baseHealth) + FreezeModifier * (maxSpeed / Speed-1), mats[materialNumber].color.a);
            gameObject.GetComponent<Renderer>().materials = mats;
        }

        invincible -= Time.deltaTime;

        // The death sequence runs once, because it is skipped when a Fade already exists or when
        // the Cheater preference holds the fixed string.
        if (health <= 0)
        {
            if (PlayerPrefs.GetString("Cheater") != "78ddF3298VFFD@@fhf^d290" && gameObject.GetComponent<Fade>() == null)
            {
                gameObject.AddComponent<Fade>();
                gameObject.GetComponent<Fade>().speed = 3;
                gameObject.GetComponent<Fade>().SmartRestartOnDeath = true;
                gameObject.GetComponent<Fade>().makeTransperent = true;
                GameObject.FindGameObjectWithTag("Level").name = "DestroyMe";

                PlayerPrefs.SetInt("DeathCount", PlayerPrefs.GetInt("DeathCount") + 1);
				GameObject.Find("Main Camera").GetComponent<AchievementController>().CheckAchievements();
            }
        }
        // Any exception thrown while redrawing the bars is swallowed.
        try
        {
            if ((!notAPlayer && playerNumber == 1) || SpecificFirebar)
            {
                if (lifebar != null)
                    lifebar.rectTransform.sizeDelta = new Vector2(health * lifebarMultiplier, firebarMultiplier);

                // Width is (rechargeTime - rechargeValue) * 30, so rechargeTime 2 with
                // rechargeValue 0.5 draws 45.
                firebar.rectTransform.sizeDelta = new Vector2(gameObject.GetComponent<Fire>().rechargeTime * firebarMultiplier - gameObject.GetComponent<Fire>().rechargeValue * firebarMultiplier, firebarMultiplier);

                // Past full length the bar is capped, and Flashed makes it flash once per filling,
                // resetting when the bar drops below full.
                if (firebar.rectTransform.sizeDelta.x > gameObject.GetComponent<Fire>().rechargeTime * firebarMultiplier)
                {
                    firebar.rectTransform.sizeDelta = new Vector2(gameObject.GetComponent<Fire>().rechargeTime * firebarMultiplier, firebarMultiplier);
                    if (!Flashed)
                    {
                        firebar.gameObject.GetComponent<Lifebar>().Flash();
                    }
                    Flashed = true;
                }
                else
                    Flashed = false;
            }
        }
        catch{}
    }

    void OnCollisionStay(Collision col)
    {
        if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "EnemyShot" || col.gameObject.tag == "Damager")
        {
            if (col.gameObject.GetComponent<MoveProjectile>() != null)
            {
                // ignoreInvincible sources hit even while the immunity timer is running.
                if (invincible <= 0 || col.gameObject.GetComponent<MoveProjectile>().ignoreInvincible)
                {
                    if (!NoDamage)
                    {
                        health -= col.gameObject.GetComponent<MoveProjectile>().damage;
                        // Knockback of 800 along the source's negative right axis.
                        GetComponent<Rigidbody>().AddForce(col.gameObject.transform.right * -800);
                        invincible = invincabilityTime;
                        if (lifebar != null)
                            lifebar.gameObject.GetComponent<Lifebar>().Flash();
                        // Zeroing the damage stops continued contact from hitting again on later
                        // physics steps.
                        if (col.gameObject.GetComponent<MoveProjectile>().ignoreInvincible)
                            col.gameObject.GetComponent<MoveProjectile>().damage = 0;

                        if (col.gameObject.GetComponent<MoveProjectile>().particleOnDeath != null)
                        {
                            Instantiate(col.gameObject.GetComponent<MoveProjectile>().particleOnDeath, col.gameObject.transform.position, col.gameObject.transform.rotation);
                        }

                        if (col.gameObject.GetComponent<MoveProjectile>().destroyOnHit)
                            Destroy(col.gameObject);
                    }
                }
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "EnemyShot" || other.gameObject.tag == "Damager")
        {
            if (invincible <= 0 && !NoDamage && other.gameObject.GetComponent<MoveProjectile>() != null)
            {
                health -= other.gameObject.GetComponent<MoveProjectile>().damage;
                GetComponent<Rigidbody>().AddForce(other.gameObject.transform.right * -800);
                invincible = invincabilityTime;
                if (lifebar != null)
                    lifebar.gameObject.GetComponent<Lifebar>().Flash();
            }
        }
        if (other.gameObject.tag == "Ice")
        {
            Debug.Log("Freeze!");
            var slowing = other.GetComponent<SlowOnTouch>();
            if(slowing != null)
            {
                // Speed is multiplied by SlowFactor once per second of contact whatever the frame
                // rate, e.g. 0.5 halves it each second.
                Speed *= Mathf.Pow(slowing.SlowFactor, Time.deltaTime);
                // At the floor of half maxSpeed, further freezing drains one health point per
                // second instead.
                if (Speed < MaxFreeze * maxSpeed)
                {
                    Speed = MaxFreeze * maxSpeed;
                    if (lifebar != null)
                        lifebar.gameObject.GetComponent<Lifebar>().Flash();
                    health -= Time.deltaTime;

                    // True only on the step where health crosses from above zero to zero or below.
                    if(health + Time.deltaTime > 0 && health <= 0)
                    {
                        PlayerPrefs.SetInt("KilledByFreezer", 1);
                    }
                }
                if(newerMove != null)
                {
                    newerMove.maxSpeed = Speed;
                }
            }
            
        }
    }
}
