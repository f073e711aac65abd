// Stand-in for the MobileScreenshot plug-in (not the plug-in itself): no renderer, so it writes a blank PNG named by date and time into a "screenshots" folder.
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;

namespace MobileScreenshot
{
    public class MobileScreenshotManager : MonoBehaviour
    {
        public static string Folder;
        static MobileScreenshotManager instance;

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
            File.WriteAllBytes(path, BlankPng(64, 64));
            Debug.Log("Screenshot saved: " + path);
            if (button != null) button.interactable = true;
        }

        static byte[] BlankPng(int width, int height)
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 3];
                for (int i = 1; i < row.Length; i++) row[i] = 255;
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            Put(ihdr, 0, (uint)width);
            Put(ihdr, 4, (uint)height);
            ihdr[8] = 8;
            ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Put(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[12 + data.Length];
            Put(b, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            Array.Copy(data, 0, b, 8, data.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            Put(b, 8 + data.Length, ~crc);
            s.Write(b, 0, b.Length);
        }
    }
}
