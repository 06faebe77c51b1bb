using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game's own Main in this process, in the test output folder beside its content, with
/// a key script for the DX Library stand-in; returns what the stand-in printed.
/// </summary>
static class GameRun
{
    public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

    public static string Run(string Keys, params string[] Args)
    {
        var OldIn = Console.In;
        var OldOut = Console.Out;
        var Out = new StringWriter();
        Environment.CurrentDirectory = Folder;
        Console.SetIn(new StringReader(Keys.Replace(";", "\n")));
        Console.SetOut(Out);
        try
        {
            typeof(BlockShooterDX.Setting).Assembly.GetType("BlockShooterDX.TestApplication")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { Args });
        }
        finally
        {
            Console.SetIn(OldIn);
            Console.SetOut(OldOut);
        }
        return Out.ToString();
    }

    /// <summary>
    /// Starts the stand-in on a new key script, as Main does, once the reader has queued every
    /// line (so that the first frames stepped see the script from its start); returns what it prints.
    /// </summary>
    public static StringWriter Keys(string Keys)
    {
        var In = new StringReader(Keys.Replace(";", "\n"));
        var Out = new StringWriter();
        Environment.CurrentDirectory = Folder;
        Console.SetIn(In);
        Console.SetOut(Out);
        DxLibDLL.DX.DxLib_Init();
        while (In.Peek() != -1)
        {
            Thread.Sleep(1);
        }
        Thread.Sleep(20);
        return Out;
    }
}
