/*
 * Holds the run-wide flags that the other scripts read every frame: GamePlaying gates firing,
 * meteor spawning and life loss, while BulletAndMeteorPlaying gates bullet and meteor motion, so
 * clearing the second freezes objects in place. The menu handlers clear both when a menu opens and
 * restore them when it closes. StartGame sets both to begin a run, and ShowStartGameButton brings
 * back the start prompt between runs.
 */
using UnityEngine;
using UnityEngine.UI;

public enum SelectedMenu
{
    None,
    MainMenu,
    ShipsMenu,
    BackGroundsMenu
}

public class GameManager : MonoBehaviour
{
    public bool GamePlaying = false;
    public bool MenuOn = false;
    public bool BulletAndMeteorPlaying = false;
    public bool MusicOn = true;
    public bool Started = false;

    public bool XboxVersionTurnedOn = false;

    public int ButtonSelected = -1;
    public int ShipButtonSelected = -1;

    /// <summary>
    /// Set to ShipsMenu when the ship picker opens, and back to None once a ship or backdrop is
    /// chosen.
    /// </summary>
    public SelectedMenu CurrentMenu = SelectedMenu.None;

    public Text MusicButtonText;
    public AudioSource MusicAudio;

    public static GameManager Instance;

    public GameObject InfoText;
    public GameObject StartButton;

    public GameObject Menu;
    public GameObject[] ShipButtons;
    public GameObject ShipMenu;
    public GameObject BackgroundMenu;
    public GameObject XboxUI;
    public Sprite BlackBackgroundWithStars;
    public Sprite Background2;

    public SpriteRenderer SpaceShipSpriteRenderer;
    public SpriteRenderer BackgroundSpriteRenderer;

    public Color MenuHighlightColor;

    // Awake runs before any script's Start, so Instance is set before the others read it.
    void Awake()
    {
        Instance = this;

        int SelectedBackground = PlayerPrefs.GetInt("SelectedBackground", 1);

        int SelectedShip = PlayerPrefs.GetInt("SelectedShip", 1);

        int MusicOnorOff = PlayerPrefs.GetInt("MusicOnorOff", 0);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeToXboxVersion()
    {
        XboxVersionTurnedOn = true;
        XboxUI.SetActive(true);
    }
    public void ChangeToPcVerison()
    {
        XboxVersionTurnedOn = false;
        XboxUI.SetActive(false);
    }

    public void StartGame()
    {
        GamePlaying = true;
        BulletAndMeteorPlaying = true;
        MainMenuHandler.Instance.Started = true;
        StartButton.SetActive(false);
        InfoText.SetActive(false);
    }
    /// <summary>
    /// The info text appears with the button only while the Xbox layout is off; ChangeToXboxVersion
    /// and ChangeToPcVerison switch that flag.
    /// </summary>
    public void ShowStartGameButton()
    {
        StartButton.SetActive(true);
        if (!XboxVersionTurnedOn)
        {
            InfoText.SetActive(true);
        }
    }
}
