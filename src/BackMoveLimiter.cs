/*
 * Once this object is more than 2 units left of both the ride and the player, it is moved to the
 * camera's left screen edge, with y and z set to 0.
 */
using UnityEngine;

public class BackMoveLimiter : MonoBehaviour {

    [SerializeField]
    private Transform ride;
    [SerializeField]
    private Transform player;
    [SerializeField]
    private Camera mycam;

    private float horExtent;

    void Start () {
        mycam = FindObjectOfType<Camera>();
        // This is half the visible width in world units, because orthographic size is half the
        // height; for example, size 5 on a 1920x1080 screen gives about 8.9.
        horExtent = mycam.orthographicSize * Screen.width / Screen.height;
        ride = FindObjectOfType<PlayerPlatformerController>().transform;
        player = FindObjectOfType<PController>().transform;
    }


    void FixedUpdate()
    {
        
    }
    // Update is called once per frame
    void Update () {
		if (transform.position.x < ride.position.x - 2f)
        {
            if (transform.position.x < player.position.x - 2f)
            {
                transform.position = new Vector3(mycam.transform.position.x - horExtent, 0, 0);
            }
        }
	}
}
