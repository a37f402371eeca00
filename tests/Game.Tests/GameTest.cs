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
        typeof(GamePlayerPrefsData).GetField("instace", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        foreach (Type t in typeof(LocalInfoLogic).Assembly.GetTypes().Where(t => t.IsClass && !t.ContainsGenericParameters))
        {
            typeof(Singleton<>).MakeGenericType(t).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            foreach (EventInfo e in t.GetEvents(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                t.GetField(e.Name, BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, null);
        }
        Scene.Build();
        Engine.Frame();
    }

    /// <summary>
    /// The start's commands ("frames N", "call Type.Method args", "show"), one a line; returns what
    /// they printed.
    /// </summary>
    protected static string Play(string commands)
    {
        TextWriter oldOut = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in commands.Split('\n', StringSplitOptions.RemoveEmptyEntries))
                Program.Run(line.Trim());
        }
        finally
        {
            Console.SetOut(oldOut);
        }
        return output.ToString();
    }

    /// <summary>
    /// A player who has been through the tutorial, as the game stores it.
    /// </summary>
    protected void FinishTutorial()
    {
        LocalInfoLogic.m_pIns.SetBool("TutorialEnable", false);
        LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
    }

    /// <summary>
    /// Main menu, endless mode, hero panel, items panel, then the run's first two seconds.
    /// </summary>
    protected static void StartEndlessRun()
    {
        Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5\ncall CharacterPanelLogic.Invoke_StartGame\nframes 5\n"
            + "call ItemBeginPanelLogic.Invoke_StartGame\nframes 60");
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(PrefsFile);
    }
}
