/*
 * Base class for scripted movement. Subclasses set up in PlayerStart and fill targetVelocity in
 * PlayerMovement each Update. FixedUpdate adds gravity, takes x from targetVelocity and moves the
 * rigidbody in two passes: along the ground, then vertically. Each pass casts the body's shape,
 * shortens the step at the nearest hit and records grounded and groundNormal from hits whose
 * normal y exceeds minGroundNormalY. When specVol is set, y also comes from targetVelocity and
 * grounded is not cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhysicsObject : MonoBehaviour
{
    public float minGroundNormalY = .65f;
    public float gravityModifier = 1f;

    protected Vector2 targetVelocity;
    protected bool grounded;
    protected Vector2 groundNormal;
    protected Rigidbody2D rb2d;
    protected Vector2 velocity;
    protected ContactFilter2D contactfilter;
    /// <summary>
    /// Cast fills at most these 16 slots, so any contacts beyond 16 are ignored.
    /// </summary>
    protected RaycastHit2D[] hitBuffer = new RaycastHit2D[16];
    protected List<RaycastHit2D> hitBufferList = new List<RaycastHit2D>(16);
    protected bool specVol = false;

    protected const float minMoveDistance = 0.001f;
    /// <summary>
    /// This padding is added to each cast and subtracted from hit distances, so the body stops just
    /// short of surfaces.
    /// </summary>
    protected const float ShellRadius = 0.017f;

    float holdthis;

    void OnEnable()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // This changes a global Physics2D setting, affecting trigger hits for every query, not
        // just this object.
        Physics2D.queriesHitTriggers = false;
        contactfilter.useTriggers = false;
        contactfilter.SetLayerMask(Physics2D.GetLayerCollisionMask(gameObject.layer));
        contactfilter.useLayerMask = true;

        PlayerStart();
    }

    void Update()
    {
        PlayerMovement();
    }

    protected virtual void PlayerStart()
    {

    }

    protected virtual void PlayerMovement()
    {

    }

    public virtual void ApplyKnockback(float KBdamage, float KBhitstun, float KBX, float KBY, int KBcount)
    {

    }

    void FixedUpdate()
    {
        velocity += gravityModifier * Physics2D.gravity * Time.deltaTime;

        velocity.x = targetVelocity.x;
        if(specVol == true)
        {
            velocity.y = targetVelocity.y;
        }

        if(!specVol)
        {
            grounded = false;
        }

        Vector2 deltaPosition = velocity * Time.deltaTime;

        // This vector is perpendicular to the ground normal: (0,1) gives (1,0). The default zero
        // normal gives zero, so there is no horizontal motion until a ground hit sets
        // groundNormal.
        Vector2 moveAlongGround = new Vector2(groundNormal.y, -groundNormal.x);

        Vector2 move = moveAlongGround * deltaPosition.x;

        Movement(move, false);

        move = Vector2.up * deltaPosition.y;

        Movement(move, true);
    }

    void Movement(Vector2 move, bool yMovement)
    {
        float distance = move.magnitude;

        // Moves shorter than minMoveDistance skip the cast unless specVol is set.
        if(distance > minMoveDistance || specVol == true)
        {
            int count = rb2d.Cast(move, contactfilter, hitBuffer, distance + ShellRadius);
            hitBufferList.Clear();

            for(int i = 0; i < count; i++)
            {
                hitBufferList.Add(hitBuffer[i]);
            }

            for(int i = 0; i < hitBufferList.Count; i++)
            {
                Vector2 currentNorm = hitBufferList[i].normal;
                if(currentNorm.y > minGroundNormalY)
                {
                    grounded = true;
                    if (yMovement)
                    {
                        groundNormal = currentNorm;
                        // Zeroing x after storing the normal means a ground hit in the vertical
                        // pass only removes vertical velocity below.
                        currentNorm.x = 0;
                    }
                }

                float projection = Vector2.Dot(velocity, currentNorm);
                
                if(projection < 0)
                {
                    // Velocity is cancelled only against surfaces tagged floor; other hits still
                    // shorten the move distance.
                    if (hitBufferList[i].collider.gameObject.tag == "floor")
                    {
                        velocity -= projection * currentNorm;
                    }
                }

                float modifiedDistance = hitBufferList[i].distance - ShellRadius;
                // Keeps the smallest clearance among the hits, so a hit at 0.1 leaves 0.083 of
                // travel.
                distance = modifiedDistance < distance ? modifiedDistance : distance;
            }
        }
        // This is applied even when no cast ran, and then uses the full distance.
        rb2d.position = rb2d.position + move.normalized * distance;
    }

    
}
