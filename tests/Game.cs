/*
 * Resets saved prefs, fills them from "key=value" pairs, points the cloud sheet reader at the
 * nearest stubs/sheets folder above the build output, loads a scene, runs the optional setup
 * before the first frame and then advances one frame. Prefs and the game's instances are global,
 * so parallel test runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene with the given saved prefs and drives it with the example's commands.
/// </summary>
static class Game
{
    public static void Start(string prefs = "", int scene = 1, Action setup = null)
    {
        PlayerPrefs.DeleteAll();
        foreach (string[] pair in prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
        {
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        }
        string folder = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(folder, "stubs", "sheets")))
        {
            folder = Path.GetDirectoryName(folder);
        }
        Environment.SetEnvironmentVariable("LANRIDOR_CLOUD", Path.Combine(folder, "stubs", "sheets"));
        GameScene.Load(scene);
        setup?.Invoke();
        Run("frames 1");
    }

    /// <summary>
    /// ToArray runs every command before LastOrDefault picks the last reply, which is null when no
    /// commands are given.
    /// </summary>
    public static string Run(params string[] commands) => commands.Select(Program.Run).ToArray().LastOrDefault();

    public static string Get(string path) => Run("get " + path);

    public static float Number(string path) => float.Parse(Get(path), System.Globalization.CultureInfo.InvariantCulture);

    public static T Ability<T>() where T : Ability => Player.Instance.GetAbility<T>();
}
