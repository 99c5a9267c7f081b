/*
 * Sets this object's tag back to "Ground" after each frame's updates.
 */
using UnityEngine;

public class TagChanger : MonoBehaviour {

	void Start () {
		
	}
	
	void LateUpdate () {
		if (transform.tag != "Ground")
		{
			transform.tag = "Ground";
		}
	}
}
