using TMPro;
using UnityEngine;

/// <summary>
/// Shows distance and best totals every frame.
/// </summary>
public class ScoreDisplay : MonoBehaviour
{

    public TextMeshProUGUI maxText;
    public TextMeshProUGUI distanceText;
    public TextMeshProUGUI hiText;
    public TextMeshProUGUI maxDistanceText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        distanceText.text = LevelManager.distance.ToString();
        maxText.text = LevelManager.maxScore.ToString();
        hiText.text = LevelManager.maxTotalScore.ToString();
        maxDistanceText.text = LevelManager.maxDistance.ToString();
    }
}
