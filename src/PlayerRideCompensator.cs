/*
 * Keeps the player and the ride from overlapping on every physics step. WallCheck runs first and
 * sets reverseCompensation, then PlayerTooClose snaps either the player onto or beside the ride,
 * or the ride beside the player.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class PlayerRideCompensator : MonoBehaviour
{
   public Transform player;
   public Transform ride;
   public PController player2;
   public Collider2D rideCollider;
   public Collider2D playerCollider;
   public bool playerTooClose;
   public Vector3 difference;
   public Vector3 tan;
   public float differenceMagnitude;
   public float minDistance;
   private bool playerHorContact;


   public MovingPlatform2 movingPlatform;
   
   private RaycastHit2D wallCheck;
   public LayerMask layermask;
   public bool reverseCompensation;
   
   void Start()
   {
      // Changes the contact offset for all 2D physics, not just these colliders.
      Physics2D.defaultContactOffset = 0.001f;
      player2 = player2.GetComponent<PController>();
   }

   void FixedUpdate()
   {
       
      WallCheck();
      PlayerTooClose();
   }

   
   void PlayerTooClose()
   {
      // A local value; the public field of the same name keeps its old contents.
      Vector3 difference = player.transform.position - ride.transform.position;

      differenceMagnitude = Vector3.Distance(player.position, ride.position);
      tan = Vector3.Normalize(player.position - ride.position);
      // The slope of the direction from ride to player. For example, a player offset by (0.9, 0.3)
      // gives about 0.33, and a player straight above gives an infinite value, which passes the
      // steep test below.
      float dividedTan = tan.y / tan.x;
      var absDividedTan = Mathf.Abs(dividedTan);
      bool rideSnapped = false;


      // A steep angle with the player less than 0.965 above the ride puts the player on top at
      // 1.01 and marks it as riding.
      if (Math.Abs(absDividedTan) >= 1 && difference.y < 0.965f)
      {
         if (player.position.y >= ride.position.y)
         {
            PhysicsObject.playerOnRide = true;
            
            player.position = new Vector3(player.position.x, ride.position.y + 1.01f, 0);
            rideSnapped = true;
            
         }
      }


      // Runs only if the first snap did not, and only on a platform while already riding; it uses
      // a 1.1 offset.
      if (!rideSnapped && Math.Abs(dividedTan) >= 1 && difference.y < 1f)
      {
         if (player.position.y >= ride.position.y && MovingPlatform2.rideOnAFuckinPlatform && PhysicsObject.playerOnRide)
         {
            
            player.position = new Vector3(player.position.x, ride.position.y + 1.1f, 0);
            
         }

      }



      // With no horizontal contact and no wall behind, the player is pushed out to 0.966 on
      // whichever side it overlaps. On a platform the left push goes to 1 instead.
      if (player2.playerHorContact == false && !reverseCompensation)
      {
         if (- 0.5f <= dividedTan && dividedTan < 1 && 0 <= difference.x && difference.x <= 0.965f)
         {
            player.position = new Vector3(ride.position.x + (0.966f), player.position.y);


            if (MovingPlatform2.playerOnAFuckinPlatform)
            {
               player.position = new Vector3(ride.position.x + (0.966f), player.position.y);
            }
            
         }


         if (0.5f >= dividedTan && dividedTan > -1 && 0 > difference.x && difference.x > -0.965f)
         {
            player.position = new Vector3(ride.position.x - (0.966f), player.position.y);
            
            if (MovingPlatform2.playerOnAFuckinPlatform)
            {
               player.position = new Vector3(ride.position.x - (1f), player.position.y);
            }
         }
      }
      
        
      else if (player2.playerHorContact || reverseCompensation)

      {
         // Otherwise the ride is moved instead, to 1 unit from the player on the side it overlaps.
         if (0.5f >= dividedTan && dividedTan > -1 && 0 <= -difference.x && -difference.x <= 0.965f)
         {
            ride.position = new Vector3(player.position.x + (1), ride.position.y);
         }
            
            
         if (- 0.5f <= dividedTan && dividedTan < 1 && 0 > -difference.x && -difference.x > -0.965f)
         {
            ride.position = new Vector3(player.position.x - (1), ride.position.y);
         }
         
      }
   }

   /// <summary>
   /// Casts 1.6 units from this object's position in the direction of input. With no horizontal
   /// input the flag keeps its last value.
   /// </summary>
   void WallCheck()
   {
      if (Input.GetAxis("Horizontal") > 0)
      {
         wallCheck = Physics2D.Raycast(transform.position, Vector2.right, 1.6f, layermask);

         if (wallCheck && player.position.x > ride.position.x)
         {
            reverseCompensation = true;
         }
         else
         {
            reverseCompensation = false;
         }
            
      }

      if (Input.GetAxis("Horizontal") < 0)
      {
          wallCheck = Physics2D.Raycast(transform.position, Vector2.left, 1.6f, layermask);

          if (wallCheck && player.position.x < ride.position.x)
          {
             reverseCompensation = true;
          }
          else
          {
             reverseCompensation = false;
          }
            

      }
   }
}
