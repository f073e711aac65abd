// Stand-in for the MobileScreenshot plug-in (not the plug-in itself): no renderer, so it writes a blank 1x1 white PNG named by date and time into a "screenshots" folder.
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace MobileScreenshot
{
    public class MobileScreenshotManager : MonoBehaviour
    {
        public static string Folder;
        static MobileScreenshotManager instance;
        static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

        public static MobileScreenshotManager Instance()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("MobileScreenshotManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<MobileScreenshotManager>();
            }
            return instance;
        }

        public void GetScreenshot(Camera camera, Button button)
        {
            if (button != null) button.interactable = false;
            StartCoroutine(Shoot(camera, button));
        }

        IEnumerator Shoot(Camera camera, Button button)
        {
            yield return null;
            string folder = Folder ?? Path.Combine(Application.persistentDataPath, "screenshots");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "Screenshot_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff") + ".png");
            File.WriteAllBytes(path, BlankPng);
            Debug.Log("Screenshot saved: " + path);
            if (button != null) button.interactable = true;
        }
    }
}
