/*
 * Handles level transitions when the ride leaves this camera's trigger more than 20 units from the
 * camera's x. In a normal level, leaving to the right loads the next scene, or build index 1 after
 * the last scene, and leaving to the left loads the previous scene; LevelManager.leftSpawn is set
 * to match. In tutorial mode, any collider leaving that far moves the camera in 40-unit steps
 * instead. Awake clears cross-platform input and the MovingPlatform2 static flags, since static
 * fields persist across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class CameraTutorial : MonoBehaviour
{

    private SaveGoogle saveTrigger;
    public int checkpointNumber;
    public bool isTutorial;
    public bool levelSuccess;

    private ButtonHandler buttonHandler;
    private Vector3 instantiatePositions;
    private LevelGenerator generator;

    private Vector3 currentCheckpoint;


    private Vector3 camPos;

    public Transform ridePosition;
    private Camera cam;


    private int value;

    Scene currentScene;
    AchManager achManager;

    private void Awake()
    {
        CrossPlatformInputManager.SetAxisZero("Horizontal");
        CrossPlatformInputManager.SetButtonUp("Jump");
        CrossPlatformInputManager.SetAxisZero("Jump");
        MovingPlatform2.playerOnAFuckinPlatform = false;
        MovingPlatform2.rideCanJumpPlatform = false;
        MovingPlatform2.rideOnAFuckinPlatform = false;
        MovingPlatform2.rideCanJumpPlatform = false;
    }


    private void Start()
    {
        achManager = new AchManager();
        saveTrigger = new SaveGoogle();
        levelSuccess = false;
        cam = GetComponent<Camera>();


        camPos = Vector3.zero;

        checkpointNumber = 0;

        // Physics2D.defaultContactOffset is global, so this small offset applies to all 2D
        // physics, not only to this camera.
        Physics2D.defaultContactOffset = 0.001f;

        LevelManager.lastSceneIndex = SceneManager.GetActiveScene().buildIndex;

        // This only ever raises the unlocked index, so replaying an earlier level keeps later
        // levels unlocked.
        if (LevelManager.lastUnlockedLevelIndex <= SceneManager.GetActiveScene().buildIndex)
            {
                LevelManager.lastUnlockedLevelIndex = SceneManager.GetActiveScene().buildIndex;
            }

    }

    private void Update()
    {

    }

    void OnDisable()
    {

    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (!isTutorial)
        {
            if (collision.CompareTag("Ride"))
            {
                // Exits that happen within 20 units of the camera's x are ignored.
                if (Mathf.Abs(transform.position.x - ridePosition.position.x) > 20)
                {
                    if (transform.position.x - ridePosition.position.x < 0)
                    {
                        checkpointNumber++;

                        Debug.Log(LevelManager.lastUnlockedLevelIndex);
                        // Build indices run from 0 to count - 1, so this holds for every scene
                        // except the last.
                        if ((SceneManager.GetActiveScene().buildIndex) < SceneManager.sceneCountInBuildSettings - 1)
                        {
                            levelSuccess = true;
                            LevelManager.leftSpawn = true;
                            StaticLoader.LoadNextLevel();
                        }

                        else
                        if ((SceneManager.GetActiveScene().buildIndex) == SceneManager.sceneCountInBuildSettings - 1)
                        {
                            Debug.Log(SceneManager.sceneCountInBuildSettings);
                            StaticLoader.LoadLevel(1);
                        }
                    }
                    else if (transform.position.x - ridePosition.position.x > 0)
                    {
                        levelSuccess = true;
                        LevelManager.leftSpawn = false;
                        checkpointNumber--;
                        StaticLoader.LoadPreviousLevel();

                    }
                }

            }
        }
        else if (isTutorial)
        {

            if (Mathf.Abs(transform.position.x - ridePosition.position.x) > 20)
            {
                if (transform.position.x - ridePosition.position.x < 0)
                {
                    checkpointNumber++;
                    // The camera x for checkpoint n is 20 + 40n, so checkpoint 1 places it at 60
                    // and checkpoint -1 at -20.
                    transform.position = new Vector3(20 + 40 * checkpointNumber, transform.position.y, transform.position.z);
                }
                else if (transform.position.x - ridePosition.position.x > 0)
                {
                    checkpointNumber--;
                    transform.position = new Vector3(20 + 40 * checkpointNumber, transform.position.y, transform.position.z);
                }
            }
        }
    }
}
