using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in a fresh menu, from cleared preferences and the game's static values
/// as at start-up, and plays through the host's own scenes and commands.</summary>
public abstract class GameTest
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "bikegame-tests", "prefs.txt"));
        Scenes.Register();
        startValues = typeof(Menupage).Assembly.GetTypes().Where(t => t.Namespace == null && !t.Name.Contains('<'))
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .Select(f => (f, f.GetValue(null) is Array array ? array.Clone() : f.GetValue(null))).ToList();
    }

    static readonly List<(FieldInfo, object)> startValues;

    protected GameTest(Action savedBeforeStart = null)
    {
        Host.Reset();
        foreach (var (field, value) in startValues) field.SetValue(null, value is Array array ? array.Clone() : value);
        AudioListener.volume = 1;
        Screen.SetResolution(1920, 1080, true);
        PlayerPrefs.DeleteAll();
        savedBeforeStart?.Invoke();
        Run("scene Menu", "wait 0.1");
    }

    /// <summary>Runs host commands; a command or a frame that fails fails the test.</summary>
    protected static string Run(params string[] lines)
    {
        var output = string.Join("\n", lines.Select(Commands.Run));
        Assert.DoesNotContain("Exception", output);
        Assert.Empty(Host.Errors);
        return output;
    }

    /// <summary>What the game printed while the commands ran.</summary>
    protected static string Printed(params string[] lines)
    {
        var was = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { Run(lines); }
        finally { Console.SetOut(was); }
        return printed.ToString();
    }

    /// <summary>From the menu into the race of challenge slot 2 (level 3), countdown over.</summary>
    protected static void Race(int slot = 2, float wait = 5.5f)
    {
        Run($"tap Missionselectionpage Challengeclicked {slot}", "tap Upgradepage Playbuttonclicked", "wait 0.2", $"wait {wait}");
    }

    protected static GameObject Find(string path) => Commands.Find(path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static string TextOf(string path) => Get<Text>(path).text;
    protected static bool Shown(string path) => Find(path).activeInHierarchy;
}
