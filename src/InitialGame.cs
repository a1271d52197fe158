using UnityEngine;

public class InitialGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Sets a fixed 1288 by 538 window that is not fullscreen.
        Screen.SetResolution(1288, 538, false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
