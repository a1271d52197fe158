/*
 * Drives a projectile spawned for a player. setTraits chooses damage, hitstun, knockback, hit ID,
 * sound and animation from a type number, and trigger contact with an opposing player hands those
 * values to the owner's PlayerScript.ProjectileTrigger. A countdown in Update fires the trap
 * animation when it runs out. Type 2 is the exception: it first waits 2 seconds, then appears
 * above the opponent's x and falls at its stored speed. deleteThis destroys the object; nothing in
 * this class calls it.
 */
using UnityEngine;

public class CobaltTrapScript : MonoBehaviour
{
    [SerializeField] private Animator projAnimator;
    [SerializeField] private Rigidbody2D projectile;
    private GameObject projOwner;
    private float projPort;
    private float projDamage = 1.0f;
    private float projHitstun = -0.7f;
    private float projKBX = 0.5f;
    private float projKBY = 4.0f;
    private bool projHit = false;
    private int projID = 8;
    private int projSound = 14;

    /// <summary>
    /// Ten seconds by default; types 0, 1 and 3 keep this value, and type 2 shortens the first wait
    /// to 2.
    /// </summary>
    private float projTimer = 10.0f;
    private Vector3 newLocation;
    private Vector2 theSpeed;

    private Quaternion tempRotation;

    private bool damageHitbox = false;

    /// <summary>
    /// Holds the type given to setTraits, except that type 2 is stored as 6 until its delayed drop
    /// begins.
    /// </summary>
    private int projType;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    
    void Update()
    {
        projTimer -= Time.deltaTime;

        if(projTimer <= 0)
        {
            // Type 6 marks a pending drop. Changing it to 2 makes this branch run once: the blade
            // is placed at y 2.2 above the opponent, given the downward speed, and the timer
            // restarts at 10.
            if(projType == 6)
            {
                projType = 2;

                projAnimator.SetTrigger("BladeTrigger");
                newLocation.x = projOwner.GetComponent<PlayerScript>().getOpponentPosition().x;
                newLocation.y = 2.2f;
                newLocation.z = 0.0f;

                projectile.transform.position = newLocation;

                projectile.velocity = theSpeed;

                projTimer = 10.0f;
            }
            else
            {
                // While the timer stays at or below zero, this trigger is set again every frame.
                projAnimator.SetTrigger("TrapTrigger");
            }
        }
    }

    public void setTraits(GameObject owner, float ownerPort, int type)
    {
        projOwner = owner;
        projPort = ownerPort;

        projAnimator.SetInteger("TrapType", type);

        projType = type;

        if (type == 0)
        {
            projDamage = 1.0f;

            projHitstun = -0.75f;

            projKBX = 0.5f;
            projKBY = 4.0f;

            projID = 8;
            projSound = 14;
        }
        else if (type == 1)
        {
            projDamage = 1.0f;

            projHitstun = -1.0f;

            projKBX = -0.5f;
            projKBY = 3.0f;

            projID = 9;
            projSound = 14;
        }
        else if (type == 2)
        {
            projDamage = 1.0f;

            // Type 2 only stores its speed here; Update applies it after the 2-second wait.
            theSpeed = new Vector2(0.0f, -8.0f);
            projHitstun = -1.2f;

            projKBX = 0.5f;
            projKBY = 2.0f;

            projID = 10;
            projSound = 14;

            projTimer = 2.0f;
            projType = 6;
        }
        else if (type == 3)
        {
            projDamage = 3.0f;

            theSpeed = new Vector2(0.0f, 8.0f);
            projHitstun = -1.3f;

            projKBX = 0.5f;
            projKBY = 4.0f;

            projID = 8;
            projSound = 14;

            // Type 3 starts rising at once, at 8 units per second.
            projectile.velocity = theSpeed;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Skips targets on the owner's own port, any target whose invincibility flag is set,
            // and any whose invincibility timer is zero or more.
            if (other.gameObject.GetComponent<PlayerScript>().playerPort != projPort)
            {
                if (!other.gameObject.GetComponent<PlayerScript>().invincibility)
                {
                    if(other.gameObject.GetComponent<PlayerScript>().getInvincibilityTimer() < 0.0f)
                    {
                        projOwner.GetComponent<PlayerScript>().ProjectileTrigger(other, projDamage, projHitstun, projKBX, projKBY, projHit, projID, projSound);
                        // projHit is passed before it is set, so the first hit sends false and
                        // later hits send true.
                        projHit = true;

                        projAnimator.SetTrigger("TrapTrigger");

                        // Only projType 0, 1 or 2 reports to SpecialScript. A type 2 trap that
                        // hits while still stored as 6 does not report.
                        if(projType < 3)
                        {
                            projOwner.GetComponent<SpecialScript>().specialScriptTwo(projType);
                        }
                    }
                }
            }
        }
    }

    void deleteThis()
    {
        Destroy(this.gameObject);
    }
}
