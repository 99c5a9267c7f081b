/*
 * Each frame, the camera moves part of the way toward the average of two goals, each 5 units ahead
 * in x and 12 back in z of the player or the ride, and it keeps its own height.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public Transform player;
    public Transform Ride;
    public float m_speed = 0.1f;

    private float horExtent;


	// Use this for initialization
	public void Start () {
	}

    // Update is called once per frame
    public void Update()
    {

        if (player.position.x > (transform.position.x - 5) && Ride.position.x > (transform.position.x - 5f))
        {
            // Each Lerp covers m_speed of the gap; for example, with camera x 0, player x 10, ride
            // x 20 and m_speed 0.1, the goals are 15 and 25, the Lerps give 1.5 and 2.5, and their
            // average is 2.
            var target = (Vector3.Lerp(transform.position, player.position - new Vector3(-5, 0, 12), m_speed) + (Vector3.Lerp(transform.position, Ride.position - new Vector3(-5, 0, 12), m_speed)))/2;
            target.y = transform.position.y;
            transform.position = target;
        }
        else if (PController.maxX.x <= player.transform.position.x)
        {
            var target = (Vector3.Lerp(transform.position, player.position - new Vector3(-5, 0, 12), m_speed) + (Vector3.Lerp(transform.position, Ride.position - new Vector3(-5, 0, 12), m_speed))) / 2;
            target.y = transform.position.y;
            target.z = -12;
            transform.position = target;
        }


    }
}
