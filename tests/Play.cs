// Starts the example's scenes as a player would, on a fresh data folder, a fixed seed and the
// scripts' static fields reset, and reads what the scene holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static readonly string[] platformKinds = { "NormalPlatform", "RotatePlatform", "SpikyPlatform", "BouncyPlatform" };

    public static string NewData()
    {
        // A new temporary folder each call, so no save leaks between tests.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        return Application.persistentDataPath;
    }

    public static void Saved(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        // Written at once so a later Start reads it.
        PlayerPrefs.Save();
    }

    public static Host Start(string scene, string data = null)
    {
        // Passing an earlier folder simulates a restart on the same saves.
        Application.persistentDataPath = data ?? NewData();
        // A fixed seed keeps sections, coins and questions repeatable.
        UnityEngine.Random.InitState(7);
        Time.timeScale = 1;
        // Statics keep their values between scenes, so each start resets them.
        DifficultyButton.difficulty = 0;
        InventoryManager.coinCount = 0;
        InventoryManager.equippedSkin = "Eye";
        Console.SetError(TextWriter.Null);
        return new Host(scene);
    }

    public static GameObject Find(string name)
    {
        // Searches every object, inactive ones too; null when none has the name.
        return Engine.All().FirstOrDefault(go => go.name == name);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    public static T Script<T>()
    {
        // Throws if no object holds a T.
        return Engine.All().Select(go => go.GetComponent<T>()).First(script => script != null);
    }

    public static int Count(string tag)
    {
        // Counts only live objects.
        return Engine.Live().Count(go => go.tag == tag);
    }

    public static bool Interactable(string button)
    {
        return Find(button).GetComponent<Button>().interactable;
    }

    public static List<GameObject> Platforms(string section)
    {
        return Engine.Live().Where(go => go.tag == "EntirePlatform" && go.transform.root.name == section).ToList();
    }

    // The score a platform adds: its kind (normal 0, rotate 1, spiky 2, bouncy 3) plus its index.
    public static int Value(GameObject platform)
    {
        // "SpikyPlatform3(Clone)" gives kind 2 and number 3, so 2 + 3 - 1 = 4.
        string name = platform.name.Replace("(Clone)", "");
        int kind = Array.FindIndex(platformKinds, name.StartsWith);
        return kind + int.Parse(name.Substring(platformKinds[kind].Length)) - 1;
    }

    public static void WaitFor(Host host, Func<bool> condition, string step = "0.5")
    {
        // At most 200 steps, 100 s at the default step; the assert fails rather than hanging.
        for (int i = 0; i < 200 && !condition(); i++)
        {
            host.Execute("wait " + step);
        }
        Assert.True(condition());
    }

    // Hits spikes after the grace time until the death screen, spawning sections where no spike is
    // left; the Game's score is set before each hit where given. Returns the last hit's lines.
    public static List<string> Die(Host host, int? score = null)
    {
        // Waits out the grace time so every hit costs a life.
        host.Execute("wait 3");
        List<string> lines = new List<string>();
        while (!lines.Contains("DeathScreen shown"))
        {
            while (Count("Spike") == 0)
            {
                host.Execute("touch Player SectionSpawnTrigger");
            }
            if (score != null)
            {
                // Set before each hit, since the last one decides the final score shown.
                Script<GameController>().score = score.Value;
            }
            lines = host.Execute("touch Player Spike");
            // A gap between hits so each one counts.
            host.Execute("wait 0.4");
        }
        return lines;
    }
}
