using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes and steps their frames as the example does, and reads what they log
/// </summary>
static class Play
{
    public const float FRAME = 1f / Program.FPS;

    static Play()
    {
        // Scenes must be registered before any Load, so this runs before any member is used.
        Scenes.Register();
    }

    /// <summary>
    /// "scene" on a machine with no saved settings, before its first frame
    /// </summary>
    public static void Load(string scene = Scenes.GAME)
    {
        // Removing the saved prefs makes each load behave as a first run, whatever an earlier test
        // saved.
        File.Delete(PlayerPrefs.FilePath);
        Engine.Load(scene);
    }

    /// <summary>
    /// "scene" after its first two frames: what its Start spawned has updated once
    /// </summary>
    public static GameController Game()
    {
        Load();
        Frames(2);
        return GameController.obj;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(FRAME);
        }
    }

    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            // Restore in finally so a throwing action doesn't leave every later test's output
            // captured here.
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static T[] All<T>() where T : UnityEngine.Object
    {
        return (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));
    }

    /// <summary>
    /// The first domino, toppled while playing
    /// </summary>
    public static Domino Topple(GameController game)
    {
        // Close the instructions first so the topple happens while playing.
        game.INPUT_CloseInstructions();
        Domino first = Program.FirstDomino();
        first.Topple();
        return first;
    }
}
