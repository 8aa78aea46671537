// The start: does the engine host's part. It builds the game's first scene and runs the player on typed commands.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Main resets the player, builds the first scene, then reads standard input one line at a time and
/// turns each line into a player action. A line is split at its first space into a command word and
/// a trimmed argument, so the argument may hold spaces. Reading stops on quit, which calls
/// Player.Quit and returns, or at end of input, which calls Player.Quit too.
/// </summary>
public static class Program
{
    /// <summary>
    /// The first scene as the game held it: the Canvas (MyCanvas, GameRoot) and the analytics object.
    /// </summary>
    public static void BuildScene()
    {
        var canvas = new GameObject("Canvas");
        canvas.transform.localScale = Vector3.one * 0.01f;
        canvas.AddComponent<MyCanvas>();
        canvas.AddComponent<GameRoot>();
        new GameObject("UmengManager").AddComponent<UmengManager>();
    }

    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Player.Reset("PlayerPrefs.txt");
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', 2);
            string arg = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                // InvariantCulture makes "0.5" parse with a dot whatever the machine's locale.
                case "wait": Player.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "click": if (!Player.Click(arg)) Console.WriteLine("no enabled active button " + arg); break;
                case "slide":
                    // The value follows the last space, so "slide Canvas/Panel/Slider 0.5" gives
                    // the path Canvas/Panel/Slider and the value 0.5.
                    int cut = arg.LastIndexOf(' ');
                    if (!Player.Slide(arg.Substring(0, cut), float.Parse(arg.Substring(cut + 1), CultureInfo.InvariantCulture))) Console.WriteLine("no slider " + arg);
                    break;
                // The argument "off" feeds null, which silences the microphone.
                case "mic": Microphone.Feed(arg == "off" ? null : arg); break;
                case "key": Player.Key(Enum.Parse<KeyCode>(arg)); break;
                case "pause": Player.Pause(true); break;
                case "resume": Player.Pause(false); break;
                case "show": Console.Write(Player.Show()); break;
                case "quit": Player.Quit(); return;
                case "": break;
                default: Console.WriteLine("commands: wait SECONDS, click PATH, slide PATH VALUE, mic FILE.wav|off, key NAME, pause, resume, show, quit"); break;
            }
        }
        Player.Quit();
    }
}
