// The host's part of the engine: the first scene holds the GameManager; frames run in real time until
// Application.Quit() or --frames N. The rest of the command line (e.g. -CustomArgs:key=value;...)
// reaches the game through Environment.GetCommandLineArgs.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = int.MaxValue;
        float fps = 30f;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--frames")
            {
                frames = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
            }
            else if (args[i] == "--fps")
            {
                fps = float.Parse(args[i + 1], CultureInfo.InvariantCulture);
            }
            else if (args[i] == "--data")
            {
                Engine.DataPath = args[i + 1];
            }
        }

        var first = new GameObject("GameManager");
        first.AddComponent<GameManager>();
        Engine.Run(frames, 1f / fps, true);
        Engine.Shutdown();
        return 0;
    }
}
