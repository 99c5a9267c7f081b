/*
 * Acts as a trigger attached under a parent. It pushes anything staying inside it outward from the
 * parent along x at platformSpeed.x per second, and downward when the trigger sits below the
 * parent. Start takes platformSpeed from the parent's MovingPlatform2 unless manualSpeed is set.
 * Start also cancels the parent's scale on one axis so the pusher keeps its own size.
 */
using UnityEngine;

public class MovingPlatformHorizontalPusher : MonoBehaviour {

    public Vector3 platformSpeed;

    public bool manualSpeed,
                playerOnContact,
                usedAsSpeedDamper;

    public Vector3 temp;

    // Use this for initialization
    void Start () {

        // The inspector value is kept in temp so a manual speed survives the lookup below.
        temp = platformSpeed;

        if (!manualSpeed) {
            // Without manualSpeed, a MovingPlatform2 must exist on this object or one of its
            // parents.
            platformSpeed = gameObject.GetComponentInParent<MovingPlatform2>().moveSpeed;
        }

        Transform transform1 = transform.parent;
  
        
        if (manualSpeed) {
            platformSpeed = temp;
        }

        if(transform.localPosition.y >= -0.2f) {
            // Side pushers (local y at or above -0.2) undo the parent's x scale. For example, a
            // parent lossyScale.x of 4 gives localScale.x = 0.25, which is 1 again in the world.
            transform.localScale = new Vector2((1f / transform1.lossyScale.x), transform.localScale.y); //platform stays at the same scale as before
        }
        if (transform.localPosition.y < -0.2f)
        {
            transform.localScale = new Vector2(transform.localScale.x, (1f / transform1.lossyScale.y));
        }
    }
	
	void FixedUpdate () {
        // playerOnContact is cleared every step and set again only by OnTriggerStay2D.
        playerOnContact = false;
    }

    void LateUpdate()
    {
    }


    private void OnTriggerStay2D (Collider2D collision)
    {
        if (collision.tag == "Player") {
            playerOnContact = true;
        }

        if (transform.localPosition.x < 0f){ //present on the left hand side?
            // A pusher left of the parent's center pushes left. For example, platformSpeed.x = 2
            // with a step of 0.02 moves the collider 0.04 per step.
            collision.transform.position -= new Vector3(platformSpeed.x, 0f, 0f) * (Time.fixedDeltaTime);
            if ((collision.transform.parent != null) && (collision.transform.parent.CompareTag("Ride")) && (collision.transform.CompareTag("Player")))
            {
                // A player parented to a Ride is pushed back by half, so its net push here is half
                // the normal amount.
                collision.transform.position += new Vector3(platformSpeed.x, 0f, 0f) * (Time.fixedDeltaTime) / 2f;
            }

        }
        else if (transform.localPosition.x > 0f){ //present on the right hand side?
            collision.transform.position += new Vector3(platformSpeed.x, 0f, 0f) * (Time.fixedDeltaTime);
            if (collision.transform.parent != null && (collision.transform.parent.CompareTag("Ride")) && (collision.transform.CompareTag("Player")))
            {
                collision.transform.position -= new Vector3(platformSpeed.x, 0f, 0f) * (Time.fixedDeltaTime) / 2f;
            }
        }

        // Below the parent, the collider is pushed down by platformSpeed.y when that is positive,
        // and otherwise by a fixed 1.5 per second. Any collider is pushed, not only the player.
        if (transform.localPosition.y < 0f && !usedAsSpeedDamper){ // preset below the platform?
            if (platformSpeed.y > 0f) {
                collision.transform.position -= new Vector3(0f, platformSpeed.y, 0f) * (Time.fixedDeltaTime) * 1f;
            }
            else {
                collision.transform.position -= new Vector3(0f, 1.5f, 0f) * (Time.fixedDeltaTime) * 1f;
            }
        }
    }

    void OnTriggerExit2D (Collider2D collision)
    {
    }
}
