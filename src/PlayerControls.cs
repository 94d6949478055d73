/*
 * Makes the ship follow the held pointer, fires bullets while the pointer is held, and keeps the
 * ship inside a strip near the bottom of the screen. Update reads input and clamps the position,
 * while FixedUpdate moves the ship to the last pointer point, so a move past the bounds is pulled
 * back on the next Update. Input is read only while GamePlaying is true, but the clamping always
 * runs.
 */
using UnityEngine;

public class PlayerControls : MonoBehaviour
{
    public GameObject Bullet;
    public float speed = 5f;

    float ReferenceWidth = 1080;

    private bool TouchStart = false;
    private Vector2 ScreenPoint;

    Vector2 ScreenBoundsLeft;
    Vector2 ScreenBoundsRight;
    Vector2 ScreenBoundsDown;

    void MoveCharacter()
    {
        transform.position = new Vector3(ScreenPoint.x, ScreenPoint.y, transform.position.z);
    }
    // Start is called before the first frame update
    void Start()
    {
        ScreenBoundsLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, Camera.main.transform.position.z));
        ScreenBoundsRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, Camera.main.transform.position.z));
        // This is the same bottom-left point as the left bound; only its y is used, raised by 0.5,
        // as the lowest allowed height.
        ScreenBoundsDown = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, Camera.main.transform.position.z));
        ScreenBoundsDown.y += 0.5f;
        ScreenBoundsLeft.x += 0.5f;
        ScreenBoundsRight.x += -0.5f;

        float ScaleFactor = Screen.width / ReferenceWidth;
        transform.localScale *= ScaleFactor;
    }

    public void SpawnBullet()
    {
        if (GameManager.Instance.GamePlaying)
        {
            Instantiate(Bullet, transform.position + new Vector3(0, 0.1f, 0), Quaternion.identity);
        }
    }

    void Update()
    {
        if (GameManager.Instance.GamePlaying)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Firing starts at once on the press and repeats every 0.2 seconds until the
                // button is released, when the else branch cancels it.
                InvokeRepeating("SpawnBullet", 0f, 0.2f);
            }

            if (Input.GetMouseButton(0))
            {
                TouchStart = true;
                ScreenPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z));
            }
            else
            {
                //Cancel Invoke:
                CancelInvoke("SpawnBullet");
                TouchStart = false;
            }
        }

        if (transform.position.x > ScreenBoundsRight.x)
        {
            transform.position = new Vector3(ScreenBoundsRight.x, transform.position.y, transform.position.z);
        }
        else if (transform.position.x < ScreenBoundsLeft.x)
        {
            transform.position = new Vector3(ScreenBoundsLeft.x, transform.position.y, transform.position.z);
        }

        // The ship may rise at most 2 units above the lowest height, which gives a vertical range
        // of 2 units.
        if (transform.position.y > ScreenBoundsDown.y + 2)
        {
            transform.position = new Vector3(transform.position.x, ScreenBoundsDown.y + 2, transform.position.z);
        }
        else if (transform.position.y < ScreenBoundsDown.y)
        {
            transform.position = new Vector3(transform.position.x, ScreenBoundsDown.y, transform.position.z);
        }
    }

    void FixedUpdate()
    {
        if (TouchStart)
        {
            MoveCharacter();
        }
    }
}
