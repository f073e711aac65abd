// Stand-in for the Master Audio plug-in (not Master Audio itself): no sound device; it keeps the sounds played and logs each call.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        public static readonly List<string> PlayedSounds = new List<string>();
        static MasterAudio() { EngineHost.WorldReset += PlayedSounds.Clear; }

        public static void PlaySound(string sType)
        {
            PlayedSounds.Add(sType);
            Debug.Log("MasterAudio: play sound " + sType);
        }

        public static void StopAllOfSound(string sType)
        {
            Debug.Log("MasterAudio: stop all of sound " + sType);
        }

        public static void StartPlaylist(string playlistName)
        {
            Debug.Log("MasterAudio: start playlist " + playlistName);
        }

        public static void StopAllPlaylists()
        {
            Debug.Log("MasterAudio: stop all playlists");
        }

        public static void StopMixer()
        {
            Debug.Log("MasterAudio: stop mixer");
        }
    }
}
