/*
 * Keeps one save slot in Save1's static fields and writes or reads it as a three-line text file of
 * level, difficulty and name.
 */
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

        // WriteAllText truncates the file, so the two appends build it from scratch.
        File.WriteAllText(saveLocation, Save1.level + "\n");
        File.AppendAllText(saveLocation, Save1.gameDifficulty + "\n");
        File.AppendAllText(saveLocation, Save1.saveName + "\n");



    }

    /// <summary>
    /// Leaves the ref arguments untouched if no file exists, throws on a malformed number, and
    /// never updates Save1.
    /// </summary>
    public static void LoadSave1 (ref int lev, ref int diff, ref string name)
    {
        if (File.Exists(saveLocation))
        {
            string[] saveLines = File.ReadAllLines(saveLocation);
            lev = int.Parse(saveLines[0]);
            diff = int.Parse(saveLines[1]);
            name = saveLines[2];
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
