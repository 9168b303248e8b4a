using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game in a fresh data folder with a fixed seed, as the host does, and
/// drives it by frames and taps.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "plane-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        ADHelper.filled = true;
        Start();
    }

    public void Dispose()
    {
        World.Clear();
        Directory.Delete(folder, true);
    }

    protected static GameData Data { get { return GameDataManager.Instance.gameData; } }

    /// <summary>Starts the game on what the data folder holds, and runs its first frame.</summary>
    protected void Start()
    {
        UnityEngine.Random.InitState(1);
        Scene.Load(folder);
        Scene.Wait(1.5f);
    }

    /// <summary>Changes the save, then starts the game again on it, today.</summary>
    protected void Restart(Action<GameData> p_change)
    {
        Data.DAY_GETED = true;
        Data.TIME_DAY_LOGIN = DateTime.Now;
        p_change(Data);
        GameDataManager.Instance.Save();
        Start();
    }

    protected static void Tap(string p_name)
    {
        Assert.True(Scene.Tap(p_name), "nothing active is named " + p_name);
    }

    protected static bool Shown(string p_name)
    {
        return Scene.Find(p_name) != null;
    }

    protected static string Text(string p_name)
    {
        return Scene.Find(p_name).GetComponent<Text>().text;
    }

    protected static void Enter()
    {
        Tap("startObj");
        Assert.True(LevelManager.Instance.leveling);
    }
}
