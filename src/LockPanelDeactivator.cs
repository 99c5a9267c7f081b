using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LockPanelDeactivator : MonoBehaviour {

    private SaveGoogle saveTrigger;
    public GameObject[] lockPanels;

    public LockPanelDeactivator()
    {
        
    }

    void OnEnable()
    {
    }
	// Use this for initialization
	void Start () {
        Debug.Log(LevelManager.lastUnlockedLevelIndex);
		
		// Panel i covers level scene i + 8. Panels up to and including the last unlocked level are made
		// transparent and stop blocking clicks. The array must hold at least that many entries.
		for(int i = 0; i <= LevelManager.lastUnlockedLevelIndex-8;i++)
        {
            lockPanels[i].GetComponent<Image>().color = new Color(0,0,0,0);
            lockPanels[i].GetComponent<Image>().raycastTarget = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
