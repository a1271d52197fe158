using System.Collections.Generic;
using UnityEngine;

public class PlayerScript : PhysicsObject
{
	[SerializeField]
	// Player's riigidbody, should be attached with rigidbody component
	private Rigidbody2D player;   
	public SpecialScript uniqueScript;
    [SerializeField]
	// Opponent, used for hitstun calculations on character-based specials
	private PlayerScript opponent;   

    [SerializeField]
    // Animator, handles player animations, should be attached with animator component
    private Animator anim;
    [SerializeField]
    // Hitbox, handles trigger from defensive player
    private GameObject hitbox;
   
	[SerializeField]
	// Effect prefab
	private EffectScript effects;

    [SerializeField]
    // Player's breakbar, the value that directly influences hitstun
    private float breakbar = 0.0f;
	[SerializeField]
	// The side of the character. If 1, the player is located on the left site by default. 
	// If -1, the player is located on the right side by default.
	public float playerPort;

	// This flag is used to determine if the player can move. If true, the player can move left, right, or make attacks.

	[SerializeField]
	private bool canmove;

	
	// This flag is used to determine if the player should be forced to move in a certain direction. Should be used primarily for specific attacks.
	[SerializeField]
	private bool forcedMomentum = false;

	[SerializeField]
	// Forced momentum in the x and y directions.
	private float FMX;
	[SerializeField]
	private float FMY;

	// An array based on move status, to determine whether the player can do a move in the air.
	public bool[] AirOk;

	// When movement is in the air, keep track of x velocity since movement becomes slower in the air
	private float airMomentum = 0.0f;

	// Hitlag mechanic
	public TimeScript hitlag;

	// Determines if the player landed an attack, stopping animation
	protected bool attackHit = false;


    // Determines whether the current move after jump can be combo'ed into
	public bool cancelWindow = true;

	// Horizontal movement
	private float movex = 0.0f;

	// Vertical movement
	private float movey = 0.0f;

	// Hitstun duration counter
	private float hitstun = 0.0f;
	private float hitstunMax = 0.02f;
	private float oldHitstun;

	// Invincibility timer for projectile hits and neutral specials
	private float invincibilityTimer = 0.0f;

	// Blocking bools and timers
	private bool blocking = false;
	private float blockAmount = 3.0f;

	// Air dash mechanic, limited to once per jump at the moment
	private int airDashes = 1;

	// A counter to determine how many attacks have been placed on the opponent from one combo
	private int attackCount = 0;
	protected int attackID = 0;

	// List of how many times each move has hit an opponent
	private int[] stalingList;

	// Attack damage carried from hitbox trigger
	public float attackDamage = 0.0f;
	public float attackHitstun = 0.0f;
	public float attackKBX = 0.0f;
	public float attackKBY = 0.0f;

	// Invincibility toggle that can be toggled in countdown, extra, or when flashing
	public bool invincibility = false;

	private Vector2 startpos;

	// Handling audio effects
	private AudioSource audioData;
	public AudioClip[] audioList;

	// Counter keeping track of hit sound
	public int hitSound = 0;

	// Start is called before the first frame update
	protected override void PlayerStart()
	{
		// Initializing staling list and air options
		stalingList = new int[12];
		AirOk = new bool[] { true, true, true, true };

		// Getting audio sources
		audioData = GetComponent<AudioSource>();

		// Initializing audio list
		audioList = new AudioClip[20];
		audioList[0] = (AudioClip)Resources.Load("Sounds/SFX/DashStart");
		audioList[1] = (AudioClip)Resources.Load("Sounds/SFX/JumpStart");
		audioList[2] = (AudioClip)Resources.Load("Sounds/SFX/HitstunBreak");
		audioList[3] = (AudioClip)Resources.Load("Sounds/SFX/JumpStart");
		audioList[4] = (AudioClip)Resources.Load("Sounds/SFX/ShieldUp");
		audioList[5] = (AudioClip)Resources.Load("Sounds/SFX/ShieldBlock");
		audioList[6] = (AudioClip)Resources.Load("Sounds/SFX/DeathM");
		audioList[7] = (AudioClip)Resources.Load("Sounds/SFX/DeathF");
		audioList[8] = (AudioClip)Resources.Load("Sounds/SFX/JumpStart");
		audioList[9] = (AudioClip)Resources.Load("Sounds/SFX/JumpStart");
		audioList[10] = (AudioClip)Resources.Load("Sounds/SFX/Sword1");
		audioList[11] = (AudioClip)Resources.Load("Sounds/SFX/Sword2");
		audioList[12] = (AudioClip)Resources.Load("Sounds/SFX/Sword3");
		audioList[13] = (AudioClip)Resources.Load("Sounds/SFX/CobaltShot1");
		audioList[14] = (AudioClip)Resources.Load("Sounds/SFX/CobaltShot2");
		audioList[15] = (AudioClip)Resources.Load("Sounds/SFX/DPstart");
		audioList[16] = (AudioClip)Resources.Load("Sounds/SFX/DPrelease");
		audioList[17] = (AudioClip)Resources.Load("Sounds/SFX/Slash1");
		audioList[18] = (AudioClip)Resources.Load("Sounds/SFX/Slash2");
		audioList[19] = (AudioClip)Resources.Load("Sounds/SFX/Slash3");

		startpos = player.transform.position;

		uniqueScript.specialStart();
	}

	// Update is called once per frame
	protected override void PlayerMovement()
	{
		// Check if player is in hitstun
		if (hitstun < 0.0f)
		{
			// Reset attack triggers when out of hitstun and able to move
			if (canmove)
			{
				attackHit = false;
				cancelWindow = true;
			}

			// Reset horizontal movement on standing character
			movex = 0.0f;

			// Determine which vertical movement input is needed (depending on player)
			if (playerPort == 1)
				movey = Input.GetAxisRaw("Vertical");
			else
				movey = Input.GetAxisRaw("Vertical2");

			// Determine movex value
			if (!attackHit && grounded && canmove)
			{
				// Again, determine whether horizontal movement input is needed (depending on player)
				if (playerPort == 1)
					movex = Input.GetAxisRaw ("Horizontal");
				else
					movex = Input.GetAxisRaw ("Horizontal2");

				
				// Check whether character is supposed to be running or not
				if (movex > 0)
				{
					// Play dash sound when first starting
					if (!anim.GetBool("running"))
						audioData.PlayOneShot(audioList[0], 0.3f);
					anim.SetBool("running", true);
					anim.SetBool("walking", false);
					// Forward input runs at double speed, so targetVelocity.x is 2 times
					// playerPort. Backward input walks at 1.
					movex = movex * 2;
				}
				else if (movex < 0)
				{
					anim.SetBool("running", false);
					anim.SetBool("walking", true);
				}
				else
				{
					anim.SetBool("running", false);
					anim.SetBool("walking", false);
					movex = 0;
				}
			}

            // Check for blocking input
            if (!attackHit && Input.GetButton("Shield1") && grounded && playerPort == 1 && canmove)
            {
                // Blocking cannot start while blockAmount is at or below zero. After a shield
                // break it sits at -2, and at 1/6 per second it takes 12 seconds to reach 0.
                if (!blocking && blockAmount > 0.0f)
                {
					effectSound(4);
                    blocking = true;
                    movex = 0.0f;
                }
                if (blocking)
                    movex = 0.0f;
            }
            else
            {
                if (playerPort == 1)
                    blocking = false;
            }

            // Same, but for other port
            if (!attackHit && Input.GetButton("Shield2") && grounded && playerPort == -1 && canmove)
            {
                if (!blocking && blockAmount > 0.0f)
                {
					effectSound(4);
                    blocking = true;
                    movex = 0.0f;
                }
                if (blocking)
                    movex = 0.0f;
            }
            else
            {
                if (playerPort == -1)
                    blocking = false;
            }

            // Check for airdash
            if (Input.GetButtonDown("Shield1") && playerPort == 1 || Input.GetButtonDown("Shield2") && playerPort == -1)
			{
				// Can only do in air
				if (!grounded)
				{
					// Cannot do without performing move or being knockback'ed
					if (canmove || attackHit)
					{
						// Can airdash into airdash
						if (cancelWindow && airDashes >= 1)
						{
                            // Get direction of airdash
							if (playerPort == 1)
								movex = Input.GetAxisRaw ("Horizontal");
							else
								movex = Input.GetAxisRaw ("Horizontal2");


                            // If forward
                            if (movex > 0) 
							{
								anim.SetTrigger("Cancel");
								anim.SetTrigger("airdashF");
								airDashes--;
							}
							else if(movex < 0) // If in back
							{
								anim.SetTrigger("Cancel");
								anim.SetTrigger("airdashB");
								airDashes--;
							}
						}
					}
				}
			}

			// Check for attack input
			// Normal attack, back key must be pressed to do so, can be done in grounded and in the air
			if (Input.GetButtonDown("Normal1") && playerPort == 1 && !blocking)
			{
				// If cannot perform moves, lift this condition, like when knockback occurred
				if (canmove || attackHit)
				{
					// Check if player can cancel into attack (conditions will be different)
					if (cancelWindow)
					{
						// Cancel current animation
						anim.SetTrigger("Cancel");

                        // Reset flags
                        attackHit = false;
                        // canmove stays false until something outside this method sets it again.
                        // The attack can only be cancelled through cancelWindow or a landed hit.
                        canmove = false;
						forcedMomentum = false;
						
						// Directional check

						// Down direction
						movex = Input.GetAxisRaw ("Horizontal");
						// Only port 1 reads axes here; port 2 uses its own axes in the block
						// below.
						movey = Input.GetAxisRaw ("Vertical");
						if (movey < 0)
						{
							anim.SetTrigger("dtilt");
							attackID = 2;
						}
						// Neutral direction
						else if (movex == 0)
						{
							anim.SetTrigger("jab");
							attackID = 0;
						}
						// Forward direction
						else if (movex > 0)
						{
							anim.SetTrigger("ftilt");
							attackID = 1;
						}
						// Back direction
						else if (movex < 0)
						{
							anim.SetTrigger("btilt");
							attackID = 3;
						}
						// Aerial normals use IDs four above their grounded versions. An aerial
						// ftilt is 5, so grounded and aerial versions stale separately.
						if (!grounded)
							attackID += 4;
					}
				}
			}

			// Same thing, but for the other player port
			if (Input.GetButtonDown("Normal2") && playerPort == -1 && !blocking)
			{
				// If cannot perform moves, lift this condition, like when knockback occurred
				if (canmove || attackHit)
				{
					// Check if player can cancel into attack (conditions will be different)
					if (cancelWindow)
					{
						// Cancel current animation
						anim.SetTrigger("Cancel");

                        // Reset flags
                        attackHit = false;
                        canmove = false;
						forcedMomentum = false;
					
						// Directional check

						// Down direction
						movex = Input.GetAxisRaw ("Horizontal2");
						movey = Input.GetAxisRaw ("Vertical2");
						if (movey < 0)
						{
							anim.SetTrigger("dtilt");
							attackID = 2;
						}
						// Neutral direction
						else if (movex == 0)
						{
							anim.SetTrigger("jab");
							attackID = 0;
						}
						// Forward direction
						else if (movex > 0)
						{
							anim.SetTrigger("ftilt");
							attackID = 1;
						}
						// Back direction
						else if (movex < 0)
						{
							anim.SetTrigger("btilt");
							attackID = 3;
						}
						// Aerial normals use IDs four above their grounded versions, so grounded
						// and aerial versions stale separately.
						if (!grounded)
							attackID += 4;
					}
				}
			}

			// Special attack, back key must be pressed to do so, can be done in grounded and in the air
			if (Input.GetButtonDown("Special1") && playerPort == 1 && !blocking)
			{
				// If cannot perform moves, lift this condition, like when knockback occurred
				if (canmove || attackHit)
				{
					// Check if player can cancel into attack (conditions will be different)
					if (cancelWindow)
					{
						// Directional check
                        movex = Input.GetAxisRaw ("Horizontal");
                        movey = Input.GetAxisRaw ("Vertical");
                        if (movey < 0)
                        {
							// Check whether the special can be done in air or not
							if (AirOk[2])
							{
								// Reset trigger flags
								attackHit = false;
								forcedMomentum = false;

								// Cancel previous animation and set trigger for special animation
								anim.SetTrigger("Cancel");
								anim.SetTrigger("dspec");
								attackID = 10;
							}
                        }
                        // Neutral direction
                        else if (movex == 0)
                        {
							// Check whether the special can be done in air or not
							if (AirOk[0])
							{
								// Reset trigger flags
								attackHit = false;
								forcedMomentum = false;

								// Cancel previous animation and set trigger for special animation
								anim.SetTrigger("Cancel");
								anim.SetTrigger("nspec");
								attackID = 8;
							}
                        }
                        // Forward direction
                        else if (movex > 0)
                        {
							// Check whether the special can be done in air or not
							if (AirOk[1])
							{
								// Reset trigger flags
								attackHit = false;
								forcedMomentum = false;

								// Cancel previous animation and set trigger for special animation
								anim.SetTrigger("Cancel");
								anim.SetTrigger("fspec");
								attackID = 9;

								// Reset movex velocity for special usage
								movex = 0;
							}
                        }
                        // Back direction
                        else if (movex < 0)
                        {
							// Check whether the special can be done in air or not
							if (AirOk[3])
							{
								// Reset trigger flags
								attackHit = false;
								forcedMomentum = false;

								// Cancel previous animation and set trigger for special animation
								anim.SetTrigger("Cancel");
								anim.SetTrigger("bspec");
								attackID = 11;

								// Reset movex velocity for special usage
								movex = 0;
							}
                        }
						// Reset movex velocity for special usage
						movex = 0;
					}
				}
			}

			// Same thing again, but for the other player port
			if (Input.GetButtonDown("Special2") && playerPort == -1 && !blocking)
			{
				// If cannot perform moves, lift this condition, like when knockback occurred
				if (canmove || attackHit)
				{
					// Check if player can cancel into attack (conditions will be different)
					if (cancelWindow)
					{
						// Directional check
                        movex = Input.GetAxisRaw ("Horizontal2");
                        movey = Input.GetAxisRaw ("Vertical2");
                        if (movey < 0)
                        {
							// Check whether the special can be done in air or not
							if (AirOk[2])
							{
								// Reset trigger flags
								attackHit = false;
								forcedMomentum = false;

								// Cancel previous animation and set trigger for special animation
								anim.SetTrigger("Cancel");
								anim.SetTrigger("dspec");
								attackID = 10;
							}
                        }
                        // Neutral direction
                        else if (movex == 0)
                        {
							// Check whether the special can be done in air or not
							if (AirOk[0])
							{
								// Reset trigger flags
								attackHit = false;
								forcedMomentum = false;

								// Cancel previous animation and set trigger for special animation
								anim.SetTrigger("Cancel");
								anim.SetTrigger("nspec");
								attackID = 8;
							}
                        }
                        // Forward direction
                        else if (movex > 0)
                        {
							// Check whether the special can be done in air or not
							if (AirOk[1])
							{
								// Reset trigger flags
								attackHit = false;
								forcedMomentum = false;

								// Cancel previous animation and set trigger for special animation
								anim.SetTrigger("Cancel");
								anim.SetTrigger("fspec");
								attackID = 9;
							}
                        }
                        // Back direction
                        else if (movex < 0)
                        {
							// Check whether the special can be done in air or not
							if (AirOk[3])
							{
								// Reset trigger flags
								attackHit = false;
								forcedMomentum = false;

								// Cancel previous animation and set trigger for special animation
								anim.SetTrigger("Cancel");
								anim.SetTrigger("bspec");
								attackID = 11;
							}
                        }
					}
				}
			}
			
			// Check for jump input
			if (movey > 0 && grounded && (canmove || attackHit) && cancelWindow)
			{
				// Reset trigger flags
				canmove = false;
				attackHit = false;
				forcedMomentum = false;

				// Cancel previous animation and set trigger for jump animation
				anim.SetTrigger("Cancel");
				anim.SetTrigger("jump");
			}
		}

		else
		{
			// Player in hitstun
			forcedMomentum = false;

			// Reset horizontal movement calculation
			movex = 0;
		}

		// Apply variables to actual movement vectors
		if (grounded)
			targetVelocity.x = movex * playerPort;
		else
			// Momentum check for airborne attacks
			targetVelocity.x = airMomentum;

        // Forced momentum can be applied here
        // This should be used for moves like Ixvatec's DP or Fhren's nspecial
		if (forcedMomentum)
		{
			// Allows for character-specific special effects outside of normal movement
			specVol = true;

			// Taking FMX input and making it affected by playerport
			airMomentum = FMX * playerPort;
				
			// FMX will never be used so modification does not need to happen
			targetVelocity.x = airMomentum;
			// velocity.y is overwritten every frame while forced momentum is on, so gravity has no
			// effect until it is turned off.
			velocity.y = FMY;
			targetVelocity.y = FMY;
		}
		else
		{
			// Allows for character-specific special effects outside of normal movement
			specVol = false;
		}

        // Set animator variables for animation purposes
        anim.SetBool("IsGrounded", grounded);
		anim.SetFloat("yVelocity", velocity.y);


		// Hitstun counter
		oldHitstun = hitstun;
		hitstun -= Time.deltaTime;

		// Drain hitstun faster when grounded
		if (grounded)
			hitstun -= Time.deltaTime;
		
		// Invincibility counter
		invincibilityTimer -= Time.deltaTime;

		// Blocking setup
		if (blocking)
		{
			// Deplete block timer while being Block'ed
			blockAmount -= Time.deltaTime;

			// Check for shield break
			if (blockAmount < 0.0f)
			{
				blocking  = false;
				// A shield break sets the shield negative, so blocking stays locked out for a
				// recovery period longer than a normal drain.
				blockAmount = -2.0f;
			}
		}
		else
		{
			// Regen block timer slowly
            blockAmount += Time.deltaTime / 6;
			// Shield regenerates at one sixth of real rate and is capped at the 3-second maximum
			// it started with.
			if (blockAmount > 3.0f)
				blockAmount = 3.0f;
		}
		
		// Set animator variable for blocking
		anim.SetBool("blockAnim", blocking);

		// Reset invincibility timer and extra trigger flags when out of hitstun
		if (oldHitstun > 0.0f && hitstun < 0.0f)
		{
			anim.ResetTrigger("Cancel");
			createEffect(9);

			invincibilityTimer = 0.8f;
			audioData.PlayOneShot(audioList[2], 0.15f);
		}

		// Sets animator variable for hitstun animation
		anim.SetFloat("hitstunTimerAnim", hitstun);

		// Calls the unique script depending on the character
		uniqueScript.specialUpdate();
	}

	// Reset staling counter when out of hitstun
	private void cleanStaling()
	{
		for (int i = 0; i < 12; i++)
			stalingList[i] = 0;
		attackCount = 0;
	}

	// Assumes that all knockback is calculated prior
	public override void ApplyKnockback(float KBdamage, float KBhitstun, float KBX, float KBY, int KBcount)
	{
		// Create Effect
		createEffect(10);

		// Apply KB traits
		breakbar += KBdamage;
		forcedMomentum = false;
		// Breakbar is capped at 255, which caps the breakbar part of hitstun at (255+72)*0.02 =
		// 6.54 times the factor.
		if (breakbar > 255.0f)
			breakbar = 255.0f;
		// Hitstun grows with accumulated breakbar and shrinks by 16 per staling count, then scales
		// by the move's hitstun factor. Example: breakbar 50, count 2, factor 1 gives
		// (50+72-32)*0.02 = 1.8 seconds.
		hitstun = ((breakbar + 72.0f - 16.0f*KBcount) * 0.02f) * KBhitstun;

		// A negative hitstun factor means a fixed duration, ignoring breakbar and staling. For
		// example, -0.5 gives exactly 0.5 seconds.
		if (KBhitstun < 0.0f)
			hitstun = KBhitstun * -1.0f;

		// High staling counts can push the formula to zero or below, so every hit still stuns for
		// at least 0.1 seconds.
		if (hitstun < 0.1f)
			hitstun = 0.1f;

		// Set animator variables for knockback
		anim.SetTrigger("Cancel");
		anim.SetFloat("hitstunTimerAnim", hitstun);

		// hitstunMax records the full length of this stun so readers can show remaining stun as a
		// fraction.
		hitstunMax = hitstun;
		
		targetVelocity.x = KBX;
		velocity.y = KBY;
		airMomentum = KBX;
		// Knockback always launches, even from the ground, so that airMomentum, not stick input,
		// drives x.
		grounded = false;

		movex = 0.0f;
		movey = 0.0f;

		// Air options reset so the player is able to do airdodges
		ResetAirOk();

		// Prevents animator bug that occurs if triggers are not reset
		ResetMoveTriggers();
	}

	// Function that handles hits on the hitbox trigger
	public void HitboxTrigger(Collider2D other)
	{
		// Checks for player object only.

		if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<PlayerScript>().playerPort !=playerPort && !other.gameObject.GetComponent<PlayerScript>().invincibility && other.gameObject.GetComponent<PlayerScript>().getInvincibilityTimer() < 0.0f)
		{
			// Check for block
			if (other.gameObject.GetComponent<PlayerScript>().isBlocking())
			{
				// Absorb damage with block
				other.gameObject.GetComponent<PlayerScript>().damageBlock(attackDamage/10.0f);

				// Restart visual animations so the opponent can continue being pressured
				hitlag.Slowdown(0.12f);

				// Block SFX
				audioData.clip = audioList[5];
				audioData.Play();

				// Disable hitbox until swing ends
				hitbox.GetComponent<BoxCollider2D>().enabled = false;
			}
			else
			{
				// Clear out staling counters when out of hitstun
				if (other.gameObject.GetComponent<PlayerScript>().getHitstun() < 0.0f)
					cleanStaling();

				// Increment staling counter
				if (!attackHit)
				{
					// Staling indexes by attackID, which runs 0 to 11. Normals are 0-3 grounded
					// and 4-7 aerial, and specials are 8-11, so stalingList must hold 12 entries.
					stalingList[attackID]++;
					// attackCount grows by the running count of this move, not by 1. A move used a
					// third time in one combo adds 3, so the total after three uses is 1+2+3 = 6.
					attackCount += stalingList[attackID];
				}

				// Hit sounds
				audioData.clip = audioList[hitSound];
				audioData.Play();

				// Disable hitbox until swing ends
				hitbox.GetComponent<BoxCollider2D>().enabled = false;

				// Visual animations
				hitlag.Slowdown(0.12f);

				// Damaging the other player, including hitstun and staling. Staling will multiply to total hitstun on the opponent.
				attackHit = true;
				// Knockback x is mirrored by the attacker's port so it always pushes away from the
				// attacker's default side.
				other.gameObject.GetComponent<PlayerScript>().ApplyKnockback(attackDamage, attackHitstun, attackKBX*playerPort, attackKBY, attackCount);
			
				// Cancel opponent's animations
				other.gameObject.GetComponent<Animator>().SetBool("hitstun", true);
			}
		}
	}

	// Projectile trigger that passes values in projectile script (HitTrigger instead uses local variables, but accesses directly from the hitbox)
	public void ProjectileTrigger(Collider2D other, float projDamage, float projHitstun, float projKBX, float projKBY, bool projHit, int projID, int projSound)
	{
		// Unlike HitboxTrigger, this does not check tag, port or invincibility; the projectile
		// must filter targets first.
		if (other.gameObject.GetComponent<PlayerScript>().isBlocking())
		{

			// Damaging shield instead of player
			other.gameObject.GetComponent<PlayerScript>().damageBlock(projDamage/10.0f);
			hitlag.Slowdown(0.12f);

			audioData.clip = audioList[5];
			audioData.Play();
		}
		else
		{
			// Clear out staling counters when out of hitstun
			if (other.gameObject.GetComponent<PlayerScript>().getHitstun() < 0.0f)
				cleanStaling();

			// Increment staling counter
			if (!projHit)
			{
				// projID shares the 0-11 staling table with melee attackIDs.
				stalingList[projID]++;
				attackCount += stalingList[projID];
			}

			// Hit sounds
			audioData.clip = audioList[projSound];
			audioData.Play();

			// Visual animations
			hitlag.Slowdown(0.12f);

			// Damaging the other player, including hitstun and staling. Staling will multiply to total hitstun on the opponent. 
            other.gameObject.GetComponent<PlayerScript>().ApplyKnockback(projDamage, projHitstun, projKBX*playerPort, projKBY, attackCount);
		}
	}

	// Various getter functions

	// Hitstun counter
	public float getHitstun()
	{
		return hitstun;
	}

	// Player's breakbar
	public float getBreak()
	{
		return breakbar;
	}

	// Hitstunmax
	public float getHitstunMax()
	{
		return hitstunMax;
	}

	// Invincibility timer after knockback
	public float getInvincibilityTimer()
	{
		return invincibilityTimer;
	}

	// Blockstun timer and cooldown
	public float getBlockTimer()
	{
		// Check for negative values and clear them if there are any
		if (blockAmount > 0.0f)
			return blockAmount;
		else
			return 0.0f;
	}

	public bool isBlocking()
	{
		return blocking;
	}

	// Clear shield health depending on attack damage received
	public void damageBlock(float damage)
	{
		blockAmount -= damage;
	}

	// Reset player to starting position
	public void ResetPlayer()
	{
		// Consistency in start position
		player.transform.position = startpos;
		
		// Just a bunch of flags being reset, nothing really interesting happens here
		breakbar = 0.0f;
		// Both fighters restart with 0.5 seconds of stun so neither can act immediately after the
		// reset.
		hitstun = 0.5f;
		hitstunMax = 0.5f;
		movex = 0.0f;
		movey = 0.0f;
		velocity.x = 0.0f;
		velocity.y = 0.0f;
		targetVelocity.x = 0.0f;
		targetVelocity.y = 0.0f;
		airMomentum = 0.0f;
		grounded = true;
		canmove = true;
		forcedMomentum = false;

		// Resets character specials
		uniqueScript.specialReset();
	}

	// Boundaries
	void OnTriggerEnter2D(Collider2D coll)
	{
		// If falling outside the boundary, hitpause with a "KO" sound effect
		if (coll.gameObject.tag == "losingBoundary")
		{
			// A KO resets both fighters, including the opponent, and leaves a 2-second hitstop.
			hitlag.Slowdown(2.0f);
            audioData.clip = audioList[6];
            audioData.Play();
			ResetMoveTriggers();
			opponent.ResetMoveTriggers();
			ResetPlayer();
            opponent.ResetPlayer();
		}
	}

	// Handles air options depending on whether the player is grounded or not. This allows for simple check of all four special directions.
	public void CheckAirOk(int moveVal)
	{
		// Checks if the player is grounded or not
		if (!grounded)
		{

			// Each air special can be used once per airtime. AirOk is cleared here and restored
			// only by ResetAirOk.
			AirOk[moveVal] = false;

		}
		else
		{
			// So that player is not able to do a special move on the ground in air animation
			grounded = false;
		}
	}

	// All options are reset to true since the player is grounded/new
	public void ResetAirOk()
	{
		for (int i = 0; i < 4; i++)
			AirOk[i] = true;

		// Reset airdash when grounded/new
        airDashes = 1;
	}

	// Prevents animator bug
	public void ResetMoveTriggers()
	{
		// Resets animator variables
		anim.ResetTrigger("jab");
		anim.ResetTrigger("ftilt");
		anim.ResetTrigger("dtilt");
		anim.ResetTrigger("btilt");
		anim.ResetTrigger("nspec");
		anim.ResetTrigger("fspec");
		anim.ResetTrigger("dspec");
		anim.ResetTrigger("bspec");
	}

	// General sound effect for animations
	public void effectSound(int soundID)
	{
		audioData.PlayOneShot(audioList[soundID], 1.0f);
	}

	// Animator integrations
	public int getAttackID()
	{
		// Returns attack ID
		return attackID;
	}

	public bool getAttackHit()
	{
		// Returns whether an attack has connected
		return attackHit;
	}
	public Vector3 getOpponentPosition()
	{
		// Returns Vector3 position
		return opponent.transform.position;
	}

	// Animation jumpsquat function
	void jump()
	{
		// Air array reset
		ResetAirOk();
		
		// Cancel animation
		anim.ResetTrigger("Cancel");
		anim.ResetTrigger("jump");

		// Jump sound effect
		effectSound(1);
		
		// Reset animator values
		anim.SetBool("running", false);
		anim.SetBool("walking", false);

		// Character port added on at the end
		if (playerPort == 1)
			movex = Input.GetAxisRaw ("Horizontal");
		else
			movex = Input.GetAxisRaw ("Horizontal2");
	
		// Sets value to momentum
		airMomentum = movex*playerPort;

		// Running check
		if (movex > 0)
			airMomentum = airMomentum * 2;

		// Get horizontal movement before jumping
		targetVelocity.x = movex*playerPort;
		// Reset trigger flags for this frame
		attackHit = false;
		forcedMomentum = false;

		// Jump velocity. Target velocity for y does not seem to be used at the moment.
		velocity.y = 3.5f;
		targetVelocity.y = 3.5f;

		// Does not spawn in animation if character becomes grounded in jumpsquat
		grounded = false;
	}

	// Double checks if character is grounded or not
	void setGrounded(bool isGrounded)
	{
		grounded = isGrounded;
	}
    
    void createEffect(int type)
    {
        EffectScript shown = Instantiate(effects, transform.position, transform.rotation); // Creating the effect
        shown.effectTraits(type, playerPort);
    }    
}
