using UnityEngine;

/// <summary>
/// Sits on the boot object beside the music AudioSource and the AudioListener. The first one is kept
/// across scene loads; a later copy destroys its own object.
/// </summary>
public class Singleton : MonoBehaviour
{
    private static Singleton instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
