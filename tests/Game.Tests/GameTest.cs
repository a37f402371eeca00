using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game: an empty engine, its own PlayerPrefs file and no singletons,
/// then the scene the start builds.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameTest()
    {
        PlayerPrefs.FilePath = PrefsFile;
        Restart();
    }

    /// <summary>
    /// Quits and starts the game again: the scene, every singleton, the account and the static events
    /// are made anew and stored values are read back from the PlayerPrefs file.
    /// </summary>
    protected void Restart()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = PrefsFile;
        typeof(UserAccount).GetField("instace", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        foreach (Type t in typeof(LocalInfoLogic).Assembly.GetTypes().Where(t => t.IsClass && !t.ContainsGenericParameters))
        {
            typeof(Singleton<>).MakeGenericType(t).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            foreach (EventInfo e in t.GetEvents(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                t.GetField(e.Name, BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, null);
        }
        Scene.Build();
        Engine.Frame();
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(PrefsFile);
    }
}
