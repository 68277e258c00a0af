using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene holding the prefabs, the ground and the player, as the start lays them out.</summary>
public abstract class SceneTest
{
    protected readonly Transform terrain;
    protected readonly GameObject player;

    protected SceneTest()
    {
        Engine.Clear();
        Random.InitState(1);
        Scene.Prefabs();
        terrain = Scene.Ground();
        player = Scene.Player(new Vector3(0, 1.5f, 0));
    }

    protected static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    protected static GameObject Spawn(GameObject prefab, float x, float y, float z) =>
        Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);

    protected static List<GameObject> Named(string name) => Engine.Objects.Where(o => o.name == name).ToList();

    protected static bool Near(Vector3 expected, Vector3 actual) => (expected - actual).magnitude < 0.01f;
}
