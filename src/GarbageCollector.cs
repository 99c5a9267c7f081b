/*
 * Trails the camera 60 units beyond the left edge of its view and destroys the game object of any
 * collider that enters its trigger.
 */
using UnityEngine;

public class GarbageCollector : MonoBehaviour
{
    [SerializeField] private Camera mycam;
    private float horExtent;
    public GarbageCollector()
    {

    }
    void Start()
    {
        horExtent = mycam.orthographicSize * Screen.width / Screen.height;
    }

    void FixedUpdate()
    {
        
    }

    void Update()
    {
        transform.position = new Vector3(mycam.transform.position.x - horExtent - 60, 0, 0);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }
}
