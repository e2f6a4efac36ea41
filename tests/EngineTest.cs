/*
 * Builds, in code, the game objects the tests need: bare named objects, physics bodies, shots,
 * walking limbs, and a Main Camera carrying the HUD and its controllers. Every test class derives
 * from this class, so its constructor resets the engine's shared state before each test. The HUD
 * images and the label are created before the camera's scripts are added, because those scripts
 * find them by name. The remaining helpers read PlayerPrefs, look up components by object name and
 * step the engine frame by frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine and builds its scene's objects in code.</summary>
public abstract class EngineTest
{
    /// <summary>
    /// xUnit creates a new instance of the test class for each test, so this reset runs before
    /// every test and clears the previous test's objects, prefs and input.
    /// </summary>
    protected EngineTest() => Engine.Reset();

    protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        GameObject g = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root of the scene.
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    protected static T Add<T>(string name, string tag = "Untagged") where T : Component => Make(name, tag).AddComponent<T>();

    /// <summary>An inactive object: scripts acting in Awake get their fields before it is activated.</summary>
    protected static GameObject Inactive(string name, string tag = "Untagged")
    {
        GameObject g = Make(name, tag);
        g.SetActive(false);
        return g;
    }

    protected static Text Label(string name = "Label") => Add<Text>(name);

    /// <summary>
    /// The Main Camera as a level holds it (players, commentary, achievements) and the HUD objects
    /// that the scripts find by name.
    /// </summary>
    protected static GameObject MainCamera(GameObject player1 = null, GameObject player2 = null)
    {
        // Every HUD image also gets a Lifebar. The names here must match the ones the camera
        // scripts look up.
        foreach (string name in new[] { "LifebarP", "LifebarPBG", "FirebarP", "FirebarPBG", "LifebarE", "LifebarEBG", "EnemyIcon", "commentryIcon", "commentryBG" })
            Add<Image>(name).gameObject.AddComponent<Lifebar>();
        Label("commentryText");
        GameObject camera = Make("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        PlayerSearcher searcher = camera.AddComponent<PlayerSearcher>();
        // Each array has a single entry. A null argument leaves that slot null, as in the tests
        // that only need the camera.
        searcher.players = new[] { player1 };
        searcher.players2 = new[] { player2 };
        camera.AddComponent<CommentryController>().Icons = new[] { new Sprite() };
        camera.AddComponent<Commentry>();
        // The achievement controller gets fifteen new sprites.
        camera.AddComponent<AchievementController>().AchievementSprites = Enumerable.Range(0, 15).Select(i => new Sprite()).ToArray();
        return camera;
    }

    protected static void Limbs(GameObject body)
    {
        // The limbs are children of the body, and WalkAnimation receives them before any frame
        // runs.
        WalkAnimation walk = body.AddComponent<WalkAnimation>();
        walk.Leg1 = Make("Leg1", parent: body);
        walk.Leg2 = Make("Leg2", parent: body);
        walk.Hand1 = Make("Hand1", parent: body);
        walk.Hand2 = Make("Hand2", parent: body);
    }

    protected static GameObject Body(string name, string tag = "Untagged")
    {
        GameObject body = Make(name, tag);
        body.AddComponent<Rigidbody>();
        body.AddComponent<Collider>();
        // The single material gives colour flashes and fades a material 0 to change.
        body.AddComponent<Renderer>().materials = new[] { new Material() };
        return body;
    }

    protected static MoveProjectile Shot(string tag = "PlayerShot", float damage = 1, bool template = false)
    {
        GameObject shot = Body("Shot", tag);
        // A template shot stays inactive, so it never moves or hits anything itself; the Fire
        // component clones it. A live shot is active and has damageOnly set.
        shot.SetActive(!template);
        shot.AddComponent<Gravity>();
        MoveProjectile move = shot.AddComponent<MoveProjectile>();
        move.damage = damage;
        move.damageOnly = !template;
        move.speed = 10;
        move.range = 20;
        return move;
    }

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    protected static void AssertPrefs(params (string key, int value)[] expected)
    {
        // Comparing (key, value) tuples puts the key into the failure message, so a mismatch names
        // the wrong pref.
        foreach ((string key, int value) in expected) Assert.Equal((key, value), (key, Pref(key)));
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        // Each step uses the same deltaTime, so 10 frames at the default step cover 0.2 seconds.
        for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
    }
}
