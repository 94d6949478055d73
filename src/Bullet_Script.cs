using UnityEngine;

public class Bullet_Script : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Any collider whose object name differs from the bullet's counts as a hit, so each bullet
        // scores at most once before its parent is destroyed.
        if (gameObject.name != other.gameObject.name)
        {
            ScoreManager.Instance.InCreaseScore();
            // The parent is destroyed so the whole prefab goes, not just this child.
            Destroy(gameObject.transform.parent.gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.BulletAndMeteorPlaying)
        {
            gameObject.transform.position += new Vector3(0, 13 * Time.deltaTime, 0);//Moving bullet
            // Bullets rise 13 units per second and are removed at y 4.5, below the meteor spawn
            // height of 6.
            if (gameObject.transform.position.y >= 4.5f)//Destroying bullet after it reaches certain height
            {
                Destroy(gameObject.transform.parent.gameObject);
            }
        }
    }
}
