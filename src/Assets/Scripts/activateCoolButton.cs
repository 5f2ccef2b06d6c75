/*
 * Makes the button interactable at start only when the saved "discovered" preference is 1;
 * otherwise its interactable state is left as is.
 */
using UnityEngine;
using UnityEngine.UI;

public class activateCoolButton : MonoBehaviour
{
    public Button button;
    public int isActive;

    void Start()
    {
        isActive = PlayerPrefs.GetInt("discovered");
        if (isActive == 1)
        {
            button.interactable = true;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
