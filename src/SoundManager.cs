/*
 * At start, enables or disables this object's AudioListener and AudioSource from the soundOff and
 * musicOff flags; it does nothing afterwards.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] audioClips;
    void Start()
    {
        if (SoundOnOff.soundOff)
        {
            GetComponent<AudioListener>().enabled = false;
        }
        else if (!SoundOnOff.soundOff)
        {
            gameObject.GetComponent<AudioListener>().enabled = true;
        }

        if (SoundOnOff.musicOff)
        {
            GetComponent<AudioSource>().enabled = false;
            
        }
        else if (!SoundOnOff.musicOff)
        {
            GetComponent<AudioSource>().enabled = true;
           
        }
    }

    void Update()
    {
        
    }
}
