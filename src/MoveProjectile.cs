/*
 * Moves a projectile-like object and removes it after lifespan seconds, after travelling range
 * along local x, or on touching a non-player object. Flags choose the movement: a single force at
 * Start, a per-frame velocity along right, forward or up, a fixed leftward speed, or a per-frame
 * force. YMovement sets the whole velocity instead. Enemy-tagged projectiles scale their damage by
 * the saved Difficulty.
 */
using UnityEngine;

public class MoveProjectile : MonoBehaviour
{
	public float speed;
	public float lifespan = 1;
	public float range;
	public float damage;
	public bool damageOnly;
	public bool destroyOnHit;
	public bool destroyOnTouch;
    public bool destroyOnEnemy;
	public bool affectedByGravity;
    public bool AlwaysGoLeft;
    public bool AddForceMovement;
    public bool ignoreInvincible;
	public bool noMove;
    public bool ParticleOnTimeout;
    public bool OneShotMove;
    public bool IgnoreDifficulty;
    public bool FacingLeft;
    public bool FacingUp;
    public bool YMovement;
    public bool ZMovement;
    public GameObject particleOnDeath;
    public bool FreezeZ;
    public float BaseZ = 4242;
    public float FreezeDelay;

    float count;
	float startPos;

	void Start ()
	{
		if (gameObject.tag == "Enemy" && !IgnoreDifficulty)
		{
			// Difficulty 0, 1 and 2 give multipliers of 0.5, 1 and 1.5.
			damage *= (PlayerPrefs.GetInt ("Difficulty") * 0.5f) + 0.5f;
            
        }
		
		if (!damageOnly && !noMove)
		{
			if (affectedByGravity)
			{
				// For affectedByGravity objects this Start force replaces the right-facing
				// velocity that Update otherwise sets each frame.
				gameObject.GetComponent<Rigidbody>().AddForce(transform.right * speed);
			}

			// With noMove, startPos stays 0, so range is measured from local x 0.
			startPos = gameObject.transform.localPosition.x;
		}

		// 4242 marks BaseZ as unset; any other value set on the component is used as is.
		if (FreezeZ && BaseZ == 4242)
		{
			BaseZ = gameObject.transform.localPosition.z;
		}
		
		if (AlwaysGoLeft)
		{
			gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
		}

		if (OneShotMove)
		{
			// This removes only this component, leaving the object alive with no lifespan or range
			// checks.
			Destroy(this);
        }
	}
	
	void Update ()
	{
		// count only grows while damageOnly is off, so with damageOnly on, z freezes only when
		// FreezeDelay is 0 or below.
		if (FreezeZ && count >= FreezeDelay)
		{
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, BaseZ);
		}

		if (!damageOnly)
		{
			count += Time.deltaTime;
			if (count >= lifespan)
			{
                if (particleOnDeath != null && ParticleOnTimeout)
                {
                    Instantiate(particleOnDeath, gameObject.transform.position, gameObject.transform.rotation);
                }

				// Destroy takes effect at the end of the frame, so GetComponent<Portal> below
				// still works and the portal is removed from its controller's list.
				Destroy(gameObject);

				if (GetComponent<Portal>() != null)
				{
					GetComponent<Portal>().PortalControllerObject.GetComponent<PortalController>().Portals.Remove(gameObject);
				}
			}
			
			// The range check works in both directions: with range 3 and startPos 1, a local x at
			// or past 4, or at or below -2, destroys the object.
			if (gameObject.transform.localPosition.x - range >= startPos || gameObject.transform.localPosition.x + range <= startPos)
			{
				Destroy(gameObject);
			}

            if (YMovement)
            {
                Vector3 Dir;

                if (FacingLeft)
                {
                    Dir = transform.forward;
                }
                else if (FacingUp)
                {
                    Dir = transform.up;
                }
                else
                {
                    Dir = transform.right;
                }

                if (!ZMovement)
                {
                    // The two-argument Vector3 sets z velocity to 0. With ZMovement, all three
                    // axes follow Dir.
                    gameObject.GetComponent<Rigidbody>().velocity = new Vector3(Dir.x * speed, Dir.y * speed);
                }
                else
                {
                    gameObject.GetComponent<Rigidbody>().velocity = Dir * speed;
                }
                // YMovement returns here and skips every other movement branch.
                return;
            }
            
            if (!affectedByGravity && !noMove && !AddForceMovement)
			{
				// Only x speed is set; the current y velocity is kept, so gravity still acts
				// vertically. Later branches may overwrite x in the same frame.
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.right.x * speed, gameObject.GetComponent<Rigidbody>().velocity.y);
			}
			
			if (AddForceMovement)
			{
                if (!FacingLeft)
                {
                    // Multiplying by deltaTime * 60 keeps the push per second the same at any
                    // frame rate. At 60 fps it equals speed per frame. Without FacingLeft the
                    // force uses forward; with it, right.
                    gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * speed * Time.deltaTime * 60);
                }
                else
                {
                    gameObject.GetComponent<Rigidbody>().AddForce(transform.right * speed * Time.deltaTime * 60);
                }
			}
            else if (AlwaysGoLeft)
            {
                // Start zeroed the local rotation, and here x velocity is held at -speed.
                gameObject.GetComponent<Rigidbody>().velocity = new Vector3(-speed, gameObject.GetComponent<Rigidbody>().velocity.y);
            }
            else if (FacingLeft)
            {
                gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.forward.x * speed, gameObject.GetComponent<Rigidbody>().velocity.y);
            }
			else if (FacingUp)
			{
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.up.x * speed, gameObject.GetComponent<Rigidbody>().velocity.y);
			}
		}
	}


	void OnCollisionEnter(Collision col)
	{
		// The Player never destroys it, an Enemy only does with destroyOnEnemy, and any other
		// object does whenever destroyOnTouch is set.
		if (destroyOnTouch && col.gameObject.tag != "Player")
		{
			if (col.gameObject.tag != "Enemy" || destroyOnEnemy)
			{
                if (particleOnDeath != null)
                {
                    Instantiate(particleOnDeath, gameObject.transform.position, gameObject.transform.rotation);
                }

				Destroy(gameObject);
            }
		}
	}
}
