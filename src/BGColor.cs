using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Empty component; it does nothing at run time.
/// </summary>
public class BGColor : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {


    }
}
