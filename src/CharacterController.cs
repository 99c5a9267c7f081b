/*
 * Moves this object by writing its transform directly rather than through a rigidbody. Each
 * physics step slides it by horizontalVelocity while the raw horizontal axis is held and that
 * side's collision flag is false. A jump starts when a buffered press meets bottomCollision, and
 * the object is pulled down by gravity.y while bottomCollision is false. The collision flags are
 * static and nothing in this class sets them, so they stay false unless something outside sets
 * them. LateUpdate buffers the press, and FixedUpdate clears it once Jump has read it.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour {
    [SerializeField]
    public static bool rightCollision = false,
                       leftCollision = false,
                        topCollision = false,
                     bottomCollision = false,
                     onMovingPlatform = false,
                     grounded = false,
                     isJumping;

    public bool playerInputUsed;

    public Vector3 verticalVelocity,
                 horizontalVelocity,
                   jumpForce,
                jumpStartPosition,
                        gravity;

    public float divider;

    public static float horBuffer,
                          botBuffer,
                        botDivider;

    [SerializeField]
    protected float topBuffer;

    public LayerMask layermask;

    private float damper;

    public float time;

    public static Vector3 leftMovingPlatformCompensation,
                        rightMovingPlatformCompensation;

    private Vector3 temp;

    private bool jumpPressed;



    void Start () {
        isJumping = false;
        temp.y = gravity.y;
    }
	
	void FixedUpdate () {

        // Order matters: horizontal movement, then the jump arc, then the fall, and only after
        // these are the per-step flags cleared.
        MoveHorizontal();
        Jump();
        JumpNeutralizer();

        // Clearing these after the moves means each physics step starts with no grounded state, no
        // input used and no buffered jump press.
        grounded = false;
        playerInputUsed = false;
        jumpPressed = false;
    }

    void LateUpdate()
    {
        // A press holds for its frame only, so it is kept here for the next physics step.
        jumpPressed |= Input.GetButtonDown("Jump");
    }

    public void MoveHorizontal() {

        if (Input.GetAxisRaw("Horizontal") > 0 && rightCollision == false) {
            transform.position += horizontalVelocity * Time.deltaTime;
            playerInputUsed = true;

        }

        if (Input.GetAxisRaw("Horizontal") < 0 && leftCollision == false) {
            transform.position -= horizontalVelocity * Time.deltaTime;
            playerInputUsed = true;
        }
    }

    public void Jump() {

        // Starting the jump records where it began and sets the first rise from jumpForce. For
        // example, jumpForce.y = 10 with a fixed step of 0.02 gives 0.2 units per step.
        if (jumpPressed && bottomCollision == true) {
            time = 0f;
            jumpStartPosition.y = this.transform.position.y;
            verticalVelocity = Vector3.zero;
            isJumping = true;
            verticalVelocity.y = jumpForce.y * Time.fixedDeltaTime;
            damper = jumpForce.y;
        }

        if (isJumping == true) {
            time += Time.fixedDeltaTime;
        }

        if (isJumping == true) {
            temp.y = gravity.y;
            // Each step takes (sqrt(gravity.y * time / 2) - time / 2) * step off the rise. With
            // gravity.y = 9.8 and a step of 0.02 the first step removes (0.313 - 0.01) * 0.02 ≈
            // 0.006, and the second removes ≈ 0.0085. Because of the square root, gravity.y must
            // not be negative.
            verticalVelocity.y -= (Mathf.Sqrt((temp.y * time * .5f)) - 0.5f * time) * Time.fixedDeltaTime;
            this.transform.position += new Vector3(0f, verticalVelocity.y, 0f);   //sqaure root for velociy over time to decrease gravity, no need for gravity script
            onMovingPlatform = false;
        }           
    }

    public void SmoothJump(Vector3 velocityY) {
        // No time scaling is applied, so the caller passes a per-step displacement.
        transform.position += new Vector3(0f, velocityY.y, 0f);
    }

    public void JumpNeutralizer () {
        if (bottomCollision == false) {
            // gravity.y is used as a positive magnitude here, so the subtraction moves the object
            // down.
            this.transform.position += new Vector3(0f, -gravity.y * Time.deltaTime);
        }
    }

    public void Tolerator () {
    }
}
