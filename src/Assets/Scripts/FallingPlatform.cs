/*
 * Homing spike that, after launchTime, adds a force toward the object tagged Crosshair and repeats
 * every delay seconds, re-reading the crosshair position each time. The push grows with distance
 * because aimDir is not normalised, and delay (1 to 2.5 s) and force (25 to 50) are drawn once per
 * instance.
 */
using UnityEngine;

public class FallingPlatform : MonoBehaviour
{
    public float launchTime = 1.75f;
    public GameObject redStreak;
    public Rigidbody2D spikeRB;
    public GameObject fallingSpike;
    public int waitTime;
    public int currentTime;
    public GameObject player;
    public AudioSource beep;
    public Vector3 playerPos;
    public float force;
    public float delay;
    void LaunchSpike()
    {
        player = GameObject.FindGameObjectWithTag("Crosshair");
        playerPos = player.transform.position;
        Vector3 aimDir = playerPos - fallingSpike.transform.position;
        // Only the first launch starts the one-second Tick countdown; later launches would
        // otherwise stack timers and shorten the object's life.
        if (!IsInvoking("Tick"))
        {
            InvokeRepeating("Tick", 1, 1);
        }
        spikeRB = fallingSpike.GetComponent<Rigidbody2D>();
        spikeRB.AddForce(aimDir * force);
        Destroy(redStreak);
        beep.Stop();
    }
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Crosshair");
        playerPos = player.transform.position;
        delay = UnityEngine.Random.Range(1f, 2.5f);
        force = UnityEngine.Random.Range(25f, 50f);
        currentTime = waitTime;
        beep.Play();
        InvokeRepeating("LaunchSpike", launchTime, delay);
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
