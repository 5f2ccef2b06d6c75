using UnityEngine;

public class BossPowerUpManager : MonoBehaviour
{
    public GameObject redStreak;
    public Rigidbody2D spikeRB;
    public GameObject fallingSpike;
    public int waitTime;
    public int currentTime;
    public float launchTime = 3f;
    void LaunchSpike()
    {
        Destroy(redStreak);
        InvokeRepeating("Tick", 1, 1);
        spikeRB.AddForce(Vector3.up * -100);
    }
    // Start is called before the first frame update
    void Start()
    {
        currentTime = waitTime;
        Invoke("LaunchSpike", launchTime);
    }
    void Tick()
    {
        currentTime -= 1;
        if (currentTime == 0)
        {
            Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

}
