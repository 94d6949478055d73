/*
 * Keeps the current score and the stored best. It raises the shared speed every tenth point and
 * saves a new best when a run is reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public Text ScoreText;
    public Text HighestScoreText;
    public int Score = 0;

    int HighestScore;

    public static ScoreManager Instance;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        HighestScore = PlayerPrefs.GetInt("HighestScore", 0);
        HighestScoreText.text = "Highest Score: " + HighestScore;
    }

    public void SaveHighScore()
    {
        // Compares with the stored value, which reads as 0 when no best has been saved yet.
        if (Score > PlayerPrefs.GetInt("HighestScore"))
        {
            HighestScore = Score;
            HighestScoreText.text = "Highest Score: " + HighestScore;
            PlayerPrefs.SetInt("HighestScore", HighestScore);
        }
    }

    public void InCreaseScore()
    {
        Score++;
        ScoreText.text = "Your Score: " + Score;


        if (Score % 10 == 0)
        {
            SpeedManager.Instance.IncreaseSpeed();
        }
    }
    public void ResetScore()
    {
        // The best is saved before the score is cleared; in the other order the run's score would
        // be lost.
        SaveHighScore();
        Score = 0;
        ScoreText.text = "Your Score: " + Score;
    }
}
