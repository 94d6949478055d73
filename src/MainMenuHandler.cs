/*
 * Drives the pause menu's buttons and sets up the session's music state. Opening the menu, or the
 * ship or backdrop picker, clears both GameManager play flags. Closing it through any button
 * restores the flags only if Started is true, and otherwise shows the start button. Started is set
 * by GameManager.StartGame and cleared when lives run out, so it tells a paused run apart from the
 * idle screen before a run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenuHandler : MonoBehaviour
{
    public GameObject Menu;
    public GameObject ShipMenu;
    public GameObject StartButton;
    public GameObject BackgroundMenu;

    /// <summary>
    /// Tracks whether the menu panel is open so ShowAndCloseMainMenu can act as a toggle; every
    /// button that hides the panel clears it too.
    /// </summary>
    private bool MenuOn = false;
    public bool Started = false;

    public Text MusicButtonText;
    public AudioSource MusicAudio;

    public bool MusicOn = true;

    public static MainMenuHandler Instance;

    public void ContinueGame()
    {
        if (Started)
        {
            GameManager.Instance.GamePlaying = true;
            GameManager.Instance.BulletAndMeteorPlaying = true;
        }
        else
        {
            GameManager.Instance.ShowStartGameButton();
        }
        Menu.SetActive(false);
        MenuOn = false;
    }

    public void DisableAndEnableMusic()
    {
        if (Started)
        {
            GameManager.Instance.GamePlaying = true;
            GameManager.Instance.BulletAndMeteorPlaying = true;
        }
        else
        {
            GameManager.Instance.ShowStartGameButton();
        }
        if (MusicOn)
        {
            Menu.SetActive(false);
            MenuOn = false;
            MusicOn = false;
            MusicAudio.enabled = false;
            MusicButtonText.text = "Enable Music";
            // The stored value is the inverse of MusicOn: 1 means music off and 0 means music on.
            PlayerPrefs.SetInt("MusicOnorOff", 1);
        }
        else
        {
            Menu.SetActive(false);
            MenuOn = false;
            MusicOn = true;
            MusicAudio.enabled = true;
            MusicButtonText.text = "Disable Music";
            PlayerPrefs.SetInt("MusicOnorOff", 0);
        }
    }

    public void ShipSelectMenu()
    {
        GameManager.Instance.CurrentMenu = SelectedMenu.ShipsMenu;
        GameManager.Instance.GamePlaying = false;
        GameManager.Instance.BulletAndMeteorPlaying = false;

        Menu.SetActive(false);
        MenuOn = false;
        ShipMenu.SetActive(true);
    }

    /// <summary>
    /// Opening the menu also hides the start button; closing it before a run brings the button back
    /// through ShowStartGameButton.
    /// </summary>
    public void ShowAndCloseMainMenu()
    {
        if (!MenuOn)
        {
            Menu.SetActive(true);
            MenuOn = true;
            StartButton.SetActive(false);

            GameManager.Instance.GamePlaying = false;
            GameManager.Instance.BulletAndMeteorPlaying = false;

        }
        else if (MenuOn)
        {
            Menu.SetActive(false);
            MenuOn = false;

            if(!Started)
            GameManager.Instance.ShowStartGameButton();
            else
            {
                GameManager.Instance.GamePlaying = true;
                GameManager.Instance.BulletAndMeteorPlaying = true;
            }
        }


    }

    public void BackgroundSelectMenu()
    {
        GameManager.Instance.GamePlaying = false;
        GameManager.Instance.BulletAndMeteorPlaying = false;
        MenuOn = false;
        Menu.SetActive(false);
        BackgroundMenu.SetActive(true);
    }

    public void ResetScore()
    {
        if (Started)
        {
            GameManager.Instance.GamePlaying = true;
            GameManager.Instance.BulletAndMeteorPlaying = true;
        }
        else
        {
            GameManager.Instance.ShowStartGameButton();
        }
        // Clears only the stored best and its label; the current score and ScoreManager's cached
        // best are left as they are, and SaveHighScore compares against the stored value.
        PlayerPrefs.SetInt("HighestScore", 0);
        ScoreManager.Instance.HighestScoreText.text = "Highest Score: " + "0";
        Menu.SetActive(false);
        MenuOn = false;
    }
    // Set in Awake, before the ship and backdrop handlers' Start reads it.
    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        Menu.SetActive(false);

        // MusicOn is set to the opposite of the wanted state because DisableAndEnableMusic flips
        // it. A stored 0 gives false here, then the call flips it to true, enables the audio and
        // writes 0 back.
        if (PlayerPrefs.GetInt("MusicOnorOff") == 0)
        {
            MusicOn = false;
        }
        else
        {
            MusicOn = true;
        }

        DisableAndEnableMusic();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
