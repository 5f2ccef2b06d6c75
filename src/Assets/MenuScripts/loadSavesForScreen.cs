using UnityEngine;
using UnityEngine.UI;

public class loadSavesForScreen : MonoBehaviour
{
    public int level;
    public int difficulty;
    public string saveName;
    public Text levelText;
    public Text difficultyText;
    public Text nameText;
    

    // Start is called before the first frame update
    void Start()
    {
        saveFile1Loader.LoadSave1(ref level,ref difficulty,ref saveName);
        levelText.text = "LEVEL: " + level;
        difficultyText.text = "DIFFICULTY: " + difficulty;
        nameText.text = saveName;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
