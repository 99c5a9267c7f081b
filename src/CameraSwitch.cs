/*
 * Swaps between neighbouring cameras as the player crosses this object's x position, and toggles
 * the left and right spawners to match. leftCamera records which side is active, so each crossing
 * switches only once: moving right enables the next camera and the right spawner, and moving back
 * re-enables the previous camera and the left spawner.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour
{

    public GameObject player;
    public GameObject ride;
    public GameObject[] cameras;
    public GameObject spawnerRight;
    public GameObject spawnerLeft;

    [SerializeField]
    private float xCameraChecker;
    /// <summary>
    /// Because this field is static, every instance shares one index; Start resets it to 0.
    /// </summary>
    private static int cameraIndex;

    private bool leftCamera = true;

    private void Start()
    {
        cameraIndex = 0;
    }

    private void Update()
    {
        if (transform.position.x - player.transform.position.x < 0 && leftCamera)
        {
            cameras[cameraIndex + 1].SetActive(true);
            leftCamera = false;
            cameraIndex++;
            Debug.Log(cameraIndex);
            cameras[cameraIndex-1].SetActive(false);
            spawnerRight.SetActive(true);
            spawnerLeft.SetActive(false);
        }
        else if (transform.position.x - player.transform.position.x > 0 && !leftCamera)
        {
            leftCamera = true;
            cameraIndex--;
            cameras[cameraIndex].SetActive(true);
            cameras[cameraIndex + 1].SetActive(false);

            spawnerRight.SetActive(false);
            spawnerLeft.SetActive(true);
        }
    }
}
