/*
 * Each test launches fresh and often starts a run. It then publishes messages on
 * GameManager.instance or places objects ahead of the vehicle, and reads back fields, popup texts
 * and the interstitial count of VmaxManager.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the run rests on: damage, shields, the save-me and game-over popups, ads.</summary>
public class RuleTests
{
    /// <summary>
    /// Returns the text of a popup child, given its path below GameOverPopup.
    /// </summary>
    private static string Text(string path)
    {
        return TestWorld.Object("PlayCanvas/GameOverPopup/" + path).GetComponent<Text>().text;
    }

    [Fact]
    public void DamageSkipsItemsAndCubesAndDropsTheShieldOnAnythingButAnObstacle()
    {
        TestWorld.Launch();
        VehicleController car = TestWorld.Play();
        // With the shield forced on, a coin and a loose cube 8 units ahead must leave the shield
        // and the vehicle intact. A plain trigger box named Wall then removes the shield and also
        // stops the vehicle.
        car.isShield = true;
        TestWorld.Ahead("Coin");
        Engine.Run(0.2f);
        GameObject cube = Object.Instantiate(TestWorld.Prefab("Cubes/Cube"));
        cube.transform.position = BlocksManager._Instance.Target.transform.position + new Vector3(0, 0.5f, 8);
        Engine.Run(0.2f);
        Assert.True(car.isShield && car.active);

        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider>().isTrigger = true;
        wall.transform.position = BlocksManager._Instance.Target.transform.position + new Vector3(0, 0.5f, 8);
        Engine.Run(0.2f);
        Assert.False(car.isShield || car.active);
        TestWorld.NoErrors();
    }

    [Fact]
    public void HitsAreIgnoredOutsideTheRun()
    {
        TestWorld.Launch();
        VehicleController preview = GameData.Instance.CurrentModelVerhicle.GetComponent<VehicleController>();
        // The hit is published in the menu with no run going, so the preview vehicle must stay
        // active.
        GameManager.instance.publish(new HitDamagedMsg());
        Assert.True(preview.active);
    }

    [Fact]
    public void SaveMeIgnoresARepeatOpenAndShowsAtMostOneInterstitial()
    {
        TestWorld.Launch();
        TestWorld.Play(0.1f);
        ContinuePopupManager saveMe = TestWorld.Find<ContinuePopupManager>();
        // A second open while the popup is up is ignored, so the stored score stays 10 rather than
        // 99. Closing twice shows only one interstitial.
        GameManager.instance.publish(new OpenPopupCountTimeMsg { score = 10 });
        GameManager.instance.publish(new OpenPopupCountTimeMsg { score = 99 });
        Assert.Equal(10, TestWorld.Field(saveMe, "score"));
        saveMe.ClickClosePopup();
        saveMe.ClickClosePopup();
        Assert.Equal(1, VmaxManager.Instance.InterstitialsShown);
    }

    [Fact]
    public void GameOverTextsForALowerScoreAndForRunCoinsAndEnoughCoins()
    {
        TestWorld.Launch();
        TestWorld.Play(0.1f);
        PopupGameOverManager popup = TestWorld.Find<PopupGameOverManager>();
        // A score of 30 is below the best of 50, so the old best shows under the plain title. With
        // 40 coins the player is 60 short of the 100-coin Jeep, so the receive button is disabled
        // and the icon dark.
        GameData.Instance.BestScore = 50;
        GameData.Instance.Coin = 40;
        GameManager.instance.publish(new OpenPopupGameOver { isOpenPopup = true, score = 30, coint = 40 });
        Assert.Equal("score: 30 m", Text("Score"));
        Assert.Equal("40", Text("Coin"));
        Assert.Equal("High Score: 50 m", Text("HightScore/Text"));
        Assert.Equal("+ 1 Coin", Text("CoinGetInGame"));
        Assert.Equal("60 coin for new car", Text("ContentCoin"));
        Assert.False(TestWorld.Object("PlayCanvas/GameOverPopup/ReceiveCar").GetComponent<Button>().interactable);
        Assert.Equal("CarBlack", TestWorld.Object("PlayCanvas/GameOverPopup/IconCar").GetComponent<Image>().sprite.name);

        // Clearing isOpenPopup stops the next publish from being ignored as a repeat. With 100
        // coins the icon turns white.
        popup.isOpenPopup = false;
        GameData.Instance.Coin = 100;
        GameData.Instance.CointGetInGame = 7;
        GameManager.instance.publish(new OpenPopupGameOver { isOpenPopup = true, score = 30, coint = 100 });
        Assert.Equal("+ 7 Coin", Text("CoinGetInGame"));
        Assert.Equal("CarWhite", TestWorld.Object("PlayCanvas/GameOverPopup/IconCar").GetComponent<Image>().sprite.name);
    }
}
