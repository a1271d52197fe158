/*
 * Moves a shot at a fixed velocity set by setTraits, rotated and mirrored to match its owner's
 * facing, and destroys it after 3 seconds. Update rewrites the rigidbody velocity every frame, so
 * physics does not change the path. On contact with a player of another port who is not
 * invincible, it reports through the owner's PlayerScript.ProjectileTrigger. It then hides its
 * collider and sprite until the timer removes it.
 */
using UnityEngine;

public class IxvatecShotScript : MonoBehaviour
{
    [SerializeField] private Rigidbody2D projectile;
    private GameObject projOwner;
    private float projPort;
    private float projDamage = 1.0f;
    private float projHitstun = 0.7f;
    private float projKBX = 1.0f;
    private float projKBY = 1.0f;
    private Vector2 theSpeed;
    private bool projHit = false;
    private int projID = 8;
    private int projSound = 14;

    private int airVer;

    private Vector3 tempScale;
    private Quaternion tempRotation;

    private float projtime = 3f;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces the serialized reference with the rigidbody on this object.
        projectile = gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        projectile.velocity = theSpeed;

        projtime -= Time.deltaTime;

        if(projtime < 0)
        {
            Destroy(this.gameObject);
        }
    }

    public void setTraits(GameObject owner, float ownerPort, float angle)
    {
        projOwner = owner;
        // Only the sign of ownerPort is kept for the port check. The raw value still scales speed,
        // rotation and mirroring, so -1 gives an x speed of -2 and a mirrored scale.
        projPort = Mathf.Sign(ownerPort);
        tempScale = new Vector3(ownerPort, 1.0f, 1.0f);
        

        // angle serves both as vertical speed and, multiplied by 22.5, as rotation in degrees. For
        // example, angle 1 with ownerPort 1 gives velocity (2, 1) and a 22.5-degree tilt.
        theSpeed = new Vector2(2.0f * ownerPort, angle);

        gameObject.transform.Rotate(0f, 0f, angle * 22.5f * ownerPort);

        gameObject.transform.localScale = tempScale;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (other.gameObject.GetComponent<PlayerScript>().playerPort != projPort)
            {
                if (!other.gameObject.GetComponent<PlayerScript>().invincibility)
                {
                    if(other.gameObject.GetComponent<PlayerScript>().getInvincibilityTimer() < 0.0f)
                    {
                        projOwner.GetComponent<PlayerScript>().ProjectileTrigger(other, projDamage, projHitstun, projKBX, projKBY, projHit, projID, projSound);
                        projHit = true;

                        // Turning off the collider stops further hits; the timer in Update
                        // destroys the object later.
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;

                        gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
            }
        }
    }
}
