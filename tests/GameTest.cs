using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game through the example's own host, with its own save folder, and drives it with the
/// player's commands. The engine state is static, so the tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("cardgame-test").FullName;
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("CARDGAME_DATA", Data);
        Debug.Output = Log.Add;
    }

    /// <summary>
    /// Starts the game on the shipped settings, or on a copy with the given text replacements (file, from, to).
    /// </summary>
    protected void Start(params (string file, string from, string to)[] edits)
    {
        string settings = Program.FindSettings();
        if (edits.Length > 0)
        {
            string copy = Path.Combine(Data, "settings");
            Directory.CreateDirectory(copy);
            foreach (var file in Directory.GetFiles(settings)) File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
            foreach (var (file, from, to) in edits)
            {
                string path = Path.Combine(copy, file + ".json");
                string text = File.ReadAllText(path);
                Assert.Contains(from, text);
                File.WriteAllText(path, text.Replace(from, to));
            }
            settings = copy;
        }
        Host.Start(settings);
    }

    /// <summary>
    /// Runs the commands one by one and returns what the player said.
    /// </summary>
    protected string Do(params string[] commands) => string.Join("\n", commands.Select(Player.Execute).Where(s => !string.IsNullOrEmpty(s)));

    static readonly Regex place = new Regex("  at \\S+ \\S+ \\S+  turned \\S+ \\S+ \\S+");

    /// <summary>
    /// What `show` prints, less the named object's place.
    /// </summary>
    protected string Show(string name = "") => place.Replace(Player.Execute("show " + name).Trim(), "", 1);

    /// <summary>
    /// The named object's place as `show NAME` prints it: "at X, Y, Z  turned X, Y, Z".
    /// </summary>
    protected string Place(string name) => place.Match(Player.Execute("show " + name)).Value.Trim();

    protected void Login() => Do("select Teams 0", "click Login");

    protected void OpenAlbum()
    {
        Login();
        Do("click Play", "wait 1");
    }

    protected string Saved(string file) => File.ReadAllText(Path.Combine(Data, file + ".json"));

    public void Dispose()
    {
        Debug.Output = null;
        Engine.Reset();
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
