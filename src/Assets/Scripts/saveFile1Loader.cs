using UnityEngine;

using System.IO;

[System.Serializable]
public static class Save1
{
    public static int level = 9;
    public static int gameDifficulty = 0;
    public static string saveName = "u";
}
public class saveFile1Loader : MonoBehaviour
{
    private static string saveLocation;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public static void StoreSave1 (int lvl, int dif, string name)
    {
        Save1.level = 9;
        Save1.gameDifficulty = 6;
        Save1.saveName = "hh";

        string saveString = JsonUtility.ToJson(Save1.level);
        string difString = JsonUtility.ToJson(Save1.gameDifficulty);
        string nameString = JsonUtility.ToJson(Save1.saveName);
        File.WriteAllText(saveLocation, saveString);
        File.WriteAllText(saveLocation, difString);
        File.WriteAllText(saveLocation, nameString);



    }

    public static void LoadSave1 (int lev, int diff, string name)
    {
        if (File.Exists(saveLocation))
        {
            string newLev = File.ReadAllText(saveLocation);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
