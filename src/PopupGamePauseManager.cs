/*
 * Pausing mutes the mixer, shows the popup on unscaled time and freezes time; resuming restores
 * the sound setting, hides the popup and unfreezes after five frames.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using UnityEngine;

public class PopupGamePauseManager : MonoBehaviour
{
	private void OnEnable()
	{
		PopupManagement.Instance.pausePopup.transform.ScaleObject(0f, 0.1f, true);
	}

	public void OnClickResume()
	{
        MasterAudio.MixerMuted = !GameData.Instance.EnableSound;
        // This close tween runs on scaled time, so it only moves once WaitTimeScale restores the
        // time scale.
        PopupManagement.Instance.pausePopup.transform.ScaleObject(0f, 0.1f, null);
		base.StartCoroutine(this.WaitTimeScale(1));
	}

	public void OnClickBackToMenu()
	{
        VmaxManager.Instance.ShowInterstitial();
        // Pausing left timeScale at 0, so it is reset before leaving.
        Time.timeScale = 1f;
        ManagerStateGame.Instance.ChangedStateGame = StateGame.Menu;
    }

	public void OnClickPause()
	{        
        MasterAudio.MixerMuted = true;
        PopupManagement.Instance.pausePopup.transform.ScaleObject(1f, 0.1f, true);
		Time.timeScale = 0f;
	}    

	private IEnumerator WaitTimeScale(int valueOfTimeScale)
	{
		int i = 0;
		while (i < 5)
		{
			yield return new WaitForEndOfFrame();
			i++;
		}
		Time.timeScale = valueOfTimeScale;
		yield break;
	}
}
