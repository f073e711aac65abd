// Stand-in for the app-store rating prompt (not rebuilt): logs the completed level and calls the callback.
using System;
using UnityEngine;

public class RatemeLevelHandler
{
    static RatemeLevelHandler instance;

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
        Debug.Log("Rateme: level " + levelId + " completed");
        if (callback != null) callback();
    }
}
