/*
 * When the component starts, creates a SaveGoogle and calls its WriteUpdatedScore once.
 */
using GooglePlayGames;
using UnityEngine;

public class SaveUpdaterMainMenu : MonoBehaviour
{
	SaveGoogle save;
    public SaveUpdaterMainMenu()
    {

    }

    void Start()
    {
		save = new SaveGoogle();

		save.WriteUpdatedScore();
	}

    void Update()
    {
		
    }
}
