/*
 * Snaps the camera to the centre of a generated level section when the ride leaves its trigger
 * box. Leaving to the right advances checkpointNumber, and leaving to the left steps it back but
 * never below 1. The camera then centres on entry checkpointNumber - 1 of the LevelGenerator's
 * position and length lists, and its BoxCollider2D is resized to that section's length.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraStationary : MonoBehaviour
{

    private BoxCollider2D cameraCollider;

    public int checkpointNumber;
    public LevelGenerator generator;


    private Vector3 currentCheckpoint;


    private Vector3 camPos;

    public Transform ridePosition;
    private Camera cam;


    private int value;
    private float nextCameraStep;
    private float previousCameraStep;

    private void Start()
    {
        checkpointNumber = 0;
        cam = GetComponent<Camera>();

        camPos = Vector3.zero;

        checkpointNumber = 0;

        cameraCollider = GetComponent<BoxCollider2D>();
    }

    private void Update()
    {

    }

    private void CameraSizeAdjuster()
    {

    }


    void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log(nextCameraStep);
        Debug.Log(previousCameraStep);
        if (collision.CompareTag("Ride"))
        {
            if (transform.position.x - ridePosition.position.x < 0)
            {
                Debug.Log("1a");
                checkpointNumber++;
                // The centre x is the section start plus half its length; for example, a section
                // starting at x 40 with length 30 puts the camera at 55.
                transform.position = new Vector3(generator.instantiatePositions[checkpointNumber - 1].x + generator.sectionLength[checkpointNumber - 1] / 2, transform.position.y, transform.position.z);
                // The height stays fixed at 50, and the width matches the section, so the next
                // exit happens at the section's edge.
                cameraCollider.size = new Vector2(generator.sectionLength[checkpointNumber - 1], 50);
            }
            else if (transform.position.x - ridePosition.position.x > 0)
            {
                Debug.Log("2a");
                if (checkpointNumber > 1)
                {
                    checkpointNumber--;
                    transform.position = new Vector3(generator.instantiatePositions[checkpointNumber - 1].x + generator.sectionLength[checkpointNumber - 1] / 2, transform.position.y, transform.position.z);
                    cameraCollider.size = new Vector2(generator.sectionLength[checkpointNumber - 1], 50);
                }
            }
        }

    }
}
