/*
 * Sums the entries of LevelManager.collectibleStatus into two counters by index parity and logs
 * both. Then, only while the local Play Games user is signed in, it reports full progress for
 * every achievement whose threshold is met by the unlocked level index, the death count or those
 * counters. The check runs once when the component starts. Nothing is reported while signed out,
 * and only a later call reports those achievements.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using TMPro;



public class AchManager : MonoBehaviour
{

    /// <summary>
    /// These are running totals from even and odd list positions. They are not cleared before
    /// summing, so each call adds the list onto the values they already hold.
    /// </summary>
    int headCount;
    int buttCount;
    public AchManager()
    {

    }


    void Start()
    {
        CheckAchievementStatus();
    }


    void Update()
    {

    }

    public void CheckAchievementStatus()
    {
        for (int i = 0; i < LevelManager.collectibleStatus.Count; i++)
        {
            // Even indices feed headCount and odd ones feed buttCount; for example [1, 0, 1, 1]
            // gives headCount 2 and buttCount 1.
            if (i % 2 == 0)
            {
                headCount += LevelManager.collectibleStatus[i];
            }
            else if (i % 2 == 1)
            {
                buttCount += LevelManager.collectibleStatus[i];
            }
        }
        Debug.Log(headCount);
        Debug.Log(buttCount);

        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // This needs lastUnlockedLevelIndex of at least 17 (17 - 8 = 9). A progress of 100
            // marks the achievement fully unlocked, and the callback only logs the result.
            if (LevelManager.lastUnlockedLevelIndex -8 >= 9)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVELS_9", 100, (bool success) => { Debug.Log("1 " + success); ; });
            }
            if (LevelManager.lastUnlockedLevelIndex - 8 >= 18)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVELS_18", 100, (bool success) => { Debug.Log("2 " + success); ; });
            }
            if (LevelManager.lastUnlockedLevelIndex - 8 >= 27)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVELS_27", 100, (bool success) => { Debug.Log("3 " + success); ; });
            }
            // This subtracts 7 rather than 8, so it needs an index of 43 or more.
            if (LevelManager.lastUnlockedLevelIndex - 7 >= 36)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVELS_36", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
            // The thresholds are checked independently, so a death count of 600 reports the 10,
            // 100 and 500 achievements in one call.
            if (LevelManager.deathCount >= 10)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_DEATHS_10", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
            if (LevelManager.deathCount >= 100)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_DEATHS_100", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
            if (LevelManager.deathCount >= 500)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_DEATHS_500", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
            if (LevelManager.deathCount >= 1500)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_DEATHS_1500", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
            if (LevelManager.deathCount >= 10000)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_DEATHS_10000", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
            // Head and butt achievements share the thresholds 10, 23 and 35.
            if(headCount >= 10)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_HEADS_10", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
            if (headCount >= 23)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_HEADS_23", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
            if(headCount >= 35)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_HEADS_35", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }


            if (buttCount >= 10)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_BUTTS_10", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
            if (buttCount >= 23)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_BUTTS_23", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
            if (buttCount >= 35)
            {
                PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID_BUTTS_35", 100, (bool success) => { Debug.Log("maxdist " + success); ; });
            }
        }
    }
}
