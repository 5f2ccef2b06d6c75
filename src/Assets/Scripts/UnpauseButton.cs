/*
 * Runs one of three actions, chosen by inspector flags, when the assigned button is clicked: load
 * a scene, quit the application, or show one object and hide another, with time resumed in the
 * first and last cases.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UnpauseButton : MonoBehaviour
{
    [Header("button")]
    public Button button;
    public string SceneToLoad;
    public bool sceneLoadButton;
    public bool quitButton;
    public GameObject UIToAppear;
    public GameObject OtherMenu0;
    


    void Start()
    {
        button.onClick.AddListener(Click);
    }

    void Click()
    {
        // Checked first, so if both flags are set the scene loads and quitting never happens.
        if (sceneLoadButton)
        {
            // Time.timeScale is global and not reset by loading a scene, so a paused game would
            // stay frozen without this.
            Time.timeScale = 1f;
            SceneManager.LoadScene(SceneToLoad);
            return;
        }
        if (!quitButton && !sceneLoadButton)
        {
            UIToAppear.SetActive(true);
            OtherMenu0.SetActive(false);
            Time.timeScale = 1f;
            return;
        }
        if (quitButton)
        {
            Application.Quit();
        }
    }
}
