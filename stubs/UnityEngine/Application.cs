// Stand-in for UnityEngine.Application: a persistent data folder from CARDGAME_DATA, Quit, and URLs printed instead of opened.
using System;
using System.IO;

namespace UnityEngine;

public static class Application
{
    public static string persistentDataPath
    {
        get
        {
            var p = Environment.GetEnvironmentVariable("CARDGAME_DATA");
            if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CardGame");
            Directory.CreateDirectory(p);
            return p;
        }
    }
    public static void Quit() => Engine.QuitRequested = true;
    public static void OpenURL(string url) => Console.WriteLine("Would open URL: " + url);
    public static void ExternalEval(string script) => Console.WriteLine("Would run in the browser: " + script);
}
