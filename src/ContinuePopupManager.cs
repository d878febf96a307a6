/*
 * Runs the continue countdown shown after a crash. An OpenPopupCountTimeMsg scales the popup in,
 * and Update drains a radial fill until a rewarded video is watched or the time runs out. Running
 * out, or the close button, hides the popup and publishes OpenPopupGameOver with the current coin
 * and score, which PopupGameOverManager handles. A successful video restarts the run and then
 * shows a 3-2-1 countdown while time is frozen. Registration follows OnEnable and OnDisable, so
 * messages reach this component only while its object is active.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ContinuePopupManager : MonoBehaviour
{
    [SerializeField]
    private Image circle;

    [SerializeField]
    public Text numberDelay;

    private bool isRunCountTime;

    private int score;

    /// <summary>
    /// Set once a video has been requested or an interstitial shown; nothing here clears it, so
    /// later closes by this component skip the interstitial.
    /// </summary>
    private bool isShowAdsInterstitial;

    private int coin = 100;

    public bool IsRunCountTime
    {
        get
        {
            return isRunCountTime;
        }

        set
        {
            isRunCountTime = value;
        }
    }

    private void OnEnable()
    {
        GameManager.instance.register(this);
    }

    private void OnDisable()
    {
        this.IsRunCountTime = false;
        PopupManagement.Instance.countTimePopup.transform.ScaleObject(0f, 0.1f, null);
        GameManager.instance.unregister(this);
    }

    private void Update()
    {
        if (isRunCountTime)
        {
            // Drains deltaTime/5 per frame, so a full circle empties in about five seconds of
            // scaled time; while timeScale is 0, deltaTime is 0 and the drain pauses.
            this.CountTimeDown(Time.deltaTime / 5f);
        }
    }

    [Subscribe]
    public void OpenPopupCountTime(OpenPopupCountTimeMsg msg)
    {
        CLog.Log("Open popup count time to save me");
        // A repeated message while the countdown runs is ignored, so the popup is not rescaled and
        // the fill keeps its level.
        if (this.IsRunCountTime)
        {
            return;
        }
        this.IsRunCountTime = true;
        PopupManagement.Instance.countTimePopup.transform.ScaleObject(1f, 0.1f, null);
        this.score = msg.score;
    }

    private void CountTimeDown(float value)
    {
        this.circle.fillAmount -= value;
        if (this.circle.fillAmount <= 0f)
        {
            CLog.Log("Count time done and dont click video");
            this.ClickClosePopup();
        }
    }

    public void WatchVideo()
    {
        CLog.Log("Click video to save me");
        // Audio is silenced and time frozen for the ad, which also halts the drain; the callback
        // restores both whatever the outcome, so a failed video lets the countdown carry on.
        MasterAudio.MasterVolumeLevel = 0f;
        MasterAudio.PlaylistMasterVolume = 0f;
        Time.timeScale = 0;
        VmaxManager.Instance.ShowRewardVideo(delegate (bool success)
        {
            if (success)
            {
                CLog.Log("Watch video complete to save me");
                this.StopCountTime();
                GameData.Instance.RunScoreOrStop(true);
                BlocksManager._Instance.RestartGame();
                StartCoroutine(DelayWhenSaveMe());
            }
            Time.timeScale = 1f;
            MasterAudio.MasterVolumeLevel = 1f;
            MasterAudio.PlaylistMasterVolume = 1f;
        });
        this.isShowAdsInterstitial = true;
    }

    private void StopCountTime()
    {
        this.circle.fillAmount = 1f;
        this.IsRunCountTime = false;
        PopupManagement.Instance.countTimePopup.transform.ScaleObject(0, 0.1f, true);
    }

    public void ClickClosePopup()
    {
        this.StopCountTime();
        OpenPopupGameOver openPopupGameOver = new OpenPopupGameOver();
        openPopupGameOver.isOpenPopup = true;
        openPopupGameOver.coint = GameData.Instance.Coin;
        openPopupGameOver.score = GameData.Instance.Score;
        GameManager.instance.publish(openPopupGameOver);
        if (!this.isShowAdsInterstitial)
        {
            VmaxManager.Instance.ShowInterstitial();
            this.isShowAdsInterstitial = true;
        }
    }

    IEnumerator DelayWhenSaveMe()
    {
        // Waits three frames before freezing time so the callback's reset to timeScale 1 and the
        // restart take effect first; the timers then use unscaled time, one real second per digit.
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForEndOfFrame();
        }
        this.numberDelay.gameObject.SetActive(true);
        this.numberDelay.text = "3";
        Time.timeScale = 0;
        yield return Observable.Timer(TimeSpan.FromSeconds(1), Scheduler.MainThreadIgnoreTimeScale).ToYieldInstruction();
        this.numberDelay.text = "2";
        yield return Observable.Timer(TimeSpan.FromSeconds(1), Scheduler.MainThreadIgnoreTimeScale).ToYieldInstruction();
        this.numberDelay.text = "1";
        yield return Observable.Timer(TimeSpan.FromSeconds(1), Scheduler.MainThreadIgnoreTimeScale).ToYieldInstruction();
        this.numberDelay.gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
