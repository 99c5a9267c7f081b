/*
 * Holds static audio flags that any component can read and flips them through three toggle
 * methods. MusicOff and SoundOff also switch the AudioSource and AudioListener on the object
 * holding Singleton. SfxOff only flips its flag, which the jump sound check reads.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour
{

   public static bool soundOff;
   public static bool musicOff;
   public static bool sfxOff;

   private Singleton gameManagerGO;

   // Start is called before the first frame update
   void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Despite its name, it toggles: each call reverses musicOff and the AudioSource to match.
    /// </summary>
    public void MusicOff()
   {
      if (musicOff)
      {
         // Looks up the Singleton on each call, so one must be present in the scene.
         Singleton gameManagerGO = FindObjectOfType<Singleton>();    
         gameManagerGO.gameObject.GetComponent<AudioSource>().enabled = true;
         musicOff = false;
         Debug.Log("musicon");
      }
     else if (!musicOff)
     {
         Singleton gameManagerGO = FindObjectOfType<Singleton>();
         gameManagerGO.gameObject.GetComponent<AudioSource>().enabled = false;
         musicOff = true;
         Debug.Log("musicoff");
      }
   }

   public void SoundOff()
   {
      if (soundOff)
      {
         Singleton gameManagerGO = FindObjectOfType<Singleton>();
         gameManagerGO.gameObject.GetComponent<AudioListener>().enabled = true;
         soundOff = false;
         Debug.Log("soundon");
      }
      else if (!soundOff)
      {
            Singleton gameManagerGO = FindObjectOfType<Singleton>();
            gameManagerGO.gameObject.GetComponent<AudioListener>().enabled = false;
         soundOff = true;
         Debug.Log("soundoff");
      }
   }

   /// <summary>
   /// Changes only the flag; no audio component is touched.
   /// </summary>
   public void SfxOff()
   {
      if (sfxOff)
      {
         sfxOff = false;
         Debug.Log("sfxon");
      }
      else if (!sfxOff)
      {
         sfxOff = true;
         Debug.Log("sfxoff");
      }
   }
}
