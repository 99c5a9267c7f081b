/*
 * Shows LevelManager.score in the TextMeshPro text on this object each frame.
 */
using TMPro;
using UnityEngine;

public class Score : MonoBehaviour
{
    TextMeshProUGUI scoreText;
    void Start()
    {
        scoreText = GetComponent<TextMeshProUGUI>();
    }

    void Update()
    {
        scoreText.text = LevelManager.score.ToString();
    }
}
