/*
 * Base for the scene tests. Each test instance gets its own temporary data folder, which is
 * created in the constructor and deleted with its contents in Dispose. Scenes start through
 * GameHost and typed lines go to GameHost.Enter, while the helpers look objects up by name and
 * compare positions and rotations within a tolerance.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's scene in a data folder of its own and types lines into it.
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// A new GUID per instance keeps each test's level files and PlayerPrefs.json apart.
    /// </summary>
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid());
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest() { Directory.CreateDirectory(dataPath); }

    protected OVLevelCreator Start(params string[] args)
    {
        // This fails the test at once if the scene cannot start, then returns the editor
        // component.
        Assert.True(GameHost.Start(args, dataPath));
        return GameObject.Find("LevelCreator").GetComponent<OVLevelCreator>();
    }

    protected void Type(params string[] lines)
    {
        foreach (string line in lines)
            GameHost.Enter(line, output);
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    protected static bool Unlocked(int id)
    {
        Steamworks.SteamUserStats.GetAchievement(id.ToString(), out bool achieved);
        return achieved;
    }

    protected static void SameTurn(Quaternion expected, Quaternion actual)
    {
        // Quaternions q and -q give the same rotation, so the absolute dot product of unit
        // quaternions must be 1 to three places.
        Assert.Equal(1, System.Math.Abs(expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w), 3);
    }

    public void Dispose() { Directory.Delete(dataPath, true); }
}
