/*
 * Each frame rewrites the death total, the average deaths per level and the lives labels from
 * LevelManager's static values.
 */
using TMPro;
using UnityEngine;

public class MainManuLivesDisplay : MonoBehaviour
{

	public TextMeshProUGUI livesCountdownText;
    public TextMeshProUGUI livesText;
    public TextMeshProUGUI deathText;
    public TextMeshProUGUI averageText;
    float lifeTimer;


	public MainManuLivesDisplay()
	{

	}

	void Start ()
    {
		lifeTimer = 300;

	}

	void Update()
    {
        DisplayDeathCount();
        DisplayLifeTimer();
	}

    void OnDisable()
    {
    }

    public void DisplayDeathCount()
    {
        deathText.text = "Total Tries: " + LevelManager.deathCount.ToString("F0");
        // Divides by lastUnlockedLevelIndex - 7, so 50 deaths at index 17 shows 5.00. At index 7,
        // float division yields infinity or NaN rather than throwing an exception.
        averageText.text = "Average: " + ((float)LevelManager.deathCount / (float)(LevelManager.lastUnlockedLevelIndex - 7)).ToString("F2");
    }

    public void DisplayLifeTimer()
    {
        // At five lives or more, the count moves to the larger countdown label and livesText's
        // parent is hidden.
        if (LevelManager.lifeCount >= 5)
        {
            livesCountdownText.text = LevelManager.lifeCount.ToString() + " Lives";
            livesText.gameObject.transform.parent.gameObject.SetActive(false);
            livesCountdownText.fontSize = 30;
        }
        else if (LevelManager.lifeCount < 5)
        {
            livesText.gameObject.transform.parent.gameObject.SetActive(true);
            livesCountdownText.fontSize = 24;
            livesText.text = LevelManager.lifeCount.ToString() + " Lives";
        }
    }
}
