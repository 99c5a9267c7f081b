using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Kinematic mover: adds gravity, then moves along the ground and then vertically, each time with a
/// Rigidbody2D cast so it stops before colliders.
/// </summary>
public class PhysicsObject : MonoBehaviour {

    public float minGroundNormalY = 0.65f,
                 gravityModifier = 1f,
                 jumptimer = 0f;

    public Vector3 finalMovementVector;

    protected Vector2 targetVelocity;
    protected bool grounded,
                   fallJump,
                   jumpPressed,
                   jumpReleased;

    protected Vector2 groundNormal;
    protected Rigidbody2D rb2d;

    protected Vector2 velocity;

    protected ContactFilter2D contactFilter;
    protected BoxCollider2D usedCollider;
    public Collider2D[] resultColliders;
    public LayerMask layerMaske;

    protected RaycastHit2D[] hitBuffer = new RaycastHit2D[8];
    protected List<RaycastHit2D> hitBufferList = new List<RaycastHit2D>(8);

    private Vector3 temp = new Vector3(0f, 0f, 0f);

    public static bool playerOnRide;

    public static bool rideCanMove;
  
    [SerializeField]
    private const float minMoveDistance = 0.001f;
    [SerializeField]
    protected const float shellRadius = 0.01f;

    Transform yCheck;

    private void OnEnable() 
    {
        rb2d = GetComponent<Rigidbody2D>();
        yCheck = GetComponent<Transform>();
        usedCollider = GetComponent<BoxCollider2D>();
        contactFilter.useTriggers = false;
        // Hits only the layers this object's layer collides with in the physics settings, and
        // never triggers.
        contactFilter.SetLayerMask(Physics2D.GetLayerCollisionMask(gameObject.layer));
        contactFilter.useLayerMask = true;
    }

    protected void Start() {}

    private void Update()
    {
        MaxDistance();
        // A press or a release holds for its frame only, so it is kept here for the next physics
        // step.
        jumpPressed |= CrossPlatformInputManager.GetButtonDown("Jump");
        jumpReleased |= CrossPlatformInputManager.GetButtonUp("Jump");
    }

    protected virtual void ComputeVelocity() {}

    protected virtual void MaxDistance() {}

    protected virtual void MovePlatform() {}

    protected virtual void JumpBlocker() {}

    protected virtual void PlayerPlatformCompensator() {}

    protected virtual void FixedUpdate()
    {
            // Gravity builds up in velocity; the x part is replaced by the target speed on the
            // next line.
            velocity += gravityModifier * Physics2D.gravity * Time.fixedDeltaTime;

        velocity.x = targetVelocity.x;

        Vector2 deltaPosition = velocity * Time.fixedDeltaTime;

        Vector2 moveAlongGround = new Vector2(groundNormal.y, -groundNormal.x); //vector normal in the ground that moves in the same direction as the players

        // Horizontal steps follow the slope direction taken from the last ground normal.
        Vector2 move = moveAlongGround * deltaPosition.x; //delta position normalized x but as a directional vector

        Movement(move, false); //horizontal movement

        move = Vector2.up * deltaPosition.y; //delta postion vertical vector

        Movement(move, true); //vertical movement

        // Velocity for the next step is computed after this step's movement, so input shows up one
        // physics step later.
        JumpBlocker();

        targetVelocity = Vector2.zero;
        ComputeVelocity();
        jumpPressed = jumpReleased = false;

        // A 1 by 0.5 box 0.75 below the center checks for ground; grounded is cleared only after
        // 0.085 s without a hit, leaving a short window to still jump.
        resultColliders[0] = Physics2D.OverlapBox(transform.position - new Vector3(0f, 0.75f, 0f),
                                                                new Vector2(1f, 0.5f),
                                                                        Mathf.Atan2(0f, -1f) * Mathf.Rad2Deg, layerMaske);

        if (resultColliders[0] == null) {
           jumptimer -= Time.fixedDeltaTime;
            if(jumptimer <= 0) {
                grounded = false;
            }
        }
        else {
            jumptimer = 0.085f;
        }
    }

    private void Movement(Vector2 move, bool yMovement)
    {  
        float distance = move.magnitude; //distance the ball want to travers

        if(distance > minMoveDistance) { //if the distance is greater than the minimum required for movement

            var cast = rb2d.Cast(move, contactFilter, hitBuffer, distance + shellRadius); //returns the amount of collition made in the given angle with raycast 

            hitBufferList.Clear();

            for(int i=0; i<cast; i++) { //makes sure that each collition detectaded is put in list
                hitBufferList.Add(hitBuffer[i]);
            }

            for(int i=0; i<hitBufferList.Count; i++) { //cilces through all collitions detectaded
                Vector2 currentNormal = hitBufferList[i].normal;
                
                // Only a normal that points straight up counts as ground; any other hit clears
                // grounded, even a wall.
                if(currentNormal.y == 1) {              
                    grounded = true;

                    if (yMovement) {    
                        groundNormal = currentNormal;
                        currentNormal.x = 0;
                        
                    }                
                }
                else {
                    grounded = false;
                }

                float projection = Vector2.Dot(velocity, currentNormal); //compear the angles of the velocity of player and the normal given collition nmormal

                // Only the part of velocity going into the surface is removed, so the object
                // slides along it.
                if (projection < 0) {

                    velocity = velocity - projection * currentNormal; //orignal velocity for the movment of the player unaffected
                }

                // The move is cut to the nearest hit minus the shell gap, so it stops just short
                // of the surface.
                float modifyDistance = hitBufferList[i].distance - shellRadius; //new distance of movement of player
                distance = modifyDistance < distance ? modifyDistance : distance;
            }
        }

        finalMovementVector = move.normalized * distance;
        // Falls are capped at 0.065 units per physics step, so the casts cannot skip thin
        // colliders.
        if(finalMovementVector.y < -0.065f) {
            finalMovementVector.y = -0.065f;
        }
        rb2d.position = rb2d.position + (Vector2)finalMovementVector; //change platyers position by vector variable amont    
    }
}
