/*
 * Each frame, copies the ride controller's static walking and jumping flags onto the attached
 * Animator's Walking and Jumping booleans, so the animation follows the ride's movement.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour {

    private Animator animator;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

        if (PlayerPlatformerController.rideWalking)
        {
            animator.SetBool("Walking", true);
        }else if (!(PlayerPlatformerController.rideWalking))
        {
            animator.SetBool("Walking", false);
        }


        if (PlayerPlatformerController.rideJumping)
        {
            animator.SetBool("Jumping", true);
        }else
        {
            animator.SetBool("Jumping", false);
        }
    }
}
