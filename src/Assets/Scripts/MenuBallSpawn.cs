using UnityEngine;

public class MenuBallSpawn : MonoBehaviour
{
    public GameObject[] ballSpawnPoints;
    public GameObject ballPrefab;
    int spawnChooser;
    // Start is called before the first frame update
    void Start()
    {
        toInvoke();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void SpawnBall()
    {
        spawnChooser = Random.Range(0, 2);
        Instantiate(ballPrefab, ballSpawnPoints[spawnChooser].transform.position, Quaternion.identity);
    }
  void toInvoke()
    {
        InvokeRepeating("SpawnBall", .5f, .5f);

    }
}
