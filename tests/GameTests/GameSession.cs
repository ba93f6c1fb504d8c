using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}

/// <summary>
/// The player in a test, as a fresh process would start it: no live objects, no manager instances,
/// its own save folder (GAME_DATA_DIR). Commands go through the player's GameHost.
/// </summary>
public sealed class GameSession
{
    public readonly string DataDir;
    public readonly GameHost Host;
    private readonly StringWriter _output = new StringWriter();

    private GameSession(string dataDir)
    {
        DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        EngineLoop.Reset();
        ResetGameStatics();
        Host = new GameHost(_output);
        Host.Start();
    }

    /// <summary>Starts the player; with a folder of an earlier session, a restart over its saves.</summary>
    public static GameSession Start(string dataDir = null)
    {
        return new GameSession(dataDir);
    }

    /// <summary>Runs the command lines and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int from = _output.GetStringBuilder().Length;
        foreach (string command in commands)
            Host.Execute(command);
        return _output.GetStringBuilder().ToString(from, _output.GetStringBuilder().Length - from);
    }

    public string Show()
    {
        return Run("show");
    }

    /// <summary>What the game and the stand-ins log (the console) while the commands run.</summary>
    public string Logged(params string[] commands)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>A returning player: a first start saves its progress, the top level is set through
    /// LevelDataMgr, and the player starts again over that save.</summary>
    public static GameSession Returning(int topLevel)
    {
        GameSession first = Start();
        first.Run("wait 5");
        Singleton<LevelDataMgr>.Instance.TopLevelID = topLevel;
        return Start(first.DataDir);
    }

    /// <summary>The plain C# singletons a new process would not have yet.</summary>
    private static void ResetGameStatics()
    {
        foreach (Type type in typeof(GameApp).Assembly.GetTypes())
        {
            if (type.IsAbstract || type.IsGenericTypeDefinition || type.IsValueType || type.GetConstructor(Type.EmptyTypes) == null
                || typeof(Component).IsAssignableFrom(type))
                continue;
            typeof(Singleton<>).MakeGenericType(type)
                .GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        typeof(NotificationMgr).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        RambleAdsManager.lastShowIntersTime = DateTime.MinValue;
    }
}
