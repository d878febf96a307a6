/*
 * xUnit checks of a run in progress: laying the track and scoring, driving and the follow camera,
 * and how BlocksManager picks the next spawner. Runs start through TestWorld.Play, which swaps
 * every spawner tier for empty start blocks unless it is passed false.
 */
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void PlayLaysTheTrackAndCountsTheScore()
    {
        TestWorld.Launch();
        // The random spawners are kept, and after only 0.1 s the two start blocks still come first
        // in the container.
        VehicleController car = TestWorld.Play(0.1f, false);
        BlocksManager blocks = BlocksManager._Instance;
        Assert.Equal(ManagerStateGame.Instance.PlayScreen.transform, car.transform.parent);
        Assert.NotNull(car.transform.FindChild("Main Camera").GetComponent<Skybox>());
        Assert.Equal(new[] { "StartBlock(Clone)", "StartBlock(Clone)" }, blocks.Container.transform.Cast<Transform>().Take(2).Select(b => b.name));
        Engine.Run(3f);
        // After 3 s the start blocks are recycled. The track must then reach further past the
        // target than FrontDistanceLimit, taking each block's end as its position plus 10.
        Transform[] placed = blocks.Container.transform.Cast<Transform>().ToArray();
        Assert.DoesNotContain(placed, b => b.name == "StartBlock(Clone)");
        float z = blocks.Target.transform.position.z;
        Assert.True(z > 60);
        Assert.True(placed.Max(b => b.position.z + 10) - z > blocks.FrontDistanceLimit);
        // The score is the distance halved and truncated, so z = 81.7 gives 40, shown as "40 m".
        Assert.Equal((int)(z / 2), GameData.Instance.Score);
        Assert.Equal(GameData.Instance.Score + " m", TestWorld.Object("PlayCanvas/Header/Score").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("0", TestWorld.Object("PlayCanvas/Header/Coin").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(PopupManagement.Instance.HeaderPlay.GetBool("IsOpen"));
        Assert.Equal("playlist ingame_theme", MasterAudio.Played.Last(p => p.StartsWith("playlist")));
        TestWorld.NoErrors();
    }

    [Fact]
    public void VehicleDrivesSteersAndIsFollowedByItsCamera()
    {
        TestWorld.Launch();
        VehicleController car = TestWorld.Play(2f);
        // The private wheel fields are read by reflection.
        Wheel front = (Wheel)TestWorld.Field(car, "wheelLF");
        Assert.NotNull(front.GetComponent<SphereCollider>());
        Assert.NotNull(car.transform.FindChild("Jeep physics/colBody").GetComponent<DamagedPart>());
        Assert.NotNull(car.transform.FindChild("Jeep suspension").GetComponent<CharacterJoint>());
        Assert.True(front.isTouchGround && ((Wheel)TestWorld.Field(car, "wheelRB")).isTouchGround);
        // Cruise speed is about 40 per second, so half a second of full right steering must cover
        // more than 15 units forward and more than 5 sideways.
        Assert.InRange(car.velocityVer.z, 39f, 42f);
        Assert.InRange(car.defautlVelocityZ, 40.5f, 41.5f);
        Quaternion spin = front.wheelObj.transform.localRotation;
        Vector3 start = BlocksManager._Instance.Target.transform.position;
        TestWorld.Do("axis Horizontal 1");
        Engine.Run(0.5f);
        Vector3 now = BlocksManager._Instance.Target.transform.position;
        Assert.True(now.x - start.x > 5);
        Assert.True(now.z - start.z > 15);
        Assert.NotEqual(spin, front.wheelObj.transform.localRotation);
        // The front wheel's turn object is yawed 36°, so its forward x is sin 36° ≈ 0.588, checked
        // to two decimals.
        Assert.Equal(System.MathF.Sin(36 * Mathf.Deg2Rad), (front.turnObj.transform.localRotation * Vector3.forward).x, 2);
        Transform camera = car.transform.FindChild("Main Camera");
        Assert.InRange(now.z - camera.position.z, 3f, 30f);
        Assert.Equal(now.x, camera.position.x, 1);
        TestWorld.NoErrors();
    }

    [Fact]
    public void BlockTiersFollowTheCountAndTheThreeSlotPattern()
    {
        TestWorld.Launch();
        TestWorld.Play(0.1f, false);
        BlocksManager blocks = BlocksManager._Instance;
        World world = blocks.Worlds[0];
        MethodInfo pick = typeof(BlocksManager).GetMethod("blockSpawner", BindingFlags.Instance | BindingFlags.NonPublic);
        BlockSpawner At(int count) => (BlockSpawner)pick.Invoke(blocks, new object[] { count, world });
        // Counts of 6 or less, negatives included, give slot 3 of the first tier. Above that,
        // count mod 3 picks the slot: 0 gives slot 3, 1 a random one of slots 0-2, and 2 a random
        // one from slot 4 on. Counts of 9-26 use tier 2, 27 uses tier 3 and 46 uses tier 4.
        Assert.Same(world.Spawners[3], At(-3));
        Assert.Same(world.Spawners[3], At(6));
        Assert.Contains(At(7), world.Spawners.Take(3));
        Assert.Contains(At(8), world.Spawners.Skip(4));
        Assert.Same(world.SpawnersLevel2[3], At(9));
        Assert.Contains(At(26), world.SpawnersLevel2.Skip(4));
        Assert.Same(world.SpawnersLevel3[3], At(27));
        Assert.Contains(At(46), world.SpawnersLevel4.Take(3));
        // Cut to five entries, tier 2 has only slot 4 past slot 3, so count 11 must return it on
        // each of 20 random draws.
        world.SpawnersLevel2 = world.SpawnersLevel2.Take(5).ToArray();
        Assert.All(Enumerable.Range(0, 20), i => Assert.Same(world.SpawnersLevel2[4], At(11)));
    }
}
