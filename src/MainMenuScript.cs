/*
 * Lets two players switch their character choice between 0 and 1 with their horizontal axes and
 * stores it in CharacterManagerScript.Instance. Each choice is shown as Crimson for 0 and Cobalt
 * otherwise. The axes are reset after each read to limit how fast a held direction repeats. The
 * second player's directions are reversed relative to the first, but with only two values both
 * directions toggle the same way.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    private float movexOne, movexTwo;
    /// <summary>
    /// Nothing in this class sets this to false, so input is read every frame.
    /// </summary>
    private bool acceptingInput = true;

    public Text textOne;
    public Text textTwo;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (acceptingInput)
        {
            movexOne = Input.GetAxisRaw("Horizontal");
            movexTwo = Input.GetAxisRaw("Horizontal2");

            // Adding or subtracting one and then wrapping cycles between 0 and 1: 1 + 1 wraps to 0
            // and 0 - 1 wraps to 1.
            if (movexOne > 0)
            {
                CharacterManagerScript.Instance.portOne += 1;
                if(CharacterManagerScript.Instance.portOne > 1)
                {
                    CharacterManagerScript.Instance.portOne = 0;
                }
            }
            else if (movexOne < 0)
            {
                CharacterManagerScript.Instance.portOne -= 1;
                if(CharacterManagerScript.Instance.portOne < 0)
                {
                    CharacterManagerScript.Instance.portOne = 1;
                }
            }

            if (movexTwo < 0)
            {
                CharacterManagerScript.Instance.portTwo += 1;
                if (CharacterManagerScript.Instance.portTwo > 1)
                {
                    CharacterManagerScript.Instance.portTwo = 0;
                }
            }
            else if (movexTwo > 0)
            {
                CharacterManagerScript.Instance.portTwo -= 1;
                if (CharacterManagerScript.Instance.portTwo < 0)
                {
                    CharacterManagerScript.Instance.portTwo = 1;
                }
            }

            // This zeroes the axes for the next frame, so a held direction cannot step the choice
            // on consecutive frames.
            Input.ResetInputAxes();
        }

        // Labels refresh every frame from the shared instance, so port values changed elsewhere
        // also appear.
        if (CharacterManagerScript.Instance.portOne == 0)
        {
            textOne.text = "Crimson";
        }
        else
        {
            textOne.text = "Cobalt";
        }

        if (CharacterManagerScript.Instance.portTwo == 0)
        {
            textTwo.text = "Crimson";
        }
        else
        {
            textTwo.text = "Cobalt";
        }
    }
}
