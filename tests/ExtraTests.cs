/*
 * Drives the whole game through TestWorld and Engine: each test launches a world, advances it with
 * Play, Run or Frame, feeds text commands through TestWorld.Do, then asserts on scene objects,
 * GameData or collected InputActions. Launch with freshInstall false starts a new world that keeps
 * saved data. Tests that read input register their own list with InputManager before pressing
 * anything.
 */
using System.Collections.Generic;
using System.IO;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

/// <summary>Highway cars, saved progress, the event bus demo, the runner and input, the reward button.</summary>
public class ExtraTests
{
    [Fact]
    public void HighwayCarsCrossWrapAndStopWhenHit()
    {
        TestWorld.Launch();
        TestWorld.Play(2f, false);
        CarMoveOnHighway[] crossing = Object.FindObjectsOfType<CarMoveOnHighway>();
        Assert.NotEmpty(crossing);
        // After two seconds of play, each highway car already in the scene must have left a local
        // x of zero.
        Assert.All(crossing, car => Assert.NotEqual(0f, car.transform.localPosition.x));

        TestWorld.Launch();
        TestWorld.Play(0.1f);
        Vector3 at = BlocksManager._Instance.Target.transform.position + new Vector3(0, 0, 300);
        // A new Highway1 is placed 300 units along z from the target, and its two cars are read as
        // the first child of SlotLeft and of SlotRight.
        GameObject highway = TestWorld.Prefab("Highway1").Spawn(at);
        Transform left = highway.transform.FindChild("SlotLeft").GetChild(0);
        Transform right = highway.transform.FindChild("SlotRight").GetChild(0);
        Quaternion spin = left.FindChild("Wheel").localRotation;
        Engine.Run(1f);
        // The left car heads toward +x and the right toward -x; both must be 5 to 9 units from x
        // zero after one second.
        Assert.InRange(left.position.x, 5f, 9f);
        Assert.InRange(right.position.x, -9f, -5f);
        Assert.NotEqual(spin, left.FindChild("Wheel").localRotation);
        Engine.Run(0.5f);
        // Half a second later the left car is at -18 to -14 after being at 5 to 9, so it must have
        // wrapped back to the far side.
        Assert.InRange(left.position.x, -18f, -14f);
        // The stone goes 4 units along -x from the right car, in its path, so its x must stay
        // fixed once it is hit, while the left car keeps moving.
        TestWorld.Prefab("Stone").Spawn(right.position + new Vector3(-4, 0, 0));
        Engine.Run(0.5f);
        float stopped = right.position.x;
        Engine.Run(0.5f);
        Assert.Equal(stopped, right.position.x);
        Assert.True(left.position.x > -14f);
        TestWorld.NoErrors();
    }

    [Fact]
    public void ProgressOutlastsARestart()
    {
        TestWorld.Launch();
        Assert.True(GameData.Instance.EnableSound && GameData.Instance.EnableMusic);
        GameData.Instance.Coin = 200;
        GameData.Instance.CarInfors[1].IsUnlocked = true;
        GameData.Instance.CurrentTypeVehicle = TypeVehicle.Jeep;
        GameData.Instance.BestScore = 75;
        GameData.Instance.EnableSound = false;
        GameData.Instance.EnableMusic = false;

        TestWorld.Launch(freshInstall: false);
        Assert.Equal(0, GameData.Instance.Score);
        // Score starts at 0 after a relaunch; writing a best score of 30 over the saved 75 must
        // leave 75.
        GameData.Instance.BestScore = 30;
        Assert.Equal(200, GameData.Instance.Coin);
        Assert.Equal(75, GameData.Instance.BestScore);
        Assert.Equal(TypeVehicle.Jeep, GameData.Instance.CurrentTypeVehicle);
        Assert.Equal("Jeep(Clone)", GameData.Instance.CurrentModelVerhicle.name);
        Assert.True(GameData.Instance.CarInfors[1].IsUnlocked);
        Assert.False(GameData.Instance.CarInfors[2].IsUnlocked);
        Assert.False(GameData.Instance.EnableSound || GameData.Instance.EnableMusic);
        TestWorld.Play(0.1f);
        TestWorld.Do("click PopupGamePauseManager.OnClickResume");
        // Once the game is resumed from pause, the saved sound-off setting must show as a muted
        // MasterAudio mixer.
        Assert.True(MasterAudio.MixerMuted);
        // The saved Jeep choice must be spawned as a clone, and the target must sit under it.
        Assert.Equal("Jeep(Clone)", BlocksManager._Instance.Target.transform.parent.name);
    }

    [Fact]
    public void BestScoreKeepsOnlyALargerValue()
    {
        TestWorld.Launch();
        GameData.Instance.BestScore = 40;
        GameData.Instance.BestScore = 30;
        Assert.Equal(40, GameData.Instance.BestScore);
    }

    [Fact]
    public void EventBusDemoButtonsRegisterPublishAndUnregister()
    {
        TestWorld.Launch();
        StringWriter log = new StringWriter();
        TextWriter stderr = System.Console.Error;
        // Console.Error is redirected to catch the demo's log, and the finally block restores it
        // even if a step throws.
        System.Console.SetError(log);
        try
        {
            foreach (string label in new[] { "Publish", "Register", "Register", "Publish", "Unregister", "Publish" })
            {
                TestWorld.Do("gui " + label);
                Engine.Frame();
            }
        }
        finally
        {
            System.Console.SetError(stderr);
        }
        // Of the three publishes, only the one made while registered reaches the handler, and it
        // logs once despite two registers; each publish still writes one "publish in" line.
        Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("I got it! Hello!"));
        Assert.Equal(3, log.ToString().Split("publish in").Length - 1);
    }

    [Fact]
    public void RunnerRunsAndStrafesAndInputTurnsKeysAndSwipesIntoActions()
    {
        TestWorld.Launch();
        List<InputAction> actions = new List<InputAction>();
        InputManager.Register(actions.Add);
        Transform runner = TestWorld.Object("Runner").transform;
        Vector3 start = runner.position;
        TestWorld.Do("axis Horizontal 1");
        Engine.Run(1f);
        Assert.True(runner.position.z - start.z > 5);
        // A horizontal axis of 1 held for one second must move the runner about 10 units sideways
        // while it runs more than 5 units forward.
        Assert.InRange(runner.position.x - start.x, 9f, 11f);
        TestWorld.Do("click PlayerController.RespawnPlayer");
        Assert.Equal(0f, runner.position.z);
        // Respawn must put the runner back at z zero with its Character child on the runner's own
        // position.
        Assert.Equal(runner.position, runner.FindChild("Character").position);

        TestWorld.Do("press DownArrow");
        Engine.Frame();
        TestWorld.Do("release DownArrow");
        TestWorld.Do("press UpArrow");
        Engine.Frame();
        TestWorld.Do("mouse 500 500");
        TestWorld.Do("press Mouse0");
        Engine.Frame();
        // A drag from 500,500 to 520,700 is 200 up and 20 sideways, so it must count as SwipeUp.
        TestWorld.Do("mouse 520 700");
        Engine.Run(0.1f);
        TestWorld.Do("release Mouse0");
        Engine.Frame();
        TestWorld.Do("press Mouse0");
        Engine.Frame();
        // A drag from 520,700 to 520,400 is 300 down; it must give SwipeDown after one frame, with
        // the button still held.
        TestWorld.Do("mouse 520 400");
        Engine.Frame();
        Assert.Equal(new[] { InputAction.PressDown, InputAction.PressUp, InputAction.SwipeUp, InputAction.SwipeDown }, actions);
    }

    [Fact]
    public void MostlyHorizontalDragGivesNoSwipe()
    {
        TestWorld.Launch();
        List<InputAction> actions = new List<InputAction>();
        InputManager.Register(actions.Add);
        TestWorld.Do("mouse 500 500");
        TestWorld.Do("press Mouse0");
        Engine.Frame();
        // This drag is 200 sideways and 60 up, mostly horizontal, so it must give no action at
        // all.
        TestWorld.Do("mouse 700 560");
        Engine.Run(0.1f);
        Assert.Empty(actions);
    }

    [Fact]
    public void RewardButtonFollowsIsReward()
    {
        TestWorld.Launch();
        GameObject button = TestWorld.Object("MenuCanvas/RewardButton");
        // IsReward false must make the button non-interactable and dim it to alpha 0.7; true must
        // restore both.
        TestWorld.Do("click ButtonRewardManager.IsReward false");
        Assert.False(button.GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Equal(0.7f, button.GetComponent<CanvasGroup>().alpha);
        TestWorld.Do("click ButtonRewardManager.IsReward true");
        Assert.True(button.GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Equal(1f, button.GetComponent<CanvasGroup>().alpha);
    }
}
