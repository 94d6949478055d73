/*
 * Counts the player's three lives as meteors touch its trigger and recolours the lives text at 2
 * and 1. At 0 it ends the run, and five seconds later it resets the score, the lives and the start
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesManager : MonoBehaviour
{
    public Text LivesText;
    public GameObject YouLose;

    public AudioSource Damage;
    public AudioSource Death;

    private int Lives = 3;

    public void PlayDeathSound()
    {
        // Turning the source off and on again restarts it, so the clip replays if the source is
        // set to play on awake.
        Death.enabled = false;
        Death.enabled = true;
    }
    void ResetGame()
    {
        ScoreManager.Instance.ResetScore();
        Lives = 3;
        LivesText.text = "Lives: " + Lives;
        ColorUtility.TryParseHtmlString("#3FE73A", out Color GreenColor);
        LivesText.color = GreenColor;

        GameManager.Instance.ShowStartGameButton();
        YouLose.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Whatever enters is removed before the playing check, so a hit between runs still clears
        // the object but costs no life.
        Destroy(other.gameObject.transform.parent.gameObject);
        if (!GameManager.Instance.GamePlaying)
        {
            return;
        }

        if (Lives > 0 && GameManager.Instance.GamePlaying)
        {
            Lives--;
            Damage.enabled = false;
            Damage.enabled = true;
        }

        LivesText.text = "Lives: " + Lives;

        if (Lives == 2)
        {
            LivesText.color = Color.yellow;
        }
        else if (Lives == 1)
        {
            LivesText.color = Color.red;
        }
        else if (Lives == 0)
        {
            MainMenuHandler.Instance.Started = false;
            GameManager.Instance.GamePlaying = false;
            SpeedManager.Instance.Speed = 0;
            YouLose.SetActive(true);
            Invoke("PlayDeathSound", 0.5f);
            Invoke("ResetGame", 5);
        }
    }
}
