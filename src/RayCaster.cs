/*
 * On each physics step, clears the shared CharacterController collision flag for its own side,
 * then casts quantity parallel rays spread over bodySize from that side of the body. A right, left
 * or bottom ray that hits sets the flag and snaps the transform against the hit point. The ray
 * results stay in rayCasts. direction is compared with exact unit values, so it must be one axis
 * of length 1.
 */
using UnityEngine;

public class RayCaster : MonoBehaviour
{
   
   public RaycastHit2D[] rayCasts;
   public int quantity;
   public Vector2 direction;
   public float bodySize;
   public float rayLength;
   public float horBuffer;

   void OnEnable()
   {
      // Sized only when enabled, so a later change to quantity takes effect after the component is
      // enabled again.
      rayCasts = new RaycastHit2D[quantity];
   }

   void FixedUpdate()
   {
     
      // Each caster clears only the shared flag of its own side before casting, so the casters
      // of the other sides keep theirs.
      if (direction.x == -1) CharacterController.leftCollision = false;
      if (direction.x == 1) CharacterController.rightCollision = false;
      if (direction.y == 1) CharacterController.topCollision = false;
      if (direction.y == -1) CharacterController.bottomCollision = false;
      
      Caster();
      
   }

   void Caster()
   {
      // For example, a bodySize of 1 with 3 rays gives spacing 0.5, so the rays sit at offsets
      // -0.5, 0 and 0.5 from centre. Needs quantity of at least 2: with 1 the spacing is infinite
      // and the only offset is NaN.
      float spacing = bodySize / (quantity - 1);
      
      if (direction.x == 1)
         for (int i = 0; i < rayCasts.Length; i++)
         {
            // The rays start 0.2 inside the right edge, so a surface touching the edge is still
            // hit.
            rayCasts[i] = Physics2D.Raycast(
               new Vector2(transform.position.x - 0.2f + (bodySize / 2), transform.position.y - (bodySize / 2) + spacing * i),
               direction, rayLength);
         
            Debug.DrawRay(rayCasts[i].centroid, direction, Color.black, 0.5f);
            
            if (rayCasts[i])
            {
               CharacterController.rightCollision = true;
            }

            // Only a ray that hit moves the body.
            if (rayCasts[i])
            {
               // Leaves horBuffer between the hit point and the body's centre. Each later ray
               // starts from the moved position, and the last hit decides where the body ends up.
               transform.position =
                  new Vector3(rayCasts[i].point.x - horBuffer, transform.position.y);
            }
         }
      

      if (direction.x == -1)
         for (int i = 0; i < rayCasts.Length; i++) 
         {
            rayCasts[i] = Physics2D.Raycast(
               new Vector2(transform.position.x + 0.2f - (bodySize / 2), transform.position.y - (bodySize / 2) + spacing * i),
               direction, rayLength);

            Debug.DrawRay(rayCasts[i].centroid, direction, Color.black, 0.5f);

            if (rayCasts[i])
         
            {
            
               CharacterController.leftCollision = true;

            }

            if (rayCasts[i])
            {
                  
               Debug.Log(rayCasts[i].point);
               transform.position =
                  new Vector3(rayCasts[i].point.x + horBuffer, transform.position.y);
            }
         }

      // Top rays only fill the array; they set no flag and move nothing.
      if (direction.y == 1)
         for (int i = 0; i < rayCasts.Length; i++)
         {
            rayCasts[i] = Physics2D.Raycast(
               new Vector2(transform.position.x - (bodySize / 2) + spacing * i, transform.position.y - 0.2f + (bodySize / 2)),
               direction, rayLength);
         }

      if (direction.y == -1)
         for (int i = 0; i < rayCasts.Length; i++)
         {
            rayCasts[i] = Physics2D.Raycast(
               new Vector2(transform.position.x - (bodySize / 2) + spacing * i,
                  transform.position.y + 0.2f - (bodySize / 2)), direction, rayLength);
            
            Debug.DrawRay(rayCasts[i].centroid, direction, Color.yellow, 0.5f);
            
            if (rayCasts[i])
            {
               CharacterController.bottomCollision = true;
               Debug.DrawRay(rayCasts[i].centroid, direction, Color.yellow, 0.5f);
               
               Debug.Log(CharacterController.bottomCollision);

               if (CharacterController.bottomCollision)
               {
                  // Rests the body's bottom edge 0.11 above the hit; for example, a hit at y 0
                  // with bodySize 1 puts the centre at 0.61.
                  transform.position =
                     new Vector3(transform.position.x, rayCasts[i].point.y + 0.11f + (bodySize / 2));
               }
            }
            
         }
   }
}
