/*
 * Slides this object along x each frame: clouds drift all the time, while other backgrounds move
 * only while horizontal input is positive or vertical input is negative.
 */
using UnityEngine;

public class BackgroundMover : MonoBehaviour
{

    public float speed;
    public float speedfactor;
    public bool isCloud;
    void Start()
    {

    }

    void Update()
    {

        if (!isCloud)
        {
            MoveBackground();
        }
        else if (isCloud)
        {
            MoveClouds();
        }
    }

    void MoveBackground()
    {
        if (Input.GetAxis("Horizontal") > 0)
        {
            // The x step is speed times speed times deltaTime; for example, speed 2 at 60 fps
            // moves about 0.067 units per frame.
            transform.position += new Vector3(speed, 0, 0) * speed * Time.deltaTime;
        }
        else if (Input.GetAxis("Vertical") < 0)
        {
            transform.position += new Vector3(speed, 0, 0) * speed * Time.deltaTime;
        }
    }

    void MoveClouds()
    {
        transform.position += new Vector3(speed, 0, 0) * speed * Time.deltaTime;
    }
}
