// Plays the host's part once, the way a player meets the game: it builds each scene's objects in
// code when the scene loads, clicks the menu's buttons, walks and shoots through the game's own
// input handling, delivers the contacts (there is no physics engine) and prints what changed.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Empties the object list, input, assets and PlayerPrefs and reseeds Random with 1, so each run
// starts with no objects and draws the same random numbers.
Engine.Reset();
// Subscribed before the first LoadScene so that load already builds the menu; a scene whose name
// matches none of the three gets no objects.
SceneManager.sceneLoaded += (scene, mode) =>
{
    Console.WriteLine("== Scene loaded: " + scene.name);
    if (scene.name == "Menu") BuildMenu();
    if (scene.name == "LoadingScreen") new GameObject("Loading").AddComponent<LoadingScreen>();
    if (scene.name == "Level1") BuildLevel1();
};

SceneManager.LoadScene("Menu");
// Two frames give the menu's scripts time to run Start, which a script gets no earlier than the
// frame after it was enabled.
Engine.Frame();
Engine.Frame();
ChangeDifficulty difficulty = GameObject.Find("Difficulty").GetComponent<ChangeDifficulty>();
Console.WriteLine("Difficulty button: " + difficulty.theText.text);
// Calling the button's handler directly is the click; the text is printed before and after it.
difficulty.change();
Console.WriteLine("Clicked, difficulty button: " + difficulty.theText.text);
GameObject.Find("Start").GetComponent<SwitchScene>().change();
// Waits up to 500 frames for Level1 to become the active scene, then one more frame so the scripts
// BuildLevel1 made get their Start.
RunUntil(() => SceneManager.GetActiveScene().name == "Level1");
Engine.Frame();

GameObject player = GameObject.Find("Player");
GameObject pickle = GameObject.Find("Pickle");
GameObject goal = GameObject.Find("Goal");
Console.WriteLine("Player at " + player.transform.position);
// The game's input code reads this axis as walking right; it goes back to 0 once the player's x
// reaches 2.
Engine.Axes["Horizontal"] = 1;
RunUntil(() => player.transform.position.x >= 2);
Engine.Axes["Horizontal"] = 0;
Console.WriteLine("Walked right, player at " + player.transform.position);

Engine.HeldButtons.Add("Fire1");
RunUntil(() =>
{
    GameObject shot = GameObject.Find("Shot(Clone)");
    // Instantiate names a copy of "Shot" as "Shot(Clone)", and Find returns only an active one;
    // pickle != null uses Object's ==, so a destroyed pickle gets no more contacts.
    if (shot != null && pickle != null) pickle.SendMessage("OnCollisionEnter", new Collision(shot));
    // A destroyed object equals null, so the loop ends once the pickle is destroyed, or after 500
    // frames if it never is.
    return pickle == null;
});
Engine.HeldButtons.Remove("Fire1");
Console.WriteLine("KillCount: " + PlayerPrefs.GetInt("KillCount"));
Console.WriteLine("Commentary: " + GameObject.Find("commentryText").GetComponent<Text>().text);

Engine.Axes["Horizontal"] = 1;
RunUntil(() => player.transform.position.x >= goal.transform.position.x);
Console.WriteLine("At the goal, player at " + player.transform.position);
// With no physics engine the trigger is delivered by hand: each of the goal's scripts with
// OnTriggerEnter gets the player's Collider.
goal.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
RunUntil(() => SceneManager.GetActiveScene().name == "Level2");
Console.WriteLine("Level: " + PlayerPrefs.GetInt("Level") + ", Level1Difficulty: " + PlayerPrefs.GetInt("Level1Difficulty")
    + ", NormalCompleted: " + PlayerPrefs.GetInt("NormalCompleted"));
Console.WriteLine("Scene loaded last: " + SceneManager.GetActiveScene().name);

// Frames run until the condition holds, at most ten seconds of play. The host also plays the
// floor's part: the player stands on y 0.
void RunUntil(Func<bool> done)
{
    // 500 frames at Frame's default 0.02 s make the ten seconds; the condition is checked before
    // each frame, so one already true runs none.
    for (int i = 0; i < 500 && !done(); i++)
    {
        Engine.Frame();
        GameObject standing = GameObject.Find("Player");
        if (standing != null && standing.transform.position.y < 0)
        {
            // The player is set back to y 0 with its vertical speed cleared; z is forced to 0 as
            // well, and x kept.
            standing.transform.position = new Vector3(standing.transform.position.x, 0, 0);
            Rigidbody body = standing.GetComponent<Rigidbody>();
            body.velocity = new Vector3(body.velocity.x, 0, 0);
        }
    }
}

void BuildMenu()
{
    new GameObject("Defaults").AddComponent<SetDefultPlayerPrefs>();
    new GameObject("Players").AddComponent<ChangePlayersNumber>().theText = new GameObject("PlayersText").AddComponent<Text>();
    ChangeDifficulty button = new GameObject("Difficulty").AddComponent<ChangeDifficulty>();
    // AddComponent on this active object has already run Awake and OnEnable, so these fields are
    // in place only for Start and later messages.
    button.secondMode = true;
    button.text = new[] { "Easy", "Normal", "Hard" };
    button.theText = new GameObject("DifficultyText").AddComponent<Text>();
    new GameObject("Start").AddComponent<SwitchScene>().StartButton = true;
}

void BuildLevel1()
{
    foreach (string name in new[] { "LifebarP", "LifebarPBG", "FirebarP", "FirebarPBG", "LifebarE", "LifebarEBG", "EnemyIcon", "commentryIcon", "commentryBG" })
    {
        GameObject hud = new GameObject(name);
        hud.AddComponent<Image>();
        if (name == "LifebarP" || name == "FirebarP" || name == "LifebarE") hud.AddComponent<Lifebar>();
    }
    new GameObject("commentryText").AddComponent<Text>();
    GameObject level = new GameObject("Level1") { tag = "Level" };

    // Kept inactive so its own scripts never run and Find never returns it; a copy takes its
    // activeSelf, so it counts for Find only once activated.
    GameObject shot = new GameObject("Shot") { tag = "PlayerShot" };
    shot.SetActive(false);
    shot.AddComponent<Rigidbody>();
    shot.AddComponent<Collider>();
    shot.AddComponent<Gravity>();
    MoveProjectile shotMove = shot.AddComponent<MoveProjectile>();
    shotMove.speed = 10;
    shotMove.range = 20;
    shotMove.damage = 1;
    shotMove.destroyOnHit = true;

    // Built inactive so none of its scripts wake until SetActive(true) at the end, when all their
    // fields are set.
    GameObject player = new GameObject("Player") { tag = "Player" };
    player.SetActive(false);
    player.transform.parent = level.transform;
    player.AddComponent<Collider>();
    player.AddComponent<Renderer>().materials = new[] { new Material() };
    player.AddComponent<Rigidbody>();
    player.AddComponent<Gravity>().gravityForThisObject = new Vector3(0, -1, 0);
    Fire fire = player.AddComponent<Fire>();
    fire.shot = shot;
    fire.rechargeTime = 0.3f;
    fire.offset = new Vector3(-1, 0, 0);
    WalkAnimation walk = player.AddComponent<WalkAnimation>();
    GameObject Limb(string name) { GameObject limb = new GameObject(name); limb.transform.parent = player.transform; return limb; }
    walk.Leg1 = Limb("Leg1");
    walk.Leg2 = Limb("Leg2");
    walk.Hand1 = Limb("Hand1");
    walk.Hand2 = Limb("Hand2");
    ShootAnimation shoot = player.AddComponent<ShootAnimation>();
    shoot.hand = walk.Hand1;
    shoot.speed = 1440;
    PlayerStats stats = player.AddComponent<PlayerStats>();
    stats.health = 10;
    stats.maxSpeed = 1;
    stats.invincabilityTime = 1;
    stats.regColor = Color.white;

    GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
    camera.SetActive(false);
    camera.AddComponent<Camera>();
    camera.AddComponent<AudioSource>();
    camera.AddComponent<PlayerSearcher>().players = new[] { player };
    camera.AddComponent<CheckpointController>();
    camera.AddComponent<NewerMove>();
    camera.AddComponent<TouchButtons>();
    AchievementController achievements = camera.AddComponent<AchievementController>();
    achievements.AchievementSprites = new Sprite[15];
    for (int i = 0; i < 15; i++) achievements.AchievementSprites[i] = new Sprite { name = "Achievement" + i };
    camera.AddComponent<CommentryController>().Icons = new[] { new Sprite { name = "Commentator" } };
    camera.AddComponent<Commentry>().timeout = 3;

    // The pickle is active from the start, so each script wakes as it is added, before the fields
    // below are set.
    GameObject pickle = new GameObject("Pickle") { tag = "Enemy" };
    pickle.transform.parent = level.transform;
    pickle.transform.position = new Vector3(4, 0, 0);
    pickle.AddComponent<Renderer>().materials = new[] { new Material() };
    pickle.AddComponent<Rigidbody>();
    pickle.AddComponent<Collider>();
    EnemyStats enemy = pickle.AddComponent<EnemyStats>();
    enemy.health = 3;
    enemy.invincabilityTime = 0.1f;
    enemy.regColor = new Color(0, 0.6f, 0);
    enemy.invColor = Color.white;
    MoveProjectile touch = pickle.AddComponent<MoveProjectile>();
    touch.damageOnly = true;
    touch.damage = 1;

    GameObject goal = new GameObject("Goal");
    goal.transform.parent = level.transform;
    goal.transform.position = new Vector3(8, 0, 0);
    goal.AddComponent<Collider>();
    goal.AddComponent<Win>().nextLevel = 2;

    // The player is activated first, so the camera's scripts find an active Player when they wake.
    player.SetActive(true);
    camera.SetActive(true);
}
