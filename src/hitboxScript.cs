using UnityEngine;

public class hitboxScript : MonoBehaviour
{
    /// <summary>
    /// Re-enabling the object also turns its collider back on, since the collider may have been
    /// switched off while the object was active.
    /// </summary>
    void OnEnable()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Every overlap is passed to the parent PlayerScript, which decides what counts as a hit.
        gameObject.GetComponentInParent<PlayerScript>().HitboxTrigger(other);
    }
}
