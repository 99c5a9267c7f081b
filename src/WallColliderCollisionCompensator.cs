/*
 * While a Player- or Ride-tagged collider stays in this trigger, pushes it along x away from this
 * object by compensationValue.x per physics step. A Player parented to a Ride gets an extra half
 * push.
 */
using UnityEngine;

public class WallColliderCollisionCompensator : MonoBehaviour {

	public Vector3 compensationValue;
	void Start () {
		
	}
	
	void FixedUpdate () {
	
	}
		void LateUpdate()
	{
	}
	void OnTriggerStay2D (Collider2D collision) {
		if (collision.transform.CompareTag("Player") || collision.CompareTag("Ride"))
		{
			if (transform.position.x > collision.transform.position.x)
			{
				// With compensationValue.x = 5 and fixedDeltaTime = 0.02, this moves 0.1 units per
				// callback.
				collision.transform.position -= new Vector3(compensationValue.x,0,0) * Time.fixedDeltaTime;

				// A Player riding a Ride moves 1.5 times the base amount in total.
				if (collision.transform.parent != null && collision.transform.parent.CompareTag("Ride") && collision.transform.CompareTag("Player") )
				{
						collision.transform.position -= new Vector3(compensationValue.x,0,0) * Time.fixedDeltaTime / 2;
				}
			}
				
			
				// If the x positions are equal, neither branch runs, so nothing is pushed.
				if (transform.position.x < collision.transform.position.x)
				{
					collision.transform.position += new Vector3(compensationValue.x,0,0) * Time.fixedDeltaTime;

					if (collision.transform.parent != null && 
						collision.transform.parent.CompareTag("Ride") && 
						collision.transform.CompareTag("Player") )
					{
							collision.transform.position += 
								new Vector3(compensationValue.x,0,0) * Time.fixedDeltaTime / 2;
					}	
				}
		}
	}
}
