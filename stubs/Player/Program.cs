// Stand-in for the Unity player: registers the scenes of src/Scenes as the build list (in `Scenes` order), loads
// scene 0, runs frames of 1/60 s of simulated time and turns the commands read from standard input into input.
// `show` prints what the screen and the speakers give: texts, buttons (with the icon the game switched them to)
// and the clips playing.
// Usage: Player [--data FOLDER] [--server FOLDER]   (--data keeps PlayerPrefs between runs; --server is the folder that
// stands in for the cross-promotion server, stubs/CrossPromotionServer, copied beside the player; without it the
// server is out of reach)
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static readonly Vector2 Centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

    static int Main(string[] args)
    {
        int dataIndex = Array.IndexOf(args, "--data");
        if (dataIndex >= 0 && dataIndex + 1 < args.Length) EngineHost.SetDataPath(System.IO.Path.GetFullPath(args[dataIndex + 1]));
        int serverIndex = Array.IndexOf(args, "--server");
        if (serverIndex >= 0 && serverIndex + 1 < args.Length) WWW.serverRoot = System.IO.Path.GetFullPath(args[serverIndex + 1]);
        EngineHost.SetBuildList(Enum.GetValues(typeof(Scenes)).Cast<Scenes>().Select(scene =>
        {
            Type type = typeof(Scenes).Assembly.GetType(scene + "Scene") ?? throw new Exception("No scene class " + scene + "Scene in src/Scenes");
            return (scene.ToString(), (Action)Delegate.CreateDelegate(typeof(Action), type.GetMethod("Build")));
        }));
        EngineHost.Start(0);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words[0] == "quit") break;
            try { Run(words); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        EngineHost.Quit();
        return 0;
    }

    static float ParseFloat(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    static Vector2 At(string[] words, int i) => words.Length > i + 1 ? new Vector2(ParseFloat(words[i]), ParseFloat(words[i + 1])) : Centre;

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "show": Show(); break;
            case "wait": EngineHost.Run(ParseFloat(words[1])); break;
            case "click": Click(string.Join(" ", words.Skip(1))); break;
            case "tap":
                EngineHost.PointerDown(At(words, 1));
                EngineHost.Frame();
                EngineHost.PointerUp(At(words, 1));
                EngineHost.Frame();
                break;
            case "hold":
                EngineHost.PointerDown(At(words, 2));
                EngineHost.Run(ParseFloat(words[1]));
                EngineHost.PointerUp(At(words, 2));
                EngineHost.Frame();
                break;
            case "key":
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                EngineHost.KeyDown(key);
                EngineHost.Frame();
                EngineHost.KeyUp(key);
                EngineHost.Frame();
                break;
            default: Console.WriteLine("? unknown command " + words[0]); break;
        }
    }

    static void Show()
    {
        Console.WriteLine("scene: " + (Scenes)EngineHost.ActiveScene);
        var buttons = new System.Collections.Generic.List<string>();
        foreach (GameObject root in EngineHost.GameObjects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList())
            foreach (Component c in root.GetComponentsInChildren<Component>())
            {
                string text = c is Text t && t.enabled ? t.text : c is TMPro.TMP_Text m && m.enabled ? m.text : c is TextMesh tm ? tm.text : null;
                if (!string.IsNullOrWhiteSpace(text)) Console.WriteLine("text: " + text.Replace("\n", " / "));
                if (c is Button b && b.enabled) buttons.Add(b.name + Icon(b) + (b.interactable ? "" : " (off)"));
                if (c is AudioSource a && a.enabled && a.isPlaying && a.clip != null) Console.WriteLine("audio: " + a.clip.name);
            }
        Console.WriteLine("buttons: " + string.Join(", ", buttons));
    }

    // The icon a button shows, when the game has changed it from the one the scene gave it.
    static string Icon(Button b)
    {
        Sprite sprite = b.GetComponent<Image>()?.sprite;
        return sprite != null && sprite.name != b.name.Replace("(Clone)", "") ? " [" + sprite.name + "]" : "";
    }

    static void Click(string name)
    {
        Button button = EngineHost.GameObjects.Where(g => g.activeInHierarchy)
            .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled && (b.name == name || Path(b.transform).EndsWith("/" + name)));
        if (button == null) { Console.WriteLine("? no active button " + name); return; }
        UIHost.Click(button.gameObject);
        EngineHost.Frame();
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
