/*
 * Moves one meteor down the screen while spinning its body, and turns it into an explosion when a
 * bullet hits it. Start picks random spin rates and a size scaled to the screen width. A bullet
 * hit stops the motion, disables the collider, shows the explosion sprite and removes the whole
 * meteor object after 1.5 seconds.
 */
using UnityEngine;

public class Meteor_Script : MonoBehaviour
{
    public Sprite ExplosionSprite;
    public SpriteRenderer SpriteRenderer;

    public GameObject MeteorBody;

    bool Flying = true;

    AudioSource ExplosionSound;

    private float RotateSpeedX, RotateSpeedY, RotateSpeedZ;
    private float Size;
    float ReferenceWidth = 1080;


    // Start is called before the first frame update
    void Start()
    {
        ExplosionSound = GetComponent<AudioSource>();//Gets the component

        RotateSpeedX = Random.Range(-50f, 50f);
        RotateSpeedY = Random.Range(-50f, 50f);
        RotateSpeedZ = Random.Range(-50f, 50f);

        float ScaleFactor = Screen.width / ReferenceWidth;
        // On a 1080-pixel-wide screen the factor is 1, so the size is 0.3 to 0.5; at 540 pixels it
        // halves to 0.15 to 0.25.
        Size = Random.Range(0.3f, 0.5f) * ScaleFactor;

        MeteorBody.transform.localScale = new Vector3(Size, Size, Size);
    }
    void DeleteSelf()
    {
        Destroy(gameObject.transform.parent.gameObject);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "CubeBullet")
        {
            //Exploding Sound:
            if (ExplosionSound != null)
            {
                ExplosionSound.enabled = true;
            }

            Flying = false;
            Invoke("DeleteSelf", 1.5f);
            gameObject.GetComponent<BoxCollider>().enabled = false;//Cube Collider
            SpriteRenderer.sprite = ExplosionSprite;


            if (MeteorBody != null) MeteorBody.SetActive(false);//Turning off meteor body
        }
    }
    // Update is called once per frame
    void Update()
    {

        if (GameManager.Instance.BulletAndMeteorPlaying && Flying)
        {
            // Fall speed is 3 units per second plus the shared speed, so after two 0.25 steps it
            // is 3.5.
            gameObject.transform.position += new Vector3(0, -(3 + SpeedManager.Instance.Speed) * Time.deltaTime, 0);
            MeteorBody.transform.Rotate(new Vector3(RotateSpeedX, RotateSpeedY, RotateSpeedZ) * Time.deltaTime);
        }
    }
}
