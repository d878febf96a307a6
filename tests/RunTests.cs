/*
 * xUnit checks of a run from pick-up to game over. Each test launches fresh and starts a run on an
 * empty road through TestWorld.Play. It places one prefab at a time 8 units ahead with
 * TestWorld.Ahead, so what the vehicle meets is fixed, then advances engine time and reads back
 * GameData, popup scales and texts, Time.timeScale, MasterAudio state and the VmaxManager
 * interstitial count. Later steps in a test depend on the state the earlier steps leave behind.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Pick-ups, obstacles, the crash, save-me, game over, pause and credits.</summary>
public class RunTests
{
    /// <summary>
    /// Returns the Text component at a path below the scene root.
    /// </summary>
    private static Text Text(string path)
    {
        return TestWorld.Object(path).GetComponent<Text>();
    }

    [Fact]
    public void PickUpsGiveCoinShieldAndSpeed()
    {
        TestWorld.Launch();
        VehicleController car = TestWorld.Play();
        GameObject coin = TestWorld.Ahead("Coin");
        Vector3 at = coin.transform.position;
        Engine.Run(0.4f);
        // The coin is deactivated and counted both in the total and in the coins for this run. Its
        // effect appears one unit forward of where the coin stood and is gone within 3 s.
        Assert.False(coin.activeSelf);
        Assert.Equal(1, GameData.Instance.Coin);
        Assert.Equal(1, GameData.Instance.CointGetInGame);
        Assert.Equal("1", Text("PlayCanvas/Header/Coin").text);
        EffectCoin coinEffect = Object.FindObjectOfType<EffectCoin>();
        Assert.Equal(at + Vector3.forward, coinEffect.transform.position);
        Engine.Run(3f);
        Assert.False(coinEffect.gameObject.activeSelf);

        TestWorld.Ahead("Shield");
        Engine.Run(0.4f);
        // The shield effect is attached to colBody. Its mesh is hidden after about 7 s, and both
        // the shield and the effect end within a further 3 s.
        Assert.True(car.isShield);
        EffectShield shieldEffect = Object.FindObjectOfType<EffectShield>();
        Assert.Equal("colBody", shieldEffect.transform.parent.name);
        Engine.Run(7f);
        Assert.False(shieldEffect.meshShield.enabled);
        Engine.Run(3f);
        Assert.False(car.isShield);
        Assert.False(shieldEffect.gameObject.activeSelf);

        TestWorld.Ahead("Speed");
        Engine.Run(0.4f);
        // The speed pick-up lifts forward speed above 65. After 7 s the speed must be back within
        // -1 to +0.5 of the default.
        Assert.True(car.velocityVer.z > 65);
        Assert.Equal("body", Object.FindObjectOfType<EffecSpeed>().transform.parent.name);
        Engine.Run(7f);
        Assert.InRange(car.velocityVer.z, car.defautlVelocityZ - 1, car.defautlVelocityZ + 0.5f);
        TestWorld.NoErrors();
    }

    [Fact]
    public void GrassBreaksIntoCubesAndStoneAndTreeBreakUnderAShield()
    {
        TestWorld.Launch();
        VehicleController car = TestWorld.Play();
        GameObject grass = TestWorld.Ahead("Grass");
        Engine.Run(0.4f);
        // Grass gets out of the way without a crash: the vehicle stays active, the flying cubes
        // move faster than 1 per second and all of them are gone after 3.2 s.
        Assert.False(grass.activeSelf);
        Assert.True(car.active);
        ExplorerCube cubes = Object.FindObjectOfType<ExplorerCube>();
        Assert.True(cubes.transform.GetChild(0).GetComponent<Rigidbody>().velocity.magnitude > 1);
        Engine.Run(3.2f);
        Assert.Null(Object.FindObjectOfType<ExplorerCube>());

        // Under a shield a stone and a tree are both removed, and the vehicle keeps both its
        // activity and its shield.
        car.isShield = true;
        GameObject stone = TestWorld.Ahead("Stone");
        Engine.Run(0.2f);
        Assert.False(stone.activeSelf);
        GameObject tree = TestWorld.Ahead("Tree");
        Engine.Run(0.2f);
        Assert.False(tree.activeSelf);
        Assert.True(car.active && car.isShield);
        TestWorld.NoErrors();
    }

    /// <summary>
    /// Popups open and close by scale, so x = 1 means shown and 0 means hidden.
    /// </summary>
    private static Vector3 Scale(GameObject popup)
    {
        return popup.transform.localScale;
    }

    [Fact]
    public void CrashThrowsTheCarThenOpensSaveMe()
    {
        TestWorld.Launch();
        VehicleController car = TestWorld.Play();
        TestWorld.Ahead("Stone");
        Engine.Run(0.2f);
        // A crash deactivates the vehicle, throws its physics body upward at more than 3 per
        // second, shows the scratch screen and slows time to between 0.4 and 0.9.
        Assert.False(car.active);
        Assert.True(car.transform.FindChild("Jeep physics").GetComponent<Rigidbody>().velocity.y > 3);
        Assert.True(PopupManagement.Instance.scratchScreen.activeSelf);
        Assert.InRange(Time.timeScale, 0.4f, 0.9f);
        int score = GameData.Instance.Score;
        Engine.Run(4f);
        // The score freezes at the crash. The save-me popup is still closed 4 s later and open by
        // 5.5 s, counting down with no interstitial shown.
        Assert.Equal(score, GameData.Instance.Score);
        Assert.Equal(0f, Scale(PopupManagement.Instance.countTimePopup).x);
        Engine.Run(1.5f);
        Assert.Equal(1f, Scale(PopupManagement.Instance.countTimePopup).x);
        Assert.True(TestWorld.Find<ContinuePopupManager>().IsRunCountTime);
        Assert.Equal(0, VmaxManager.Instance.InterstitialsShown);
        TestWorld.NoErrors();
    }

    [Fact]
    public void SaveMeVideoRestartsTheRunAndTheNextCrashEndsIt()
    {
        TestWorld.Launch();
        VehicleController car = TestWorld.Play();
        GameObject stone = TestWorld.Ahead("Stone");
        Engine.Run(6f);
        // The stone is recycled so the restarted vehicle does not hit it again. At 6 s the
        // countdown circle is only partly drained.
        stone.Recycle();
        Image circle = TestWorld.Object("PlayCanvas/CountTimePopup/Circle").GetComponent<Image>();
        Assert.InRange(circle.fillAmount, 0.5f, 0.95f);
        float banked = BlocksManager._Instance.Target.transform.localPosition.z;
        TestWorld.Do("click ContinuePopupManager.WatchVideo");
        Engine.Run(0.2f);
        // Watching the video destroys the crashed vehicle, so its reference compares equal to
        // null, and creates a second one. The distance banked is half the target z, truncated: 101
        // gives 50.
        Assert.True(car == null);
        VehicleController second = BlocksManager._Instance.Target.transform.parent.GetComponent<VehicleController>();
        Assert.Equal((int)(banked / 2), BlocksManager._Instance.DistanceCarSave);
        Assert.False(PopupManagement.Instance.scratchScreen.activeSelf);
        // The restart waits with time stopped while 3, 2, 1 counts down once a second. Time
        // returns to 1 only after about 3 s.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("3", Text("PlayCanvas/NumberDelay").text);
        Assert.Equal(0f, Scale(PopupManagement.Instance.countTimePopup).x);
        Engine.Run(1f);
        Assert.Equal("2", Text("PlayCanvas/NumberDelay").text);
        Engine.Run(2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(TestWorld.Object("PlayCanvas/NumberDelay").activeSelf);
        Engine.Run(2f);
        Assert.True(second.active && GameData.Instance.Score > (int)(banked / 2));
        Assert.Equal(ManagerStateGame.Instance.PlayScreen.transform, second.transform.parent);

        // The second crash skips save-me and goes straight to game over, which shows the first
        // interstitial.
        TestWorld.Ahead("Stone");
        Engine.Run(6f);
        Assert.Equal(0f, Scale(PopupManagement.Instance.countTimePopup).x);
        Assert.Equal(1f, Scale(TestWorld.Object("PlayCanvas/GameOverPopup")).x);
        Assert.Equal(1, VmaxManager.Instance.InterstitialsShown);

        TestWorld.Do("click PopupGameOverManager.OnClickPlay");
        Engine.Run(1.4f);
        Assert.True(BlocksManager._Instance.Target.transform.parent.GetComponent<VehicleController>().active);
        Assert.Equal(0f, Scale(PopupManagement.Instance.countTimePopup).x);
        TestWorld.NoErrors();
    }

    [Fact]
    public void GameOverPopupOffersPlayMenuNewCarAndVideo()
    {
        TestWorld.Launch();
        GameData.Instance.Coin = 150;
        TestWorld.Play();
        TestWorld.Ahead("Stone");
        // After 11 s game over is showing, and this first run's score is a new best.
        Engine.Run(11f);
        Assert.Equal(1f, Scale(TestWorld.Object("PlayCanvas/GameOverPopup")).x);
        Assert.Equal(1, VmaxManager.Instance.InterstitialsShown);
        Assert.Equal("score: " + GameData.Instance.Score + " m", Text("PlayCanvas/GameOverPopup/Score").text);
        Assert.Equal("150", Text("PlayCanvas/GameOverPopup/Coin").text);
        Assert.Equal("+ 1 Coin", Text("PlayCanvas/GameOverPopup/CoinGetInGame").text);
        Assert.Equal("New High Score: " + GameData.Instance.Score + " m", Text("PlayCanvas/GameOverPopup/HightScore/Text").text);
        // The best-score panel holds ten objects besides its text, and all of them are removed
        // within 2.5 s after the video.
        Assert.Equal(10, TestWorld.Object("PlayCanvas/GameOverPopup/HightScore").transform.childCount - 1);
        // 150 coins cover the 100-coin Jeep, so the shortfall shows as 0 and the receive button is
        // enabled.
        Assert.Equal("0 coin for new car", Text("PlayCanvas/GameOverPopup/ContentCoin").text);
        Assert.True(TestWorld.Object("PlayCanvas/GameOverPopup/ReceiveCar").GetComponent<Button>().interactable);
        // The on_air and speed_up groups stay muted while the popup is open and are unmuted again
        // once play resumes.
        Assert.Contains("on_air", MasterAudio.MutedGroups);
        Assert.Contains("speed_up", MasterAudio.MutedGroups);

        TestWorld.Do("click PopupGameOverManager.OnClickWatchVideo");
        // The video adds one coin (150 to 151) and hides itself. Receiving the car then takes the
        // Jeep's 100 coins (151 to 51) and switches to the NewCar state.
        Assert.Equal(151, GameData.Instance.Coin);
        Assert.False(TestWorld.Object("PlayCanvas/GameOverPopup/Video").activeSelf);
        Engine.Run(2.5f);
        Assert.Equal(1, TestWorld.Object("PlayCanvas/GameOverPopup/HightScore").transform.childCount);

        TestWorld.Do("click PopupGameOverManager.OnClickRecieveCar");
        Assert.Equal(51, GameData.Instance.Coin);
        Assert.Equal(StateGame.NewCar, ManagerStateGame.Instance.CurrentStateGame);
        TestWorld.Do("click PopupGameOverManager.OnClickPlay");
        Engine.Run(0.5f);
        Assert.Equal(StateGame.Play, ManagerStateGame.Instance.CurrentStateGame);
        Assert.Empty(MasterAudio.MutedGroups);
        Assert.Equal(0f, Scale(TestWorld.Object("PlayCanvas/GameOverPopup")).x);
        Assert.True(BlocksManager._Instance.Target != null);
        TestWorld.Do("click PopupGameOverManager.OnClickBackToMenu");
        Assert.Equal(StateGame.Menu, ManagerStateGame.Instance.CurrentStateGame);
        // Going back to the menu from game over shows the second interstitial.
        Assert.Equal(2, VmaxManager.Instance.InterstitialsShown);
        TestWorld.NoErrors();
    }

    [Fact]
    public void PauseFreezesTheRunAndResumesFiveFramesLater()
    {
        TestWorld.Launch();
        TestWorld.Play(1f);
        GameObject pause = PopupManagement.Instance.pausePopup;
        TestWorld.Do("click PopupGamePauseManager.OnClickPause");
        Engine.Run(0.2f);
        // Pause stops time, shows the popup and mutes the mixer. The target's z must not change
        // during a second of paused time.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1f, Scale(pause).x);
        Assert.True(MasterAudio.MixerMuted);
        float z = BlocksManager._Instance.Target.transform.position.z;
        Engine.Run(1f);
        Assert.Equal(z, BlocksManager._Instance.Target.transform.position.z);
        TestWorld.Do("click PopupGamePauseManager.OnClickResume");
        // Resume unmutes at once but keeps time stopped. Running 0.08 s must end short of the
        // five-frame delay, and the single Frame after it must end the delay.
        Assert.False(MasterAudio.MixerMuted);
        Engine.Run(0.08f);
        Assert.Equal(0f, Time.timeScale);
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(0.2f);
        Assert.Equal(0f, Scale(pause).x);
        Assert.True(BlocksManager._Instance.Target.transform.position.z > z);
        TestWorld.Do("click PopupGamePauseManager.OnClickPause");
        TestWorld.Do("click PopupGamePauseManager.OnClickBackToMenu");
        // Leaving for the menu from pause must put time back to 1, even though the resume delay
        // never ran.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(StateGame.Menu, ManagerStateGame.Instance.CurrentStateGame);
        TestWorld.NoErrors();
    }

    [Fact]
    public void CreditsPopupOpensFromTheMenuAndCloses()
    {
        TestWorld.Launch();
        TestWorld.Do("click ManagerMenuAnimation.OnClickCredit");
        Engine.Run(0.2f);
        // The credits popup must be fully scaled up within 0.2 s of opening, and fully scaled down
        // within 0.2 s of closing.
        Assert.Equal(new Vector3(1, 1, 1), Scale(PopupManagement.Instance.creditPopup));
        TestWorld.Do("click CreditManager.OnClickClose");
        Engine.Run(0.2f);
        Assert.Equal(0f, Scale(PopupManagement.Instance.creditPopup).x);
    }
}
