/*
 * While an object tagged Player or Ride stays in the trigger, moves pushableObject by move per
 * second; for example, (2,0,0) moves it 0.04 per 0.02 step.
 */
using UnityEngine;

public class PushObject : MonoBehaviour
{
   [SerializeField] private GameObject pushableObject;
   [SerializeField] private Vector3 move;
   [SerializeField] private bool pushing;
   // Start is called before the first frame update
   void Start()
   {
       
   }

   private void OnTriggerStay2D(Collider2D collision)
   {
      if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Ride")
      {
         pushableObject.GetComponent<Rigidbody2D>().transform.position += move * Time.deltaTime;
      }
   }
}
