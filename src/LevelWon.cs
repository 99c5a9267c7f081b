/*
 * Hides a win panel whenever this object is enabled and shows it when a collider tagged Ride
 * enters its 2D trigger.
 */
using UnityEngine;

public class LevelWon : MonoBehaviour{

    public GameObject winCanvas;
    LevelManager instance;

    public LevelWon() {
    }

    private void OnEnable()
    {
        // Runs on every enable, so re-enabling resets the panel to hidden.
        winCanvas.SetActive(false);
    }

    void Start(){
        instance = GameObject.FindObjectOfType<LevelManager>();
    }

    void Update(){

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Ride")){
            winCanvas.SetActive(true);
        }
    }
}
