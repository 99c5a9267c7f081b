using System.Collections.Generic;
using UnityEngine;

public class LoadingScreenScript : MonoBehaviour {

    public List<GameObject> loadingScreens;

    public Transform canvas;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// One loading screen is picked at random and created under canvas. Range with an int maximum
    /// excludes Count.
    /// </summary>
    public void LoadingScreenLoader()
    {
        int random = Random.Range(0, loadingScreens.Count);
        Instantiate(loadingScreens[random], canvas);
    }
}
