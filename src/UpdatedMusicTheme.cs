/*
 * Each time the object is enabled, waits until the end of the frame and then, unless Master Audio
 * playlists are muted, triggers "ingame_theme" in the Play state or "menu_theme" in any other
 * state.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using UnityEngine;

public class UpdatedMusicTheme : MonoBehaviour
{


    private void OnEnable()
    {
        StartCoroutine( UpdateThemeMusic() );
    }

    IEnumerator UpdateThemeMusic()
    {
        // The game state is read only after this frame's rendering.
        yield return new WaitForEndOfFrame();

        if (!MasterAudio.PlaylistsMuted)
        {
            if (ManagerStateGame.Instance.CurrentStateGame != StateGame.Play)
            {
                MasterAudio.TriggerPlaylistClip("menu_theme");
            }
            else
            {
                MasterAudio.TriggerPlaylistClip("ingame_theme");
            }
        }

    }
}
