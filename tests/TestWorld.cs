using System;
using System.Reflection;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, on a fresh install: a new world, the game's static
/// singletons cleared as a new process would have them, no saved progress.
/// </summary>
public static class TestWorld
{
    public static void Launch(bool freshInstall = true)
    {
        Engine.Reset();
        foreach (Type type in typeof(GameData).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }
        PlayerPrefs.Reload();
        if (freshInstall)
        {
            PlayerPrefs.DeleteAll();
        }
        UnityEngine.Random.InitState(7);
        Example.Scene.Build();
        Engine.Run(0.1f);
    }

    /// <summary>Runs a start command; fails on an error.</summary>
    public static void Do(string command)
    {
        Assert.Null(Example.Program.Execute(command));
    }

    /// <summary>A scene object by its path under the scene root, e.g. "MenuCanvas/Header".</summary>
    public static GameObject Object(string path)
    {
        return Example.Scene.Root.transform.FindChild(path).gameObject;
    }

    /// <summary>Starts a run from the menu, as the Play button does, and lets the vehicle land.</summary>
    /// <param name="clearRoad">Only empty blocks, so nothing random meets the vehicle.</param>
    public static VehicleController Play(float seconds = 2f, bool clearRoad = true)
    {
        if (clearRoad)
        {
            BlocksManager blocks = Find<BlocksManager>();
            World world = blocks.Worlds[0];
            foreach (BlockSpawner[] tier in new[] { world.Spawners, world.SpawnersLevel2, world.SpawnersLevel3, world.SpawnersLevel4 })
            {
                for (int i = 0; i < tier.Length; i++)
                {
                    tier[i] = new BlockSpawner { BlockPrefab = blocks.StartBlock };
                }
            }
        }
        Do("click PopupGameOverManager.OnClickPlay");
        Engine.Run(seconds);
        return BlocksManager._Instance.Target.transform.parent.GetComponent<VehicleController>();
    }

    /// <summary>A prefab by its path under the scene's prefab holder, e.g. "Stone" or "Cubes/Cube".</summary>
    public static GameObject Prefab(string path)
    {
        return Example.Scene.Prefabs.transform.FindChild(path).gameObject;
    }

    /// <summary>Puts a pooled copy of a prefab on the road just ahead of the vehicle, under a marker as blocks place them.</summary>
    public static GameObject Ahead(string prefab)
    {
        Vector3 target = BlocksManager._Instance.Target.transform.position;
        GameObject marker = new GameObject("Marker");
        marker.transform.position = new Vector3(target.x, 0, target.z + 8);
        return Prefab(prefab).Spawn(marker.transform);
    }

    public static T Find<T>() where T : Component
    {
        foreach (GameObject go in Example.Scene.All())
        {
            T found = go.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    public static void NoErrors()
    {
        Assert.Empty(Engine.Exceptions);
    }
}
