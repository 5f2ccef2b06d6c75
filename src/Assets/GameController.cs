/*
 * Runs an endless sectioned platformer. When this object enters a section trigger, a new section
 * is cloned at the last section's spawn point and filled with random platforms and coins between
 * two marker points. The section four numbers behind it is destroyed. Score grows for each
 * platform, section and coin and is mirrored into UI text. Spike collisions cost a life, clear
 * every platform and start a short invulnerable window shown by a darkened player sprite. Sections
 * are located by name, because each clone is named after sectionNumber and lookups compare
 * transform.root.name against that number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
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
    /// Number of the newest generated section, and also that section's GameObject name, so
    /// incrementing it changes which objects the name lookups find.
    /// </summary>
    public int sectionNumber;
	public int sectionMinusOne;
	public float amountOfPlatforms;
	public int spawnLocationToUse;
	public float iFrameTime;
	public GameObject platform;
    public GameObject section;
	public GameObject[] possibleLocations;
	public GameObject trueSpawnLocation;
	/// <summary>
	/// Prefab cloned for the next section; after the first generation it is replaced by
	/// realSection.
	/// </summary>
	public GameObject templateSection;
	public GameObject realSection;
    public List<GameObject> trueSpawnLocations = new List<GameObject>();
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
	/// <summary>
	/// Starts true so spike collisions are ignored until the three-second timer from Start calls
	/// iFrameDone.
	/// </summary>
	public bool iFrames = true;
	/// <summary>
	/// Set to sectionNumber minus four on each generation; the section with this name is the one
	/// destroyed.
	/// </summary>
	public int sectionNumberDecreased;
    public GameObject fallingSpikePrefab;
    /// <summary>
    /// Reassigned by GetPlatformSpawns to the two spawn points of the current section; their x and
    /// y values bound where platforms and coins appear.
    /// </summary>
    public GameObject leftMax;
    public GameObject rightMax;
    public SpriteRenderer playerSprite;
    /// <summary>
    /// Horizontal limits for falling spikes, kept apart from leftMax and rightMax so spikes are not
    /// confined to one section.
    /// </summary>
    public GameObject leftBound;
    public GameObject rightBound;
    public Vector3 spawnLocation;
    public GameObject coin;
    public Text coinText;
    public List<int> spawnLocationsUsed = new List<int> { };
    public bool spikesFalling;
    public bool starAwarded;
    
    
    /// <summary>
    /// Spawns a spike at this object's height and depth with a random x between the bounds.
    /// Random.Range(1, 10) on ints yields 1 to 9, so about one spike in nine drops from this
    /// object's exact position instead.
    /// </summary>
    private void SpawnFallingSpike(){
        float zPos = this.gameObject.transform.position.z;
        
        float randomXPos = UnityEngine.Random.Range(leftBound.transform.position.x,rightBound.transform.position.x);
        float yPos = this.gameObject.transform.position.y;
        int randomChance = UnityEngine.Random.Range(1, 10);
        Vector3 spawnPosition = new Vector3(randomXPos, yPos, zPos); 
        if(randomChance == 1){
            spawnPosition = this.gameObject.transform.position;
        }
        GameObject spike = Instantiate(fallingSpikePrefab, spawnPosition, Quaternion.identity);
        // The integer overload returns 1 to 99998, which is stored as a float and appended to the
        // name along with the x position.
        float nameToken = UnityEngine.Random.Range(1,99999);
        spike.name = (randomXPos.ToString() + " name: " + nameToken.ToString());
       

      
    }
    

	// Start is called before the first frame update
	void Start () {
        lifeText.text = "Lives: " + lives.ToString(); 
        scoreText.text = "Score: " + score.ToString();
        coinText.text = "Coins: " + InventoryManager.coinCount.ToString();
        // Gives a three-second invulnerable start; iFrames stays true until iFrameDone runs.
        iFrameManager(3.0f);

	}

	// Update is called once per frame
	void Update () {
        // The flag makes InvokeRepeating start only once; without it every frame past 30000 would
        // stack another spawner. Spikes begin after 1 s and repeat every 1.5 s.
        if (score >= 30000 && spikesFalling == false)
        {
            InvokeRepeating("SpawnFallingSpike", 1.0f, 1.5f);
            spikesFalling = true;
        }
        if (score >= 100000 && starAwarded == false)
        {
            // Persists the unlock so it survives restarts; starAwarded stops it being rewritten
            // every frame.
            PlayerPrefs.SetInt("OwnsStar", 1);
            PlayerPrefs.Save();
            starAwarded = true;
        }
	}


    /// <summary>
    /// Picks a platform category (0 to 3) and then a prefab within it, and adds category plus index
    /// to the score. For example, spiky type 2 with index 3 adds 5 points. Bouncy indices are drawn
    /// from 1 to 4.
    /// </summary>
    void spawnPlatform(Vector2 whereToSpawn)
    {
        
        int randomPlatformType = UnityEngine.Random.Range(0,4);
        Debug.Log("type" + randomPlatformType.ToString());
        int platformIndex = 0;

        if(randomPlatformType == 0){
            platformIndex = UnityEngine.Random.Range(0,5);
            platform = normalPlatforms[platformIndex];
        }else if(randomPlatformType == 1){
            platformIndex = UnityEngine.Random.Range(0,4);
        platform = rotatePlatforms[platformIndex];
        }else if(randomPlatformType == 2){
            platformIndex = UnityEngine.Random.Range(0,4);
        platform = spikyPlatforms[platformIndex];
        }else if(randomPlatformType == 3){
            platformIndex = UnityEngine.Random.Range(1,5);
        platform = bouncyPlatforms[platformIndex];
        }
        
        
        
		valueToAdd = randomPlatformType + platformIndex;
		score += valueToAdd;
		scoreText.text = "Score: " + score.ToString();
		GameObject spawnedPlatform = Instantiate(platform, whereToSpawn, Quaternion.identity);
        // Parenting to the current section means the platform is destroyed along with that
        // section.
        spawnedPlatform.transform.parent = section.transform;
	
	}

	/// <summary>
	/// Spawns 1 to 7 coins (the int Range upper bound is exclusive) at independent random points
	/// inside the current section's spawn rectangle, each parented to the section.
	/// </summary>
	void spawnCoins(){
        
        GetPlatformSpawns();
        int coinAmount = UnityEngine.Random.Range(1, 8);
        float coinX = UnityEngine.Random.Range(leftMax.transform.position.x, rightMax.transform.position.x);
		// The y range runs from rightMax's height to leftMax's; Random.Range accepts either order.
		float coinY = UnityEngine.Random.Range(rightMax.transform.position.y, leftMax.transform.position.y);
		
		Vector2 whereToSpawnCoin = new Vector3(coinX, coinY);
        for (float i = coinAmount; i > 0; i--)
        {
          
            GameObject coinUsed = Instantiate(coin, whereToSpawnCoin, Quaternion.identity);
            coinUsed.transform.parent = section.transform;

            float coinNewX = UnityEngine.Random.Range(leftMax.transform.position.x, rightMax.transform.position.x);
            coinY = UnityEngine.Random.Range(rightMax.transform.position.y, leftMax.transform.position.y);

            whereToSpawnCoin = new Vector3(coinNewX, coinY);
        }
        

    }

	/// <summary>
	/// Scans all objects tagged PlatformSpawnPoint and keeps the two named SpawnPoint1 and
	/// SpawnPoint2 whose root object carries the current section's name. If none match, leftMax and
	/// rightMax keep their previous values.
	/// </summary>
	void GetPlatformSpawns(){
        
        spawnLocations = GameObject.FindGameObjectsWithTag("PlatformSpawnPoint");

        foreach (GameObject item in spawnLocations)
		{
            
				if(item.transform.root.name == sectionNumber.ToString() && item.name == "SpawnPoint1"){
                leftMax = item;
				}
                if(item.transform.root.name == sectionNumber.ToString() && item.name == "SpawnPoint2"){
                rightMax = item;
				}
            
         
        }
	}

	/// <summary>
	/// Spawns amountOfPlatforms platforms, each at a fresh random point in the current section's
	/// rectangle. It depends on GenerateSection having already set section and sectionNumber.
	/// </summary>
	void PlatformGenerateLoop(){

        GetPlatformSpawns();
		float randomX = UnityEngine.Random.Range(leftMax.transform.position.x, rightMax.transform.position.x);
		float randomY = UnityEngine.Random.Range(rightMax.transform.position.y, leftMax.transform.position.y);
		
		Vector2 whereToSpawn = new Vector3(randomX, randomY);
	    // Rounding the float drawn by GenerateSection (4 to 11 inclusive) fixes a whole loop
	    // count; for example, 6.7 becomes 7 platforms.
	    amountOfPlatforms = Mathf.Round(amountOfPlatforms);
        Debug.Log("platform amount" + amountOfPlatforms.ToString());
		for(float i = amountOfPlatforms; i > 0; i--){
			
			     spawnPlatform(whereToSpawn);

			     float recalcX = UnityEngine.Random.Range(leftMax.transform.position.x, rightMax.transform.position.x);
		         randomY = UnityEngine.Random.Range(rightMax.transform.position.y, leftMax.transform.position.y);
		

		         whereToSpawn = new Vector2(recalcX, randomY);
                
                
                
		}
	}

	/// <summary>
	/// Order matters here. The new clone is named before section and trueSpawnLocation are looked
	/// up by that name, so the next section's anchor is read from the clone just created. Example:
	/// sectionNumber 7 becomes 8, the clone is named "8", and "4" is destroyed if it exists.
	/// </summary>
	private void GenerateSection(){
        
		score += 1000;
		scoreText.text = "Score: " + score.ToString();
		sectionNumber ++;
		GameObject newSection = Instantiate(templateSection, trueSpawnLocation.transform.position, Quaternion.identity);
        sectionNumberDecreased = sectionNumber - 4;
		newSection.name = sectionNumber.ToString();
		
		
		section = GameObject.Find(sectionNumber.ToString());
        GameObject sectionToDelete = GameObject.Find(sectionNumberDecreased.ToString());
        if (sectionToDelete){
        Destroy(sectionToDelete);

        }

		// Takes the SectionSpawnLocation inside the new section as the position for the following
		// clone; if several match, the last one found wins.
		possibleLocations = GameObject.FindGameObjectsWithTag("SectionSpawnLocation");
		foreach (GameObject item in possibleLocations)
		{
            
				if(item.transform.root.name == sectionNumber.ToString()){
					
					trueSpawnLocation = item;
				}
		}
		
		amountOfPlatforms = UnityEngine.Random.Range(4f,11f);
		PlatformGenerateLoop();
		templateSection = realSection;
        spawnCoins();
	}

	

	/// <summary>
	/// Destroys every object tagged EntirePlatform. Unity's Destroy takes effect at the end of the
	/// frame, so the array stays valid during the loop.
	/// </summary>
	void DestroyAllPlatforms(){
        allPlatforms = GameObject.FindGameObjectsWithTag("EntirePlatform");
        
		for (int i = allPlatforms.Length - 1; i >= 0; i--)
		{	
				Debug.Log(i.ToString());
        		Destroy(allPlatforms[i]);
		}
		allPlatforms = null;
	
	}

    /// <summary>
    /// Swaps the alive UI for the death UI and sets a message by score band. The bands between
    /// 20000 and 90000 also depend on DifficultyButton.difficulty. At 300000 or more no band
    /// matches, so insalt keeps its prior text. Platforms are then cleared by tag.
    /// </summary>
    void GameOver(int valueOfScore)
    {

        AliveScreen.SetActive(false);
        DeathScreen.SetActive(true);
        Destroy(this.gameObject);
        finalScoreText.text = "Final Score: " + score.ToString();
        lifeText.text = "Lives: " + lives.ToString();
        if(score < 1000)
        {
            insalt.text = "epic fail";
        }
        else if(score >= 1000 && score <3000)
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
        else if (score >= 15000 && score < 20000)
        {
            insalt.text = "MISSION FAILED";
        }
        else if (score >= 20000 && score < 35000)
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
            if (DifficultyButton.difficulty == 3)
            {
                insalt.text = "AWESOME";
            }
        }
        else if (score >= 35000 && score < 50000)
        {
            if (DifficultyButton.difficulty == 0)
            {
                insalt.text = "doorknobs are fun to play with";
            }
            if (DifficultyButton.difficulty == 1)
            {
                insalt.text = "...";
            }
            if (DifficultyButton.difficulty == 2)
            {
                insalt.text = "reach 100,000 score for jump button";
            }
            if (DifficultyButton.difficulty == 3)
            {
                insalt.text = "hehehee";
            }
        }
        else if (score >= 50000 && score < 90000)
        {
            if (DifficultyButton.difficulty == 0)
            {
                insalt.text = "thats what you get for entering my cool zone";
            }
            if (DifficultyButton.difficulty == 1)
            {
                insalt.text = "..?";
            }
            if (DifficultyButton.difficulty == 2)
            {
                insalt.text = "the jump button doesn't exist";
            }
            if (DifficultyButton.difficulty == 3)
            {
                insalt.text = ":)";
            }
        }
        else if (score >= 90000 && score < 100000)
        {
            insalt.text = "soo close!";
        }
        else if (score >= 100000 && score < 200000)
        {
            insalt.text = "congratulations! you have reached 100,000 score!";
        }
        else if (score >= 200000 && score < 300000)
        {
            insalt.text = "did you know I was originally gonna only give you 3 lives?";
        }
        triggers = GameObject.FindGameObjectsWithTag("EntirePlatform");

        for (int i = triggers.Length - 1; i >= 0; i--)
        {
            Destroy(triggers[i]);
        }
    }

    /// <summary>
    /// Decrements lives and ends the game at zero or below. It then starts invulnerability; a spike
    /// hit shortens the window to 0.3 s, and other hit types reuse the current iFrameTime.
    /// </summary>
    void LostLife(string hitType){
		
        
		lives--;
		lifeText.text = "Lives: " + lives.ToString();
		if(lives <= 0){
			GameOver(score);
		}
		iFrames = true;
		if(hitType == "Spike"){
            iFrameTime = 0.3f;
        }
		iFrameManager(iFrameTime);


	}

	/// <summary>
	/// Darkens the player and schedules iFrameDone by name, so renaming that method would silently
	/// stop invulnerability from ending.
	/// </summary>
	void iFrameManager(float frameTime){
        playerSprite.color = Color.black;
		Invoke("iFrameDone",frameTime);
	}

	void iFrameDone(){
        playerSprite.color = Color.white;
		iFrames = false;
	}

	void OnTriggerEnter2D(Collider2D other) {
		// The trigger is destroyed after use so one crossing produces exactly one new section.
		if(other.gameObject.tag == "SectionSpawnTrigger"){
			GenerateSection();
			Destroy(other.gameObject);
		}
        if(other.gameObject.tag == "Coin"){
            InventoryManager.coinCount++;
            score += 100;
            coinText.text = "Coins: " + InventoryManager.coinCount.ToString();
            scoreText.text = "Score: " + score.ToString();
            // Saves the running coin total under "Coins" so it persists; the destroyed object is
            // the coin's parent, which removes the whole coin prefab.
            PlayerPrefs.SetInt("Coins", InventoryManager.coinCount);
            PlayerPrefs.Save();
            Destroy(other.transform.parent.gameObject);

        }
	}

	void OnCollisionEnter2D(Collision2D collision) {
		// Ignored while iFrames is true, so one spike cannot cost several lives in a row.
		// Platforms are cleared before the life is deducted.
		if(collision.gameObject.tag == "Spike"  && iFrames == false){
			DestroyAllPlatforms();
			LostLife("Spike");
			
			
		}
	}

	/// <summary>
	/// Finds the object named sectionNumberDecreased and destroys it if its name equals any of the
	/// nine numbers directly below that value.
	/// </summary>
	void CleanUp(){

		GameObject cleanUpSection = GameObject.Find(sectionNumberDecreased.ToString());
		for (int i = 1; i <10; i++)
		{
			if(cleanUpSection.transform.name == (sectionNumberDecreased - i).ToString()){
            Destroy(cleanUpSection);
        }
		}
		
	}
}
