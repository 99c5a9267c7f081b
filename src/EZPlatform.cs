/*
 * A component with no fields whose constructor and lifecycle methods are all empty.
 */
using UnityEngine;

public class EZPlatform : MonoBehaviour
{
    public EZPlatform()
    {

    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
