using System;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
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
        EngineHost.ResourcesFolder = Program.FindResources();
        EngineHost.PlayerPrefsFile = null;
        SDKManager.RewardAdReady = true;
        SDKManager.PayBilling = false;
        Restart();
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        EngineHost.PlayerPrefsFile = null;
    }

    /// <summary>
    /// A new run of the game on the same PlayerPrefs (read again from the file, where one is named):
    /// the world and the game's statics as at the start.
    /// </summary>
    protected static void Restart()
    {
        EngineHost.Reset();
        if (EngineHost.PlayerPrefsFile != null) EngineHost.PlayerPrefsFile = EngineHost.PlayerPrefsFile;
        SpecialOffserScroll.hasInit = false;
        SceneChanger.index = 0;
        MobileScreenshot.MobileScreenshotManager.Folder = null;
        Scenes.Register();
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

    protected static GDEUserDataData User => Main.Sington().GetUserData();

    /// <summary>The GDE record of that key.</summary>
    protected static T Data<T>(string key) where T : IGDEData, new() => GDEDataExtensions.TryGetCustom<T>(key);

    /// <summary>The text of the Text on that object.</summary>
    protected static string Txt(string path) => Find(path).GetComponent<Text>().text;

    /// <summary>Whether that panel is shown (scale one) rather than hidden (scale zero).</summary>
    protected static bool Shown(string path) => Find(path).transform.localScale == Vector3.one;
}
