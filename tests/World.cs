using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine world with the example's scenes and prefabs, PlayerPrefs in
/// memory, the ad stand-in ready and billing unpaid.
/// </summary>
public abstract class World : IDisposable
{
    protected World()
    {
        EngineHost.Reset();
        EngineHost.ResourcesFolder = Program.FindResources();
        EngineHost.PlayerPrefsFile = null;
        SDKManager.RewardAdReady = true;
        SDKManager.PayBilling = false;
        Scenes.Register();
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        EngineHost.PlayerPrefsFile = null;
    }

    /// <summary>Loads a scene as its button does and runs frames for the given time.</summary>
    protected static void Load(string scene, float seconds = 0.5f)
    {
        Application.LoadLevel(scene);
        EngineHost.Step(seconds);
    }

    /// <summary>The active object of that name, or of that path (Canvas/Win).</summary>
    protected static GameObject Find(string nameOrPath) => GameObject.Find(nameOrPath);

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
