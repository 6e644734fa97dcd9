using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share statics and PlayerPrefs, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts every static of the game, the stand-ins and the example back as at program start, then drives
/// the example's scenes through its typed commands.
/// </summary>
public abstract class GameTest
{
    static readonly (FieldInfo field, object value)[] initial = new[] { typeof(Engine), typeof(StaticClass), typeof(Host) }
        .SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.Name.StartsWith("<"))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        foreach (var (field, value) in initial)
            field.SetValue(null, value is IEnumerable and not string ? Activator.CreateInstance(field.FieldType) : value);
    }

    protected static void Start(string scene, bool android = false)
    {
        if (android) Application.platform = RuntimePlatform.Android;
        Host.Start(scene);
    }

    /// <summary>From the menu into the Game scene at the given level, its objective screen open.</summary>
    protected static void PlayLevel(int level, bool android = false)
    {
        Start("Menu", android);
        Run("MenuSceneHandler.OnLevelButton " + level, "wait 0.2");
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Host.Execute(command);
    }

    protected static bool Shown(string name) => Host.Find(name).activeInHierarchy;
    protected static string Label(string name) => Host.Find(name).GetComponent<Text>().text;
    protected static T Script<T>() => Engine.Behaviours().OfType<T>().First();
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static int Logged(string line) => Engine.events.Count(e => e == line);
}
