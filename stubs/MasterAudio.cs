// Stand-in for the MasterAudio plug-in (DarkTonic.MasterAudio), written for this project: there
// is no audio device, so it keeps the mute and volume state and writes each sound and
// playlist clip it is asked to play to the log (and to Played).
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static float MasterVolumeLevel = 1f;
        public static float PlaylistMasterVolume = 1f;
        public static bool MixerMuted;
        public static bool PlaylistsMuted;
        public static readonly HashSet<string> MutedGroups = new HashSet<string>();
        /// <summary>Every sound group and playlist clip asked for, oldest first.</summary>
        public static readonly List<string> Played = new List<string>();

        static MasterAudio()
        {
            Engine.Resetting += () =>
            {
                MasterVolumeLevel = PlaylistMasterVolume = 1f;
                MixerMuted = PlaylistsMuted = false;
                MutedGroups.Clear();
                Played.Clear();
            };
        }

        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
            Play("sound " + sType + (MutedGroups.Contains(sType) || MixerMuted ? " (muted)" : ""));
        }

        public static void PauseSoundGroup(string sType)
        {
        }

        public static void MuteGroup(string sType)
        {
            MutedGroups.Add(sType);
        }

        public static void UnmuteGroup(string sType)
        {
            MutedGroups.Remove(sType);
        }

        public static void TriggerPlaylistClip(string clipName)
        {
            Play("playlist " + clipName);
        }

        private static void Play(string what)
        {
            Played.Add(what);
            Debug.Log("MasterAudio: " + what);
        }
    }
}
