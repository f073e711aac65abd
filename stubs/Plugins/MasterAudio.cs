// Stand-in for the Master Audio plug-in (not Master Audio itself): no sound device; it keeps what is playing and logs each call.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        public static readonly List<string> PlayingSounds = new List<string>();
        public static readonly List<string> PlayedSounds = new List<string>();
        public static string CurrentPlaylist;
        static bool hooked;

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            EngineHost.WorldReset += Clear;
        }

        static void Clear()
        {
            EngineHost.WorldReset -= Clear;
            hooked = false;
            PlayingSounds.Clear();
            PlayedSounds.Clear();
            CurrentPlaylist = null;
        }

        public static void PlaySound(string sType)
        {
            Hook();
            PlayedSounds.Add(sType);
            if (!PlayingSounds.Contains(sType)) PlayingSounds.Add(sType);
            Debug.Log("MasterAudio: play sound " + sType);
        }

        public static void StopAllOfSound(string sType)
        {
            Hook();
            PlayingSounds.Remove(sType);
            Debug.Log("MasterAudio: stop all of sound " + sType);
        }

        public static void StartPlaylist(string playlistName)
        {
            Hook();
            CurrentPlaylist = playlistName;
            Debug.Log("MasterAudio: start playlist " + playlistName);
        }

        public static void StopAllPlaylists()
        {
            Hook();
            CurrentPlaylist = null;
            Debug.Log("MasterAudio: stop all playlists");
        }

        public static void StopMixer()
        {
            Hook();
            PlayingSounds.Clear();
            Debug.Log("MasterAudio: stop mixer");
        }
    }
}
