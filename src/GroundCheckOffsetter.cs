/*
 * Each physics step, lowers the attached BoxCollider2D's y offset from -0.44 to -0.46 while the
 * owner stands on an enemy or either of two MovingPlatform2 flags is set. The parent's tag, Player
 * or Ride, selects which controller supplies onEnemy.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class GroundCheckOffsetter : MonoBehaviour {

    private new Collider2D collider2D;
    private bool onEnemyChecker;

    private bool onEnemyChecker2;
    // Use this for initialization
    void Start () {
        collider2D = this.GetComponent<BoxCollider2D>();
    }

    void FixedUpdate()
    {
        Ofsetter();
    }



    void Ofsetter()
    {
        // The owner's onEnemy is read every step.
        if (this.gameObject.transform.parent.CompareTag("Player"))
        {
            onEnemyChecker = this.GetComponentInParent<PController>().onEnemy;
        }
        else if (this.gameObject.transform.parent.CompareTag("Ride"))
        {
            onEnemyChecker = this.GetComponentInParent<PlayerPlatformerController>().onEnemy;
        }

        // If the parent has neither tag, onEnemyChecker keeps its last value, which starts as
        // false.
        if (MovingPlatform2.playerCanJumpPlatform || MovingPlatform2.rideOnAFuckinPlatform || onEnemyChecker)
        {
            collider2D.offset = new Vector2(0f, -0.46f);
        }
        else
        {
            collider2D.offset = new Vector2(0f, -0.44f);
        }
    }
    
}
