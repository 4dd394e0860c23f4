// Starts the game: the optional first argument is the settings folder (default settings/), then the typed player
// reads one command a line from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string settings = args.Length > 0 ? args[0] : FindSettings();
        Host.Start(settings);
        Player.Run(Console.In, Console.Out);
    }

    public static string FindSettings()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "settings"))) return Path.Combine(dir.FullName, "settings");
        return "settings";
    }
}
