/*
 * Builds the in-level HUD: the level label, lives, skips and score text, the game over panel and
 * the control layouts. Most of the state it shows lives in static fields on LevelManager,
 * DeathCountdown and PlayerPlatformerController, which Update polls every frame instead of
 * receiving events. Start fills the label and shows the saved control layout. Update then reacts
 * to running out of lives, to death and to the chosen layout. Button handlers pause, resume, retry
 * and switch layouts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour {

    /// <summary>
    /// Flipped by VibrationOnOff and read by LevelManager.Retry, which vibrates only while this is
    /// false.
    /// </summary>
    public static bool vibrationOff = false;
    /// <summary>
    /// Set by SetClassic and SetNew; while lives remain, Update keeps the visible layout matching
    /// it on every frame.
    /// </summary>
    public static bool classicControl;
    [SerializeField] private TextMeshProUGUI skipText;
    [SerializeField] GameObject newControls;
    [SerializeField] GameObject classicControls;
    LevelManager levelManager;
    [SerializeField] GameObject retryButton;
    [SerializeField] private GameObject gameOverPanel;
    [SerializeField] private GameObject[] moveButtons;
    [SerializeField] private GameObject butHeadText;
    [SerializeField] TextMeshProUGUI totalScoreValue;
    [SerializeField] TextMeshProUGUI hiScoreValue;
    [SerializeField] private TextMeshProUGUI levelIndexText;
    [SerializeField] private GameObject inGameMenuPanel;
    [SerializeField] TextMeshProUGUI lifeText;

    private void OnEnable()
    {
        gameOverPanel.SetActive(false);
    }

    void Start () {
        // Builds "chapter-level" with nine levels per chapter, starting at scene 8. Scene 17:
        // (10/9.01) truncates to 1, so the chapter is 2 and the level is 17-7-9 = 1, giving "2-1".
        // Scene 16: 9/9.01 truncates to 0, giving "1-9". Dividing by 9.01 rather than 9 keeps
        // scene 16 in chapter 1. Tries are read at buildIndex-8, so this needs a level scene of
        // index 8 or more.
        levelIndexText.text = ((int)((((SceneManager.GetActiveScene().buildIndex)-7)/9.01f)+1)).ToString("F0") + "-" +
            ((int)((SceneManager.GetActiveScene().buildIndex) - 7 -(int)(((SceneManager.GetActiveScene().buildIndex)-7)/9.01f)*9)).ToString() + " || Tries: "
            + LevelManager.levelTries[SceneManager.GetActiveScene().buildIndex - 8].ToString("F0");

        // Used only by Back, to call Retry when the player is dead.
        levelManager = new LevelManager();
        ChooseControlStartup();

        skipText.text = "You have " + LevelManager.skips.ToString("F0") + " skips";
    }

    void Update () {

        lifeText.text = "Lives:" + LevelManager.lifeCount.ToString();

        // With no lives left, the retry button and both control layouts are hidden and time is
        // frozen.
        if (LevelManager.lifeCount <= 0)
        {
            gameOverPanel.SetActive(true);
            retryButton.SetActive(false);

            newControls.SetActive(false);
            classicControls.SetActive(false);

            Time.timeScale = 0;
        }
        if (DeathCountdown.isDead)
        {
            gameOverPanel.SetActive(true);
            // Example: distance 40 and score 15 give a total of 40*2+15 = 95.
            LevelManager.totalScore = LevelManager.distance * 2 + LevelManager.score;
            totalScoreValue.text = LevelManager.totalScore.ToString();
            // These maxima are checked on every frame the player stays dead. Each can only grow,
            // so repeating the check changes nothing.
            if (LevelManager.score > LevelManager.maxScore)
            {
                LevelManager.maxScore = LevelManager.score;
            }
            if (LevelManager.distance > LevelManager.maxDistance)
            {
                LevelManager.maxDistance = LevelManager.distance;
            }
            if (LevelManager.totalScore > LevelManager.maxTotalScore)
            {
                LevelManager.maxTotalScore = LevelManager.totalScore;
            }
            hiScoreValue.text = LevelManager.maxTotalScore.ToString();
            Time.timeScale = 0;
        }
        if (PlayerPlatformerController.butHead)
        {
            butHeadText.SetActive(true);
        }
        else
        {
            butHeadText.SetActive(false);
        }
        // The move buttons are hidden for good once the level has been loaded for more than 3
        // seconds.
        if(Time.timeSinceLevelLoad > 3)
        {
            for (int i = 0; i < moveButtons.Length; i++)
            {
                moveButtons[i].SetActive(false);
            }
        }
        // Each layout is re-enabled only when it is inactive, and not while the game over branch
        // above hides both.
        if(classicControl && !classicControls.activeSelf && LevelManager.lifeCount > 0)
        {
            newControls.SetActive(false);
            classicControls.SetActive(true);
        }else if(!classicControl && !newControls.activeSelf && LevelManager.lifeCount > 0)
        {
            classicControls.SetActive(false);
            newControls.SetActive(true);
        }
    }

    public void Back()
    {
        // When the player is dead, Retry reloads the scene. Otherwise the panel is closed and time
        // resumes, which also closes the menu opened by OpenInGameMenu.
        PlayerPlatformerController.butHead = false;
        if (DeathCountdown.isDead)
        { 
            levelManager.Retry();
        }
        gameOverPanel.SetActive(false);
        Time.timeScale = 1.0f;
    }

    public void OpenInGameMenu()
    {
        // The game over panel doubles as the in-game menu.
        Time.timeScale = 0;
        gameOverPanel.SetActive(true);
    }

    public void VibrationOnOff()
    {
        if (vibrationOff == true)
            vibrationOff = false;
        else if (vibrationOff == false)
            vibrationOff = true;
    }

    public void ChooseControlStartup()
    {
        // A value of 1 shows the classic layout and 0 the new one; any other value leaves both as
        // they were.
        if (LevelManager.controls == 1)
        {
            newControls.SetActive(false);
            classicControls.SetActive(true);
        }
        if (LevelManager.controls == 0)
        {
            classicControls.SetActive(false);
            newControls.SetActive(true);
        }
    }

    public void ChooseControl()
    {
        if (classicControl == true)
        {
            // Writing controls lets LevelManager.SaveStats store the choice for later startups.
            LevelManager.controls = 1;
            newControls.SetActive(false);
            classicControls.SetActive(true);
        }
        if (classicControl == false)
        {
            LevelManager.controls = 0;
            newControls.SetActive(true);
            classicControls.SetActive(false);
        }
    }

    public void SetClassic()
    {
        classicControl =true;
        ChooseControl();
    }

    public void SetNew()
    {
        classicControl = false;
        ChooseControl();
    }

    void OnDisable()
    {
        // Restores normal time so that a freeze from game over or the menu does not carry into the
        // next scene.
        Time.timeScale = 1.0f;
    }
}
