/*
 * Every half second while GamePlaying is true, spawns a random meteor prefab above the screen, at
 * a random x between side bounds inset by 0.5 units.
 */
using UnityEngine;

public class SpawnObjects : MonoBehaviour
{
    public GameObject[] Meteors;

    Vector2 ScreenBoundsLeft;
    Vector2 ScreenBoundsRight;

    void SpawnRandomMeteor()
    {
        if (GameManager.Instance.GamePlaying)
        {
            // The integer overload excludes the upper bound, so indices 0 to 5 are drawn and
            // Meteors needs at least six entries.
            int RandomMeteor = Random.Range(0, 6);
            float RandomX = Random.Range(ScreenBoundsLeft.x, ScreenBoundsRight.x);

            Instantiate(Meteors[RandomMeteor], new Vector3(RandomX, 6, 0), Meteors[RandomMeteor].transform.rotation);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        ScreenBoundsLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, Camera.main.transform.position.z));
        ScreenBoundsRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, Camera.main.transform.position.z));
        ScreenBoundsLeft.x += 0.5f;
        ScreenBoundsRight.x += -0.5f;

        InvokeRepeating("SpawnRandomMeteor", 0f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
