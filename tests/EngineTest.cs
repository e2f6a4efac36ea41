using UnityEngine;
using Xunit;

// Tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine and builds its scene's objects in code.</summary>
public abstract class EngineTest
{
    protected EngineTest() => Engine.Reset();

    protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>An inactive object: scripts acting in Awake get their fields before it is activated.</summary>
    protected static GameObject Inactive(string name, string tag = "Untagged")
    {
        GameObject g = Make(name, tag);
        g.SetActive(false);
        return g;
    }

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
    }
}
