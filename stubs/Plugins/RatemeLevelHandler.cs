// Stand-in for the app-store rating prompt (not rebuilt): logs the completed level and calls the callback.
using System;
using UnityEngine;

public class RatemeLevelHandler
{
    static readonly RatemeLevelHandler instance = new RatemeLevelHandler();

    public static RatemeLevelHandler GetInstance()
    {
        return instance;
    }

    public void CompleteLevel(string levelId, Action callback)
    {
        Debug.Log("Rateme: level " + levelId + " completed");
        if (callback != null) callback();
    }
}
