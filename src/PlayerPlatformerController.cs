/*
 * Drives a PhysicsObject body from horizontal and jump input and tracks where it stands against a
 * separate Player transform. ComputeVelocity turns the raw Horizontal axis into a target speed of
 * plus or minus maxSpeed and picks one of three jump cases. JumpBlocker compares this body's
 * position with Player's to set playerOnRide and rideCanMove, and it raises the death flag when
 * this body sits just above Player. Trigger callbacks shift the body, and sometimes Player, by the
 * displacement of an overlapping enemy or moving platform. The static flags rideWalking,
 * rideJumping and butHead expose this state to other components.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerPlatformerController : PhysicsObject
{

   EnemyTouchKill enemy;
   public Vector3 fmv;
   public MovingPlatform2 movingPlatform;
   public bool onEnemy;
   
   private AudioSource jumpSound;
   
   private bool collisionTrigger;
   /// <summary>
   /// True while horizontal input is held and rideCanMove allows movement, false otherwise; it is
   /// rewritten on every velocity computation.
   /// </summary>
   public static bool rideWalking;
   /// <summary>
   /// Set true on each jump; nothing in this class sets it back to false.
   /// </summary>
   public static bool rideJumping;
   /// <summary>
   /// Static, so it survives scene loads, which is why Awake resets it.
   /// </summary>
   public static bool butHead;

   

  
  
   

   public float maxSpeed = 7;
   public float jumpTakeOffSpeed = 7;
   /// <summary>
   /// Factor applied to upward speed when jump is released with yDrop set; for example, 0.5 turns 7
   /// into 3.5, and the default of 1 leaves the speed unchanged.
   /// </summary>
   public float VyDropper = 1f;
   [SerializeField] private Transform Player;
   /// <summary>
   /// rideCanMove is cleared once the horizontal offset to Player reaches this value and set again
   /// only within xAttach, so offsets between the two leave it as it was.
   /// </summary>
   [SerializeField] private float xDetach = 3f;
   [SerializeField] private float xAttach = 0.1f;
   [SerializeField] private float yDeatch;
   [SerializeField] private float yAttach;
   public Collider2D groundCheck;


  public bool yDrop;
   
   public bool iCanJump;
   private bool isWalking;
   private SpriteRenderer spriteRenderer;
   private Collider2D rideCollider;

   
   private void Awake()
   {
      spriteRenderer = GetComponent<SpriteRenderer>();
      
      butHead = false;

      rideCollider = GetComponent<Collider2D>();

      jumpSound = GetComponent<AudioSource>();

      // Unparents Player so it no longer follows this object's transform and only moves when code
      // places it.
      Player.transform.parent = null;
   }
   
   protected override void FixedUpdate()
   {
      base.FixedUpdate();
      // Copied after the base step, so it holds the movement vector that step produced.
      fmv = finalMovementVector;
      
   }


   

 

   protected override void ComputeVelocity()
   {

      // iCanJump is true only during this method, because the last step clears it again.
      if (grounded || playerOnRide)
      {
         iCanJump = true;
      }

      Vector2 move = Vector2.zero;



      // Without rideCanMove neither branch runs, so move.x stays 0 and rideWalking is set false.
      if (CrossPlatformInputManager.GetAxisRaw("Horizontal") > 0 && rideCanMove)
      {
         move.x = maxSpeed;

         rideWalking = true;

      }


      else if (CrossPlatformInputManager.GetAxisRaw("Horizontal") < 0 && rideCanMove)
      {

         move.x = -maxSpeed;

         
         rideWalking = true;


      }


      else
      {
         rideWalking = false;

      }

      // Checked in priority order: a ground jump, then a jump off a platform, then a cut of upward
      // speed on release. playerOnRide blocks both kinds of jump.
      if (jumpPressed && grounded && !playerOnRide)
      {

         // The sound plays only when neither the sound nor the sfx flag is set.
         if (!SoundOnOff.sfxOff && !SoundOnOff.soundOff)
         {
               jumpSound.PlayOneShot(jumpSound.clip, 0.6f);
         }

         rideJumping = true;
         
         velocity.y = jumpTakeOffSpeed;
         grounded = false;

         
      }

      else if (jumpPressed && MovingPlatform2.rideOnAFuckinPlatform && !playerOnRide)
      {

         if (!SoundOnOff.sfxOff && !SoundOnOff.soundOff)
         {
               jumpSound.PlayOneShot(jumpSound.clip, 0.6f);
         }

         rideJumping = true;
         // Lifts the body 0.3 before taking off and clears the platform flag, so this branch
         // cannot run again until that flag is set again.
         transform.position += new Vector3(0, 0.3f, 0);
         velocity.y = jumpTakeOffSpeed;
         MovingPlatform2.rideOnAFuckinPlatform = false;
         grounded = false;

      }


      else if (jumpReleased && yDrop)
      {
         
         // Only upward speed is scaled, so releasing jump while falling leaves the fall unchanged.
         if (velocity.y > 0)
         {

            velocity.y = velocity.y * VyDropper;

         }

         grounded = false;
      }

      

      // move.x already equals plus or minus maxSpeed, the target speed.
      targetVelocity = move;

      iCanJump = false;

   }

   /// <summary>
   /// Both offsets are this body minus Player. playerOnRide is set true first and cleared when
   /// Player is too far. For example, with Player 2.2 above, yyy is -2.2: that drops the ride off a
   /// platform's -2 limit but keeps it when rideOnAFuckinPlatform allows -2.5. The ride is also
   /// dropped when the horizontal offset exceeds 2.
   /// </summary>
   protected override void JumpBlocker()
   {

      playerOnRide = true;

      float yyy = transform.position.y - Player.position.y;
      
      float xxx = transform.position.x - Player.position.x;

      

      if (Mathf.Abs(xxx) <= xAttach)
      {
         rideCanMove = true;
      }

      if (MovingPlatform2.rideOnAFuckinPlatform)
      {
         if (yyy <= -2.5f || Mathf.Abs(xxx) > 2f)
         {
               playerOnRide = false;
         }
      }
      else
      {
         if (yyy <= -2f || Mathf.Abs(xxx) > 2f)
         {
               playerOnRide = false;
         }
      }
     


      if (Mathf.Abs(xxx) >= xDetach)
      {
            rideCanMove = false;
      }

      

      

      // This body lies 0.2 to 1.03 above Player and within 0.3 of it sideways, so the death and
      // butHead flags are set.
      if (yyy > 0.2 && yyy <= 1.03f && Mathf.Abs(xxx) < 0.3f)
      {

         DeathCountdown.isDead = true;

         butHead = true;

         

         

         // Progress is reported only for a signed-in user, at 100 percent, and the callback only
         // logs whether it succeeded.
         if (PlayGamesPlatform.Instance.localUser.authenticated)
         {
            
            PlayGamesPlatform.Instance.ReportProgress(
               "ACHIEVEMENT_ID_PLACEHOLDER",
               100.0,
               (bool success) =>
               {

                  Debug.Log("1 " + success);
                  return;
               });
         }
      }





   }

   


   private void OnTriggerStay2D(Collider2D collision)
   {
      if (collision.tag == "EnemyFat")
      {
         onEnemy = true;
         enemy = collision.GetComponent<EnemyTouchKill>();

         Vector3 fatHands = enemy.GetComponent<EnemyTouchKill>().displacement;

        var st = Time.deltaTime;
        
        Debug.Log(st);
        Debug.Log(Time.fixedDeltaTime);

         // Inside trigger callbacks deltaTime equals the fixed step, so at the default 0.02 the
         // enemy's displacement is scaled by 1.13 per call.
         transform.position += fatHands * Time.deltaTime * 56.5f;

         if (playerOnRide)
         {
            // Player is carried along only while riding and within 0.98 of this body horizontally.
            if (Mathf.Abs(transform.position.x - Player.transform.position.x) < 0.98f)
            {
                
               Player.transform.position += fatHands * Time.deltaTime * 56.5f;
            
               
            }
         }

      }

      if (collision.tag == "MovingPlatform")
      {
         movingPlatform = collision.GetComponent<MovingPlatform2>();
         Vector3 movPosX = movingPlatform.GetComponent<MovingPlatform2>().displacement;

         // Adds the platform's displacement plus a 0.002 upward nudge on every step the overlap
         // lasts.
         transform.position += movPosX + new Vector3(0, 0.002f, 0);
         
         if (movingPlatform.fallsWhenPlayerIsOn)
         {
            // A falling platform starts moving at once unless it falls after a delay or waits, in
            // which case only its countdown starts.
            if (!movingPlatform.fallsAfterAWhile && ! movingPlatform.waitsBeforeMoving)
            {
               movingPlatform.movesVertical = true;
               movingPlatform.movesHorizontal = true;
            }
            else
            {
               movingPlatform.  startCountDown = true;
            }
          
         }

         if (playerOnRide && MovingPlatform2.playerOnAFuckinPlatform)
         {
            // Player is carried with the platform only when it is 0.95 to 1.5 away vertically and
            // within 0.95 horizontally, and only while rideCanMove is false.
            if (Mathf.Abs(Player.transform.position.y - transform.position.y) > 0.95f && ! rideCanMove)
            {
               if (Mathf.Abs(Player.transform.position.y - transform.position.y) < 1.5f)
               {
                  if (Mathf.Abs(Player.transform.position.x - transform.position.x) < 0.95f)
                  {
                     Player.transform.position += movPosX;
                  }
               }
            }
         }

         
      }
      
      
      if (collision.CompareTag("HorizontalPusher"))
      {
         Player.transform.parent = null;
      }



   }

   private void OnTriggerEnter2D(Collider2D collision)
   {
      if (collision.tag == "HorizontalPusher" && collision.transform.parent.CompareTag("EnemyFat"))
      {
         // Counts the pushers under EnemyFat objects that this body overlaps; the exit callback
         // decrements the same counter.
         HorizontalCompensator.rideFatCounter ++;
      }
   }

   private void OnTriggerExit2D(Collider2D collision)
   {
      collisionTrigger = false;

      if (collision.tag == "HorizontalPusher" && collision.transform.parent.CompareTag("EnemyFat"))
      {
         HorizontalCompensator.rideFatCounter--;
      }
      
      
      // Cleared on any trigger exit, whatever its tag; a following stay inside an enemy sets it
      // true again.
      onEnemy = false;


   }


}
