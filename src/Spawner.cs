/*
 * Places the player and the ride, one unit below the player, at the left spawn point (this object)
 * or at rightSpawn according to LevelManager.leftSpawn. It does this at start, again after each
 * death reported by SpikeKiller, and on every frame the e key is held.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Spawner : MonoBehaviour
{
   [SerializeField] private GameObject player;
   [SerializeField] private GameObject ride;
   public Transform rightSpawn;

   

   void OnEnable()
   {

   }
   
   void Start()
   {
      if (LevelManager.leftSpawn)
      {
         player.transform.position = transform.position;
         ride.transform.position = transform.position - new Vector3(0, 1, 0);
      }
      else if (!LevelManager.leftSpawn)
      {
         player.transform.position =rightSpawn.transform.position;
         ride.transform.position = rightSpawn.transform.position - new Vector3(0, 1, 0);
      }
   }

    // Update is called once per frame
   void Update()
   {

      // Clearing the flag after respawning means each death causes one reset, unless the flag is
      // set again.
      if (SpikeKiller.deadInGame)
      {
         Debug.Log(LevelManager.leftSpawn);
         if (LevelManager.leftSpawn)
         {
            player.transform.position = transform.position;
            ride.transform.position = transform.position - new Vector3(0, 1, 0);
         }
         else if (!LevelManager.leftSpawn)
         {
            player.transform.position = rightSpawn.transform.position;
            ride.transform.position = rightSpawn.transform.position - new Vector3(0, 1, 0);
         }

         SpikeKiller.deadInGame = false;
      }

      // Always uses this object's position, whatever leftSpawn is, and repeats on every frame the
      // key is held.
      if (Input.GetKey("e"))
      {
         player.transform.position = transform.position;
         ride.transform.position = transform.position - new Vector3(0, 1, 0);
      }

      
   }
}
