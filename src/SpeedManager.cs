using UnityEngine;

public class SpeedManager : MonoBehaviour
{
    public static SpeedManager Instance;
    /// <summary>
    /// Added to the base meteor fall rate of 3; LivesManager resets it to 0 on game over.
    /// </summary>
    public float Speed;
    public float SpeedToIncrease = 0.25f;

    public void IncreaseSpeed()
    {
        Speed += SpeedToIncrease;
    }


    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }
}
