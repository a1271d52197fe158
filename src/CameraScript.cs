/*
 * After every Update call in a frame, it moves the camera toward the midpoint of the two fighters'
 * rigidbodies. The camera holds still while that midpoint stays within half a unit of its current
 * x. It then places two background objects at 70% of the camera's x, so they scroll more slowly
 * than the fighters.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    [SerializeField] private Rigidbody2D playerOne, playerTwo;
    [SerializeField] private GameObject background;
    [SerializeField] private GameObject regbackground;
    [SerializeField] private Camera cam;

    private Vector3 update;

    private float leftboundary;
    private float rightboundary;

    // Start is called before the first frame update
    void Start()
    {
        update = new Vector3();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        leftboundary = cam.transform.position.x - 0.5f;
        rightboundary = cam.transform.position.x + 0.5f;

        update.x = (playerOne.position.x + playerTwo.position.x) / 2.0f;

        // Outside the dead zone the camera goes to midpoint + 0.5, which puts the midpoint on the
        // left edge; for example, camera 0 and midpoint -1.2 give -0.7. If the gap is over 2, it
        // snaps to x 0 instead: -0.5 + 0.5.
        if (update.x < leftboundary)
        {
            if ((leftboundary - update.x) > 2)
            {
                update.x = -0.5f;
            }

            update.x += 0.5f;
        }
        else if (update.x > rightboundary)
        {
            if ((update.x - rightboundary) > 2)
            {
                update.x = 0.5f;
            }

            update.x -= 0.5f;
        }
        else
        {
            update.x = cam.transform.position.x;
        }
        
        update.z = -10.0f;
        update.y = 0.2f;

        cam.transform.position = update;

        // The backgrounds follow at 0.7 of the camera's x, so a camera at 2 puts them at 1.4.
        // Their z values of 10 and 11 keep the regular background behind the other.
        update.x *= 0.7f;
        update.y = 0.0f;
        update.z = 10.0f;

        background.transform.position = update;

        update.z = 11.0f;

        regbackground.transform.position = update;
    }
}
