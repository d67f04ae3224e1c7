// The start: plays the engine's part for the game's code. It sets the data and save folders,
// creates what the game's scene would hold, and runs frames, pressing the keys named on each line
// of standard input for one frame, until the input ends.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(AppContext.BaseDirectory, "Assets");
        string save = Path.Combine(Directory.GetCurrentDirectory(), "run", "save");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
            else if (args[i] == "--save") save = Path.GetFullPath(args[i + 1]);
            else { Console.Error.WriteLine("usage: host [--data DIR] [--save DIR]"); return 2; }
        }
        Directory.CreateDirectory(save);
        Application.SetDataPath(data);
        Application.SetPersistentDataPath(save);
        Debug.Log("Data folder " + data + ", save folder " + save);

        BuildScene();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            KeyCode[] keys = ParseKeys(line);
            foreach (KeyCode k in keys) Input.SetKey(k, true);
            EngineLoop.Frame();
            foreach (KeyCode k in keys) Input.SetKey(k, false);
            if (keys.Length > 0) EngineLoop.Frame();
        }
        Debug.Log("Input ended after " + EngineLoop.FrameCount + " frames");
        return 0;
    }

    // The scene: a camera, the sun, and the persistent managers.
    private static void BuildScene()
    {
        new GameObject("Main Camera", typeof(Camera));
        GameObject sun = new GameObject("Sun", typeof(Light));
        sun.AddComponent<SunController>();
        new GameObject("FocusHandler", typeof(FocusHandler));
        new GameObject("GameCenterParent", typeof(GameCenterParent));
    }

    private static KeyCode[] ParseKeys(string line)
    {
        string[] names = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
        System.Collections.Generic.List<KeyCode> keys = new System.Collections.Generic.List<KeyCode>();
        foreach (string name in names)
        {
            KeyCode k;
            if (Enum.TryParse(name, true, out k)) keys.Add(k);
            else Debug.LogWarning("Unknown key " + name);
        }
        return keys.ToArray();
    }
}
