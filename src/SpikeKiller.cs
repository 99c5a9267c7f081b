using UnityEngine;

/// <summary>
/// Flags a spike death whenever the rider is within 1.3 in both x and y, checked as a box and not a
/// circle.
/// </summary>
public class SpikeKiller : MonoBehaviour
{
   [SerializeField] private GameObject player;
   [SerializeField] private GameObject ride;
   public static bool deadInGame = false;

   // Start is called before the first frame update
   void Start()
   {

     
   }

   // Update is called once per frame
   void Update()
   {
      if (Mathf.Abs(transform.position.x - player.transform.position.x) < 1.3f)
      {
         if (Mathf.Abs(transform.position.y - player.transform.position.y) < 1.3f)
         {
            // Only sets the flag; Spawner moves the pair and clears it.
            deadInGame = true;
         }
      }
   }
}
