/*
 * Keeps this object at y = 0, three quarters of the half view width to the right of the camera
 * centre.
 */
using UnityEngine;

public class FrontMoveLimiter : MonoBehaviour
{
    [SerializeField] private Transform player;
    [SerializeField] private Camera mycam;
    private float horExtent;
    public FrontMoveLimiter()
    {

    }
    void Start()
    {
        mycam = FindObjectOfType<Camera>();
        // Half view width is orthographic size times aspect ratio, e.g. 5 × 1920 / 1080 ≈ 8.89.
        horExtent = mycam.orthographicSize * Screen.width / Screen.height;
        player = FindObjectOfType<PController>().transform;

        if (LevelManager.levelStart)
        {
            transform.position = new Vector3(10, 0, 0);
            LevelManager.levelStart = false;
        }
    }

    void Update()
    {
        transform.position = new Vector3(mycam.transform.position.x + horExtent - horExtent / 4, 0, 0);
    }
}
