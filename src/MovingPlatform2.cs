/*
 * Moves a platform away from startPosition along each enabled axis at moveSpeed per second,
 * turning back at moveDistance and again at the start. displacement records the move made in the
 * current step so riders can copy it. Trigger callbacks publish static flags that PController
 * reads to learn whether the player or the ride stands on a platform. Because these flags are
 * static, every platform shares them. Platforms with fallsWhenPlayerIsOn are set moving by
 * PController on contact, either at once or through the startCountDown timer checked in
 * FixedUpdate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class MovingPlatform2 : MonoBehaviour {

    public BoxCollider2D[] childCollider;

    /// <summary>
    /// These flags are shared by every platform instance, so any platform's trigger can set them
    /// and any platform's LateUpdate clears the player ones.
    /// </summary>
    public static bool playerOnAFuckinPlatform, //objects are static for the transmisibility
                                    rideOnAFuckinPlatform,
                                playerCanJumpPlatform,
                                    rideCanJumpPlatform;

    /// <summary>
    /// displacement is zeroed at the start of each FixedUpdate and built up in MovePlatform, so it
    /// equals exactly this step's movement.
    /// </summary>
    public Vector3 displacement = new Vector3(0f,0f,0f),
                 startPosition,
                   moveSpeed;

    [SerializeField]
    private Vector3 moveDistance = new Vector3(0f, 0f, 0f);

    public float buffer;

    public bool reverseVertical,
                reverseHorizontal,
                fallsWhenPlayerIsOn,
                fallsToInfinity,
                fallsAfterAWhile,
                waitsBeforeMoving,
                startCountDown,
                movesVertical,
                movesUp,
                movesHorizontal,
                movesRight,
                isCompensationOn;
    public float waitBeforeFall;

    private BoxCollider2D collider1;

    public float xVal = 0f,
                 yVal = 1f;

    private void Start()
    {
        // All turning points are measured from this position, which is captured once at Start.
        startPosition = transform.position;

        collider1 = GetComponent<BoxCollider2D>();
        // GetComponentsInChildren also returns the BoxCollider2D on this object itself, so
        // collider1 is in this array too.
        childCollider = GetComponentsInChildren<BoxCollider2D>();

        // The top collider becomes a thin strip 0.15 world units high. Dividing by localScale.y
        // converts that height to local size: with localScale.y = 0.5 the local height is 0.3,
        // which is still 0.15 in the world.
        collider1.size = new Vector2(collider1.size.x, (0.15f) / transform.localScale.y); //collision for the corners
        // An offset of 0.5 local units is the top edge of a unit box. The extra 0.1 / scale.y
        // lifts the strip 0.1 world units above that edge.
        collider1.offset = new Vector2(collider1.offset.x, 0.5f + (0.1f / transform.localScale.y)); //offset for the corners depending
    }

    void FixedUpdate()
    {
        displacement = Vector3.zero;

        // The countdown ticks once per physics step after contact. For example, waitBeforeFall = 1
        // with a step of 0.02 runs out after 50 steps.
        if (startCountDown) {
            waitBeforeFall -= Time.fixedDeltaTime;

            if ((waitBeforeFall <= 0f) && (fallsAfterAWhile)){
                // A platform set to fall after a while stops colliding when the timer runs out, so
                // it no longer holds anything up and its triggers stop firing.
                collider1.enabled = false;

               for(int i = 0; i < childCollider.Length; i++) {
                    // A collider whose transform has no parent is skipped. That is this object's
                    // own collider when the platform sits at the scene root.
                    if(childCollider[i].transform.parent != null)
                    {
                        childCollider[i].enabled = false;
                    }
                }

                movesVertical = true;
                movesHorizontal = true;
            }
            else if ((waitBeforeFall <= 0f) && waitsBeforeMoving){
                movesVertical = true;
                movesHorizontal = true;
            }
        }

        // MovePlatform runs after the countdown so a platform released this step already moves in
        // it.
        MovePlatform();
    }

    private void LateUpdate()
    {
        // The player flags are cleared once per frame, so only a fresh OnTriggerStay2D makes them
        // true again. The ride flags are reset only in OnTriggerExit2D.
        playerCanJumpPlatform = false;
        playerOnAFuckinPlatform = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") || collision.CompareTag("Ride")) {
            if (fallsWhenPlayerIsOn) {
                // Contact with a falling platform makes it head outward from its start, even if it
                // was returning.
                reverseVertical = false;
            }
        }

    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player") {
            playerOnAFuckinPlatform = true;
            playerCanJumpPlatform = true;
        }
        if (collision.tag == "Ride") {
            rideOnAFuckinPlatform = true;
            rideCanJumpPlatform = true;

            // A player carried by a ride on this platform counts as standing on it.
            if (PhysicsObject.playerOnRide) {
                playerOnAFuckinPlatform = true;
            }   
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player") {
            playerOnAFuckinPlatform = false;
            playerCanJumpPlatform = false;
        }
        else if (collision.tag == "Ride") {
            rideCanJumpPlatform = false;
            rideOnAFuckinPlatform = false;
        }

        // When the player or the ride leaves, a platform that falls on contact but does not fall
        // forever heads back toward its start.
        if (fallsWhenPlayerIsOn && !fallsToInfinity && (collision.CompareTag("Player") || collision.CompareTag("Ride"))) {
            reverseVertical = true;
            reverseHorizontal = true;
        }
    }


    void MovePlatform () {
        //vertical operation
        if (movesVertical) {
            if (movesUp) {            
                // Upward travel continues while within moveDistance and not returning. For
                // example, moveDistance.y = 2 and moveSpeed.y = 1 with a step of 0.02 takes 100
                // steps, and the platform may overshoot by up to one step before reversing.
                if (Mathf.Abs(startPosition.y - transform.position.y) <= moveDistance.y && !reverseVertical)
                {
                    displacement += new Vector3(0f, moveSpeed.y, 0f) * Time.fixedDeltaTime;
                    transform.position += new Vector3(0f, moveSpeed.y, 0f) * Time.fixedDeltaTime;                 

                    if (transform.position.y - startPosition.y >= moveDistance.y)
                    {
                        reverseVertical = true;
                    }
                }
                else if (reverseVertical) { 
                    displacement -= new Vector3(0f, moveSpeed.y, 0f) * Time.fixedDeltaTime;
                    transform.position -= new Vector3(0f, moveSpeed.y, 0f) * Time.fixedDeltaTime;
                    
                    // Reaching or passing the start turns the platform outward again.
                    if (transform.position.y <= startPosition.y) {
                        reverseVertical = false;
                    }
                }
            }
            else if (!movesUp) {
                if (Mathf.Abs(startPosition.y - transform.position.y) <= moveDistance.y && !reverseVertical)
                {
                    displacement -= new Vector3(0f, moveSpeed.y, 0f) * Time.fixedDeltaTime;
                    transform.position -= new Vector3(0f, moveSpeed.y, 0f) * Time.fixedDeltaTime;
                 
                    // A falling platform does not reverse at the bottom. Once it is past
                    // moveDistance with reverseVertical false, neither branch runs and it stays
                    // put until OnTriggerExit2D sets reverseVertical.
                    if ((startPosition.y - transform.position.y > moveDistance.y) && !fallsWhenPlayerIsOn){
                        reverseVertical = true;
                    }
                }
                else if (reverseVertical) {
                    displacement += new Vector3(0f, moveSpeed.y, 0f) * Time.fixedDeltaTime;
                    transform.position += new Vector3(0f, moveSpeed.y, 0f) * Time.fixedDeltaTime;
                    if (transform.position.y >= startPosition.y) {
                        // A falling platform that has climbed back to its start stops moving
                        // vertically and waits for the next contact.
                        if (fallsWhenPlayerIsOn) {
                            movesVertical = false;
                        }
                        reverseVertical = false;
                    }
                }
            }
        }            


        //horizontal operation
        if (movesHorizontal) {
            if (movesRight) {
                if (Mathf.Abs(startPosition.x - transform.position.x) <= moveDistance.x && !reverseHorizontal)
                {
                    displacement += new Vector3(moveSpeed.x, 0f, 0f) * Time.fixedDeltaTime;
                    transform.position += new Vector3(moveSpeed.x, 0f, 0f) * Time.fixedDeltaTime;

                    // As with vertical travel, a falling platform does not turn back at the far
                    // right end.
                    if ((transform.position.x - startPosition.x >= moveDistance.x) && !fallsWhenPlayerIsOn)
                    {
                        reverseHorizontal = true;
                    }
                }
                else if (reverseHorizontal) {
                    displacement -= new Vector3(moveSpeed.x, 0f, 0f) * Time.fixedDeltaTime;
                    transform.position -= new Vector3(moveSpeed.x, 0f, 0f) * Time.fixedDeltaTime;
                    if (transform.position.x <= startPosition.x) {
                        if (fallsWhenPlayerIsOn) {
                            // A falling platform that has returned to its start stops moving
                            // horizontally until it is touched again.
                            movesHorizontal = false;
                        }
                        reverseHorizontal = false;
                    }
                }
            }
            else if (!movesRight) {
                if (Mathf.Abs(startPosition.x - transform.position.x) <= moveDistance.x && !reverseHorizontal)
                {
                    displacement -= new Vector3(moveSpeed.x, 0f, 0f) * Time.fixedDeltaTime;
                    transform.position -= new Vector3(moveSpeed.x, 0f, 0f) * Time.fixedDeltaTime;
                    if ((startPosition.x - transform.position.x > moveDistance.x))
                    {
                        reverseHorizontal = true;
                    }
                }
                else if (reverseHorizontal) {
                    displacement += new Vector3(moveSpeed.x, 0f, 0f) * Time.fixedDeltaTime;
                    transform.position += new Vector3(moveSpeed.x, 0f, 0f) * Time.fixedDeltaTime;

                    if (transform.position.x >= startPosition.x) {                      
                        reverseHorizontal = false;
                    }
                }
            } 
        }
    }

}
