/*
 * Loads the coin total and the skin ownership flags from PlayerPrefs and, when isMenu is set,
 * enables the equip buttons and marks purchase buttons "OWNED" for each flag equal to 1. The equip
 * method stores the chosen skin name in the static equippedSkin. Update then shows the one
 * checkmark object matching that name on every frame, again only when isMenu is set. The check
 * method repeats the unlock pass later without the isMenu guard. Any ownership key that is not 1
 * is written back as 0, so a missing key becomes a stored 0.
 */
using UnityEngine;
using UnityEngine.UI;


public class InventoryManager : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every instance; Start sets it from the "Coins" key, which
    /// PlayerPrefs returns as 0 when the key is absent.
    /// </summary>
    public static int coinCount;

    public Button eyeEquipButton;
    public Button peppermintEquipButton;
    public Button starEquipButton;
    public Button staticEquipButton;

    /// <summary>
    /// Start and check index these from the top down to 0. BubbleEquipButtons needs at least three
    /// elements and the other two arrays at least two, or the loop throws IndexOutOfRangeException.
    /// </summary>
    public Button[] BubbleEquipButtons;
    public Button[] ElementalEquipButtons;
    public Button[] RainbowEquipButtons;
    
    /// <summary>
    /// Static, so the selection is shared by every instance and read by each one's Update; it
    /// starts as "Eye" because this class never reads it from PlayerPrefs.
    /// </summary>
    public static string equippedSkin = "Eye";
    public GameObject eyeEquipCheck;
    public GameObject peppermintEquipCheck;
    public GameObject starEquipCheck;
    public GameObject staticEquipCheck;

    public GameObject redBubbleEquipCheck;
    public GameObject blueBubbleEquipCheck;
    public GameObject yellowBubbleEquipCheck;

    public GameObject rockEquipCheck;
    public GameObject metalEquipCheck;

    public GameObject rainbowEquipCheck;
    public GameObject reverseRainbowEquipCheck;

    /// <summary>
    /// When false, Start still loads the values and sets coinText, so coinText must be assigned,
    /// but it skips all button changes; Update then does nothing.
    /// </summary>
    public bool isMenu;

    public Text coinText;

    /// <summary>
    /// Ownership flags as read from PlayerPrefs: 1 means owned, and any other value is treated as
    /// not owned.
    /// </summary>
    public int peppermintCheck;
    public int starCheck;
    public int staticCheck;
    public int bubblesCheck;
    public int elementalsCheck;
    public int rainbowsCheck;

    public Button peppermintPurchaseButton;
    public Text peppermintPurchaseText;

    public Button bubblesPurchaseButton;
    public Text bubblesPurchaseText;
    
    public Button elementalsPurchaseButton;
    public Text elementalsPurchaseText;

    public Button rainbowsPurchaseButton;
    public Text rainbowsPurchaseText;


    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so a first run shows "Coins: 0".
        coinCount = PlayerPrefs.GetInt("Coins");
        // This class writes the label only here, so it shows the count as loaded at Start.
        coinText.text = "Coins: " + coinCount.ToString();
              
        // These are read before the isMenu test, so the fields hold the stored flags in every
        // scene.
        peppermintCheck = PlayerPrefs.GetInt("OwnsPeppermint");
        bubblesCheck = PlayerPrefs.GetInt("OwnsBubbles");
        elementalsCheck = PlayerPrefs.GetInt("OwnsElementals");
        rainbowsCheck = PlayerPrefs.GetInt("OwnsRainbows");
        starCheck = PlayerPrefs.GetInt("OwnsStar");
        staticCheck = PlayerPrefs.GetInt("OwnsStatic");
        
        // All button unlocking below runs only on the menu.
        if(isMenu == true){
        if(peppermintCheck == 1)
        {
            peppermintEquipButton.interactable = true;
            peppermintPurchaseButton.interactable = false;
            peppermintPurchaseText.text = "OWNED";
        }
        else
        {
            // Any value other than 1, including an absent key read as 0, is overwritten with 0 and
            // saved immediately, so later reads find an explicit 0.
            PlayerPrefs.SetInt("OwnsPeppermint", 0);
            PlayerPrefs.Save();
        }
        if(bubblesCheck == 1)
        {
            // Walks indices 2, 1 and 0, enabling the three bubble equip buttons; the purchase
            // button and its text are set on each pass, which ends the same as setting them once.
            for (int i = 2; i >= 0; i--)
            {
                BubbleEquipButtons[i].interactable = true; 
                bubblesPurchaseButton.interactable = false;
                bubblesPurchaseText.text = "OWNED";
            }
        }
        else
        {
            PlayerPrefs.SetInt("OwnsBubbles", 0);
            PlayerPrefs.Save();
        }
        if(elementalsCheck == 1)
        {
            // Indices 1 then 0: the two elemental equip buttons are enabled.
            for (int i = 1; i >= 0; i--)
            {
                ElementalEquipButtons[i].interactable = true;
                elementalsPurchaseButton.interactable = false;
                elementalsPurchaseText.text = "OWNED";
            }
        }
        else
        {
            PlayerPrefs.SetInt("OwnsElementals", 0);
            PlayerPrefs.Save();
        }
        if(rainbowsCheck == 1)
        {
            // The same descending pattern over the two rainbow equip buttons.
            for (int i = 1; i >= 0; i--)
            {
                RainbowEquipButtons[i].interactable = true;
                rainbowsPurchaseButton.interactable = false;
                rainbowsPurchaseText.text = "OWNED";
            }
        }
        else
        {
            PlayerPrefs.SetInt("OwnsRainbows", 0);
            PlayerPrefs.Save();
        }
        // Star and Static only enable their equip buttons, since this class holds no purchase
        // button or text for them.
        if(starCheck == 1)
        {
            starEquipButton.interactable = true;
        }
        else
        {
            PlayerPrefs.SetInt("OwnsStar", 0);
            PlayerPrefs.Save();
        }
        if(staticCheck == 1)
        {
            staticEquipButton.interactable = true;
        }
        else
        {
            PlayerPrefs.SetInt("OwnsStatic", 0);
            PlayerPrefs.Save();
        }
        
        }
    }

        /// <summary>
        /// Any string is stored without checking ownership. A null becomes an empty string, which
        /// matches none of the names in Update, so the checkmarks keep whatever state they last
        /// had.
        /// </summary>
        public void equip(string skinToEquip)
        {
            equippedSkin = skinToEquip ?? "";
        }

        /// <summary>
        /// Repeats Start's unlock pass without the isMenu guard, so the menu button references must
        /// be assigned wherever this is called. It only ever enables buttons, so a flag of 0 leaves
        /// already enabled buttons as they are.
        /// </summary>
        public void check()
        {
            // Only these four flags are re-read; starCheck and staticCheck are not, so their
            // branches below use the field values from Start or from any later assignment.
            peppermintCheck = PlayerPrefs.GetInt("OwnsPeppermint");
            bubblesCheck = PlayerPrefs.GetInt("OwnsBubbles");
            elementalsCheck = PlayerPrefs.GetInt("OwnsElementals");
            rainbowsCheck = PlayerPrefs.GetInt("OwnsRainbows");
            
            if(peppermintCheck == 1)
            {
                peppermintEquipButton.interactable = true;
                peppermintPurchaseButton.interactable = false;
                peppermintPurchaseText.text = "OWNED";
            }
            else
            {
                // Same write-back as in Start: a flag that is not 1 is normalised to a stored 0.
                PlayerPrefs.SetInt("OwnsPeppermint", 0);
                PlayerPrefs.Save();
            }
            if(bubblesCheck == 1)
            {
                for (int i = 2; i >= 0; i--)
                {
                    BubbleEquipButtons[i].interactable = true; 
                    bubblesPurchaseButton.interactable = false;
                    bubblesPurchaseText.text = "OWNED";
                }
            }
            else
            {
                PlayerPrefs.SetInt("OwnsBubbles", 0);
                PlayerPrefs.Save();
            }
            if(elementalsCheck == 1)
            {
                for (int i = 1; i >= 0; i--)
                {
                    ElementalEquipButtons[i].interactable = true;
                    elementalsPurchaseButton.interactable = false;
                    elementalsPurchaseText.text = "OWNED";
                }
            }
            else
            {
                PlayerPrefs.SetInt("OwnsElementals", 0);
                PlayerPrefs.Save();
            }
            if(rainbowsCheck == 1)
            {
                for (int i = 1; i >= 0; i--)
                {
                    RainbowEquipButtons[i].interactable = true;
                    rainbowsPurchaseButton.interactable = false;
                    rainbowsPurchaseText.text = "OWNED";
                }
            }
            else
            {
                PlayerPrefs.SetInt("OwnsRainbows", 0);
                PlayerPrefs.Save();
            }
            if(starCheck == 1)
            {
                starEquipButton.interactable = true;
            }
            else
            {
                PlayerPrefs.SetInt("OwnsStar", 0);
                PlayerPrefs.Save();
            }
            if(staticCheck == 1)
            {
                staticEquipButton.interactable = true;
            }
            else
            {
                PlayerPrefs.SetInt("OwnsStatic", 0);
                PlayerPrefs.Save();
            }
            
        }
    /// <summary>
    /// Runs every frame on the menu and re-applies the checkmarks from equippedSkin, so a change
    /// made through equip shows on the next frame.
    /// </summary>
    void Update()
    {
        if (isMenu == true)
        {
            // Each branch compares the exact, case-sensitive name and turns on one of the eleven
            // checkmark objects while turning off the other ten. The names differ, so at most one
            // branch runs per frame; for example, after equip("Rock") only rockEquipCheck is
            // active.
            if(equippedSkin == "Eye")
            {
                eyeEquipCheck.SetActive(true);
                peppermintEquipCheck.SetActive(false);
                starEquipCheck.SetActive(false);
                staticEquipCheck.SetActive(false);
                blueBubbleEquipCheck.SetActive(false);
                redBubbleEquipCheck.SetActive(false);
                yellowBubbleEquipCheck.SetActive(false);
                rockEquipCheck.SetActive(false);
                metalEquipCheck.SetActive(false);
                rainbowEquipCheck.SetActive(false);
                reverseRainbowEquipCheck.SetActive(false);
            }
            if(equippedSkin == "Peppermint")
            {
                eyeEquipCheck.SetActive(false);
                peppermintEquipCheck.SetActive(true);
                starEquipCheck.SetActive(false);
                staticEquipCheck.SetActive(false);
                blueBubbleEquipCheck.SetActive(false);
                redBubbleEquipCheck.SetActive(false);
                yellowBubbleEquipCheck.SetActive(false);
                rockEquipCheck.SetActive(false);
                metalEquipCheck.SetActive(false);
                rainbowEquipCheck.SetActive(false);
                reverseRainbowEquipCheck.SetActive(false);
            }
            if(equippedSkin == "Star")
            {
                eyeEquipCheck.SetActive(false);
                peppermintEquipCheck.SetActive(false);
                starEquipCheck.SetActive(true);
                staticEquipCheck.SetActive(false);
                blueBubbleEquipCheck.SetActive(false);
                redBubbleEquipCheck.SetActive(false);
                yellowBubbleEquipCheck.SetActive(false);
                rockEquipCheck.SetActive(false);
                metalEquipCheck.SetActive(false);
                rainbowEquipCheck.SetActive(false);
                reverseRainbowEquipCheck.SetActive(false);
            }
            if(equippedSkin == "Static")
            {
                eyeEquipCheck.SetActive(false);
                peppermintEquipCheck.SetActive(false);
                starEquipCheck.SetActive(false);
                staticEquipCheck.SetActive(true);
                blueBubbleEquipCheck.SetActive(false);
                redBubbleEquipCheck.SetActive(false);
                yellowBubbleEquipCheck.SetActive(false);
                rockEquipCheck.SetActive(false);
                metalEquipCheck.SetActive(false);
                rainbowEquipCheck.SetActive(false);
                reverseRainbowEquipCheck.SetActive(false);
            }
            if(equippedSkin == "BlueBubble")
            {
                eyeEquipCheck.SetActive(false);
                peppermintEquipCheck.SetActive(false);
                starEquipCheck.SetActive(false);
                staticEquipCheck.SetActive(false);
                blueBubbleEquipCheck.SetActive(true);
                redBubbleEquipCheck.SetActive(false);
                yellowBubbleEquipCheck.SetActive(false);
                rockEquipCheck.SetActive(false);
                metalEquipCheck.SetActive(false);
                rainbowEquipCheck.SetActive(false);
                reverseRainbowEquipCheck.SetActive(false);
            }
            if(equippedSkin == "RedBubble")
            {
                eyeEquipCheck.SetActive(false);
                peppermintEquipCheck.SetActive(false);
                starEquipCheck.SetActive(false);
                staticEquipCheck.SetActive(false);
                blueBubbleEquipCheck.SetActive(false);
                redBubbleEquipCheck.SetActive(true);
                yellowBubbleEquipCheck.SetActive(false);
                rockEquipCheck.SetActive(false);
                metalEquipCheck.SetActive(false);
                rainbowEquipCheck.SetActive(false);
                reverseRainbowEquipCheck.SetActive(false);
            }
            if(equippedSkin == "YellowBubble")
            {
                eyeEquipCheck.SetActive(false);
                peppermintEquipCheck.SetActive(false);
                starEquipCheck.SetActive(false);
                staticEquipCheck.SetActive(false);
                blueBubbleEquipCheck.SetActive(false);
                redBubbleEquipCheck.SetActive(false);
                yellowBubbleEquipCheck.SetActive(true);
                rockEquipCheck.SetActive(false);
                metalEquipCheck.SetActive(false);
                rainbowEquipCheck.SetActive(false);
                reverseRainbowEquipCheck.SetActive(false);
            }
            if(equippedSkin == "Rock")
            {
                eyeEquipCheck.SetActive(false);
                peppermintEquipCheck.SetActive(false);
                starEquipCheck.SetActive(false);
                staticEquipCheck.SetActive(false);
                blueBubbleEquipCheck.SetActive(false);
                redBubbleEquipCheck.SetActive(false);
                yellowBubbleEquipCheck.SetActive(false);
                rockEquipCheck.SetActive(true);
                metalEquipCheck.SetActive(false);
                rainbowEquipCheck.SetActive(false);
                reverseRainbowEquipCheck.SetActive(false);
            }
            if(equippedSkin == "Metal")
            {
                eyeEquipCheck.SetActive(false);
                peppermintEquipCheck.SetActive(false);
                starEquipCheck.SetActive(false);
                staticEquipCheck.SetActive(false);
                blueBubbleEquipCheck.SetActive(false);
                redBubbleEquipCheck.SetActive(false);
                yellowBubbleEquipCheck.SetActive(false);
                rockEquipCheck.SetActive(false);
                metalEquipCheck.SetActive(true);
                rainbowEquipCheck.SetActive(false);
                reverseRainbowEquipCheck.SetActive(false);
            }
            if(equippedSkin == "Rainbow")
            {
                eyeEquipCheck.SetActive(false);
                peppermintEquipCheck.SetActive(false);
                starEquipCheck.SetActive(false);
                staticEquipCheck.SetActive(false);
                blueBubbleEquipCheck.SetActive(false);
                redBubbleEquipCheck.SetActive(false);
                yellowBubbleEquipCheck.SetActive(false);
                rockEquipCheck.SetActive(false);
                metalEquipCheck.SetActive(false);
                rainbowEquipCheck.SetActive(true);
                reverseRainbowEquipCheck.SetActive(false);
            }
            // A name outside these eleven runs no branch and leaves the previous checkmark shown.
            if(equippedSkin == "ReverseRainbow")
            {
                eyeEquipCheck.SetActive(false);
                peppermintEquipCheck.SetActive(false);
                starEquipCheck.SetActive(false);
                staticEquipCheck.SetActive(false);
                blueBubbleEquipCheck.SetActive(false);
                redBubbleEquipCheck.SetActive(false);
                yellowBubbleEquipCheck.SetActive(false);
                rockEquipCheck.SetActive(false);
                metalEquipCheck.SetActive(false);
                rainbowEquipCheck.SetActive(false);
                reverseRainbowEquipCheck.SetActive(true);
            }
        }
    }
}
