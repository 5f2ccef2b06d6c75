/*
 * Warns of a falling spike with a sound and a red streak, then after launchTime seconds pushes the
 * spike down with a fixed force, removes the streak and stops the sound. A one-second Tick started
 * at launch counts down from waitTime, so a waitTime of 3 destroys the object 3 s after launch.
 */
using UnityEngine;

public class DestroySpikes : MonoBehaviour
{
    public float launchTime = 1.75f;
    public GameObject redStreak;
    public Rigidbody2D spikeRB;
    public GameObject fallingSpike;
    public int waitTime;
    public int currentTime;
    public AudioSource beep;
    void LaunchSpike()
    {
        InvokeRepeating("Tick", 1, 1);
        spikeRB = fallingSpike.GetComponent<Rigidbody2D>();
        spikeRB.AddForce(Vector3.up * -4500);
        Destroy(redStreak);
        beep.Stop();
    }
    // Start is called before the first frame update
    void Start()
    {
        currentTime = waitTime;
        beep.Play();
        Invoke("LaunchSpike", launchTime);
    }
    void Tick()
    {
        currentTime -= 1;
        if (currentTime== 0)
        {
            Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

}
