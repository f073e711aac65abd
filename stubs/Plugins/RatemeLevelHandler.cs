// Stand-in for the app-store rating prompt (not rebuilt): records completed levels and calls the callback.
using System;
using System.Collections.Generic;
using UnityEngine;

public class RatemeLevelHandler
{
    static RatemeLevelHandler instance;
    public readonly List<string> CompletedLevels = new List<string>();

    public static RatemeLevelHandler GetInstance()
    {
        if (instance == null)
        {
            instance = new RatemeLevelHandler();
            EngineHost.WorldReset += Forget;
        }
        return instance;
    }

    static void Forget()
    {
        EngineHost.WorldReset -= Forget;
        instance = null;
    }

    public void CompleteLevel(string levelId, Action callback)
    {
        if (!CompletedLevels.Contains(levelId)) CompletedLevels.Add(levelId);
        Debug.Log("Rateme: level " + levelId + " completed");
        if (callback != null) callback();
    }
}
