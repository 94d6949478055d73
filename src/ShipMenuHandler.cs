/*
 * Applies the chosen ship sprite, hides the picker, then either resumes the run or shows the start
 * button. The choice is saved for the next session.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipMenuHandler : MonoBehaviour
{
    public static ShipMenuHandler Instance;
    public GameObject SpaceShip;

    public Sprite[] SpaceShips;

    public SpriteRenderer SpaceShipSpriteRenderer;

    public void ShipSelected(int ShipNum)
    {
        if (MainMenuHandler.Instance.Started)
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
        // ShipNum indexes SpaceShips directly, so it must be within the array's range.
        SpaceShipSpriteRenderer.sprite = SpaceShips[ShipNum];

        PlayerPrefs.SetInt("SelectedShip", ShipNum);
    }

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        // Start hides the picker and reapplies the saved ship, defaulting to index 0. This relies
        // on MainMenuHandler.Instance having been set in Awake.
        gameObject.SetActive(false);

        int SelectedShip = PlayerPrefs.GetInt("SelectedShip", 0);
        ShipSelected(SelectedShip);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
