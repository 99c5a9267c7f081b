using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadPreviousLevel : MonoBehaviour {

    public LoadPreviousLevel()
    {
        
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider entering the trigger loads the previous level.
        StaticLoader.LoadPreviousLevel();

    }
}
