/*
 * Tests Google Play sign-in, achievement and leaderboard reporting, and in-app purchases. Here
 * PlayGamesPlatform.accountName decides whether sign-in succeeds, and UnityPurchasing.SetPaying
 * decides whether the store completes a purchase. The constructor clears the sign-in state and the
 * recorded achievements and scores on the shared instance, so no test sees another's results.
 * Reports are checked by reading back the instance's achievements and scores.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class ServicesTests : Play
{
    static PlayGamesPlatform Games => PlayGamesPlatform.Instance;

    public ServicesTests()
    {
        // With no account name, sign-in fails, which the first test reads as "Sign in failed".
        PlayGamesPlatform.accountName = null;
        Games.SignOut();
        Games.achievements.Clear();
        Games.scores.Clear();
    }

    [Fact]
    public void GooglePlaySignsInReportsAndShowsAchievementsOnlyWhenSignedIn()
    {
        Boot();
        Host.Frame();
        var signIn = Object.FindObjectOfType<GoogleSignIn>();
        // Before sign-in the Achievements object is missing, and ShowAchievements only logs that
        // the player is not logged in.
        Assert.Equal(("Sign in", "Sign in failed"), (Text("SignIn"), Text("AuthStatus")));
        Assert.Null(GameObject.Find("Achievements"));
        Assert.Contains("not logged in", Log(signIn.ShowAchievements));

        // SignIn shows "Signing in" until the next frame completes it.
        PlayGamesPlatform.accountName = "Ann";
        signIn.SignIn();
        Assert.Equal("Signing in", Text("SignIn"));
        Host.Frame();
        Assert.Equal(("Sign out", "Signed in as Ann"), (Text("SignIn"), Text("AuthStatus")));
        Assert.NotNull(GameObject.Find("Achievements"));

        // These stats reach exactly the eight achievements listed, in that order, and MainMenu
        // posts the total score of 95.
        LevelManager.deathCount = 120;
        LevelManager.lastUnlockedLevelIndex = 26;
        LevelManager.maxTotalScore = 95;
        for (int i = 0; i < 46; i++) LevelManager.collectibleStatus[i] = 1;
        Object.FindObjectOfType<LevelManager>().MainMenu();
        Host.Frame();
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_LEVELS_9", "YOUR_ACHIEVEMENT_ID_LEVELS_18", "YOUR_ACHIEVEMENT_ID_DEATHS_10",
            "YOUR_ACHIEVEMENT_ID_DEATHS_100", "YOUR_ACHIEVEMENT_ID_HEADS_10", "YOUR_ACHIEVEMENT_ID_HEADS_23",
            "YOUR_ACHIEVEMENT_ID_BUTTS_10", "YOUR_ACHIEVEMENT_ID_BUTTS_23" }, Games.achievements.Keys);
        Assert.Equal(95, Games.scores["YOUR_LEADERBOARD_ID_TOTAL_SCORE"]);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_HEADS_23", Log(Object.FindObjectOfType<GoogleSignIn>().ShowAchievements));

        // A mount placed just above the rider in scene 8 ends in death with butHead set, and one
        // more achievement is recorded.
        SceneManager.LoadScene(8);
        Host.Frame();
        Object.FindObjectOfType<PlayerPlatformerController>().transform.position = new Vector3(0, 2.5f);
        Object.FindObjectOfType<PController>().transform.position = new Vector3(0, 1.7f);
        Host.Frame();
        Assert.True(DeathCountdown.isDead && PlayerPlatformerController.butHead);
        Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER", Games.achievements.Keys);

        // SignIn while signed in signs out and sets the labels to "Sign In" and a single space.
        // With no account after that, a return to the menu reports nothing.
        Object.FindObjectOfType<LevelManager>().MainMenu();
        Object.FindObjectOfType<GoogleSignIn>().SignIn();
        Assert.Equal(("Sign In", " "), (Text("SignIn"), Text("AuthStatus")));
        Games.achievements.Clear();
        Games.scores.Clear();
        PlayGamesPlatform.accountName = null;
        Object.FindObjectOfType<LevelManager>().MainMenu();
        Host.Frame();
        Assert.Empty(Games.achievements);
        Assert.Empty(Games.scores);
    }

    [Fact]
    public void PurchasesAreDeclinedUnlessTheStorePays()
    {
        Boot();
        var store = Object.FindObjectOfType<Purchaser>();
        // Without paying, the purchase is logged and then fails, so lives stay at 5.
        string log = Log(store.Buy100Lives);
        Assert.Contains("Purchasing product asychronously: '100livestest'", log);
        Assert.Contains("OnPurchaseFailed", log);
        Assert.Equal(5, LevelManager.lifeCount);
        // Lives go 5 → 105 → 355 → 10355, and the count is saved straight away. The finally block
        // turns paying back off even if an assert fails.
        UnityPurchasing.SetPaying(true);
        try
        {
            store.Buy100Lives();
            Assert.Equal(105, LevelManager.lifeCount);
            store.Buy250Lives();
            Assert.Equal(355, LevelManager.lifeCount);
            store.Buy10000Lives();
            Assert.Equal(10355, LevelManager.lifeCount);
            Assert.Contains("\"lives\":10355", File.ReadAllText(statsPath));
        }
        finally
        {
            UnityPurchasing.SetPaying(false);
        }
    }
}
