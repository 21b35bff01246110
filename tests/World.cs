/*
 * Brings the game to its started state and resets shared per-test state on each call. Servers are
 * started every time, but GameStart is created only until a start has succeeded, and a destroyed
 * SoundManager is replaced. Run drives a coroutine to its end; Icon builds bundle info and Popup
 * reads the newest popup.
 */
using System.Collections;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game as the start leaves it: stand-in servers up, connected, full icon pack loaded.</summary>
static class World
{
    static bool s_started;

    public static void Start()
    {
        Host.StartServers();
        if (!s_started)
        {
            new GameObject("GameStart").AddComponent<GameStart>();
            AssetBundlePackLoader pack = AssetBundleLoader.Inst.GetComponent<AssetBundlePackLoader>();
            // Holds the wait's result, so a start that times out is tried again on the next call.
            s_started = Host.Frames(() => NetworkManager.Network_Key != 0 && pack.IsFullIconLoadSuccess());
        }
        if (SoundManager.Inst == null)
            new GameObject("Sound").AddComponent<SoundManager>();
        UIManager.Inst.m_Popups.Clear();
    }

    /// <summary>Runs a coroutine on its owner until it ends.</summary>
    public static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        bool done = false;
        owner.StartCoroutine(Then(routine, () => done = true));
        Assert.True(Host.Frames(() => done));
    }

    static IEnumerator Then(IEnumerator routine, Action end)
    {
        yield return routine;
        end();
    }

    public static ABInfo Icon(string path, string name) => new ABInfo { AssetName = name, Path = "/cdn/(os)/" + path + "/" + name, Version = 1 };

    public static string Popup() => Host.Popups().LastOrDefault();
}
