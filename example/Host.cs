// The host's part of Unity's loop: runs the frames, takes the player's commands and prints
// what the screen shows: changed texts, objects shown or hidden, scene loads and the quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps the static Engine state for one session: the constructor builds the first scene, and each
/// Execute runs one command over one or more frames, then one settling frame, then Report, which
/// prints what changed and acts on a requested scene load or quit; Execute returns the lines of
/// that command alone.
/// </summary>
public class Host
{
    /// <summary>
    /// Equals Engine.fixedStep, so at timeScale 1 each frame adds 0.02 to the physics time and runs
    /// exactly one fixed step.
    /// </summary>
    public const float FrameSeconds = 0.02f;

    readonly TextWriter output;
    /// <summary>
    /// Lines of the command now running; Execute clears it first and Load appends to it, so a scene
    /// change's lines join the command that caused it.
    /// </summary>
    readonly List<string> printed = new List<string>();
    /// <summary>
    /// Last text printed per Text component, so Report prints a text only when it is new or has
    /// changed.
    /// </summary>
    readonly Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
    /// <summary>
    /// Last activeSelf per object; an object's first sighting only records it, so shown and hidden
    /// are printed for later changes alone.
    /// </summary>
    readonly Dictionary<GameObject, bool> shownObjects = new Dictionary<GameObject, bool>();

    public List<string> Opening { get; }

    public bool Quit
    {
        get { return Engine.quit; }
    }

    public Host(string scene, TextWriter output = null)
    {
        this.output = output ?? TextWriter.Null;
        // Engine's fields are static, so a quit left by an earlier Host would otherwise stop this
        // one at once.
        Engine.quit = false;
        Load(scene);
        // Includes the lines of any scenes the first scene loaded in turn, since Report chains
        // into Load.
        Opening = printed.ToList();
    }

    void Print(string line)
    {
        printed.Add(line);
        output.WriteLine(line);
    }

    void Load(string scene)
    {
        if (!Scenes.Builders.ContainsKey(scene))
        {
            Print("no scene " + scene);
            return;
        }
        // The old scene and what was reported of it go first, so every text of the new scene is
        // printed once after its first frame runs Start.
        Engine.Unload();
        shownTexts.Clear();
        shownObjects.Clear();
        Scenes.Builders[scene]();
        Engine.Frame(FrameSeconds);
        Report();
    }

    public List<string> Execute(string line)
    {
        printed.Clear();
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "press")
        {
            foreach (string key in words.Skip(1))
            {
                // Each key is held one frame and released the next, so GetKeyDown fires once per
                // key, even for the same key given twice in a row.
                Engine.Frame(FrameSeconds, Key(key));
                Engine.Frame(FrameSeconds);
            }
        }
        else if (command == "hold")
        {
            Frames(float.Parse(words[2], CultureInfo.InvariantCulture), Key(words[1]));
        }
        else if (command == "wait")
        {
            Frames(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (command == "click")
        {
            // Inactive objects are searched too, so a hidden button is found and then refused by
            // the check below.
            Button button = Named(words[1], false)?.GetComponent<Button>();
            if (button != null && button.interactable && button.gameObject.activeInHierarchy)
            {
                button.onClick.Invoke();
            }
            else
            {
                Print(words[1] + " cannot be clicked");
            }
        }
        else if (command == "type")
        {
            InputField field = Named(words[1], true)?.GetComponent<InputField>();
            if (field == null)
            {
                Print(words[1] + " cannot be typed in");
            }
            else
            {
                // Words after the field name are joined by single spaces, since empty entries were
                // dropped when splitting.
                field.text = string.Join(" ", words.Skip(2));
                field.onSubmit.Invoke(field.text);
            }
        }
        else if (command == "touch")
        {
            GameObject a = Named(words[1], true);
            GameObject b = Named(words[2], true);
            if (a == null || b == null)
            {
                Print("nothing to touch: " + words[1] + " " + words[2]);
            }
            else
            {
                Engine.Touch(a, b);
            }
        }
        else if (command == "show")
        {
            Print(Show(Named(words[1], false)));
        }
        else if (command == "count")
        {
            Print(words[1] + ": " + Engine.Live().Count(go => go.tag == words[1]));
        }
        else
        {
            Print("unknown command: " + line);
        }
        // One more frame lets the command's effects settle, such as pending destroys and Start of
        // new objects, before Report.
        Engine.Frame(FrameSeconds);
        Report();
        return printed.ToList();
    }

    static KeyCode Key(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    static void Frames(float seconds, params KeyCode[] keys)
    {
        // Seconds are rounded to whole frames: 1 gives 50 frames, 0.005 gives 0, and a negative
        // time gives none.
        for (int i = (int)System.Math.Round(seconds / FrameSeconds); i > 0; i--)
        {
            Engine.Frame(FrameSeconds, keys);
        }
    }

    // The first object with that name, else with that tag; only active ones where asked.
    static GameObject Named(string name, bool activeOnly)
    {
        List<GameObject> candidates = (activeOnly ? Engine.Live() : Engine.All()).ToList();
        return candidates.FirstOrDefault(go => go.name == name) ?? candidates.FirstOrDefault(go => go.tag == name);
    }

    static string Show(GameObject go)
    {
        if (go == null)
        {
            return "nothing to show";
        }
        string line = go.name + " active=" + go.activeInHierarchy + " position=" + go.transform.position + " rotation=" + go.transform.rotation;
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        if (body != null)
        {
            line += " velocity=" + body.velocity + " drag=" + body.drag;
        }
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            line += " sprite=" + sprite.sprite?.name + " color=" + sprite.color;
        }
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            line += " interactable=" + button.interactable;
        }
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null)
        {
            line += " playing=" + audio.isPlaying;
        }
        return line;
    }

    void Report()
    {
        foreach (GameObject go in Engine.All().ToList())
        {
            Text text = go.GetComponent<Text>();
            if (text != null && (!shownTexts.TryGetValue(text, out string before) || before != text.text))
            {
                Print(go.name + ": " + text.text);
                shownTexts[text] = text.text;
            }
            // Compares activeSelf, not activeInHierarchy, so hiding a parent prints only the
            // parent.
            if (shownObjects.TryGetValue(go, out bool wasActive) && wasActive != go.activeSelf)
            {
                Print(go.name + (go.activeSelf ? " shown" : " hidden"));
            }
            shownObjects[go] = go.activeSelf;
        }
        // Quit is printed instead of loading a scene asked for in the same frame.
        if (Engine.quit)
        {
            Print("quit");
        }
        else if (Engine.sceneToLoad != null)
        {
            string scene = Engine.sceneToLoad;
            // Cleared here because an unknown scene makes Load return before Unload clears it, and
            // the request would then repeat on every later Report.
            Engine.sceneToLoad = null;
            Print("scene " + scene);
            Load(scene);
        }
    }
}
