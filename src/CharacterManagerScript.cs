/*
 * Keeps one instance that survives scene loads, holding the character choice for each of two ports
 * and reachable through the static Instance.
 */
using UnityEngine;

public class CharacterManagerScript : MonoBehaviour
{
    public static CharacterManagerScript Instance { get; private set; }
    

    public int portOne;
    public int portTwo;

    private bool acceptingInput = true;

    void Awake()
    {
        // Only the first instance registers and persists; a later one is left alive but is not
        // stored.
        if(Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);    
        }
    }

    public void portOneSet(int val)
    {
        portOne = val;
    }

    public void portTwoSet(int val)
    {
        portTwo = val;
    }
}
