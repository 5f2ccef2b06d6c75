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
                // A fixed seed makes Random repeat across runs; a flag without a value throws
                // here, outside the command loop's catch.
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
        // Stops at a quit or at the end of input.
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                host.Execute(line);
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                // a key name that is no KeyCode, a missing argument or a number that is none
                Console.WriteLine("cannot do: " + line);
            }
        }
    }
}
