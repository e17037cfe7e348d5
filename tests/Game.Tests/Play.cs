using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game the way the start does: a new player in a fresh data folder, the views, the
// player loop and the player's input.
static class Play
{
    static Play()
    {
        WebServer.Start();
        Views.Register();
    }

    public static string NewPlayer(string language = "English", string country = "US")
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", language);
        Environment.SetEnvironmentVariable("GAME_COUNTRY", country);
        Restart();
        return dir;
    }

    // A new run of the game on the same data folder.
    public static void Restart()
    {
        GameDataBase.GetInstance().Initialize();
        Common.mainUserInfo = null;
        Host.Reset();
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    public static void Tap(string name, int nth = 0)
    {
        Assert.True(Host.Tap(name, nth), "no active object " + name);
    }

    public static bool Shows(string line)
    {
        return Host.Show().Contains(line);
    }
}
