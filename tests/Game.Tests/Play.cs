using System;
using System.Collections.Generic;
using System.IO;
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game the way the start does: a new player in a fresh data folder, the views, the
// player loop and the player's input.
static class Play
{
    // What the game printed since the test began.
    public static readonly List<string> log = new List<string>();

    static Play()
    {
        WebServer.Start();
        Views.Register();
        Host.log += log.Add;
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

    // A new run of the game on the same data folder: signed out, the store unpaid.
    public static void Restart()
    {
        GameDataBase.GetInstance().Initialize();
        Common.mainUserInfo = null;
        Common.isGDPRCountry = false;
        GameServices.SignOut();
        InAppPurchasing.testPurchaseSucceeds = false;
        Host.Reset();
    }

    // A new player launching the game.
    public static string Launch(string language = "English", string country = "US")
    {
        string dir = NewPlayer(language, country);
        Load("0_Intro");
        return dir;
    }

    // A new player in the lobby.
    public static void Lobby()
    {
        Launch();
        Host.Wait(10);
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

// A test fails when the game logged an exception or an error during it.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Play.log.Clear();
    }

    public void Dispose()
    {
        string error = Play.log.Find(line => line.Contains("Exception") || line.StartsWith("Error"));
        Assert.True(error == null, error);
    }
}
