/*
 * Connects an InputField and a Button: submitting the field's text calls entername, and clicking
 * the button passes level, dif and the field's current text to saveFile1Loader.StoreSave1.
 */
using UnityEngine;
using UnityEngine.UI;

public class inputField : MonoBehaviour
{

    [Header("button")]
    public InputField button;
    public Button actualButton;

    public string SceneToLoad;
    public bool sceneLoadButton;
    public bool quitButton;
    public GameObject UIToAppear;
    public GameObject OtherMenu0;
    public int level;

    public int dif;
    public bool secret;
    public string saveName;


    // Start is called before the first frame update
    void Start()
    {
        button.onSubmit.AddListener(entername);
        actualButton.onClick.AddListener(Save);
        
    }

    void entername(string textEntered){


        // On an exact match, stores "discovered" as 1 and saves it before quitting, so the flag
        // survives the exit.
        if(textEntered == "hnex"){
            PlayerPrefs.SetInt("discovered", 1);
            PlayerPrefs.Save();
            secret = true;
            Application.Quit();
        }
    }

    void Save(){
        saveFile1Loader.StoreSave1(level, dif, button.text);
    }
}
