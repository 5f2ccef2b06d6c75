/*
 * Moves the player's 2D body by applying force each physics step while the arrow keys, a, d or
 * space are held. Start first tunes drag and test-mode force from the chosen difficulty and swaps
 * the sprite for the equipped skin. Escape freezes time and shows the pause menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControls : MonoBehaviour
{
    Rigidbody2D playerRigidbody;

    public SpriteRenderer playerSprite;

    float difficultyMultiplier;
    /// <summary>
    /// Used when isTest is false; Start never scales it, so difficulty reaches this mode only
    /// through drag.
    /// </summary>
    float realDirectedForce = 5;
    /// <summary>
    /// Used when isTest is true; Start multiplies it by the difficulty multiplier, for example 0.5
    /// × 1.2 = 0.6 on difficulty 1.
    /// </summary>
    float testDirectedForce = 0.5f;
    public float fallingDrag;
    
    //important
    public bool isTest;

    public bool canJump; //can be turned off to only go left and right, for some reason

    public bool overrideDrag;

    public GameObject pauseMenu;

    public Sprite eyeSprite;
    public Sprite peppermintSprite;
    public Sprite staticSprite;
    public Sprite starSprite;
    public Sprite blueBubbleSprite;
    public Sprite redBubbleSprite;
    public Sprite yellowBubbleSprite;
    public Sprite rockSprite;
    public Sprite metalSprite;
    public Sprite rainbowSprite;
    public Sprite reverseRainbowSprite;
    // Start is called before the first frame update
    void Start()
    {
        playerRigidbody = GetComponent<Rigidbody2D>();


    // Higher difficulty means lower drag and a larger test force. Any value outside 0 to 3, or
    // overrideDrag being set, keeps the Rigidbody2D's own drag and a test force of 0.5.
    if ((DifficultyButton.difficulty == 0) && (overrideDrag == false))
        {
            playerRigidbody.drag = 1f;
            difficultyMultiplier = 1;
            testDirectedForce *= difficultyMultiplier;
            Debug.Log("easy");
        }
    if ((DifficultyButton.difficulty == 1) && (overrideDrag == false))
        {
            playerRigidbody.drag = 0.5f;
            difficultyMultiplier = 1.2f;
            testDirectedForce *= difficultyMultiplier;
            Debug.Log("medium");
            
        }
        if ((DifficultyButton.difficulty == 2) && (overrideDrag == false))
        {
            playerRigidbody.drag = 0.2f;
            difficultyMultiplier = 1.3f;
            testDirectedForce *= difficultyMultiplier;
            Debug.Log("hard");
        }
        if ((DifficultyButton.difficulty == 3) && (overrideDrag == false))
        {
            playerRigidbody.drag = 0.1f;
            difficultyMultiplier = 1.5f;
            testDirectedForce *= difficultyMultiplier;
            Debug.Log("hard");
        }

        // Skin names are compared exactly; a name matching none of these keeps the sprite set in
        // the scene.
        if (InventoryManager.equippedSkin == "Eye")
        {
            playerSprite.sprite = eyeSprite;
        }
        if (InventoryManager.equippedSkin == "Peppermint")
        {
            playerSprite.sprite = peppermintSprite;
        }
        if (InventoryManager.equippedSkin == "Star")
        {
            playerSprite.sprite = starSprite;
        }
        if (InventoryManager.equippedSkin == "Static")
        {
            playerSprite.sprite = staticSprite;
        }
        if (InventoryManager.equippedSkin == "BlueBubble")
        {
            playerSprite.sprite = blueBubbleSprite;
        }
        if (InventoryManager.equippedSkin == "RedBubble")
        {
            playerSprite.sprite = redBubbleSprite;
        }
        if (InventoryManager.equippedSkin == "YellowBubble")
        {
            playerSprite.sprite = yellowBubbleSprite;
        }
        if (InventoryManager.equippedSkin == "Rock")
        {
            playerSprite.sprite = rockSprite;
        }
        if (InventoryManager.equippedSkin == "Metal")
        {
            playerSprite.sprite = metalSprite;
        }
        if (InventoryManager.equippedSkin == "Rainbow")
        {
            playerSprite.sprite = rainbowSprite;
        }
        if (InventoryManager.equippedSkin == "ReverseRainbow")
        {
            playerSprite.sprite = reverseRainbowSprite;
        }
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        // GetKey stays true on every step a key is held, so force builds up continuously, and
        // holding left and right together cancels out sideways.
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey("a"))
        {
             if (isTest)
            {
                playerRigidbody.AddForce(Vector2.left * testDirectedForce);
            }
            else
            {playerRigidbody.AddForce(Vector2.left * realDirectedForce);}
           
        }
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey("d"))
        {

            if (isTest)
            {
                playerRigidbody.AddForce(Vector2.right * testDirectedForce);
            }
            else
            {playerRigidbody.AddForce(Vector2.right * realDirectedForce);}
        }
        // Without canJump, only sideways force is ever applied.
        if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey("space"))
        {
            if (canJump)

            {if (isTest)
                {
                    playerRigidbody.AddForce(Vector2.up * testDirectedForce);
                }
                else
                {
                    playerRigidbody.AddForce(Vector2.up * realDirectedForce);
                }

            }

        }
        // FixedUpdate is not called while timeScale is 0, so nothing in this method can undo the
        // pause.
        if (Input.GetKey(KeyCode.Escape))
        {
            Time.timeScale = 0;
            pauseMenu.SetActive(true);
        }
        
    }
}
