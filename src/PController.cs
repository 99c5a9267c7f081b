/*
 * Builds the player's controller on top of PhysicsObject. The base FixedUpdate applies gravity,
 * moves the rigidbody, calls ComputeVelocity and then clears the buffered jump input.
 * ComputeVelocity picks the horizontal target and the jump takeoff from input and from the static
 * flags set by MovingPlatform2 and PhysicsObject. After the base step, FixedUpdate parents the
 * player to the ride when it stands close on top of a ride that is on a platform and allowed to
 * move, and unparents it otherwise. Trigger callbacks move the player by platform and enemy
 * displacements and start falling platforms.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PController : PhysicsObject {

    public float maxSpeed = 7f;

    public float jumpTakeOffSpeed = 7f;

    public float VyDropper = 1f;

    public bool iCanJump = true;

    public bool onEnemy;

    private EnemyTouchKill enemy;
    private MovingPlatform2 movingPlatform;
    private MovingPlatformHorizontalPusher movHorPush;

    public bool playerHorContact;

    /// <summary>
    /// maxX is static and reset in Awake. It holds the position with the largest x reached while
    /// moving.
    /// </summary>
    public static Vector3 maxX;

    private Collider2D PlayerCollider;

    public static bool isJumpedOnRide,
                      moving;

    public bool yDrop;

    AudioSource jumpSound;

    public int jumpCounter;

    [SerializeField]
    private Transform ride;

    private void Awake()
    {
        PlayerCollider = GetComponent<Collider2D>();
        maxX = new Vector3(0f, 0f, 0f);

        jumpSound = GetComponent<AudioSource>();
        // The player starts with no parent, so no platform or ride carries it yet.
        transform.parent = null;
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        //sets the player free for movement
        if (MovingPlatform2.rideOnAFuckinPlatform && PhysicsObject.playerOnRide) { //near the ride and platform

            // The player counts as on top of the ride when within 1.03 units vertically and 0.965
            // horizontally of its center. For example, a player at y 2.0 over a ride at y 1.0
            // differs by 1.0, which passes.
            if (Mathf.Abs(gameObject.transform.position.y - ride.position.y) < 1.03f) { //look for top collision
                if (Mathf.Abs(gameObject.transform.position.x - ride.transform.position.x) < 0.965f) { //look for side collision
                    
                    if(!PhysicsObject.rideCanMove) {
                        gameObject.transform.parent = null;
                    }
                    else {
                        // As a child of the ride, the player moves with the ride's transform.
                        gameObject.transform.SetParent(ride.transform);
                    }   
                }
                else {
                    gameObject.transform.parent = null;
                }
            }
            else {
                gameObject.transform.parent = null;
            }
        }
        else {
            gameObject.transform.parent = null;
        }
    }

    protected override void ComputeVelocity()
    {
        if (grounded || PhysicsObject.playerOnRide || !iCanJump) {
            iCanJump = true;
        }

        Vector2 move = Vector2.zero;

        // Only the sign of the axis is used, so the target speed is always plus or minus maxSpeed.
        // Unparenting stops a carrying platform or ride from adding its motion to the player's
        // own.
        if (CrossPlatformInputManager.GetAxisRaw("Horizontal") > 0f) {
            //things envolving a horizontal movical platform
            move.x = maxSpeed;

            //removes the player from the child transform of the platform
            gameObject.transform.parent = null;
        }
        else if(CrossPlatformInputManager.GetAxisRaw("Horizontal") < 0f) {
            move.x = -maxSpeed;

            //removes the player from the child transform of the platform
            gameObject.transform.parent = null;
        }

        if (iCanJump) {

            // Standing on a platform without the ride counts as grounded for the jump checks
            // below.
            if (MovingPlatform2.playerOnAFuckinPlatform && !MovingPlatform2.rideOnAFuckinPlatform)
            {
                grounded = true;
            }

            if (PhysicsObject.playerOnRide && MovingPlatform2.rideOnAFuckinPlatform) {
                MovingPlatform2.playerCanJumpPlatform = true;
            }


            //in here decide if you have to activate the boost for the jump

            //first thing is to check if both the player and the ride are on the top of a flattening platform thing
            //then the player has to be on the ride itself
            //finaly you have to press jump
            if (jumpPressed && PhysicsObject.playerOnRide
                && Mathf.Abs(gameObject.transform.position.y - ride.position.y) < 1.75f) { //look for top collision

                    // This is a jump from the ride, pressed while the player is within 1.75 units
                    // above it.
                    Debug.Log("j1");
                    //sound sfx
                    if (!SoundOnOff.sfxOff && !SoundOnOff.soundOff) {
                        jumpSound.PlayOneShot(jumpSound.clip, 0.1f);
                    }

                    //if both are top of a platfrom then do this:
                    if (MovingPlatform2.playerCanJumpPlatform && !MovingPlatform2.playerOnAFuckinPlatform) {
                       
                        Debug.Log("j2");

                        transform.parent = null;

                        // The 0.3 lift moves the player clear of the platform's top trigger before
                        // the reduced takeoff. For example, a takeoff speed of 7 becomes 6.
                        transform.position += new Vector3(0f, 0.3f, 0f);

                        velocity.y = jumpTakeOffSpeed - 1f;

                        grounded = false;

                        // The flags are cleared at once so later code in this step does not treat
                        // the player as still standing.
                        MovingPlatform2.playerCanJumpPlatform = false;
                        MovingPlatform2.playerOnAFuckinPlatform = false;
                    }
                    //only one is on a platform do this:
                    else {
                        
                        Debug.Log("j3");

                        // Full takeoff speed is used unless the player is parented to the ride, in
                        // which case it gets the lift and the reduced speed instead.
                        velocity.y = jumpTakeOffSpeed;
                        if (transform.parent == ride.transform) {

                            Debug.Log("1.51");
                         
                            transform.position += new Vector3(0f, 0.3f, 0f);

                            velocity.y = jumpTakeOffSpeed - 1f;

                        }
                        grounded = false;
                    }
            }
            //only the player is on a platfomr and yc
            else if (jumpPressed && MovingPlatform2.playerCanJumpPlatform) {
                if (!SoundOnOff.sfxOff && !SoundOnOff.soundOff) {
                    jumpSound.PlayOneShot(jumpSound.clip, 0.1f);
                }

              
                //this happens when the player is on the ground and the platform is level with the ground
                if (grounded) {
                    // When grounded beside a level platform, the player gets the lift and reduced
                    // speed. In mid-air, this branch sets no vertical velocity.
                    Debug.Log("3");
                    transform.position += new Vector3(0f, 0.3f, 0f);

                    velocity.y = jumpTakeOffSpeed - 1f;
                }
                else if(!grounded){
                    jumpCounter = 1;
                }

                PlayerPlatformerController.rideJumping = true;

                MovingPlatform2.playerCanJumpPlatform = false;
                MovingPlatform2.playerOnAFuckinPlatform = false;
                grounded = false;
            }
            else if (jumpPressed && grounded)
            {
                jumpCounter--;
                if (!SoundOnOff.sfxOff && !SoundOnOff.soundOff)
                {
                    jumpSound.PlayOneShot(jumpSound.clip, 0.1f);
                }

                // A plain ground jump gets the full takeoff speed. A jump off a platform gets a
                // 0.2 lift and one unit less speed.
                if (!MovingPlatform2.playerCanJumpPlatform) {
                    Debug.Log("2.5");

                    velocity.y = jumpTakeOffSpeed;
                    MovingPlatform2.playerCanJumpPlatform = false;
                    MovingPlatform2.playerOnAFuckinPlatform = false;
                }
                else { 
                    Debug.Log("2");

                    transform.position += new Vector3(0f, 0.2f, 0f);

                    velocity.y = jumpTakeOffSpeed - 1f;

                    MovingPlatform2.playerCanJumpPlatform = false;
                    MovingPlatform2.playerOnAFuckinPlatform = false;
                }
 
                grounded = false;

                MovingPlatform2.playerCanJumpPlatform = false;

                gameObject.transform.parent = null;
            }
            else if (jumpReleased && yDrop) {
                // Releasing jump while rising scales the upward velocity by VyDropper. With the
                // default of 1 nothing changes, and 0.5 would halve it.
                if(velocity.y > 0f) {
                    velocity.y = velocity.y * VyDropper;
                }
                else if (jumpReleased && yDrop && velocity.y > 0f) {
                    velocity.y = velocity.y * VyDropper;
                }

                grounded = false;
            }
        }

        // A player on a ride that is not on a platform is not treated as standing on one.
        if (PhysicsObject.playerOnRide && !MovingPlatform2.rideOnAFuckinPlatform)
        {
            MovingPlatform2.playerOnAFuckinPlatform = false;
        }

        // move.x is already plus or minus maxSpeed, the target speed.
        targetVelocity = move;
    }

    protected override void PlayerPlatformCompensator()
    {
        // The player is parented to the ride only when within 1 unit of it on both axes while the
        // platform flag is set.
        if(Mathf.Abs(transform.position.x - ride.position.x) < 1f && MovingPlatform2.playerOnAFuckinPlatform) { //look for side collision  
            if (Mathf.Abs(gameObject.transform.position.y - ride.position.y) < 1f) {
                transform.parent = ride;
            }
            else {
                transform.parent = null;
            }  
        }
        else {
            transform.parent = null;
        }
    }

    protected override void MaxDistance()
    {
        // The base Update calls this every frame. It records the whole position whenever the
        // horizontal axis is nonzero and x exceeds the stored maximum.
        if(Mathf.Abs(CrossPlatformInputManager.GetAxis("Horizontal")) > 0f) { 
            Vector3 temp = transform.position;

            if (maxX.x < temp.x) {
                maxX = temp;
            }
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "HorizontalPusher") {

            // HorizontalCompensator.playerFatCounter rises here and falls in OnTriggerExit2D, so
            // it counts the EnemyFat pushers currently touching the player. A HorizontalPusher is
            // expected to have a parent.
            if(collision.transform.parent.CompareTag("EnemyFat")) {
                HorizontalCompensator.playerFatCounter++;
            }

            playerHorContact = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "EnemyFat") {
            onEnemy = true;

            enemy = collision.gameObject.GetComponent<EnemyTouchKill>();

            Vector3 dis = enemy.GetComponent<EnemyTouchKill>().displacement;
            // The player follows the enemy's displacement, scaled by Time.deltaTime and 56.5.
            gameObject.transform.position += dis * Time.deltaTime * 56.5f;

            if (PhysicsObject.playerOnRide) {
                if(Mathf.Abs(gameObject.transform.position.x - ride.transform.position.x) < 0.98f) {
                    // A ride within 0.98 units horizontally is moved by the same amount, so the
                    // player and the ride stay together.
                    ride.transform.position += dis * 56.5f * Time.deltaTime;
                }
            }
        }
        if (collision.tag == "MovingPlatform") {
          
            movingPlatform = collision.GetComponent<MovingPlatform2>();

            Vector3 dis = movingPlatform.GetComponent<MovingPlatform2>().displacement;
            // The player copies the platform's step and rises an extra 0.002. For example, a
            // platform step of 0.02 up moves the player up 0.022.
            transform.position += dis + new Vector3(0f, 0.002f, 0f);

            if (movingPlatform.fallsWhenPlayerIsOn)
            {
                // A falling platform with no delay option starts at once. Otherwise its countdown
                // is started and runs in MovingPlatform2.FixedUpdate.
                if (!movingPlatform.fallsAfterAWhile && !movingPlatform.waitsBeforeMoving)
                {
                    movingPlatform.movesVertical = true;
                    movingPlatform.movesHorizontal = true;
                }
                else {
                    movingPlatform.startCountDown = true;
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // onEnemy is cleared when the player leaves any trigger, not only an EnemyFat one.
        onEnemy = false;

        if (collision.tag == "HorizontalPusher") {

            if (collision.transform.parent.CompareTag("EnemyFat"))
            {
                HorizontalCompensator.playerFatCounter--;
            }

            playerHorContact = false;
        }
    }

}
