/*
 * Whenever a HorizontalPusher trigger enters this trigger, the pusher's parent is moved to
 * startPosition.
 */
using UnityEngine;

public class MovingPlatformInfiniteLooper : MonoBehaviour {

    private GameObject platform;

    public Vector3 startPosition;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("HorizontalPusher")){

            Debug.Log("platform");
            // The entering pusher must have a parent, because that parent object is the one moved.
            platform = collision.transform.parent.gameObject;
            platform.gameObject.transform.position = startPosition;
        }

  


        
    }
}
