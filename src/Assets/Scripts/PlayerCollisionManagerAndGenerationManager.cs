/*
 * Runs a sectioned endless level. Each time the player enters a section spawn trigger, a new
 * section is cloned, renamed with the next number, filled with random scoring platforms, and the
 * section four numbers back is destroyed. Sections, spawn points and spikes are all matched by
 * comparing an object's root name with a number turned into text, so those names must stay unique.
 * A falling spike appears every second between two bound objects. Touching one removes every
 * platform and costs a life, and losing the last life shows the death screen with a message picked
 * by score band and DifficultyButton.difficulty.
 */
using System.Collections;
using System.Collections.Generic;
using static UnityEngine.PlayerPrefs;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class PlayerCollisionManagerAndGenerationManager : MonoBehaviour
{
    public GameObject nextSectionSpawnLocation;
    public GameObject[] spawnLocations;
    public GameObject[] sectionPrefabs;
    public GameObject[] coinLocations;
    public GameObject[] allPlatforms;
    public GameObject[] normalPlatforms;
    public GameObject[] rotatePlatforms;
    public GameObject[] spikyPlatforms;
    public GameObject[] bouncyPlatforms;
    public int sectionNumber;
    public int sectionMinusOne;
    public List<GameObject> trueSpawnLocations = new List<GameObject>();
    public List<int> spawnLocationsUsed = new List<int>();
    public float amountOfPlatforms;
    public int spawnLocationToUse;
    public GameObject platform;
    public GameObject section;
    public GameObject[] possibleLocations;
    public GameObject trueSpawnLocation;
    public GameObject templateSection;
    public GameObject realSection;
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
    public  GameObject fallingSpikePrefab;
    public GameObject fallingSpike;
    public Rigidbody2D spikeRB;
    public GameObject redStreak;
    public GameObject leftBound;
    public GameObject rightBound; 
    public Vector3 spawnLocation;
    public GameObject[] possibleSpikes;
    public GameObject[] possibleStreaks;
    /// <summary>
    /// Waits 1.75 seconds so the red streak can show where the spike will fall, then pushes it down
    /// with a force of 5000 and removes the streak. spikeRB is overwritten by each running
    /// coroutine.
    /// </summary>
    IEnumerator makeSpikeFall(GameObject fallingSpike, GameObject redStreak)
    {
        yield return new WaitForSeconds(1.75f);

        spikeRB = fallingSpike.GetComponent<Rigidbody2D>();
        spikeRB.AddForce(Vector3.up * -5000);
        Destroy(redStreak);
    }
    void SpawnFallingSpike()
    {
        // The spike spawns at a random x between the two bounds, at the right bound's height and
        // at this object's depth.
        float zPos = gameObject.transform.position.z;
        float randomXPos = Random.Range(leftBound.transform.position.x, rightBound.transform.position.x);
        float yPos = rightBound.transform.position.y;
        
       GameObject spike = Instantiate(fallingSpikePrefab, new Vector3(randomXPos,yPos,zPos), Quaternion.identity);
     // The int overload gives 1 to 99998. Joining it with the x position gives the new spike a
     // name that the two searches below can match through each tagged object's root.
     float nameToken = Random.Range(1, 99999);
        spike.name = randomXPos.ToString() + " name: " + nameToken.ToString();
      possibleSpikes = GameObject.FindGameObjectsWithTag("Spike");
        foreach (GameObject possibleSpike in possibleSpikes)
        {
          
            // Only objects whose root is the new spike match. If none match, the field keeps the
            // spike from the previous call, and if several match, the last one wins.
            if (possibleSpike.transform.root.name == spike.name)
            {
                fallingSpike = possibleSpike;

            }

        }
        possibleStreaks = GameObject.FindGameObjectsWithTag("streak");
        foreach (GameObject possibleStreak in possibleStreaks)
        {
          
            if (possibleStreak.transform.root.name == spike.name)
            {
                redStreak = possibleStreak;

            }

        }
        StartCoroutine(makeSpikeFall(fallingSpike, redStreak));


    }
    void Start()
    {
      
       // The first spike comes after one second, and then one comes every second.
       InvokeRepeating("SpawnFallingSpike", 1, 1);
        lifeText.text = "Lives: " + lives.ToString();
        scoreText.text = "Score: " + score.ToString();


    }
    void Update()
    {



    }
    void spawnPlatform(GameObject whereToSpawn)
    {

        // The int Random.Range leaves out its maximum, so the type is 0 to 3. The index ranges
        // below need at least 5 normal, 4 rotate, 4 spiky and 5 bouncy prefabs. Bouncy picks start
        // at index 1.
        int platformType = Random.Range(0, 4); // 0- normal 1- rotate 2 - spiky 3- bouncy
        Debug.Log("type" + platformType);
        int platformNumber = 0;
        switch (platformType)
        {
            case 0:
                platformNumber = Random.Range(0, 5);
                platform = normalPlatforms[platformNumber];

                break;
            case 1:
                platformNumber = Random.Range(0, 4);
                platform = rotatePlatforms[platformNumber];

                break;
            case 2:
                platformNumber = Random.Range(0, 4);
                platform = spikyPlatforms[platformNumber];

                break;
            case 3:
                platformNumber = Random.Range(1, 5);
                platform = bouncyPlatforms[platformNumber];

                break;


        }
        // A platform adds its type plus its index to the score. For example, spiky (2) with index
        // 3 adds 5, and the most one platform can add is 3 + 4 = 7.
        valueToAdd = platformType + platformNumber;
        score += valueToAdd;
        scoreText.text = "Score: " + score.ToString();


        GameObject platformObject = Instantiate(platform, whereToSpawn.transform.position, Quaternion.identity);
      
        // Parenting to the current section means the platform is destroyed along with that section
        // later on. section is set by GenerateSection before this runs.
        platformObject.transform.parent = section.transform; 

  

        // need mathf.round if trying to use non int to spawn smth

    }
    void GetPlatformSpawns()
    {
        // Scans every PlatformSpawnPoint in the scene and keeps those whose root is named after
        // the current section. The Contains check keeps a point from being added twice.
        // PlatformGenerateLoop indexes this list from 0 to 7, so a section needs at least eight
        // spawn points.
        spawnLocations = GameObject.FindGameObjectsWithTag("PlatformSpawnPoint");
        foreach (GameObject spawnPoint in spawnLocations)
        {
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {

                if (trueSpawnLocations.Contains(spawnPoint) == false)
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {

                if (trueSpawnLocations.Contains(spawnPoint) == false)
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {

                if (trueSpawnLocations.Contains(spawnPoint) == false)
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {

                if (trueSpawnLocations.Contains(spawnPoint) == false)
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {

                if (trueSpawnLocations.Contains(spawnPoint) == false)
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }

            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {

                if (trueSpawnLocations.Contains(spawnPoint) == false)
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {

                if (trueSpawnLocations.Contains(spawnPoint) == false)
                {
                    trueSpawnLocations.Add(spawnPoint);
                }
            }
            if (spawnPoint.transform.root.name == sectionNumber.ToString())
            {

                if (trueSpawnLocations.Contains(spawnPoint) == false)
                {
                    trueSpawnLocations.Add(spawnPoint);
                }


            }

        }
        
    }
    void PlatformGenerateLoop()
    {
        float roundedNumberOfPlatforms;
        // amountOfPlatforms comes from Random.Range(2f, 8f), so this rounds to between 2 and 8
        // tries. For example, 5.6 gives 6 tries.
        roundedNumberOfPlatforms = Mathf.Round(amountOfPlatforms);
        Debug.Log("platform amount" + amountOfPlatforms);
        for (float i = roundedNumberOfPlatforms; i > 0; i--)
        {
           // Each try picks a spawn index from 0 to 7, and an index already used is skipped. So 6
           // tries that pick 3, 1, 3, 5, 1, 7 place only four platforms.
           spawnLocationToUse = Random.Range(0, 8);

            if (spawnLocationsUsed.Contains(spawnLocationToUse) == false)
            {
                spawnLocationsUsed.Add(spawnLocationToUse);
                spawnPlatform(trueSpawnLocations[spawnLocationToUse]);
            }
        }
      
        // Both lists are emptied so the next section starts with only its own spawn points and
        // indices.
        trueSpawnLocations.RemoveRange(0, trueSpawnLocations.Count);
        spawnLocationsUsed.RemoveRange(0, spawnLocationsUsed.Count);
        spawnLocations = null;
        


    }

    void GenerateSection()
    {
        // Each new section is worth 1000 points. With sectionNumber now n, sectionNumberDecreased
        // is n - 4, so making section 7 destroys section 3 and keeps 4 through 7.
        score += 1000;
scoreText.text = "Score: " + score.ToString();
        sectionNumber += 1;
        // trueSpawnLocation still points at the spawn location found in the previous section,
        // which places the new section right after it.
        GameObject currentSection = Instantiate(templateSection, trueSpawnLocation.transform.position , Quaternion.identity);
        sectionNumberDecreased = sectionNumber - 4;

        // The name has to be set before the Find calls, which look the section up by this number.
        currentSection.name = sectionNumber.ToString();
        
        

       

        
        section = GameObject.Find(sectionNumber.ToString());
        GameObject oldSection = GameObject.Find(sectionNumberDecreased.ToString());
        if (oldSection)
        {
            Destroy(oldSection); 

        }
       

     
        // Picks the new section's own SectionSpawnLocation as the spot for the following section.
        // This must come after the rename above, or the root names would not match.
        possibleLocations = GameObject.FindGameObjectsWithTag("SectionSpawnLocation");
        GetPlatformSpawns();

        foreach (GameObject location in possibleLocations)
        {
            if (location.transform.root.name == sectionNumber.ToString())
            {
                trueSpawnLocation = location;
            }
        }


        amountOfPlatforms = Random.Range(2f, 8f);
        PlatformGenerateLoop();


       


        // After the first section is made, every later section is cloned from realSection.
        templateSection = realSection;

    }
    void DestroyAllPlatforms()
    {

        // Removes every EntirePlatform in the scene, across all sections, going from the end of
        // the array to the start.
        allPlatforms = GameObject.FindGameObjectsWithTag("EntirePlatform");
        for (int i = allPlatforms.Length - 1; i >= 0; i--)
        {

            Debug.Log(i.ToString());
            Destroy(allPlatforms[i]);

        }
        allPlatforms = null;

    }
    void GameOver(int valueOfScore)
    {
        AliveScreen.SetActive(false);
        DeathScreen.SetActive(true);
        // Unity puts off destroying this object until the end of the frame, so the lines below
        // still run.
        Destroy(gameObject);
        finalScoreText.text = "Final Score: " + score.ToString();
        lifeText.text = "Lives: " + lives.ToString();

       // Each band includes its lower bound, so 4999 shows "try again" and 5000 shows "get
       // insalted". A score of 300000 or more keeps whatever text insalt already had.
       if(score < 1000)
        {
            insalt.text = "epic fail";
        }
        else if(score >= 1000 && score < 3000)
        {
            insalt.text = "fail";
        }
         else if(score >= 3000 && score < 5000)
        {
            insalt.text = "try again";
        }
         else if(score >= 5000 && score < 7500)
        {
            insalt.text = "get insalted";
        }
        else if(score >= 7500 && score < 10000)
        {
            insalt.text = "getting better";
        }
        else if(score >= 10000 && score < 15000)
        {
            insalt.text = "you have dishorned my marshmallow";
        }
         else if(score >= 15000 && score < 20000)
        {
            insalt.text = "MISSION FAILED";
        }
        else if(score >= 20000 && score < 35000)
        {
            // In these three bands the text depends on difficulty. Any value other than 0, 1 or 2
            // leaves the text as it was.
            if(DifficultyButton.difficulty == 0)
            {
                insalt.text = "really?";
            }
            if(DifficultyButton.difficulty == 1)
            {
                 insalt.text = "pretty good";
            }
             if(DifficultyButton.difficulty == 2)
            {
                 insalt.text = "wow";
            }
           
        }
        
         else if(score >= 35000 && score < 50000)
        {
              if(DifficultyButton.difficulty == 0)
            {
                insalt.text = "doorknobs are fun to play with 🐧";
            }
            if(DifficultyButton.difficulty == 1)
            {
                 insalt.text = "...";
            }
             if(DifficultyButton.difficulty == 2)
            {
                 insalt.text = "reach 100,000 score for jump button";
            }
        }
         else if(score >= 50000 && score < 90000)
        {
             if(DifficultyButton.difficulty == 0)
            {
                insalt.text = "...";
            }
            if(DifficultyButton.difficulty == 1)
            {
                 insalt.text = "keep going!";
            }
             if(DifficultyButton.difficulty == 2)
            {
                 insalt.text = "the jump button doesn't exist";
            }
        }
         else if(score >= 90000 && score < 100000)
        {
            insalt.text = "soo close!";
        }
         else if(score >= 100000 && score < 200000)
        {
            insalt.text = "good luck.";
        }
         else if(score >= 200000 && score < 300000)
        {
            insalt.text = "did you know I was originally gonna only give you 3 lives?";
        }
        // Removes every remaining platform so nothing stays in play behind the death screen.
        triggers = GameObject.FindGameObjectsWithTag("EntirePlatform"); 
        for (int i = triggers.Length - 1; i >= 0; i--)
        {
           
            Destroy(triggers[i]);



        }
        

    }
    void LostLife()
    {
        lives -= 1;
        lifeText.text = "Lives: " + lives.ToString();

        // Using <= means lives that start at zero or below also end the game on the first hit.
        if (lives <= 0)
        {
            GameOver(score);
        }
    }



    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "SectionSpawnTrigger")
        {



            // The trigger is destroyed after use, so each trigger makes one section only.
            GenerateSection();
      

            Destroy(other.gameObject);







        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Spike")
        {

            // Any spike hit clears all platforms before the life is taken away.
            DestroyAllPlatforms();
            LostLife();


        }
    }
    void CleanUp()
    {
        // Looks up the section four numbers back, the same one GenerateSection destroys, and then
        // compares its name with the nine numbers before that.
        var cleanUpSection = GameObject.Find(sectionNumberDecreased.ToString());






        for (int i = 1; i < 10; i++)
        {

            if (cleanUpSection.transform.name == (sectionNumberDecreased - i).ToString())
            {
                Destroy(cleanUpSection);




            }
        }


    }
}
