using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts from a reset scene with its own PlayerPrefs file, the console captured in log, and (unless
/// asked not to) the game's start scene built as play/ builds it.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly string prefs = Path.GetTempFileName();

    protected GameTest(bool start = true)
    {
        Console.SetOut(log);
        Player.Reset(prefs);
        UnityEngine.Random.InitState(1);
        TJSingleton<TJSDK>.Instance.payResult = false;
        ContextManager.tjmini = 0;
        if (start) Program.BuildScene();
    }

    /// <summary>
    /// Quits (PlayerPrefs saved) and starts the game again on the same PlayerPrefs file.
    /// </summary>
    protected void Restart()
    {
        Player.Quit();
        Player.Reset(prefs);
        Program.BuildScene();
    }

    protected static T Find<T>(string path) where T : Component => Player.Find(path)?.GetComponent<T>();

    public void Dispose()
    {
        Player.Reset(null);
        File.Delete(prefs);
    }
}
