using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Selects the scene backdrop and persists the choice under "SelectedBackGround"; also closes its
/// own menu and resumes or offers start.
/// </summary>
public class BackGroundMenuHandler : MonoBehaviour
{
    public static BackGroundMenuHandler Instance;
    public Sprite BackGround1;
    public Sprite BackGround2;
    public SpriteRenderer BackGroundSpriteRenderer;
    public void BackGroundSelected(int BackGroundNum)
    {
        // Instance is null only in a scene without the main menu; then the start button is shown
        // instead.
        if (MainMenuHandler.Instance != null && MainMenuHandler.Instance.Started)
        {
            GameManager.Instance.GamePlaying = true;
            GameManager.Instance.BulletAndMeteorPlaying = true;
        }
        else
        {
            GameManager.Instance.ShowStartGameButton();
        }
        GameManager.Instance.CurrentMenu = SelectedMenu.None;
        gameObject.SetActive(false);

        // Any value other than 0 picks the second backdrop, so stored values outside 0..1 still
        // resolve.
        if (BackGroundNum == 0)
        {
            BackGroundSpriteRenderer.sprite = BackGround1;
        }
        else
        {
            BackGroundSpriteRenderer.sprite = BackGround2;
        }

        PlayerPrefs.SetInt("SelectedBackGround", BackGroundNum);
    }

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        // Hidden first, then the stored choice is applied through the same path a button click
        // uses.
        gameObject.SetActive(false);

        int BackGroundNum = PlayerPrefs.GetInt("SelectedBackGround", 0);
        BackGroundSelected(BackGroundNum);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
