/*
 * Builds a running chain of level sections around the object that carries this script. Entering a
 * trigger tagged SectionSpawnTrigger clones a section template at the stored spawn point and names
 * it with the next section number. It then gathers that section's platform spawn points and fills
 * them with randomly chosen platform prefabs. The section number, score and spawn-point lists are
 * shared fields, so GenerateSection must name the new section before GetPlatformSpawns and
 * PlatformGenerateLoop run, because both match on that name. Each section and each platform lowers
 * score, and touching a Spike clears every EntirePlatform object and costs one life.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialGamemode : MonoBehaviour
{
    public GameObject nextSectionSpawnLocation;
    public GameObject[] spawnLocations;
    /// <summary>
    /// Holds spawn points of the current section only; GetPlatformSpawns fills it and
    /// PlatformGenerateLoop empties it again.
    /// </summary>
    public List<GameObject> trueSpawnLocations = new List<GameObject>();
    public List<int> spawnLocationsUsed = new List<int>();
    public GameObject[] sectionPrefabs;
    public GameObject[] coinLocations;
    public GameObject[] allPlatforms;

    public GameObject[] normalPlatforms;
    public GameObject[] rotatePlatforms;
    public GameObject[] spikyPlatforms;
    public GameObject[] bouncyPlatforms;
    /// <summary>
    /// Number of the newest section; sections are named with it so GameObject.Find and the
    /// root-name checks can pick them out.
    /// </summary>
    public int sectionNumber;
    public int sectionMinusOne;
    public float amountOfPlatforms;
    public int spawnLocationToUse;
    public GameObject platform;
    public GameObject section;
    public GameObject[] possibleLocations;
    /// <summary>
    /// Position where the next section is cloned; it must be assigned before the first trigger
    /// fires, and each GenerateSection moves it to the new section's SectionSpawnLocation.
    /// </summary>
    public GameObject trueSpawnLocation;
    /// <summary>
    /// Prefab cloned for the next section; it is replaced by realSection once the first section has
    /// been built.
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
        lifeText.text = "Score: " + lives;
        scoreText.text = "Life: " + score;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Clones one random platform at the given point and parents it to the current section, so
    /// section must already refer to the new section; type is 0 to 3 because the integer
    /// Random.Range excludes its maximum.
    /// </summary>
    void spawnPlatform(GameObject whereToSpawn)
    {
        //pick a type
        int type = Random.Range(0, 4);
        Debug.Log("type" + type);
        int pick = 0;
        if(type == 0)
        {
            pick = Random.Range(0, 5);
            platform = normalPlatforms[pick];
        }
        else if(type == 1)
        {
            pick = Random.Range(0, 4);
            platform = rotatePlatforms[pick];
        }
        else if(type == 2)
        {
            pick = Random.Range(0, 4);
            platform = spikyPlatforms[pick];
        }
        else if(type == 3)
        {
            // pick runs 1 to 4 here, so index 0 of bouncyPlatforms is never chosen and the array
            // needs at least five entries; normalPlatforms also needs five, rotatePlatforms and
            // spikyPlatforms four.
            pick = Random.Range(1, 5);
            platform = bouncyPlatforms[pick];
        }
        // The deduction is type plus index, from 0 to 7: bouncy type 3 with pick 4 takes 7 off
        // score, while normal type 0 with pick 0 takes nothing.
        valueToAdd = (type + pick);
        score -= valueToAdd;
        scoreText.text = "Life: " + score;
        GameObject spawnedPlatform = Instantiate(platform, whereToSpawn.transform.position, Quaternion.identity);
        // Parenting to section means the platform is destroyed along with its section four steps
        // later.
        spawnedPlatform.transform.parent = section.transform;
    }

    /// <summary>
    /// Collects each PlatformSpawnPoint whose root object is named with the current section number,
    /// so only points inside the newest section are kept; the Contains check keeps each point in
    /// the list once.
    /// </summary>
    void GetPlatformSpawns()
    {
        spawnLocations = GameObject.FindGameObjectsWithTag("PlatformSpawnPoint");
        foreach (GameObject spawnPoint in spawnLocations)
        {
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if(!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if (!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if (!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if (!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if (!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if (!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if (!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if (!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if (!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if (!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {
                if (!trueSpawnLocations.Contains(spawnPoint))
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the rounded number of platforms, each at a random one of the first eight collected
    /// points; points are drawn with replacement, so two platforms can share a position, and
    /// trueSpawnLocations must hold at least eight entries.
    /// </summary>
    void PlatformGenerateLoop()
    {
        // Mathf.Round gives a whole count: 7.6 becomes 8 iterations, and an exact .5 goes to the
        // even neighbour, so 2.5 gives 2.
        amountOfPlatforms = Mathf.Round(amountOfPlatforms);
        Debug.Log("platform amount" + amountOfPlatforms);
        for(float i = amountOfPlatforms; i > 0; i--)
        {
            spawnLocationToUse = Random.Range(0, 8);
            spawnLocationsUsed.Add(spawnLocationToUse);
            spawnPlatform(trueSpawnLocations[spawnLocationToUse]);
        }
        // Emptying the lists here lets the next section's GetPlatformSpawns start from nothing
        // instead of adding to this section's points.
        trueSpawnLocations.RemoveRange(0, trueSpawnLocations.Count);
        spawnLocationsUsed.RemoveRange(0, spawnLocationsUsed.Count);
        spawnLocations = null;
    }

    /// <summary>
    /// Runs one section step: charges 1000 score, advances the number, places and names the new
    /// section, then removes the section four numbers back, stores where the following section goes
    /// and fills this one with platforms.
    /// </summary>
    void GenerateSection()
    {
        score -= 1000;
        scoreText.text = "Life: " + score;
        sectionNumber += 1;
        //instantiate template
        GameObject spawnedSection = Instantiate(templateSection, trueSpawnLocation.transform.position, Quaternion.identity);
        // With sectionNumber 7 this is 3, so the section named 3 is removed and sections 4 to 7
        // remain.
        sectionNumberDecreased = (sectionNumber - 4);

        //give new template its correct name
        spawnedSection.name = (sectionNumber.ToString());
        //get new template
        section = GameObject.Find(sectionNumber.ToString());
        
        //check another number that is four lower destroy if exists
        GameObject sectionUnused = GameObject.Find(sectionNumberDecreased.ToString());
        // GameObject.Find returns null when no active object has that name, and Unity's bool
        // conversion then skips the Destroy.
        if (sectionUnused)
        {
            Destroy(sectionUnused);
        }


        //getting spawn locations
        possibleLocations = GameObject.FindGameObjectsWithTag("SectionSpawnLocation");

        // Must run after the rename above, since it matches spawn points by their root's name.
        GetPlatformSpawns();
        foreach (GameObject location in possibleLocations)
        {
            // Only a location inside the new section is kept; if several match, the last one found
            // wins.
            if (location.transform.root.name == (sectionNumber.ToString()))
            {
                trueSpawnLocation = location;
            }
        }

        // The float Random.Range includes both ends, so after rounding the count is 2 to 20.
        amountOfPlatforms = Random.Range(2f, 20f);
        PlatformGenerateLoop();
        // From here on every section is cloned from realSection instead of the first template.
        templateSection = realSection;
        return;
    }

    /// <summary>
    /// Destroys every object tagged EntirePlatform in the scene, not only those of the current
    /// section.
    /// </summary>
    void DestroyAllPlatforms()
    {
        allPlatforms = GameObject.FindGameObjectsWithTag("EntirePlatform");
        for (int i = (allPlatforms.Length - 1); i >= 0; i--)
        {
            Debug.Log(i.ToString());
            Destroy(allPlatforms[i]);
        }
        allPlatforms = null;
    }

    /// <summary>
    /// Swaps the alive screen for the death screen and removes this object; Destroy takes effect at
    /// the end of the frame, so the text update and platform removal after it still run.
    /// </summary>
    void GameOver(int valueOfScore)
    {
        AliveScreen.SetActive(false);
        DeathScreen.SetActive(true);
        Destroy(gameObject);
        finalScoreText.text = "Final Score: " + score;
        triggers = GameObject.FindGameObjectsWithTag("EntirePlatform");
        for (int i = (triggers.Length - 1); i >= 0; i--)
        {
            Destroy(triggers[i]);
        }
    }

    void LostLife()
    {
        // Starting from 3 lives, the third Spike hit brings this to 0 and ends the run.
        lives -= 1;
        lifeText.text = "Score: " + lives;
        

        if(lives <= 0)
        {
            GameOver(score);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Destroying the trigger after use keeps the same trigger from building a second section.
        if(other.gameObject.tag == "SectionSpawnTrigger")
        {
            GenerateSection();
            Destroy(other.gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Platforms are cleared before the life is taken, so they are gone whether or not the run
        // ends.
        if(collision.gameObject.tag == "Spike")
        {
            DestroyAllPlatforms();
            LostLife();
        }
    }

    /// <summary>
    /// Looks up the section named sectionNumberDecreased and compares its name with each of the
    /// nine numbers below it; GameObject.Find returns null when nothing active has that name, so
    /// that section must exist before this runs.
    /// </summary>
    void CleanUp()
    {
        GameObject sectionUnused = GameObject.Find(sectionNumberDecreased.ToString());

        for (int f = 1; f < 10; f++)
        {
            if (sectionUnused.transform.name == (sectionNumberDecreased - f).ToString())
            {
                Destroy(sectionUnused);
            }
        }
    }
}
