/*
 * Runs a boss fight in which a coroutine state machine, keyed on the attack field, spawns falling
 * spikes, ground spikes, power-ups and homing spikes, while the player's collisions either cost
 * lives or, after a power-up, take a random chunk of the boss's HP. Update watches that HP
 * (score), and when it drops below dialogTrig1 or dialogTrig2 or reaches zero, it stops every
 * coroutine and restarts AI on a dialogue state. That state types lines from dialogs one character
 * at a time, then resumes an attack phase or shows the win screen. Invincibility is shared state:
 * Start, LostLife and a powered-up boss hit set iFrames and schedule iFrameDone through Invoke to
 * clear it. Losing all lives shows the death screen and loads the Menu scene 2.5 seconds later,
 * and a separate generator fills up to eight spawn points with random platforms from four prefab
 * groups.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class BossControl : MonoBehaviour
{
    public GameObject nextSectionSpawnLocation;
    /// <summary>
    /// Must hold at least eight entries before PlatformGenerateLoop runs, since it draws indices 0
    /// to 7.
    /// </summary>
    public List<GameObject> trueSpawnLocations = new List<GameObject>();
    /// <summary>
    /// Indices into trueSpawnLocations already filled during one PlatformGenerateLoop pass; emptied
    /// when that pass ends.
    /// </summary>
    public List<int> spawnLocationsUsed = new List<int>();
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
    /// <summary>
    /// Rounded to the nearest whole number to give a count of placement attempts, not a guaranteed
    /// platform count.
    /// </summary>
    public float amountOfPlatforms;
    public int spawnLocationToUse;
    public GameObject platform;
    public GameObject section;
    public GameObject[] possibleLocations;
    public GameObject trueSpawnLocation;
    public GameObject templateSection;
    public GameObject realSection;
    /// <summary>
    /// Boss HP: every HP label reads from it, and Update compares it with dialogTrig1, dialogTrig2
    /// and zero.
    /// </summary>
    public int score = 10000;
    /// <summary>
    /// A float because each power-up adds half a life.
    /// </summary>
    public float lives;
    public Text lifeText;
    public Text scoreText;
    public Text finalScoreText;
    public Text insalt;
    public GameObject AliveScreen;
    public GameObject DeathScreen;
    public int valueToAdd;
    public GameObject[] triggers;
    public int sectionNumberDecreased;
    /// <summary>
    /// While true, LostLife ignores hits; it starts true so the opening iFrameManager call covers
    /// the first three seconds.
    /// </summary>
    public bool iFrames = true;
    public GameObject fallingSpikePrefab;
    public GameObject fallingPowerPrefab;
    public SpriteRenderer playerSprite;
    public GameObject leftBound;
    public GameObject rightBound;
    public AudioSource music;
    public Vector3 spawnLocation;
    public float iFrameTime;
    /// <summary>
    /// State selector for AI: 0 to 4 are attack phases, 1001 to 1003 are the two dialogues and the
    /// win sequence, and -9 matches no block, so a run does nothing.
    /// </summary>
    public int attack;
    public float dialogueDelay = 0.2f;  
    public GameObject groundSpike;
    public GameObject kingSpike;
    public bool superAwesomeMode;
    public GameObject superAwesomeTrail;
    public GameObject dialogueObj;
    public Text dialogue; 
    public bool inDialogue;
    public GameObject homingPrefab;
    public GameObject crosshair;
    public bool dialogue1Read; //everything to do with dialogue + outro  
    public bool dialogue2Read;
    public bool dialogue3Read;
    public GameObject healthTxt;
    public GameObject winScreen;
    /// <summary>
    /// Needs at least five entries: 0 and 1 for the first dialogue, 2 and 3 for the second, and 4
    /// for the win.
    /// </summary>
    public string[] dialogs;
    public int dialogLength;
    public string dialogSaid;
    public string bossName = "King Spike";
    /// <summary>
    /// HP thresholds; each dialogue fires once, on the first frame that score is strictly below its
    /// value.
    /// </summary>
    public int dialogTrig1 = 5000;
    public int dialogTrig2 = 2500;
    public int maxSpikeNum = 3;
    public int minSpikeNum = 1;
    public int homingNumFor1st = 3;
    public int homingNumFor2nd = 1;
    /// <summary>
    /// The loops use &lt;=, so each count yields one more wave than its value; 5 gives 6
    /// falling-spike waves.
    /// </summary>
    public int spikeGroups1_1 = 5;
    public int spikeGroups1_2 = 3;
    public int spikeGroups1_3 = 15;
    public int spikeGroups2_1 = 10;
    public int spikeGroups2_2 = 10;
    /// <summary>
    /// Integer Random.Range excludes its max, so a hit removes 1000 to 1499 HP with these defaults.
    /// </summary>
    public int damageoDealMin = 1000;
    public int damageToDealMax = 1500;

    private void SpawnFallingSpike() //spawn falling spikes at random x positions between the bounds
    {
        // spikeNum is 1 or 2 with the default min 1 and max 3, and the loop runs through spikeNum
        // inclusive, so each call drops 2 or 3 spikes.
        var spikeNum = UnityEngine.Random.Range(minSpikeNum, maxSpikeNum);
        for (var i = 0; i <= spikeNum; i++)
        {
            float zPos = this.gameObject.transform.position.z;
            float randomXPos = UnityEngine.Random.Range(leftBound.transform.position.x, rightBound.transform.position.x);
            float yPos = 0.7f;
            // Range(1, 20) gives 1 to 19, so about one spike in 19 drops at the boss's own x
            // instead of a random one.
            var randomChance = UnityEngine.Random.Range(1, 20);
            Vector3 spawnPosition = new Vector3(randomXPos, yPos, zPos);
            if (randomChance == 1)
            {
                spawnPosition = new Vector3(this.gameObject.transform.position.x, yPos, zPos);
            }
            GameObject spike = Instantiate(fallingSpikePrefab, spawnPosition, Quaternion.identity);
            var number = UnityEngine.Random.Range(1, 99999);
            spike.name = randomXPos.ToString() + " name: " + number.ToString();

        }
    }

    private void SpawnPowerUp()
    {
        float zPos = this.gameObject.transform.position.z;
        float randomXPos = UnityEngine.Random.Range(leftBound.transform.position.x, rightBound.transform.position.x);
        float yPos = 0.7f;
        // Range(1, 5) gives 1 to 4, so one power-up in four drops at the boss's x.
        var randomChance = UnityEngine.Random.Range(1, 5);
        Vector3 spawnPosition = new Vector3(randomXPos, yPos, zPos);
        if (randomChance == 1)
        {
            spawnPosition = new Vector3(this.gameObject.transform.position.x, yPos, zPos);
        }
       
        GameObject powerUp = Instantiate(fallingPowerPrefab, spawnPosition, Quaternion.identity);
        var number = UnityEngine.Random.Range(1, 99999);
        powerUp.name = randomXPos.ToString() + " powerup: " + number.ToString();
    }
    private void SpawnHoming()
    {
        float zPos = this.gameObject.transform.position.z;
        float randomXPos = UnityEngine.Random.Range(leftBound.transform.position.x, rightBound.transform.position.x);
        float yPos = 0.7f;
        // Range(1, 1000) gives 1 to 999, so a homing spike almost always starts at a random x
        // between the bounds.
        var randomChance = UnityEngine.Random.Range(1, 1000);
        Vector3 spawnPosition = new Vector3(randomXPos, yPos, zPos);
        if (randomChance == 1)
        {
            spawnPosition = new Vector3(this.gameObject.transform.position.x, yPos, zPos);
        }

        GameObject spike = Instantiate(homingPrefab, spawnPosition, Quaternion.identity);
        var number = UnityEngine.Random.Range(1, 99999);
        spike.name = randomXPos.ToString() + " homing: " + number.ToString();
    }

    /// <summary>
    /// Wrapper so that Invoke, which calls methods by name, can start the AI coroutine.
    /// </summary>
    void StartAI() { StartCoroutine(AI()); }
    // Start is called before the first frame update
    void Start()
    {
        // The player is invulnerable for three seconds, matching the three-second delay before the
        // first attack.
        iFrameManager(3f);
        lifeText.text = "Lives: " + lives.ToString();
        scoreText.text =bossName + "'s HP: " + score.ToString();
        Invoke("StartAI", 3f);
        
    }

    // Update is called once per frame
    void Update()
    {
        // StopAllCoroutines cancels the running attack phase so the dialogue state starts alone,
        // and each read flag keeps its block from firing again. If one hit crosses both
        // thresholds, both blocks run in the same frame and attack ends as 1002, leaving the first
        // dialogue marked read but not shown.
        if (score < dialogTrig1 && dialogue1Read == false)
        {
            attack = 1001;
            inDialogue = true;
            dialogue1Read = true;
            StopAllCoroutines();
            StartCoroutine(AI());
        }
        if (score < dialogTrig2 && dialogue2Read == false)
        {
            attack = 1002;
            inDialogue = true;
            dialogue2Read = true;
            StopAllCoroutines();
            StartCoroutine(AI());
        }
        // iFrames true keeps LostLife from taking lives and the large lives value keeps later hits
        // from reaching zero, while clamping score keeps the label from showing negative HP.
        if (score <= 0 && dialogue3Read== false)
        {
            iFrames = true;
            lifeText.text = "";
            score = 0;
            scoreText.text = bossName + "'s HP: " + "0";
            lives = 11111;
            healthTxt.SetActive(false);
            inDialogue = true;
            dialogue3Read = true;
            attack = 1003;
            StopAllCoroutines();
            StartCoroutine(AI());
        }
    }

    /// <summary>
    /// One run falls through the if blocks in order, so phase 0 moves into phases 1 and 2 within
    /// the same coroutine. Blocks that end with StartCoroutine(AI()) begin a fresh run instead of
    /// looping.
    /// </summary>
    IEnumerator AI()
    {
        int i;
        if (attack == 0) //spike group 1
        {
            for (i = 0; i <= spikeGroups1_1; i++)
            {
                SpawnFallingSpike();
                yield return new WaitForSeconds(1f);
                // Ends the wave early once a dialogue state has taken over.
                if (inDialogue == true)
                {
                    break;
                }
            }
            // Phase 0 drops spikeGroups1_1 + 1 waves a second apart, then pauses 3 s before phase
            // 1 runs in the same coroutine.
            attack++;
            yield return new WaitForSeconds(3f);
        }
        if (attack == 1) //spike group 2
        {
            for (i=0;i<= spikeGroups1_2; i++)
            {
                SpawnFallingSpike();
                yield return new WaitForSeconds(1f);
                if (inDialogue == true)
                {
                    break;
                }
            }
            // A ground spike at a fixed world position closes phase 1.
            Instantiate(groundSpike, new Vector3(3.428734f, -16.16677f, 0.3209435f), Quaternion.identity);
            yield return new WaitForSeconds(2f);
            attack++;
        }
        // Phase 2 never advances attack, so the run ends here. The fight moves on only when a
        // powered-up hit on the boss restarts AI at phase 0 or 3, or when a dialogue takes over.
        if (attack == 2) //power up + spike group 2
        {
            SpawnPowerUp();
            for (i = 0; i <= spikeGroups1_3; i++)
            {
                SpawnFallingSpike();
                yield return new WaitForSeconds(0.75f);
                if (superAwesomeMode == true || inDialogue == true)
                {
                    break;
                }
            }
        }
        // Phases 3 and 4 each run spikeGroups2_1 + 1 waves (11 with the defaults) of one falling
        // spike call plus a ground spike, 0.6 s apart.
        if (attack == 3) //spike group 3
        {
            for (i = 0; i <= spikeGroups2_1; i++)
            {
                SpawnFallingSpike();
                Instantiate(groundSpike, new Vector3(3.428734f, -16.16677f, 0.3209435f), Quaternion.identity);
                yield return new WaitForSeconds(0.6f);
                if (superAwesomeMode == true || inDialogue == true)
                {
                    break;
                }
            }
            yield return new WaitForSeconds(6f);
            attack++;
        }
        if (attack == 4) //power up + spike group 3
        {
            for (i = 0; i <=spikeGroups2_1; i++)
            {
                SpawnFallingSpike();
                Instantiate(groundSpike, new Vector3(3.428734f, -16.16677f, 0.3209435f), Quaternion.identity);
                yield return new WaitForSeconds(0.6f);
                if (superAwesomeMode == true || inDialogue == true)
                {
                    break;
                }
            }
            SpawnPowerUp();
            // Setting attack back to 3 and starting a new run makes the second half loop 3, 4, 3
            // until a break or StopAllCoroutines interrupts it.
            attack--;
            yield return new WaitForSeconds(6f);
            StartCoroutine(AI());
        }

        // Types dialogs[0] and then dialogs[1] one character every dialogueDelay seconds, so a
        // 20-character line takes 4 s at 0.2 s, with a 3 s pause after each. It then shows the
        // crosshair, sends homingNumFor1st homing spikes and restarts at phase 0.
        if(attack == 1001) //dialogue + outro 01
        {
            inDialogue = true;
            dialogueObj.SetActive(true);
            dialogLength = dialogs[0].Length;
            for (i = 0; i < dialogLength; i++)
            {
                dialogSaid = dialogSaid + dialogs[0][i];
                dialogue.text = bossName + ": " + dialogSaid;
                yield return new WaitForSeconds(dialogueDelay);
            }
            dialogSaid = "";
            yield return new WaitForSeconds(3f);
            dialogLength = dialogs[1].Length;
            for (i = 0; i < dialogLength; i++)
            {
                dialogSaid = dialogSaid + dialogs[1][i];
                dialogue.text = bossName + ": " + dialogSaid;
                yield return new WaitForSeconds(dialogueDelay);
            }
            dialogSaid = "";
            yield return new WaitForSeconds(3f);
            inDialogue = false;
            dialogueObj.SetActive(false);
            crosshair.SetActive(true);
            for (i=0;i < homingNumFor1st; i++)
            {
                SpawnHoming();
            }
            attack = 0;
            StartCoroutine(AI());
        }
        // Same pattern with dialogs[2] and dialogs[3], but it sends homingNumFor2nd homing spikes
        // and restarts at phase 3, so the faster waves follow.
        if (attack == 1002) //dialogue + second
        {
            inDialogue = true;
            dialogueObj.SetActive(true);
            dialogLength = dialogs[2].Length;
            for (i = 0; i < dialogLength; i++)
            {
                dialogSaid = dialogSaid + dialogs[2][i];
                dialogue.text = bossName + ": " + dialogSaid;
                yield return new WaitForSeconds(dialogueDelay);
            }
            dialogSaid = "";
            yield return new WaitForSeconds(3f);
            dialogLength = dialogs[3].Length;
            for (i = 0; i < dialogLength; i++)
            {
                dialogSaid = dialogSaid + dialogs[3][i];
                dialogue.text = bossName + ": " + dialogSaid;
                yield return new WaitForSeconds(dialogueDelay);
            }
            dialogSaid = "";
            yield return new WaitForSeconds(3f);
            inDialogue = false;
            dialogueObj.SetActive(false);
            crosshair.SetActive(true);
            for (i = 0; i < homingNumFor2nd; i++)
            {
                SpawnHoming();
            }
            attack = 3;
            StartCoroutine(AI());
        }
        if (attack == 1003) //win
        {
            // Reuses spawnLocations as scratch space to collect and destroy every object tagged
            // Spike before the outro.
            spawnLocations = GameObject.FindGameObjectsWithTag("Spike");
            foreach (var destroySpike in spawnLocations)
            {
                Destroy(destroySpike);
            }
            inDialogue = true;
            dialogueObj.SetActive(true);
            dialogLength = dialogs[4].Length;
            for (i = 0; i < dialogLength; i++)
            {
                dialogSaid = dialogSaid + dialogs[4][i];
                dialogue.text = bossName + ": " + dialogSaid;
                yield return new WaitForSeconds(dialogueDelay);
            }
            dialogSaid = "";
            yield return new WaitForSeconds(3f);
            inDialogue = false;
            dialogueObj.SetActive(false);
            crosshair.SetActive(false);
            // -9 matches no block, and StopAllCoroutines ends this run, so the win screen is the
            // final state.
            attack = -9;
            Destroy(kingSpike);
            winScreen.SetActive(true);
            StopAllCoroutines();
        }
    }


    /// <summary>
    /// Picks a group from 0 to 3 and then a random prefab in it; the max is excluded, so normal
    /// needs five entries, rotating and spiky four, and bouncy five, with bouncy index 0 never
    /// chosen.
    /// </summary>
    private void spawnPlatform(GameObject whereToSpawn)
    {
        var platformType = UnityEngine.Random.Range(0, 4);
        Debug.Log("type" + platformType.ToString());
        int platformNumber = 0;
        //select a platform and spawn it!
        if (platformType == 0)
        {
            platformNumber = UnityEngine.Random.Range(0, 5); //normal               
            platform = normalPlatforms[platformNumber];
        }
        if (platformType == 1)
        {
            platformNumber = UnityEngine.Random.Range(0, 4); //rotating
            platform = rotatePlatforms[platformNumber];
        }
        if (platformType == 2)
        {
            platformNumber = UnityEngine.Random.Range(0, 4); //spike
            platform = spikyPlatforms[platformNumber];
        }
        if (platformType == 3)
        {
            platformNumber = UnityEngine.Random.Range(1, 5); //bouncy
            platform = bouncyPlatforms[platformNumber];
        }
        // Sum of group and index; for example, bouncy type 3 with index 2 gives 5.
        valueToAdd = platformType + platformNumber;
        GameObject instance = Instantiate(platform, whereToSpawn.transform.position, Quaternion.identity);
        // Parented to section, so the platform is destroyed along with it.
        instance.transform.parent = section.transform;
    }
    private void GetPlatformSpawns()
    {
    }
    

    /// <summary>
    /// Makes Mathf.Round(amountOfPlatforms) attempts at a random index from 0 to 7, and a repeated
    /// index is skipped rather than redrawn; for example, 5 attempts that draw 2 twice place only 4
    /// platforms. Both lists are emptied afterwards and must be refilled before the next call.
    /// </summary>
    private void PlatformGenerateLoop()
    {
        float platformNum = Mathf.Round(amountOfPlatforms);
        Debug.Log("platform amount" + amountOfPlatforms.ToString());
        for (float i = platformNum; i > 0; i--)
        {
            spawnLocationToUse = UnityEngine.Random.Range(0, 8);
            if (spawnLocationsUsed.Contains(spawnLocationToUse) == false)
            {
                spawnLocationsUsed.Add(spawnLocationToUse);
                spawnPlatform(trueSpawnLocations[spawnLocationToUse]);
            }
        }
        trueSpawnLocations.RemoveRange(0, trueSpawnLocations.Count);
        spawnLocationsUsed.RemoveRange(0, spawnLocationsUsed.Count);
        spawnLocations = null;
    }

    private void ReturnToMenu()
    {
        SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// The menu load is delayed 2.5 s so the death screen and final HP stay visible.
    /// </summary>
    private void GameOver(int valueOfScore)
    {
        Invoke("ReturnToMenu", 2.5f);
        AliveScreen.SetActive(false);
        DeathScreen.SetActive(true);
        music.Stop();
        finalScoreText.text = bossName + "'s HP: " + score.ToString();
        lifeText.text = "Lives: " + lives.ToString();
        triggers = GameObject.FindGameObjectsWithTag("EntirePlatform");
        Destroy(kingSpike);
    }
    /// <summary>
    /// hitType sets how long invulnerability lasts: 0.3 s after a spike and 0.4 s after touching
    /// the boss, while any other value reuses the last iFrameTime.
    /// </summary>
    private void LostLife(string hitType)
    {
        if (iFrames == false)
        {
            lives = lives - 1;
            lifeText.text = "Lives: " + lives.ToString();
            if (lives <= 0)
            {
                GameOver(score);
            }
            iFrames = true;

            if(hitType == "Spike")
            {
                iFrameTime = 0.3f;
            }
            if (hitType == "KingSpike")
            {
                iFrameTime = 0.4f;
            }
            iFrameManager(iFrameTime);
        }
    }
  
    /// <summary>
    /// A black sprite marks invulnerability, and iFrameDone restores white and clears iFrames after
    /// frameTime seconds. Overlapping calls each schedule their own iFrameDone, so the earliest one
    /// ends the window.
    /// </summary>
    void iFrameManager(float frameTime)
    {
        playerSprite.color = Color.black;
        Invoke("iFrameDone", frameTime);
    }
    void iFrameDone()
    {
        playerSprite.color = Color.white;
        iFrames = false;
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Spike")
        {
            LostLife("Spike");
        }
        if (collision.gameObject.tag == "bossPowerUp")
        {
            // superAwesomeMode stops the spike loops in phases 2 to 4 and turns the next boss
            // contact into damage.
            superAwesomeMode = true;
            superAwesomeTrail.SetActive(true);
            StopCoroutine(AI());
            Destroy(collision.gameObject);
            lives = lives + 0.5f;
            lifeText.text = "Lives: " + lives.ToString();
        }
        if (collision.gameObject.tag == "KingSpike")
        {
            // Example: score 6000 minus a 1200 hit leaves 4800, which is at least dialogTrig2, so
            // AI restarts at phase 0 under a 1 s invulnerability. On the next frame Update sees
            // 4800 below dialogTrig1 and switches to the first dialogue if it is unread.
            if (superAwesomeMode==true)
            {
                score = score - UnityEngine.Random.Range(damageoDealMin, damageToDealMax);
                iFrameTime = 1f;
                iFrames = true;
                iFrameManager(iFrameTime);
                StopAllCoroutines();
                lifeText.text = "Lives: " + lives.ToString();
                scoreText.text = bossName + "'s HP: " + score.ToString();
                superAwesomeMode = false;
                superAwesomeTrail.SetActive(false);
                if (score >= dialogTrig2)
                {
                    attack = 0;
                    StartCoroutine(AI());
                }
                else if (score < dialogTrig2)
                {
                    attack = 3;
                    StartCoroutine(AI());
                }
            }
            else
            {
                LostLife("KingSpike");
            }
        }

    }
    private void CleanUp()
    {
        // Needs an object named after sectionNumberDecreased as text; GameObject.Find returns null
        // when none exists, and the name check below reads its transform.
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
