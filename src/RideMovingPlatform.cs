/*
 * Pushes the Player out of its trigger each physics step, to the top or bottom depending on where
 * the Player stands.
 */
using UnityEngine;

public class RideMovingPlatform : MonoBehaviour
{
   public BoxCollider2D triggerCollider;
   public float xVal;
   public float yVal = 1f;
   // Start is called before the first frame update
   void Start()
   {
       
   }

   void FixedUpdate()
   {

      
   }

   void LateUpdate()
   {
      
   }

   void OnTriggerStay2D(Collider2D collision)
   {
       
      if (collision.tag == "Player")
      {
         Debug.Log(triggerCollider.size.y);
         // This test also catches Players below the centre, so the lower branches only run when
         // the Player is outside half the trigger's width.
         if (collision.transform.position.y - transform.position.y < triggerCollider.size.y)
         {
            if (Mathf.Abs(collision.transform.position.x - transform.position.x) < triggerCollider.size.x / 2)
            {
               // Sets the Player 0.04 above the trigger's height and returns, so the other cases
               // are not checked.
               collision.transform.position = new Vector3(collision.transform.position.x, transform.position.y + triggerCollider.size.y + 0.04f, 0);
               return;
            }


         }
         // Moves the Player a fixed 1 unit below or above the centre when it is within xVal
         // horizontally.
         if (collision.transform.position.y - transform.position.y < 0)
         {
            if (Mathf.Abs(collision.transform.position.x - transform.position.x) < xVal)
            {
               collision.transform.position = new Vector3(collision.transform.position.x, transform.position.y - 1, 0);

            }

         }
         if (collision.transform.position.y - transform.position.y > 0)
         {
            if (Mathf.Abs(collision.transform.position.x - transform.position.x) < xVal)
            {
               collision.transform.position = new Vector3(collision.transform.position.x, transform.position.y + 1, 0);

            }

         }

        


      }
       
   }
}
