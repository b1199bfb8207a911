// The host's part: runs the game as Unity would, from the splash through about 60 s of play, clicking as a player.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public const int FPS = 60;

    static void Main()
    {
        Scenes.Register();
        Run(62, Status);
    }

    /// <summary>
    /// Loads the splash, steps frames of 1/60 s until seconds of "scene" have passed or the game quits, closes the
    /// instructions after 1 s and topples the first domino after 2 s, and calls eachSecond once each simulated second
    /// </summary>
    public static void Run(int seconds, Action<int> eachSecond)
    {
        Engine.Load(Scenes.SPLASH);
        int frame = 0, played = -1;
        while (Engine.Running && played < seconds * FPS)
        {
            Engine.Frame(1f / FPS);
            frame++;
            if (Engine.Scene == Scenes.GAME && ++played == FPS)
            {
                Console.WriteLine("click: close instructions");
                GameController.obj.INPUT_CloseInstructions();
            }
            if (played == 2 * FPS)
            {
                Console.WriteLine("click: first domino");
                FirstDomino().Topple();
            }
            if (frame % FPS == 0)
            {
                eachSecond(frame / FPS);
            }
        }
    }

    public static Domino[] Dominoes()
    {
        return (Domino[])Object.FindObjectsOfType(typeof(Domino));
    }

    /// <summary>
    /// The scene's first domino, the one the player clicks
    /// </summary>
    public static Domino FirstDomino()
    {
        return Dominoes().Single(d => d.DominoNumber == 0);
    }

    static void Status(int second)
    {
        GameController game = Engine.Scene == Scenes.GAME ? GameController.obj : null;
        Console.WriteLine("{0,3}s scene={1} state={2} camera x={3:0.0} year={4} fallen={5}", second, Engine.Scene,
            game?.GameState.ToString() ?? "-", Camera.main?.transform.position.x ?? 0, game?.ActiveDateIndicator?.text.text ?? "-",
            Dominoes().Count(d => d.currentRotation < 0));
    }
}
