using System.Linq;
using UnityEngine;
using UnityEngine.UI;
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

    protected static Text Label(string name = "Label") => Make(name).AddComponent<Text>();

    /// <summary>
    /// The Main Camera as a level holds it (players, commentary, achievements) and the HUD objects
    /// that the scripts find by name.
    /// </summary>
    protected static GameObject MainCamera(GameObject player1 = null, GameObject player2 = null)
    {
        foreach (string name in new[] { "LifebarP", "LifebarPBG", "FirebarP", "FirebarPBG", "LifebarE", "LifebarEBG", "EnemyIcon", "commentryIcon", "commentryBG" })
            Make(name).AddComponent<Image>().gameObject.AddComponent<Lifebar>();
        Label("commentryText");
        GameObject camera = Make("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        PlayerSearcher searcher = camera.AddComponent<PlayerSearcher>();
        searcher.players = new[] { player1 };
        searcher.players2 = new[] { player2 };
        camera.AddComponent<CommentryController>().Icons = new[] { new Sprite() };
        camera.AddComponent<Commentry>();
        camera.AddComponent<AchievementController>().AchievementSprites = Enumerable.Range(0, 15).Select(i => new Sprite()).ToArray();
        return camera;
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
    }
}
