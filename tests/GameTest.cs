using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine, fresh PlayerPrefs, its own save folder and a captured
/// console, then builds its scene with the example host's builders.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter _out = new StringWriter();
    readonly TextWriter _console = Console.Out;
    protected readonly string _saveDir = Path.Combine(Path.GetTempPath(), "golf-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        Directory.CreateDirectory(_saveDir);
        Application.persistentDataPath = _saveDir;
        Console.SetOut(_out);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Directory.Delete(_saveDir, true);
    }

    protected string Output
    {
        get { return _out.ToString(); }
    }

    //  Builds the scene; with start, also runs its first frame (Start).
    protected static void Boot(string scene, bool start = true)
    {
        Scenes.Boot(scene);
        if (start)
            Engine.Run(0f);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected string SavePath(string name)
    {
        return Path.Combine(_saveDir, GLManager._prefix + name + GLManager._extension);
    }

    protected string Saved(string name)
    {
        return File.ReadAllText(SavePath(name));
    }
}
