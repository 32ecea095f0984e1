using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start command does, with empty PlayerPrefs, and fails a test on any
/// exception a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        UnityEngine.Random.InitState(7);
        Host.Start(null);
        Engine.Run(1.5f);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Assert.True(Host.Do(line), line);
    }

    /// <summary>A command the start refuses, changing nothing.</summary>
    protected static void Refused(string line) { Assert.False(Host.Do(line), line); }

    protected static GameObject Get(string path) { return Host.Find(path); }
    protected static string Text(string path) { return Get(path).GetComponent<Text>().text; }
    protected static bool Active(string path) { return Get(path).activeInHierarchy; }
    protected static int Coins { get { return PlayerPrefs.GetInt(StaticVar.keySaveGame[6]); } }
    protected static string Key(int i) { return PlayerPrefs.GetString(StaticVar.keySaveGame[i]); }

    public void Dispose()
    {
        Assert.Empty(Engine.errors);
    }
}
