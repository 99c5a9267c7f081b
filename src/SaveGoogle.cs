using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Reports the best total score to the Google Play leaderboard while the player is signed in.
/// </summary>
public class SaveGoogle
{
    public void WriteUpdatedScore()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ReportScore(LevelManager.maxTotalScore, "YOUR_LEADERBOARD_ID_TOTAL_SCORE", (bool success) => { Debug.Log("score " + success); });
        }
    }
}
