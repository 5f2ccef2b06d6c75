/*
 * Runs an endless chain of generated sections and keeps the player's score and lives. When the
 * player enters a section trigger, GenerateSection clones a section at the stored spawn point and
 * names it with the running section number. It then destroys the section four numbers back,
 * gathers the new section's platform spawn points, and fills a random subset of them through
 * PlatformGenerateLoop and spawnPlatform. Each section and each platform adds to score. Touching a
 * spike clears all platforms and costs a life, and at zero lives GameOver shows the death screen
 * with a message chosen from the final score and difficulty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCollisionManagerAndGenerationManager1 : MonoBehaviour
{
    /// <summary>
    /// Holds only the current section's platform spawn points: GetPlatformSpawns fills it and
    /// PlatformGenerateLoop empties it.
    /// </summary>
    public List<GameObject> trueSpawnLocations = new List<GameObject>();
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
    /// Running section count; each new section is named with this value, and spawn points are
    /// matched to a section by their root object's name.
    /// </summary>
    public int sectionNumber;
    public int sectionMinusOne;
    public float amountOfPlatforms;
    public int spawnLocationToUse;
    public GameObject platform;
    public GameObject section;
    public GameObject[] possibleLocations;
    /// <summary>
    /// Where the next section is cloned; GenerateSection reads it first, then replaces it with a
    /// SectionSpawnLocation inside the section it just made.
    /// </summary>
    public GameObject trueSpawnLocation;
    /// <summary>
    /// Replaced by realSection at the end of the first GenerateSection, so every later section is a
    /// clone of realSection.
    /// </summary>
    public GameObject templateSection;
    public GameObject realSection;
    public List<int> spawnLocationsUsed = new List<int>();
    public int lives;
    public Text lifeText;
    public Text scoreText;
    public Text finalScoreText;
    public Text insalt;
    public GameObject AliveScreen;
    public GameObject DeathScreen;
    public int score;
    public int valueToAdd;
    public GameObject[] triggers;
    public int sectionNumberDecreased;
    
    void Start ()
    {
        lifeText.text = "Lives: " + lives.ToString();
        scoreText.text = "Score: " + score.ToString();
    }


    void Update()
    {

    }
    /// <summary>
    /// Picks one of four platform families with equal chance and then a prefab within it. It adds
    /// type plus index to the score, giving 0–4 points for normal, 1–4 for rotate, 2–5 for spiky
    /// and 4–7 for bouncy; for example, type 3 with index 4 adds 7.
    /// </summary>
    void spawnPlatform (GameObject whereToSpawn)
    {
        int type;
        int platformNumber;
        // Integer Random.Range excludes its upper bound, so the arrays need at least five normal,
        // four rotate, four spiky and five bouncy prefabs, because bouncy draws indices 1 to 4.
        type = Random.Range(0, 4);
        Debug.Log("type" + type.ToString());
        platformNumber = 0;
        if (type == 0)
        {
            platformNumber = Random.Range(0, 5);
            platform = normalPlatforms[platformNumber];
        }
            if (type ==1)
        {
            platformNumber = Random.Range(0, 4);
            platform = rotatePlatforms[platformNumber];
        }
        if (type ==2)
        {
            platformNumber = Random.Range(0, 4);
            platform = spikyPlatforms[platformNumber];
        }
        if (type ==3)
        {
            platformNumber = Random.Range(1, 5);
            platform = bouncyPlatforms[platformNumber];
        }
        valueToAdd = type + platformNumber;
        score += valueToAdd;
        scoreText.text = "Score: " + score.ToString();
        // Parenting under section means that destroying the section four steps later also removes
        // its platforms.
        Instantiate(platform, whereToSpawn.transform.position, Quaternion.identity).transform.parent = section.transform;

    }
    /// <summary>
    /// Keeps each PlatformSpawnPoint whose root object is named after sectionNumber, skipping any
    /// already listed.
    /// </summary>
    void GetPlatformSpawns ()
    {
        spawnLocations = GameObject.FindGameObjectsWithTag("PlatformSpawnPoint");
        foreach(GameObject spawn in spawnLocations)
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
    /// Makes one attempt per whole unit of amountOfPlatforms, counting down from its fractional
    /// value; 5.3 runs at 5.3, 4.3, 3.3, 2.3, 1.3 and 0.3, which is six attempts. An index that is
    /// already used is skipped, so fewer platforms than attempts may appear.
    /// </summary>
    void PlatformGenerateLoop()
    {
        Debug.Log("platform amount" + amountOfPlatforms.ToString());
        
        for (float i = amountOfPlatforms; i > 0; i--)
        {
            // Indices up to 7 require trueSpawnLocations to hold at least eight points.
            spawnLocationToUse = Random.Range(0, 8);

            if (!spawnLocationsUsed.Contains(spawnLocationToUse))
            {spawnLocationsUsed.Add(spawnLocationToUse);
                spawnPlatform(trueSpawnLocations[spawnLocationToUse]);}
            
        }
        // Clearing both lists lets the next section start from empty.
        trueSpawnLocations.RemoveRange(0, trueSpawnLocations.Count);
        spawnLocationsUsed.RemoveRange(0, spawnLocationsUsed.Count);
        
        spawnLocations = null;
    }
    /// <summary>
    /// The order matters: trueSpawnLocation must still be the previous section's point when the
    /// clone is made, and sectionNumber must be raised before any lookup by name.
    /// </summary>
    void GenerateSection()
    {
        score += 1000;
        scoreText.text = "Score: " + score.ToString();
        sectionNumber++;

        
        GameObject newSection = Instantiate(templateSection, trueSpawnLocation.transform.position, Quaternion.identity);

        // Entering section 7 destroys the object named 3.
        sectionNumberDecreased = sectionNumber - 4;

        newSection.name = sectionNumber.ToString();
        section = GameObject.Find(sectionNumber.ToString());
        GameObject oldSection = GameObject.Find(sectionNumberDecreased.ToString());


        if (oldSection) {
            Destroy(oldSection);
        }   
        possibleLocations = GameObject.FindGameObjectsWithTag("SectionSpawnLocation");

        GetPlatformSpawns();
       

        // If the new section has several SectionSpawnLocation points, the last one found is used.
        foreach (GameObject location in possibleLocations){
            if(location.transform.root.name == sectionNumber.ToString())
            {
                trueSpawnLocation = location;
            }
           
        }
        // PICKS AMOUNT OF PLATFORMS TO SPAWN
        amountOfPlatforms = Random.Range(2f, 8f);

        // Float Random.Range includes both ends, so the loop makes between two and eight attempts.
        PlatformGenerateLoop();
        
        templateSection = realSection;
    }

    /// <summary>
    /// Removes every EntirePlatform in the scene, whatever section it belongs to; Destroy is
    /// deferred to the end of the frame, so the array stays valid while the loop runs.
    /// </summary>
    void DestroyAllPlatforms ()
    {
        allPlatforms = GameObject.FindGameObjectsWithTag("EntirePlatform");


        for(int i = (allPlatforms.Length - 1); i >= 0; i--)
        {
            Debug.Log(i.ToString());
            Destroy(allPlatforms[i]);
        }
        allPlatforms = null;
    }    
    
    /// <summary>
    /// Destroy(gameObject) takes effect at the end of the frame, so the rest of this method still
    /// fills in the death screen.
    /// </summary>
    void GameOver(int valueOfScore)
    {
        
        AliveScreen.SetActive(false);
        DeathScreen.SetActive(true);
        Destroy(gameObject);
        
        
        finalScoreText.text = "Final Score: " + score.ToString();
        lifeText.text = "Lives: " + lives.ToString();
        // The bands don't overlap, so at most one message is set; scores of 300000 or more, and
        // difficulties other than 0 to 2 between 20000 and 90000, leave insalt unchanged.
        if (score < 1000)
        {
            insalt.text = "epic fail";
        }
         if (score >= 1000 && score < 3000)
        {
            insalt.text = "fail";
        }
         if (score >= 3000 && score < 5000)
        {
            insalt.text = "try again";
        }
         if (score >= 5000 && score < 7500)
        {
            insalt.text = "get insalted";
        }
         if (score >= 7500 && score < 10000)
        {
            insalt.text = "getting better";
        }
         if (score >= 10000 && score < 15000)
        {
            insalt.text = "you have dishorned my marshmallow";
        }
        if (score >= 15000 && score < 20000)
        {
            insalt.text = "MISSION FAILED";
        }
        if (score >= 20000 && score < 35000)
        {
            if (DifficultyButton.difficulty == 0)
            {
                insalt.text = "really?";
            }
            if (DifficultyButton.difficulty == 1)
            {
                insalt.text = "pretty good";
            }
            if (DifficultyButton.difficulty == 2)
            {
                insalt.text = "wow";
            }
        }
        if (score >= 35000 && score < 50000)
        {
            if (DifficultyButton.difficulty == 0)
            {
                insalt.text = "doorknobs are fun to play with 🐧";
            }
            if (DifficultyButton.difficulty == 1)
            {
                insalt.text = "...";
            }
            if (DifficultyButton.difficulty == 2)
            {
                insalt.text = "reach 100,000 score for jump button";
            }
        }
        if (score >= 50000 && score < 90000)
        {
            if (DifficultyButton.difficulty == 0)
            {
                insalt.text = "...";
            }
            if (DifficultyButton.difficulty == 1)
            {
                insalt.text = "keep going!";
            }
            if (DifficultyButton.difficulty == 2)
            {
                insalt.text = "the jump button doesn't exist";
            }
        }
        if (score >= 90000 && score < 100000)
        {
            insalt.text = "soo close!";
        }
        if (score >= 100000 && score < 200000)
        {
            insalt.text = "good luck.";
        }
        if (score >= 200000 && score < 300000)
        {
            insalt.text = "did you know I was originally gonna only give you 3 lives?";
        }
        triggers = GameObject.FindGameObjectsWithTag("EntirePlatform");


        for(int i = (triggers.Length - 1); i >= 0; i--)
        {
            Destroy(triggers[i]);
        }

    }
    
    void LostLife()
    {
        lives = lives - 1;
        lifeText.text = "Lives: " + lives.ToString();
        if (lives <= 0)
        {GameOver(score);}
    }
    /// <summary>
    /// Destroying the trigger makes each SectionSpawnTrigger produce only one section.
    /// </summary>
    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "SectionSpawnTrigger")
        {
            GenerateSection();

            Destroy(other.gameObject);

            

        }
    }

    /// <summary>
    /// Platforms are wiped before the life is taken, so they are already gone if this hit ends the
    /// game.
    /// </summary>
    void OnCollisionEnter2D (Collision2D collision)
    {
        if (collision.gameObject.tag == "Spike")
        {
            DestroyAllPlatforms();
            LostLife();
        }
    }
    void CleanUp ()
    {
        GameObject cleanUpSection = GameObject.Find(sectionNumberDecreased.ToString());
        for (int i = 1; i < 10; i++)
        {
            if (cleanUpSection.transform.name == (sectionNumberDecreased - i).ToString()){
               Destroy(cleanUpSection);
            }
        }

    }    
}
