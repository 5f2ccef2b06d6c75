/*
 * Runs an endless 2D run made of generated sections and interrupts it with timed addition quizzes.
 * Entering a trigger tagged SectionSpawnTrigger builds the next section at the spawn marker found
 * in the previous one. It fills that section with randomly chosen platform prefabs at its spawn
 * points and removes the section four steps back. Meanwhile Update drives a quiz cycle:
 * QuestionAttack freezes the player's Rigidbody2D and poses a sum, digit keys fill a five-digit
 * answer, and Return checks it. The result changes lives and score, and the next question is
 * scheduled ten seconds later. Lives, score and UI text are shared by both paths, and reaching
 * zero lives through either path calls GameOver.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Math : MonoBehaviour
{
    public Rigidbody2D playerRigidbody;

    /// <summary>
    /// Platform spawn points whose root object is named after the current section.
    /// GetPlatformSpawns fills it and PlatformGenerateLoop empties it, so it only holds data during
    /// one section build.
    /// </summary>
    public List<GameObject> trueSpawnLocations = new List<GameObject>();
    /// <summary>
    /// Indices into trueSpawnLocations that already got a platform during the current build, so no
    /// point gets two platforms.
    /// </summary>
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
    /// Counter of generated sections. Each new section's root object is named with this number, and
    /// those names are how sections and their spawn points are found again.
    /// </summary>
    public int sectionNumber;
    public int sectionMinusOne;

    /// <summary>
    /// Rolled in GenerateSection as a float from 2 to 8 and rounded in PlatformGenerateLoop, giving
    /// the number of spawn attempts.
    /// </summary>
    public float amountOfPlatforms;

    public int spawnLocationToUse;
    public GameObject platform;
    public GameObject section;
    public GameObject[] possibleLocations;
    /// <summary>
    /// Spawn marker inside the newest section where the next section will be placed.
    /// GenerateSection reads it before replacing it.
    /// </summary>
    public GameObject trueSpawnLocation;
    /// <summary>
    /// Prefab cloned for the next section. After the first build it is set to realSection, so only
    /// the first section can come from a different object.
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

    /// <summary>
    /// Number of the section four behind the newest one, which is the one GenerateSection removes.
    /// </summary>
    public int sectionNumberDecreased;

    //to change the amount of questions asked
    [Header("questions to do")]
    public int questionsNeeded = 10;
    [Header("right answer")]
    public AudioSource m_RightAnswer;
    [Header("wrong answer")]
    public AudioSource r_WrongAnswer;
    [Header("Text")]
    public Text text;
    [Header("answered")]
    public Text answeredText;
    [Header("number 4")]
    public Text number4Text;
    [Header("number 3")]
    public Text number3Text;
    [Header("number 2")]
    public Text number2Text;
    [Header("number 1")]
    public Text number1Text;
    [Header("number")]
    public Text number0Text;

 
    private bool problemSolved = false;
    private bool incorrectAnswer = false;
    private bool quizFinished = false;
    /// <summary>
    /// True while a question is on screen. Update accepts keys only then, and clearing it starts
    /// the countdown to the next question.
    /// </summary>
    private bool gameStarted = true;
    /// <summary>
    /// Set once the last digit is entered, blocking further digit keys until the question is reset.
    /// </summary>
    private bool answerLocked;
    private int firstNumber;
    private int secondNumber;
    private int correctAnswer;
    private int numberPressed;
    private int numberPressed1;
    private int numberPressed2;
    private int numberPressed3;
    private int numberPressed4;
    /// <summary>
    /// Which digit slot the next key fills, counting down from 4 (ten-thousands) to 0 (units).
    /// </summary>
    private int currentNumber;
    private int answer;
    private int questionsAnswered;
    /// <summary>
    /// Guards the Invoke in Update so only one delayed QuestionAttack is pending between questions.
    /// </summary>
    private bool canAsk = true;
    

    /// <summary>
    /// Starts a question. Physics is switched off on the player so play halts. Two addends are
    /// drawn from 1 to 998, since the upper bound of int Random.Range is exclusive, so the sum
    /// stays between 2 and 1996. All digit slots are reset to 0 and shown as dashes.
    /// </summary>
    void QuestionAttack()
    {
        problemSolved = false;
        incorrectAnswer = false;
        playerRigidbody.simulated = false;
        problemSolved = false;
        firstNumber = UnityEngine.Random.Range(1, 999);
        secondNumber = UnityEngine.Random.Range(1, 999);
        correctAnswer = firstNumber + secondNumber;
        answerLocked = false;
        currentNumber = 4;
        numberPressed = numberPressed1 = numberPressed2 = numberPressed3 = numberPressed4 = 0;
        number4Text.text = "-";
        number3Text.text = "-";
        number2Text.text = "-";
        number1Text.text = "-";
        number0Text.text = "-";
        gameStarted = true;
    }
    /// <summary>
    /// Poses the first question and shows the starting lives and score. The addends rolled after
    /// QuestionAttack replace its pair, and Update keeps showing whichever pair is current.
    /// </summary>
    void Start()
    {
        QuestionAttack();
        lifeText.text = "Lives: " + lives.ToString();
        scoreText.text = "Score: " + score.ToString();

        firstNumber = UnityEngine.Random.Range(1, 999);
        secondNumber = UnityEngine.Random.Range(1, 999);
        correctAnswer = firstNumber + secondNumber;
        currentNumber = 4;

        answeredText.text = questionsAnswered.ToString() + "/" + questionsNeeded.ToString();

    }

    /// <summary>
    /// Builds the typed value positionally: keys 0,1,2,3,4 in order give
    /// 0*10000+1*1000+2*100+3*10+4 = 1234. Slots not yet typed stay 0, so pressing Return early
    /// submits a smaller number. Only the flags are set here; Update applies their effects on its
    /// next pass.
    /// </summary>
    void SubmitAnswer(int number, int number1, int number2, int number3, int number4)
    {
        
        answer = number4 * 10000 + number3 * 1000 + number2 * 100 + number1 * 10 + number;


        if (answer == correctAnswer)
        {
            problemSolved = true;
            questionsAnswered++;
            answeredText.text = questionsAnswered.ToString() + "/" + questionsNeeded.ToString();
            m_RightAnswer.Play();
        }
        else
        {
            incorrectAnswer = true;
            r_WrongAnswer.Play();
        }
    }

    /// <summary>
    /// Writes the digit into the slot named by currentNumber, then moves one slot to the right. The
    /// units slot does not decrement; it locks the answer instead, so currentNumber never goes
    /// below 0.
    /// </summary>
    void EnterNumber(int numberEntered)
    {
        if(currentNumber == 4)
        {
            numberPressed4 = numberEntered;
            currentNumber--;
            number4Text.text = numberEntered.ToString();
        }
        else if (currentNumber == 3)
        {
            numberPressed3 = numberEntered;
            currentNumber--;
            number3Text.text = numberEntered.ToString();
        }
        else if (currentNumber == 2)
        {
            numberPressed2 = numberEntered;
            currentNumber--;
            number2Text.text = numberEntered.ToString();
        }
        else if (currentNumber == 1)
        {
            numberPressed1 = numberEntered;
            currentNumber--;
            number1Text.text = numberEntered.ToString();
        }
        else if (currentNumber == 0)
        {
            numberPressed = numberEntered;
            answerLocked = true;
            number0Text.text = numberEntered.ToString();
        }
        
    }

    void Update()
    {

        // After a question ends, gameStarted is false and canAsk is true, so this schedules the
        // next question ten seconds later exactly once.
        if (!gameStarted && canAsk)
        {
            Invoke("QuestionAttack", 10f);
            canAsk = false;
        }

        // Return submits whatever digits have been entered so far.
        if (Input.GetKeyDown(KeyCode.Return) && gameStarted)
        {
            SubmitAnswer(numberPressed, numberPressed1, numberPressed2, numberPressed3, numberPressed4);
        }

        if (Input.GetKeyDown(KeyCode.Alpha1) && gameStarted && !answerLocked)
        {
            EnterNumber(1);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2) && gameStarted && !answerLocked)
        {
            EnterNumber(2);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3) && gameStarted && !answerLocked)
        {
            EnterNumber(3);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4) && gameStarted && !answerLocked)
        {
            EnterNumber(4);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5) && gameStarted && !answerLocked)
        {
            EnterNumber(5);
        }
        if (Input.GetKeyDown(KeyCode.Alpha6) && gameStarted && !answerLocked)
        {
            EnterNumber(6);
        }
        if (Input.GetKeyDown(KeyCode.Alpha7) && gameStarted && !answerLocked)
        {
            EnterNumber(7);
        }
        if (Input.GetKeyDown(KeyCode.Alpha8) && gameStarted && !answerLocked)
        {
            EnterNumber(8);
        }
        if (Input.GetKeyDown(KeyCode.Alpha9) && gameStarted && !answerLocked)
        {
            EnterNumber(9);
        }
        if (Input.GetKeyDown(KeyCode.Alpha0) && gameStarted && !answerLocked)
        {
            EnterNumber(0);
        }

        // Redraws the question each frame while it is unsolved. correctAnswer is recomputed from
        // the current addends so it matches what is shown.
        if (!problemSolved && gameStarted)
        {
            text.text = "What is " + firstNumber + " + " + secondNumber + "?";
            correctAnswer = firstNumber + secondNumber;
        }
        // A correct answer gives one life and 1000 points. It also resumes physics, blanks the
        // digit slots and rearms canAsk, so the next frame schedules the following question.
        if (problemSolved && gameStarted)
        {
            text.text = "Correct!";
            answer = 0;
            lives = lives + 1;
            score = score + 1000;
            lifeText.text = "Lives: " + lives.ToString();
            scoreText.text = "Score: " + score.ToString();

            if (lives <= 0)
            {
                GameOver(score);
            }

  
            gameStarted = false;

            playerRigidbody.simulated = true;
            answerLocked = false;
            number4Text.text = "";
            number3Text.text = "";
            number2Text.text = "";
            number1Text.text = "";
            number0Text.text = "";
            currentNumber = 4;

            canAsk = true;
        }

        // A wrong answer ends the question the same way but costs a life and 1000 points, which
        // can push the score below zero. At zero lives GameOver runs.
        if (incorrectAnswer && gameStarted)
        {
            text.text = "That is incorrect.";
            answer = 0;
            gameStarted = false;
            playerRigidbody.simulated = true;
            lives = lives - 1;
            score = score - 1000;
            lifeText.text = "Lives: " + lives.ToString();
            scoreText.text = "Score: " + score.ToString();

            answerLocked = false;
            number4Text.text = "";
            number3Text.text = "";
            number2Text.text = "";
            number1Text.text = "";
            number0Text.text = "";
            currentNumber = 4;

            canAsk = true;
            if (lives <= 0)
            {
                GameOver(score);
            }

        }
    }

    /// <summary>
    /// Picks a platform category 0 to 3, then a prefab within it, and places a copy at the spawn
    /// point as a child of the newest section. The index ranges need at least five normal, four
    /// rotating, four spiky and five bouncy prefabs; bouncy uses indices 1 to 4. Each platform adds
    /// category plus index to the score; for example, bouncy index 4 gives 3 + 4 = 7.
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
        // Parenting to section lets the platform be destroyed along with its section.
        newPlatform.transform.parent = section.transform;
    }

    /// <summary>
    /// Collects spawn points tagged PlatformSpawnPoint whose root object carries the current
    /// section number as its name. The Contains test keeps each point in the list at most once.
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
    /// Makes amountOfPlatforms attempts, each drawing a spawn index from 0 to 7. A repeated draw is
    /// skipped, so fewer platforms than attempts can appear; for instance, 5.6 rounds to 6
    /// attempts, and draws 3,5,3,0,7,5 place four platforms. trueSpawnLocations must hold at least
    /// eight points. Both lists are then emptied for the next section.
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
    /// Order matters here: the new section is placed at trueSpawnLocation, the marker found in the
    /// previous section, and only afterwards is that marker replaced by the one inside the new
    /// section. With sectionNumber going from 4 to 5, the clone is named "5" and the object named
    /// "1" is destroyed. Every section build also adds 1000 points.
    /// </summary>
    void GenerateSection()
    {

        score = score + 1000;
        scoreText.text = "Score: " + score.ToString();

        sectionNumber = sectionNumber + 1;

        GameObject newSection = Instantiate(templateSection, trueSpawnLocation.transform.position, Quaternion.identity);
        sectionNumberDecreased = sectionNumber - 4;
        newSection.name = sectionNumber.ToString();

        // GameObject.Find locates the clone by its new name so spawned platforms can be parented
        // to it.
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

        // Float Random.Range includes both ends, so the rounded count is 2 to 8.
        amountOfPlatforms = UnityEngine.Random.Range(2f, 8f);

        PlatformGenerateLoop();
        templateSection = realSection;
    }

    /// <summary>
    /// Removes every object tagged EntirePlatform in the scene, not just those of one section, and
    /// then drops the array.
    /// </summary>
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
    /// Swaps the HUD for the death screen and removes this component's object along with all
    /// EntirePlatform objects. Destroy takes effect at the end of the frame, so the lines after it
    /// still run. The final score shown comes from the score field.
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
    /// Each SectionSpawnTrigger is destroyed after use so the same trigger cannot build another
    /// section.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "SectionSpawnTrigger")
        {
            GenerateSection();
            Destroy(other.gameObject);
        }
    }

    /// <summary>
    /// Touching a Spike clears all platforms before the life is taken.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Spike")
        {
            DestroyAllPlatforms();
            LostLife();
        }
    }


    /// <summary>
    /// Looks up the object named after sectionNumberDecreased and reads its transform without a
    /// null check, so that object must exist when this runs.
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
