/*
 * xUnit checks of the menu and garage. Each test starts from a fresh launch through TestWorld,
 * then drives the game with named click commands, engine time steps and direct writes to GameData.
 * Results are read back through the ManagerStateGame, GameData and PopupManagement singletons,
 * animator bools and scene paths. Most tests end with TestWorld.NoErrors, so a script exception
 * logged at any point fails them.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LaunchShowsTheMenu()
    {
        TestWorld.Launch();
        ManagerStateGame states = ManagerStateGame.Instance;
        Assert.Equal(StateGame.Menu, states.CurrentStateGame);
        Assert.True(states.MenuScreen.activeSelf && states.MenuCanvas.activeSelf);
        Assert.False(states.PlayScreen.activeSelf || states.PlayCanvas.activeSelf || states.NewCarScreen.activeSelf || states.NewCarCanvas.activeSelf);
        // The three cars cost 0, 100 and 200 coins in CarInfors order, and only the free first one
        // starts unlocked on a fresh install.
        Assert.Equal(new[] { 0, 100, 200 }, GameData.Instance.CarInfors.Select(c => c.Coin));
        Assert.True(GameData.Instance.CarInfors[0].IsUnlocked);
        Assert.False(GameData.Instance.CarInfors[1].IsUnlocked);
        // The menu preview is a Monster instance parented under MenuScreen, with its own camera
        // switched off.
        GameObject preview = GameData.Instance.CurrentModelVerhicle;
        Assert.Equal("Monster(Clone)", preview.name);
        Assert.Equal(states.MenuScreen.transform, preview.transform.parent);
        Assert.False(preview.transform.FindChild("Jeep/Main Camera").gameObject.activeSelf);
        Assert.True(PopupManagement.Instance.FooterMenu.GetBool("IsOpen") && PopupManagement.Instance.HeaderMenu.GetBool("IsOpen"));
        // The header items must already sit at their open positions after the 0.1 s that Launch
        // runs.
        Assert.Equal(-127f, TestWorld.Object("MenuCanvas/Header/Coin").GetComponent<RectTransform>().anchoredPosition.y);
        Assert.Equal(-260f, TestWorld.Object("MenuCanvas/Header/Title").GetComponent<RectTransform>().anchoredPosition.y);
        // Only one playlist command may have reached MasterAudio, and it must be the menu theme.
        Assert.Equal(new[] { "playlist menu_theme" }, MasterAudio.Played.Where(p => p.StartsWith("playlist")));
        Assert.False(TestWorld.Object("Loading").activeSelf);
        // The menu camera moves on its own: in half a second it must travel more than half a unit.
        Vector3 camera = TestWorld.Object("MenuScreen/MenuCamera").transform.position;
        Engine.Run(0.5f);
        Assert.True(Vector3.Distance(camera, TestWorld.Object("MenuScreen/MenuCamera").transform.position) > 0.5f);
        TestWorld.NoErrors();
    }

    [Fact]
    public void GarageBrowsesBuysAndSelects()
    {
        TestWorld.Launch();
        // 150 coins are enough for the 100-coin Jeep but not for the 200-coin Truck.
        GameData.Instance.Coin = 150;
        TestWorld.Do("click ManagerMenuAnimation.OnClickCar");
        Assert.True(PopupManagement.Instance.FooterSelectCar.GetBool("IsOpen"));
        Assert.False(PopupManagement.Instance.FooterMenu.GetBool("IsOpen"));
        UnityEngine.UI.Text name = TestWorld.Object("MenuCanvas/FooterSelectCar/NameCar").GetComponent<UnityEngine.UI.Text>();

        // Moving to the next car replaces the preview instead of adding one, so the scene holds
        // exactly one VehicleController.
        TestWorld.Do("click PopupSelectCarManager.OnClickNextCar");
        Engine.Frame();
        Assert.Equal("Jeep", name.text);
        Assert.Equal("Jeep(Clone)", GameData.Instance.CurrentModelVerhicle.name);
        Assert.Single(Example.Scene.All(), go => go.GetComponent<VehicleController>() != null);

        // The first select on a locked car only buys it: 150 - 100 leaves 50 coins and the current
        // vehicle stays Monster. A second click selects the now unlocked Jeep and saves it in
        // PlayerPrefs.
        TestWorld.Do("click PopupSelectCarManager.OnClickSelectCar");
        Assert.Equal(50, GameData.Instance.Coin);
        Assert.True(GameData.Instance.CarInfors[1].IsUnlocked);
        Assert.Equal(TypeVehicle.Monster, GameData.Instance.CurrentTypeVehicle);
        TestWorld.Do("click PopupSelectCarManager.OnClickSelectCar");
        Assert.Equal(TypeVehicle.Jeep, GameData.Instance.CurrentTypeVehicle);
        Assert.Equal("Jeep", PlayerPrefs.GetString("TypeVehicle"));

        // Browsing wraps. Two steps back from the Jeep pass the Monster and reach the Truck, and
        // one step forward from the Truck returns to the Monster.
        TestWorld.Do("click PopupSelectCarManager.OnClickPreviousCar");
        TestWorld.Do("click PopupSelectCarManager.OnClickPreviousCar");
        Assert.Equal("Truck", name.text);
        TestWorld.Do("click PopupSelectCarManager.OnClickNextCar");
        Assert.Equal("Monster", name.text);

        // Leaving the garage brings back the selected Jeep, even though the Monster was on show
        // when the garage closed.
        TestWorld.Do("click PopupSelectCarManager.OnClickBackToMenu");
        TestWorld.Do("click ManagerMenuAnimation.OnClickHome");
        Engine.Run(0.6f);
        Assert.Equal("Jeep(Clone)", GameData.Instance.CurrentModelVerhicle.name);
        Assert.Equal("Jeep", name.text);
        Assert.True(PopupManagement.Instance.FooterMenu.GetBool("IsOpen"));
        Assert.False(PopupManagement.Instance.FooterSelectCar.GetBool("IsOpen"));
        TestWorld.NoErrors();
    }

    [Fact]
    public void ABadCommandOrAScriptExceptionLeavesTheNextCommandRunning()
    {
        TestWorld.Launch();
        // Execute returns an error string for a malformed command and null on success, which is
        // what Do asserts. WatchVideo with no save-me popup throws a NullReferenceException that
        // Engine records, and the next click still works.
        Assert.Equal("usage: wait S", Example.Program.Execute("wait 1s"));
        TestWorld.Do("click ContinuePopupManager.WatchVideo");
        Assert.IsType<System.NullReferenceException>(Assert.Single(Engine.Exceptions));
        TestWorld.Do("click ManagerMenuAnimation.OnClickCar");
        Assert.True(PopupManagement.Instance.FooterSelectCar.GetBool("IsOpen"));
    }

    [Fact]
    public void GarageBuysOnlyAboveThePriceAndSelectsOnlyUnlockedCars()
    {
        TestWorld.Launch();
        // Exactly 100 coins do not buy the 100-coin Jeep, so coins, lock state and vehicle stay
        // unchanged.
        GameData.Instance.Coin = 100;
        TestWorld.Do("click PopupSelectCarManager.OnClickNextCar");
        TestWorld.Do("click PopupSelectCarManager.OnClickSelectCar");
        Assert.Equal(100, GameData.Instance.Coin);
        Assert.False(GameData.Instance.CarInfors[1].IsUnlocked);
        Assert.Equal(TypeVehicle.Monster, GameData.Instance.CurrentTypeVehicle);
    }

    [Fact]
    public void EachStateShowsExactlyItsScreenAndCanvas()
    {
        TestWorld.Launch();
        ManagerStateGame states = ManagerStateGame.Instance;
        GameObject[] all = { states.MenuScreen, states.MenuCanvas, states.PlayScreen, states.PlayCanvas, states.NewCarScreen, states.NewCarCanvas };
        foreach (StateGame state in new[] { StateGame.Play, StateGame.NewCar, StateGame.Menu })
        {
            states.ChangedStateGame = state;
            // The array holds screen and canvas pairs, so the state value times two gives the
            // index of the pair. Play, as 1, expects only entries 2 and 3. This holds only while
            // Menu, Play and NewCar are 0, 1 and 2.
            int pair = (int)state * 2;
            Assert.Equal(Enumerable.Range(0, 6).Select(i => i == pair || i == pair + 1), all.Select(go => go.activeSelf));
        }
    }
}
