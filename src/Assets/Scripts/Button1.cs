/*
 * Wires a UI button to one of three actions chosen by two flags: loading a scene after a short
 * delay, swapping menus, or quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Button1: MonoBehaviour
{

    [Header("button")]
    public Button button;
    public string SceneToLoad;
    public bool sceneLoadButton = false;
    public bool quitButton = false;
    public GameObject UIToAppear;
    public GameObject OtherMenu0;
    void Start()
    {
        button.onClick.AddListener(() => Click());
    }

    private void Click()
    {
            // sceneLoadButton wins if both flags are set; with neither set, UIToAppear is shown
            // and OtherMenu0 hidden.
            if (sceneLoadButton)
            {
                Invoke("SceneLoad", 0.1f);
            }
            else if(quitButton == false && sceneLoadButton == false)
            {
                UIToAppear.SetActive(true);
                OtherMenu0.SetActive(false);
            }
            else if (quitButton == true)
            {
                Application.Quit();
            }
    }

    void SceneLoad()
    {
        SceneManager.LoadScene(SceneToLoad);
    }
}
