using UnityEngine;

public class SpecialScript : MonoBehaviour
{
    public PlayerScript characterScript;
    public AudioSource backgroundAudioChange;

    // Starting Ixvatec Stuff
	public Rigidbody2D projectile;
    // End Ixvatec Stuff

    // Starting Emiya Stuff
    public SpriteRenderer background;
    public Rigidbody2D cobaltTrapOne;
    public Rigidbody2D cobaltTrapTwo;
    public Rigidbody2D cobaltTrapThr;
    // End Emiya Stuff

    private Vector3 projTransform;

    public int characterID;
    private int currAttackID;

    private bool[] specialBools;
    public float iceMeter;
    private int musicnum;

	public void specialStart()
	{
        // Indices 0-3 mark each special condition as met, and index 4 is set only once all four
        // are.
        specialBools = new bool[5]; // last value is used for overall usage of EX special
        projTransform = new Vector3(0.0f, 0.0f, 0.0f);
	}

	public void specialUpdate()
	{
		// Specific to EX bar (only works once the EX flag is set)
		if (specialBools[4])
		{
			// The meter refills at 3 per second and is capped at 100. One 25-point burst takes
			// about 8.3 seconds to earn back.
			iceMeter += Time.deltaTime * 3.0f;
			if (iceMeter > 100.0f)
                iceMeter = 100.0f;
		}
	}

	public void specialReset()
	{
		// Emiya-specific stuff
		if (characterID == 1)
		{
			for (int i = 0; i < 5; i++)
				specialBools[i] = false;

			// Turn off the background effect
			background.enabled = false;

			// This is probably a really bad way of doing this
			if (musicnum == 0)
			{
				backgroundAudioChange.clip = (AudioClip)Resources.Load("Sounds/Music/Battle2");
				backgroundAudioChange.Play();
				musicnum = 1;
			}
			else if (musicnum == 1)
			{
				backgroundAudioChange.clip = (AudioClip)Resources.Load("Sounds/Music/Battle3");
				backgroundAudioChange.Play();
				musicnum = 2;
			}
			else if (musicnum == 2)
			{
				backgroundAudioChange.clip = (AudioClip)Resources.Load("Sounds/Music/Battle4");
				backgroundAudioChange.Play();
				musicnum = 3;
			}
			else if (musicnum == 3)
			{
				backgroundAudioChange.clip = (AudioClip)Resources.Load("Sounds/Music/Battle5");
				backgroundAudioChange.Play();
				musicnum = 4;
			}
			else if (musicnum == 4)
			{
				backgroundAudioChange.clip = (AudioClip)Resources.Load("Sounds/Music/Battle1");
				backgroundAudioChange.Play();
				musicnum = 0;
			}
		}
	}

	public void specialScript(int projNum)
	{
		if (characterID == 0)
		{
			// Starting getting all the transform values for the projectile
			projTransform.x = transform.position.x + 0.2f * characterScript.playerPort;
            projTransform.y = transform.position.y + 0.25f;
            // Every shot except the first spawns lower, at 0.1 above the player rather than 0.25.
            if (projNum != 0)
                projTransform.y = transform.position.y + 0.1f;
            projTransform.z = transform.position.z;

            // Getting the projectile prefab itself
            Rigidbody2D clonedbullet = Instantiate(projectile, projTransform, transform.rotation);

            // Specific check for if the special is the first one and if they are holding down the special button (to make a faster shot)
            if (projNum == 0 && (Input.GetButton("Special1") && characterScript.playerPort == 1 || Input.GetButton("Special2") && characterScript.playerPort == -1))
                clonedbullet.GetComponent<IxvatecShotScript>().setTraits(gameObject, characterScript.playerPort * 1.5f, projNum);
            else
                clonedbullet.GetComponent<IxvatecShotScript>().setTraits(gameObject, characterScript.playerPort, projNum);
		}
        if (characterID == 1)
        {
            // EX special usage check
            if (projNum == 0 && iceMeter >= 25.0f && specialBools[4] && (Input.GetButton("Special1") && characterScript.playerPort == 1 || Input.GetButton("Special2") && characterScript.playerPort == -1))
            {
                projNum = projNum + 3;
                iceMeter -= 25.0f;
            }

            // First trap, same projectile code as above, except it destroys any previous traps before instantiating
            if (projNum == 0)
            {
                // Each trap slot holds at most one live trap, so the previous one is destroyed
                // before replacing it.
                if (cobaltTrapOne != null)
                    Destroy(cobaltTrapOne.gameObject);
				projTransform.x = transform.position.x + 2.5f * characterScript.playerPort;
				// The first trap uses a fixed height, not the player's, so it always lands at the
				// same floor level.
				projTransform.y = -0.7f;
				projTransform.z = transform.position.z;

				Rigidbody2D clonedbullet = Instantiate(projectile, projTransform, transform.rotation);

				clonedbullet.GetComponent<CobaltTrapScript>().setTraits(gameObject, characterScript.playerPort, projNum);
				cobaltTrapOne = clonedbullet;
            }
            // Second trap, same code as well
            else if (projNum == 1)
            {
                if (cobaltTrapTwo != null)
                    Destroy(cobaltTrapTwo.gameObject);
                projTransform.x = transform.position.x + 2.0f * characterScript.playerPort;
                projTransform.y = 0.1f;
                projTransform.z = transform.position.z;

                Rigidbody2D clonedbullet = Instantiate(projectile, projTransform, transform.rotation);

                clonedbullet.GetComponent<CobaltTrapScript>().setTraits(gameObject, characterScript.playerPort, projNum);
                cobaltTrapTwo = clonedbullet;
            }
            // Third trap, same code here, too
            else if (projNum == 2)
            {
                if (cobaltTrapThr != null)
                    Destroy(cobaltTrapThr.gameObject);
                projTransform.x = transform.position.x + 0.1f * characterScript.playerPort;
                projTransform.y = transform.position.y + 0.5f;
                projTransform.z = transform.position.z;

                Rigidbody2D clonedbullet = Instantiate(projectile, projTransform, transform.rotation);

                clonedbullet.GetComponent<CobaltTrapScript>().setTraits(gameObject, characterScript.playerPort, projNum);
                cobaltTrapThr = clonedbullet;
            }
            // Burst, a projectile that stays put and is dependent on the opponent's position
            else if (projNum == 3)
            {
                // The burst spawns one unit under the opponent and is not tracked, so several can
                // coexist.
                projTransform.x = characterScript.getOpponentPosition().x;
                projTransform.y = characterScript.getOpponentPosition().y - 1.0f;
                projTransform.z = transform.position.z;

                Rigidbody2D clonedbullet = Instantiate(projectile, projTransform, transform.rotation);
                clonedbullet.GetComponent<CobaltTrapScript>().setTraits(gameObject, characterScript.playerPort, projNum);
            }
        }
	}

	public void specialScriptTwo(int val)
	{
		// Checking if EX bar can be done, using boolean flags
        if (characterID == 1 && !specialBools[val])
        {
            // Condition 3 only counts if the current attack has landed.
            if (val != 3 || characterScript.getAttackHit())
            {
                specialBools[val] = true;
                // Once all four conditions are set, the flags stay true until specialReset, so EX
                // starts only once per stock.
                specialBools[4] = checkSpecials(); // So that EX bar usage works out (last index of specialBools)
                if (specialBools[4])
                {
                    // Hitpause so the action doesn't suddenly occur, causes unnecessary deaths
                    characterScript.hitlag.Slowdown(2f);
                    backgroundAudioChange.clip = (AudioClip)Resources.Load("Sounds/Music/EmiyaEX");
                    backgroundAudioChange.Play();
                    iceMeter = 100.0f;
                    background.enabled = true;
                }
                else
                    characterScript.hitlag.Slowdown(0.3f);
            }
        }
	}

	private bool checkSpecials()
	{
		for (int i = 0; i < 4; i++)
			if (!specialBools[i])
				return false;
		return true;
	}
    
    private void setCharacterID(int setVal)
    {
        characterID = setVal;
    }
}
