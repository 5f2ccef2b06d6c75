/*
 * Once per second, after a one-second delay, moves this object onto the player's position, so it
 * jumps rather than follows smoothly.
 */
using UnityEngine;

public class CrosshairAim : MonoBehaviour
{
    public Vector3 playerPos;
    public GameObject player;

    void AdjustAim()
    {
        playerPos = player.transform.position;
        this.gameObject.transform.position = playerPos;
    }

    void Start()
    {
        InvokeRepeating("AdjustAim", 1f, 1f);
    }

    void Update()
    {

    }
}
