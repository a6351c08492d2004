// Stand-in for Master Audio (DarkTonic.MasterAudio): the audio device; logs each sound and playlist change.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        /// <summary>
        /// Volume, pitch and delay are ignored here and only the name is logged, where Master Audio
        /// plays the sound with them.
        /// </summary>
        public static void PlaySound(string sType, float volumePercentage = 1f, float pitch = 1f, float delaySoundTime = 0f)
        {
            Debug.Log("Sound: " + sType);
        }

        public static void StartPlaylist(string playlistName)
        {
            StartPlaylist("PlaylistController", playlistName);
        }

        public static void StartPlaylist(string playlistControllerName, string playlistName)
        {
            PlaylistController.InstanceByName(playlistControllerName).startPlaylistName = playlistName;
            Debug.Log("Playlist: " + playlistName);
        }

        public static void StopAllPlaylists()
        {
            foreach (PlaylistController c in PlaylistController.controllers.Values)
                c.startPlaylistName = null;
            Debug.Log("Playlist: stopped");
        }
    }

    public class PlaylistController
    {
        internal static readonly Dictionary<string, PlaylistController> controllers = new Dictionary<string, PlaylistController>();

        /// <summary>The playlist now playing on this controller (null when stopped).</summary>
        public string startPlaylistName;

        public static PlaylistController InstanceByName(string playlistControllerName, bool errorIfNotFound = true)
        {
            PlaylistController c;
            if (!controllers.TryGetValue(playlistControllerName, out c))
                controllers[playlistControllerName] = c = new PlaylistController();
            return c;
        }
    }
}
