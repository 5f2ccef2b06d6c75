/*
 * Maps the button's difficultyLevel text to a number in a static field, then loads a scene a tenth
 * of a second later; being static, the value outlives the scene change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DifficultyButton : MonoBehaviour
{

    [Header("button")]
    public Button button;
    public string SceneToLoad;
    public static int difficulty;
    public string difficultyLevel;

    void Start()
    {
        button.onClick.AddListener(() => Click());
    }

    private void Click()
    {
        if(difficultyLevel == "Easy") //DIFFICULTY KEY: 0 = easy, 1 = medium, 2 = hard, 3 = impossible
        {
            difficulty = 0;
        }
        if (difficultyLevel == "Medium")
        {
            difficulty = 1;
        }
        if (difficultyLevel == "Hard")
        {
            difficulty = 2;
        }
        if (difficultyLevel == "Impossible")
        {
            difficulty = 3;
        }
        // An unmatched difficultyLevel leaves difficulty unchanged, which is 0 if never set.
        Invoke("SceneLoad", 0.1f);
    }

    void SceneLoad()
    {
        SceneManager.LoadScene(SceneToLoad);
    }
}
