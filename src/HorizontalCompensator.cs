using UnityEngine;

public class HorizontalCompensator : MonoBehaviour {

    public Vector3 difference;
    public Vector3 temp;
    public static float playerFatCounter;
    public static float rideFatCounter;

    public HorizontalCompensator()
    {
        
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// A counter at exactly 2 means the body is inside two compensator triggers at once, which is
    /// treated as being crushed, one death however many steps and compensators see it. The counters
    /// are static and shared by every compensator.
    /// </summary>
    void FixedUpdate()
    {
        if ((playerFatCounter == 2 || rideFatCounter == 2) && !DeathCountdown.isDead)
        {
            DeathCountdown.isDead = true;
            LevelManager.deathCount++;
            Debug.Log("dead");
        }
        // The position is sampled before movement and the difference is taken in LateUpdate. That
        // difference is the negated step this platform moved, and it is subtracted from the rider
        // so the rider travels with it.
        temp = transform.position;
    }

    void LateUpdate()
    {
        difference = temp - transform.position;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            collision.transform.position -= difference;
        }
        if (collision.tag == "Ride")
        {
            collision.transform.position -= difference;
        }
    }

    /// <summary>
    /// The enter and exit events must pair up. Recorder zeroes the counters on scene changes.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            playerFatCounter++;
        }
        if (collision.tag == "Ride")
        {
            rideFatCounter++;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            playerFatCounter--;
        }
        if (collision.tag == "Ride")
        {
            rideFatCounter--;
        }
    }

}
