/*
 * Plays the MasterAudio sound group named in audioGroupName on each PlaySound call.
 */
using UnityEngine;

public class MasterAudioPlaySound : MonoBehaviour {

    public string audioGroupName;

    public void PlaySound()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound(audioGroupName);
    }
}
