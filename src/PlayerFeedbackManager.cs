/*
 * Declares a MonoBehaviour whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class PlayerFeedbackManager : MonoBehaviour
{
    
    void Start()
    {
        
    }


    void Update()
    {
        
    }
}
