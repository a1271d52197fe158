/*
 * Positions and orients a one-off visual effect. effectTraits sets the Animator's effectNum to the
 * type, offsets the object by a per-type amount and sets z to -1. For types 1 and 15 the x offset
 * is scaled by playerPort, and flipX is toggled whenever playerPort is not 1. deleteThis destroys
 * the object.
 */
using UnityEngine;

public class EffectScript : MonoBehaviour
{

    private Vector3 newPos;
    
    // Start is called before the first frame update
    void Start()
    {
        newPos = new Vector3();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void effectTraits(int type, float playerPort)
    {
        gameObject.GetComponent<Animator>().SetInteger("effectNum", type);

        // Each branch rebuilds newPos from the current position, so for a type with no branch only
        // z is set and the position is never applied.
        newPos.z = -1.0f;

        

        if(type == 1)
        {
            newPos.y = gameObject.transform.position.y + 0.23f;
            // With playerPort 1 this moves the effect 0.2 right; with -1 it moves it 0.2 left.
            newPos.x = gameObject.transform.position.x + 0.2f * playerPort;

            gameObject.transform.position = newPos;
        }
        else if(type == 2)
        {
            newPos.y = gameObject.transform.position.y + 0.23f;
            newPos.x = gameObject.transform.position.x;
            gameObject.transform.position = newPos;

            // Type 2 starts flipped, so with a playerPort other than 1 the toggle below unflips
            // it.
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
        else if(type == 9)
        {
            newPos.y = gameObject.transform.position.y + 0.3f;
            newPos.x = gameObject.transform.position.x;

            gameObject.transform.position = newPos;
        }
        else if (type == 10)
        {
            newPos.y = gameObject.transform.position.y + 0.3f;
            newPos.x = gameObject.transform.position.x;

            gameObject.transform.position = newPos;
        }
        else if(type == 15)
        {
            newPos.y = gameObject.transform.position.y + 0.5f;
            newPos.x = gameObject.transform.position.x + 0.3f * playerPort;

            gameObject.transform.position = newPos;
        }

        // Any playerPort other than exactly 1, such as -1 or 2, reverses the current flip.
        if(playerPort != 1)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = !gameObject.GetComponent<SpriteRenderer>().flipX;
        }
    }

    void deleteThis()
    {
        Destroy(this.gameObject);
    }
}
