/*
 * Generates an endless series of level sections as the player moves, with no quiz. Touching a
 * SectionSpawnTrigger clones the section template at the marker found in the newest section and
 * names the clone by a running number. It then removes the section four numbers back and fills the
 * new one with randomly chosen platform prefabs at its spawn points. Lives and score are kept in
 * fields and shown in UI text. Spikes remove all platforms and cost a life, and at zero lives
 * GameOver shows the death screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Legacy6 : MonoBehaviour
{

    /// <summary>
    /// Holds the current section's platform spawn points only while that section is being filled;
    /// PlatformGenerateLoop empties it.
    /// </summary>
    public List<GameObject> trueSpawnLocations = new List<GameObject>();
    public List<int> spawnLocationsUsed = new List<int>();
    public GameObject nextSectionSpawnLocation;
    public GameObject[] spawnLocations;
    public GameObject[] sectionPrefabs;
    public GameObject[] coinLocations;
    public GameObject[] allPlatforms;

    public GameObject[] normalPlatforms;
    public GameObject[] rotatePlatforms;
    public GameObject[] spikyPlatforms;
    public GameObject[] bouncyPlatforms;
    
    /// <summary>
    /// Sections are named with this running number, which is how later code finds them and their
    /// spawn points.
    /// </summary>
    public int sectionNumber;
    public int sectionMinusOne;

    public float amountOfPlatforms;

    public int spawnLocationToUse;
    public GameObject platform;
    public GameObject section;
    public GameObject[] possibleLocations;
    public GameObject trueSpawnLocation;
    /// <summary>
    /// Prefab for the next clone; it is replaced by realSection after every build.
    /// </summary>
    public GameObject templateSection;
    public GameObject realSection;

    public int lives;
    public Text lifeText;
    public Text scoreText;
    public Text finalScoreText;
    public GameObject AliveScreen;
    public GameObject DeathScreen;
   

    public int score;
    public int valueToAdd;

    public GameObject[] triggers;

    public int sectionNumberDecreased;



    // Start is called before the first frame update
    void Start()
    {
        lifeText.text = "Lives: " + lives.ToString();
        scoreText.text = "Score: " + score.ToString();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Chooses one of four categories, then a prefab index within it, and spawns that prefab under
    /// the newest section. The indices used are 0-4 for normal, 0-3 for rotating and spiky, and 1-4
    /// for bouncy, so those arrays need 5, 4, 4 and 5 entries. Score rises by category plus index;
    /// for example, spiky index 2 gives 2 + 2 = 4.
    /// </summary>
    void spawnPlatform(GameObject whereToSpawn)
    {
        int platformTypeSpawning = UnityEngine.Random.Range(0, 4);
        Debug.Log("type" + platformTypeSpawning.ToString());
        int platformNumber = 0;
        
        if (platformTypeSpawning == 0)
        {
            platformNumber = UnityEngine.Random.Range(0, 5);
            platform = normalPlatforms[platformNumber];
        }
        else if (platformTypeSpawning == 1)
        {
            platformNumber = UnityEngine.Random.Range(0, 4);
            platform = rotatePlatforms[platformNumber];
        }
        else if (platformTypeSpawning == 2)
        {
            platformNumber = UnityEngine.Random.Range(0, 4);
            platform = spikyPlatforms[platformNumber];
        }
        else if (platformTypeSpawning == 3)
        {
            platformNumber = UnityEngine.Random.Range(1, 5);
            platform = bouncyPlatforms[platformNumber];
        }
        else
        {

        }
        valueToAdd = platformTypeSpawning + platformNumber;
        score += valueToAdd;
        scoreText.text = "Score: " + score.ToString();

        GameObject newPlatform = Instantiate(platform, whereToSpawn.transform.position, Quaternion.identity);
        newPlatform.transform.parent = section.transform;
    }

    /// <summary>
    /// Gathers points tagged PlatformSpawnPoint whose root is named with the current sectionNumber,
    /// adding each one no more than once.
    /// </summary>
    void GetPlatformSpawns()
    {
         spawnLocations = GameObject.FindGameObjectsWithTag("PlatformSpawnPoint");

        foreach (GameObject spawn in spawnLocations)
        {
            if (spawn.transform.root.name == sectionNumber.ToString() && !trueSpawnLocations.Contains(spawn))
            {
                trueSpawnLocations.Add(spawn);
            }

            if (spawn.transform.root.name == sectionNumber.ToString() && !trueSpawnLocations.Contains(spawn))
            {
                trueSpawnLocations.Add(spawn);
            }

            if (spawn.transform.root.name == sectionNumber.ToString() && !trueSpawnLocations.Contains(spawn))
            {
                trueSpawnLocations.Add(spawn);
            }

            if (spawn.transform.root.name == sectionNumber.ToString() && !trueSpawnLocations.Contains(spawn))
            {
                trueSpawnLocations.Add(spawn);
            }

            if (spawn.transform.root.name == sectionNumber.ToString() && !trueSpawnLocations.Contains(spawn))
            {
                trueSpawnLocations.Add(spawn);
            }

            if (spawn.transform.root.name == sectionNumber.ToString() && !trueSpawnLocations.Contains(spawn))
            {
                trueSpawnLocations.Add(spawn);
            }

            if (spawn.transform.root.name == sectionNumber.ToString() && !trueSpawnLocations.Contains(spawn))
            {
                trueSpawnLocations.Add(spawn);
            }

            if (spawn.transform.root.name == sectionNumber.ToString() && !trueSpawnLocations.Contains(spawn))
            {
                trueSpawnLocations.Add(spawn);
            }

        }
    }

    /// <summary>
    /// Rounds the count, then for each attempt draws an index from 0 to 7 and spawns there unless
    /// that index was already used, so repeats lower the platform count. At least eight spawn
    /// points must have been collected. Both working lists are cleared afterward.
    /// </summary>
    void PlatformGenerateLoop()
    {
        amountOfPlatforms = Mathf.Round(amountOfPlatforms);
        Debug.Log("platform amount" + amountOfPlatforms.ToString());

        for (float i = amountOfPlatforms; i > 0; i--)
        {
            spawnLocationToUse = Random.Range(0, 8);

            if(spawnLocationsUsed.Contains(spawnLocationToUse))
            {
            }
            else
            {
                spawnLocationsUsed.Add(spawnLocationToUse);
                spawnPlatform(trueSpawnLocations[spawnLocationToUse]);
               
            }
           
        }
        trueSpawnLocations.RemoveRange(0, trueSpawnLocations.Count);
        spawnLocationsUsed.RemoveRange(0, spawnLocationsUsed.Count);

        spawnLocations = null;
    }

    /// <summary>
    /// The clone goes to trueSpawnLocation before that field is updated to the marker in the new
    /// section, so each section is placed where the previous one points. For example, sectionNumber
    /// 7 becomes 8, the clone is named "8" and the object named "4" is destroyed.
    /// </summary>
    void GenerateSection()
    {

        score = score + 1000;
        scoreText.text = "Score: " + score.ToString();

        sectionNumber = sectionNumber + 1;

        GameObject newSection = Instantiate(templateSection, trueSpawnLocation.transform.position, Quaternion.identity);
        sectionNumberDecreased = sectionNumber - 4;
        newSection.name = sectionNumber.ToString();

        section = GameObject.Find(sectionNumber.ToString());

        GameObject oldSection = GameObject.Find(sectionNumberDecreased.ToString());
        if (oldSection)
        {
            Destroy(oldSection);
        }
   
        possibleLocations = GameObject.FindGameObjectsWithTag("SectionSpawnLocation");

        GetPlatformSpawns();

        foreach (GameObject location in possibleLocations)
        {
            if(location.transform.root.name == sectionNumber.ToString())
            {
                trueSpawnLocation = location;
            }
        }

        // Both ends of a float Range are included, giving 2 to 8 after rounding.
        amountOfPlatforms = UnityEngine.Random.Range(2f, 8f);

        PlatformGenerateLoop();
        templateSection = realSection;
    }

    void DestroyAllPlatforms()
    {
        allPlatforms = GameObject.FindGameObjectsWithTag("EntirePlatform");
        for (int i = allPlatforms.Length - 1; i >= 0; i--)
        {
            Debug.Log(i.ToString());
            Destroy(allPlatforms[i]);
        }
        allPlatforms = null;
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the final score text and the platform
    /// removal after it still happen.
    /// </summary>
    void GameOver(int valueOfScore)
    {
        AliveScreen.SetActive(false);
        DeathScreen.SetActive(true);
        Destroy(gameObject);
        finalScoreText.text = "Final Score: " + score.ToString();

        triggers = GameObject.FindGameObjectsWithTag("EntirePlatform");
        for (int i = triggers.Length - 1; i >= 0; i--)
        {
            Destroy(triggers[i]);
        }
    }

    void LostLife()
    {
        lives = lives - 1;
        lifeText.text = "Lives: " + lives.ToString();
        if (lives <= 0)
        {
            GameOver(score);
        }
    }

    /// <summary>
    /// Removing the trigger after use keeps it from building another section.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "SectionSpawnTrigger")
        {
            GenerateSection();
            Destroy(other.gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Spike")
        {
            DestroyAllPlatforms();
            LostLife();
        }
    }


    /// <summary>
    /// Reads the transform of the object named after sectionNumberDecreased without a null check,
    /// so that object must exist when this is called.
    /// </summary>
    void CleanUp()
    {
        GameObject cleanUpSection = GameObject.Find(sectionNumberDecreased.ToString());
        
        for (int i = 1; i < 10; i++)
        {
            if (cleanUpSection.transform.name == (sectionNumberDecreased - i).ToString())
            {
                Destroy(cleanUpSection);
            }
        }

    }

}
