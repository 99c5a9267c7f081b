/*
 * Holds any object tagged Player that stays in its trigger at 1.1 above its own y, keeping that
 * object's x and setting z to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerPositioner : MonoBehaviour
{
   
   void Start()
   {
       
   }

   void Update()
   {
   }

   private void OnTriggerStay2D(Collider2D collision)
   {
      if (collision.tag == "Player")
      {
         collision.transform.position = new Vector3(collision.transform.position.x, transform.position.y + 1.1f, 0);

      }

      

      
   }
}
