/*
 * Lifts a Player or Ride inside the trigger when it is within 0.5 horizontally and more than 0.55
 * above this object.
 */
using UnityEngine;

public class WallPlatformVerticalCompensator : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
	void OnTriggerStay2D(Collider2D collision) {
		if (collision.transform.CompareTag("Player") || collision.CompareTag("Ride"))
		{
			if (Mathf.Abs(transform.position.x - collision.transform.position.x) < 0.5f)
			{
				if (-transform.position.y + collision.transform.position.y > 0.55f)
				{
					// With fixedDeltaTime = 0.02, this lifts it 0.4 units per callback.
					collision.transform.position += new Vector3(0, 20f, 0) * Time.fixedDeltaTime;
				}
			}
		}
	}
}
