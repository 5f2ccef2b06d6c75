// The start: dotnet run --project example -- [SCENE] [--seed N] [--data DIR]
// Builds SCENE, then reads the player's commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string scene = "Menu";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed")
            {
                UnityEngine.Random.InitState(int.Parse(args[++i]));
            }
            else if (args[i] == "--data")
            {
                Application.persistentDataPath = args[++i];
            }
            else
            {
                scene = args[i];
            }
        }
        Host host = new Host(scene, Console.Out);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            host.Execute(line);
        }
    }
}
