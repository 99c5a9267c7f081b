/*
 * Activates Play Games and tries to sign in at start, and SignInCallBack writes the outcome to two
 * labels. One button toggles between signing in and signing out. Each frame the achievements
 * button is shown only while Social reports the local user as signed in.
 */
using UnityEngine;
using GooglePlayGames;
using TMPro;

public class GoogleSignIn : MonoBehaviour
{
    public TextMeshProUGUI signInButtonText;
    public TextMeshProUGUI authStatusText;
    public GameObject achButton;
    private SaveGoogle saveTrigger;
    public GoogleSignIn()
    {

    }
    void Start()
    {
        saveTrigger = new SaveGoogle();
        PlayGamesPlatform.Activate();
        // The second argument is true here but false in SignIn, which runs when the user asks to
        // sign in.
        PlayGamesPlatform.Instance.Authenticate(SignInCallBack, true);
    }
    void Update()
    {
        // Comparing first means SetActive is called only when the sign-in state changes.
        if (achButton.activeSelf != Social.localUser.authenticated)
        {
            achButton.SetActive(Social.localUser.authenticated);

        }
    }

    public void SignInCallBack(bool success)
    {
        if (success)
        {
            Debug.Log("Signed in");
            signInButtonText.text = "Sign out";
            authStatusText.text = "Signed in as " + Social.localUser.userName;

        }
        else
        {
            Debug.Log("failed");
            signInButtonText.text = "Sign in";
            authStatusText.text = "Sign in failed";
        }
    }

    public void SignIn()
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.Authenticate(SignInCallBack, false);
            // This label stays until SignInCallBack overwrites it with the result.
            signInButtonText.text = "Signing in";
        }
        else
        {
            PlayGamesPlatform.Instance.SignOut();
            signInButtonText.text = "Sign In";
            authStatusText.text = " ";
        }
    }

    public void ShowAchievements()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            Debug.Log("not logged in no ach");
        }

    }
}
