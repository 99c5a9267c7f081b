/*
 * Lays out a level from a pool of platform objects, using each pool entry at most once. In normal
 * mode, OnEnable switches on five random pool objects and records slots at x = 0, 10, 20, 30 and
 * 40. Then, on every frame, Instantiator places a copy of a random remaining entry just ahead of
 * the last slot while that slot is under 50 units beyond LevelManager.distance. The entry's tag
 * sets its width.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : MonoBehaviour {

    /// <summary>
    /// Picked once in Start and held statically for other code to read.
    /// </summary>
    public static Color randomColor;
    public bool ten;
    public bool twenty;
    public bool thirty;

    /// <summary>
    /// The x of the last slot used. The next piece goes 10 units past it.
    /// </summary>
    public Vector3 instantiatePosition;
    public Transform player;

    public bool normalMode;
    public bool expertMode;
    public bool hardcoreMode;
    

    [SerializeField] private List<GameObject> easyPlatforms;
    public List<Vector3> instantiatePositions;
    public List<float> sectionLength;


    private float generatorCheckpoint;

    void OnEnable()
    {
        instantiatePositions = new List<Vector3>();
        sectionLength = new List<float>();
        if (normalMode)
        {
            for (int i = 0; i < 5; i++)
            {
                // No copies are made here. The chosen pool objects are switched on in place, and
                // only the slot positions are recorded, so instantiatePosition ends at x = 40.
                int random = UnityEngine.Random.Range(0, 10);

                instantiatePosition = new Vector3(i * 10, -5, 0);
                instantiatePositions.Add(instantiatePosition);
                easyPlatforms[random].SetActive(true);
                easyPlatforms.RemoveAt(random);
            }
        }
    }

	// Use this for initialization
	void Start () {
        randomColor = UnityEngine.Random.ColorHSV();
        
	}
	
	// Update is called once per frame
	void Update () {

        Instantiator();
    }

    private void Instantiator()
    {
        generatorCheckpoint = 0;
        int intCheck = easyPlatforms.Count;
        // Example: at distance 0 with x at 40, 40 < 50, so a piece is placed at once. After a
        // "Ten" piece, x is 50 and 50 < 50 fails, so generation waits until the distance grows.
        if (instantiatePosition.x - LevelManager.distance < 50 && easyPlatforms.Count > 0)
        {
            // An entry whose tag matches none of the four branches is neither placed nor removed,
            // so it can be drawn again on a later frame.
            int random = UnityEngine.Random.Range(0, easyPlatforms.Count);
            if (easyPlatforms[random].tag == "Ten")
            {
                instantiatePosition += new Vector3(10, 0, 0);
                instantiatePositions.Add(instantiatePosition);

                GameObject temp = (GameObject)Instantiate(easyPlatforms[random], instantiatePosition, Quaternion.identity);
                temp.gameObject.transform.tag = "Ground";
                
                easyPlatforms[random].SetActive(true);
                sectionLength.Add(10);
                easyPlatforms.RemoveAt(random);
            }
            else if (easyPlatforms[random].tag == "Twenty")
            {
                // Each wider piece steps 10 to reach its own slot, then steps its width minus 10
                // more. A "Twenty" copy placed at 50 moves x to 60, so the next piece lands at 70.
                instantiatePosition += new Vector3(10, 0, 0);
                instantiatePositions.Add(instantiatePosition);

                GameObject temp = (GameObject)Instantiate(easyPlatforms[random], instantiatePosition, Quaternion.identity);
                instantiatePosition += new Vector3(10, 0, 0);
                temp.gameObject.transform.tag = "Ground";
                
                easyPlatforms[random].SetActive(true);
                sectionLength.Add(20);
                easyPlatforms.RemoveAt(random);
            }
            else if (easyPlatforms[random].tag == "Thirty")
            {
                instantiatePosition += new Vector3(10, 0, 0);
                instantiatePositions.Add(instantiatePosition);

                GameObject temp = (GameObject)Instantiate(easyPlatforms[random], instantiatePosition, Quaternion.identity);
                // A "Thirty" copy placed at 50 moves x to 70, so the next piece lands at 80, 30
                // units on.
                instantiatePosition += new Vector3(20, 0, 0);
                temp.gameObject.transform.tag = "Ground";
                
                easyPlatforms[random].SetActive(true);
                sectionLength.Add(30);
                easyPlatforms.RemoveAt(random);
            }
            else if (easyPlatforms[random].tag == "Forty")
            {
                instantiatePosition += new Vector3(10, 0, 0);
                instantiatePositions.Add(instantiatePosition);

                GameObject temp = (GameObject)Instantiate(easyPlatforms[random], instantiatePosition, Quaternion.identity);
                instantiatePosition += new Vector3(30, 0, 0);
                easyPlatforms[random].SetActive(true);
                temp.gameObject.transform.tag = "Ground";
                sectionLength.Add(40);
                easyPlatforms.RemoveAt(random);
            }
        }
    }

}
