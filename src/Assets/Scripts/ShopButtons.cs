/*
 * Runs a shop where each of four buttons buys one item for a fixed coin price. Start hooks the
 * buttons to their handlers. Each handler checks the static InventoryManager.coinCount, deducts
 * the price, and stores the new total plus an ownership flag in PlayerPrefs. It then refreshes the
 * coin label and calls inventoryManager.check().
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopButtons : MonoBehaviour
{


    [Header("button")]

    public Button peppermintButton;
    public Button rainbowButton;
    public Button bubbleButton;
    public Button elementsButton;

    public Text coinText;

  


    /// <summary>
    /// Only used to call check() after a purchase; the coin total itself is the static coinCount,
    /// shared by all InventoryManager instances.
    /// </summary>
    public InventoryManager inventoryManager;
    // Start is called before the first frame update
    void Start()
    {
    // Listeners are attached in Start, so the buttons do nothing until this component has started.
    peppermintButton.onClick.AddListener(peppermint);
    rainbowButton.onClick.AddListener(rainbow);
    bubbleButton.onClick.AddListener(bubble);
    elementsButton.onClick.AddListener(elements);
    }
    void peppermint ()
    {
        // The comparison is >=, so exactly 125 coins is enough and leaves 0; with 130 coins, 5
        // remain.
        if (InventoryManager.coinCount >= 125)
            {
                InventoryManager.coinCount -= 125;
                PlayerPrefs.SetInt("Coins", InventoryManager.coinCount);
                coinText.text = "Coins: " + InventoryManager.coinCount.ToString();

                PlayerPrefs.SetInt("OwnsPeppermint", 1);
                // Save comes after both SetInt calls, so the new coin total and the ownership flag
                // are written together.
                PlayerPrefs.Save();
                inventoryManager.check();
            }
    }
        
        void rainbow ()
    {
        if (InventoryManager.coinCount >= 333)
        {
            InventoryManager.coinCount -= 333;
            PlayerPrefs.SetInt("Coins", InventoryManager.coinCount);
            coinText.text = "Coins: " + InventoryManager.coinCount.ToString();

            PlayerPrefs.SetInt("OwnsRainbows", 1);
            PlayerPrefs.Save();
            inventoryManager.check();
        }
        
    }
        
        void bubble ()
    {
        if (InventoryManager.coinCount >= 400)
        {
            InventoryManager.coinCount -= 400;
            PlayerPrefs.SetInt("Coins", InventoryManager.coinCount);
            coinText.text = "Coins: " + InventoryManager.coinCount.ToString();


            PlayerPrefs.SetInt("OwnsBubbles", 1);
            PlayerPrefs.Save();
            inventoryManager.check();
        }
        
    }
        
        void elements ()
    {
        if (InventoryManager.coinCount >= 199)
        {
            InventoryManager.coinCount -= 199;
            PlayerPrefs.SetInt("Coins", InventoryManager.coinCount);
            coinText.text = "Coins: " + InventoryManager.coinCount.ToString();
            
            PlayerPrefs.SetInt("OwnsElementals", 1);
            PlayerPrefs.Save();
            // As in each handler, check() runs only on a successful purchase; with too few coins,
            // nothing changes.
            inventoryManager.check();
        }
    }
}
