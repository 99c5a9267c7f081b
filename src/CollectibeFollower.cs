/*
 * Keeps this object near center. With constantPosition, it sits at center plus difference every
 * frame; otherwise it only jumps when it falls more than followDistance behind or ahead on x.
 */
using UnityEngine;

public class CollectibeFollower : MonoBehaviour
{

    public Transform center;
    public float followDistance;
    public Vector3 difference;
    public bool constantPosition;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!constantPosition)
        {
            if (center.position.x - transform.position.x > followDistance)
            {
                // The object lands difference.x to the left of center; flipping the y sign keeps
                // it difference.y above center, as in the other branch.
                transform.position = center.position - new Vector3(difference.x, -difference.y, 0);
            }
            else if (center.position.x - transform.position.x < -followDistance)
            {
                transform.position = center.position + difference;
            }
        }

        if (constantPosition)
        {
            transform.position = center.position + difference;
        }
    }
}
