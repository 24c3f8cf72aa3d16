// Drives the example's scenes with the host calls the example uses: input for N frames and UI clicks.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using Datafile;
using Enemyfile;
using Playerfile;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Static helpers shared by every test; tests run one at a time, so this static state is used by
/// one test at a time.
/// </summary>
static class Game
{
    /// <summary>
    /// Runs once per test run. The fresh temp folder keeps save slots from earlier runs out of
    /// these tests.
    /// </summary>
    static Game()
    {
        Scenes.Register();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid());
    }

    public static void Load(string scene = "MainScene")
    {
        // Drops tweens left by the previous test before the new scene loads.
        DOTween.Clear();
        SceneManager.LoadSceneAsync(scene);
        // The load is asynchronous; these frames let it complete before the test reads the scene.
        Run(2);
    }

    // frames with buttons held and axes set ("Horizontal=-1")
    public static void Run(int frames, params string[] held)
    {
        // An entry with '=' sets an axis, so "Horizontal=-1" sets Horizontal to -1; any other
        // entry is a held button. Naming one axis twice makes ToDictionary throw.
        Host.SetInput(held.Where(h => !h.Contains('=')),
            held.Where(h => h.Contains('=')).ToDictionary(h => h.Split('=')[0], h => float.Parse(h.Split('=')[1])));
        Host.RunFrames(frames);
    }

    public static void Click(string target, string method, object arg = null) => Assert.True(Host.Call(Host.Find(target), method, arg));

    public static string SavePath(string slot) => Path.Combine(Application.persistentDataPath, slot + ".sav");
    public static PlayerData Data => PlayerData.singleton;
    public static Transform PlayerRoot => PlayerData.singleton.transform;
    public static Rigidbody2D Body => PlayerManager.singleton.rig2d;
    public static EnemyTest Guard => Scenes.guards[0];

    // puts the player standing at x, facing left or right
    public static void Place(float x, bool left = false, float y = 1)
    {
        PlayerRoot.position = new Vector3(x, y, 0);
        PlayerRoot.rotation = Quaternion.Euler(0, left ? 180 : 0, 0);
        // Velocity is cleared so motion from before the move does not carry the player away from
        // the placed spot.
        Body.velocity = new Vector2(0, 0);
    }

    public static void Near(float expected, float actual, float tolerance = 0.1f) =>
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
}
