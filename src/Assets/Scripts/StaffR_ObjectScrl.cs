/*
 * Moves its object up 0.005 units each frame and destroys it once y reaches 1.52, so an object
 * starting at -1.52 lives 608 frames.
 */
using UnityEngine;

public class StaffR_ObjectScrl : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y
            + 0.005F, transform.position.z);
        if (transform.position.y >= 1.52F)
            Destroy(gameObject);
    }
}
