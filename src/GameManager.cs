/*
 * A component whose constructor, Awake, Start and Update are all empty.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameManager()
    {

    }
    void Awake()
    {
        
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
