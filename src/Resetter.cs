/*
 * On the frame the Reset button is pressed, puts the Player object one unit above the Ride object.
 */
using UnityEngine;

public class Resetter : MonoBehaviour
{
    [SerializeField] private GameObject Player;
    [SerializeField] private GameObject Ride;
   
    void Update()
    {
        if (Input.GetButtonDown("Reset"))
        {
            Player.transform.position = Ride.transform.position + new Vector3(0, 1, 0);
        }
    }
}
