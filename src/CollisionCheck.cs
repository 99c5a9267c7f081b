using UnityEngine;

/// <summary>
/// Casts one ray each frame in LateUpdate and turns a hit into static collision flags on
/// CharacterController.
/// </summary>
public class CollisionCheck : MonoBehaviour
{
   public Vector2 rayDirection;
   public RaycastHit2D hit;
   public float rayDistance;
   public GameObject player;
   public float divider;
   public LayerMask layermask;
    void Start()
    {

    }

    void LateUpdate()
    {
       CollisionChecker();
       SurfaceChecker();
    }

   public void CollisionChecker()
   {
      
      // Only colliders on the layers in layermask are hit, so the player's own layer can be left out.
      hit = Physics2D.Raycast(transform.position, rayDirection, rayDistance, layermask);

   }

   public void SurfaceChecker()
   {
      if (hit)
      {
         
         // Directions are compared exactly, so rayDirection must be a unit axis such as (1,0) or
         // (0,-1); a diagonal vector sets no side flag.
         if (rayDirection.x == 1)
         {
            CharacterController.rightCollision = true;

            if (CharacterController.onMovingPlatform)
            {
               // Holds the player half a unit left of the platform's left edge, e.g. platform at x
               // 10 with extent 2 gives 7.5.
               CharacterController.rightMovingPlatformCompensation.x = (hit.transform.position.x - hit.collider.bounds.extents.x) - 0.5f;
               
            }
            
         }

         else if (rayDirection.x == -1)
         {
            CharacterController.leftCollision = true;
            
            if (CharacterController.onMovingPlatform)
            {
               // Mirror of the right side: platform at x 10 with extent 2 gives 12.5.
               CharacterController.leftMovingPlatformCompensation.x = (hit.transform.position.x + hit.collider.bounds.extents.x) + 0.5f;
               
            }
         }

         else if (rayDirection.y == 1)
         {
            CharacterController.topCollision = true;
              

         }

         else if (rayDirection.y == -1)
         {
            // The sign of the local x picks which bottom probe reported the hit, so the probes
            // must sit left, at or right of the centre.
            if (transform.localPosition.x > 0)
            {
               Conditions.bottomRightBottom = true;
            }
            else if (transform.localPosition.x == 0)
            {
               Conditions.bottomCenter = true;
            }
            else if (transform.localPosition.x < 0)
            {
               Conditions.bottomLefBottom = true;
            }
            CharacterController.bottomCollision = true;
            CharacterController.isJumping = false;
           

         }

         
         if (hit.transform.tag == "MovingPlatform")
         {
            CharacterController.onMovingPlatform = true;
         }


      }

        

      // The platform flag is dropped when a downward probe misses; a top or side probe's miss
      // leaves it.
      if (CharacterController.onMovingPlatform)
      {
         if (!hit && rayDirection.y == -1)
         {
            CharacterController.onMovingPlatform = false;
         }
      }
     
        

   }

 
}
