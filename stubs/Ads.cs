// Stand-ins for the ad network wrapper (VmaxManager) and the analytics wrapper (MyGA), written
// for this project: no ad or analytics service is reached. A video is always loaded, an
// interstitial is written to the log, a reward video completes with success at once.
using System;
using UnityEngine;

public class VmaxManager
{
    public static readonly VmaxManager Instance = new VmaxManager();
    /// <summary>Interstitials shown since the start.</summary>
    public int InterstitialsShown;

    private VmaxManager()
    {
        Engine.Resetting += () => InterstitialsShown = 0;
    }

    public bool IsLoadedVideo()
    {
        return true;
    }

    public void ShowInterstitial()
    {
        InterstitialsShown++;
        Debug.Log("VmaxManager: interstitial shown");
    }

    public void ShowRewardVideo(Action<bool> onComplete)
    {
        Debug.Log("VmaxManager: reward video watched");
        onComplete(true);
    }
}

public static class MyGA
{
    public static void ReportGameResult(int score)
    {
        Debug.Log("MyGA: game result " + score);
    }
}
