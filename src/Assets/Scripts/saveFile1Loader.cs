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
    private static string saveLocation => Application.persistentDataPath + "/save1.json";
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public static void StoreSave1 (int lvl, int dif, string name)
    {
        Save1.level = lvl;
        Save1.gameDifficulty = dif;
        Save1.saveName = name;

        string saveString = JsonUtility.ToJson(Save1.level);
        string difString = JsonUtility.ToJson(Save1.gameDifficulty);
        string nameString = JsonUtility.ToJson(Save1.saveName);
        File.WriteAllText(saveLocation, saveString + "\n");
        File.AppendAllText(saveLocation, difString + "\n");
        File.AppendAllText(saveLocation, nameString);



    }

    public static void LoadSave1 (ref int lev, ref int diff, ref string name)
    {
        if (File.Exists(saveLocation))
        {
            string[] newLev = File.ReadAllLines(saveLocation);
            lev = JsonUtility.FromJson<int>(newLev[0]);
            diff = JsonUtility.FromJson<int>(newLev[1]);
            name = JsonUtility.FromJson<string>(newLev[2]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
