/*
 * Plays short scenes of a level: walking, shooting, gravity flips, projectiles, enemy and player
 * damage, death fades, wins and scene restarts. Player and Level assemble a level root, a fully
 * equipped player and the Main Camera with its controls, then run one frame so the scripts start.
 * Hit delivers a collision message the way the physics would. Input comes from the engine's Axes
 * and HeldButtons, time advances through Frame and Frames, and results are read from rigidbodies,
 * transforms, materials, PlayerPrefs and SceneLoader.SceneToLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Engine;
using static UnityEngine.PlayerPrefs;

public class PlayTests : EngineTest
{
    /// <summary>A player as a level holds it: body, gravity, gun with its shot, limbs, shot swing and stats.</summary>
    static PlayerStats Player(float maxSpeed = 1)
    {
        // The player stays inactive until every component is configured, so their start-up code
        // sees the gun, shot, limbs and stats values.
        GameObject player = Body("Player", "Player");
        player.SetActive(false);
        player.AddComponent<Gravity>().gravityForThisObject = new Vector3(0, -1, 0);
        Fire fire = player.AddComponent<Fire>();
        // The gun clones this inactive template, and each copy appears as Shot(Clone).
        fire.shot = Shot(template: true).gameObject;
        fire.rechargeTime = 0.5f;
        // The offset is mirrored when firing; the fire test shows (-1, 2) from x 3 producing a
        // shot at (4, -2).
        fire.offset = new Vector3(-1, 0, 0);
        Limbs(player);
        ShootAnimation swing = player.AddComponent<ShootAnimation>();
        swing.hand = player.GetComponent<WalkAnimation>().Hand1;
        swing.speed = 1440;
        PlayerStats stats = player.AddComponent<PlayerStats>();
        stats.health = 10;
        stats.maxSpeed = maxSpeed;
        stats.invincabilityTime = 1;
        // While flashing, the player's material shows this colour's blue channel of 0.5.
        stats.invColor = new Color(1, 0, 0.5f);
        player.SetActive(true);
        return stats;
    }

    /// <summary>Level1 as the game holds it: the level root, the player and the Main Camera with the controls.</summary>
    static PlayerStats Level(float maxSpeed = 1, int playerNumber = 1)
    {
        // NumberOfPlayers is stored first so the controls and searcher see the right count when
        // the frame runs.
        SetInt("NumberOfPlayers", playerNumber);
        Make("Level1", "Level");
        PlayerStats player = Player(maxSpeed);
        player.playerNumber = playerNumber;
        // The same player fills both searcher slots.
        GameObject camera = MainCamera(player.gameObject, player.gameObject);
        camera.AddComponent<CheckpointController>().DontAffectPos = true;
        camera.AddComponent<NewerMove>().playerNumber = playerNumber;
        camera.AddComponent<TouchButtons>();
        // One frame lets every script start before the test gives any input.
        Frame();
        return player;
    }

    /// <summary>
    /// The source object is wrapped in a Collision. The message argument chooses between
    /// OnCollisionEnter and OnCollisionStay.
    /// </summary>
    static void Hit(Component target, GameObject source, string message = "OnCollisionEnter") =>
        target.gameObject.SendMessage(message, new Collision(source));

    [Fact]
    public void G1_HeldKeysWalkThePlayerAndFire1ShootsThroughItsAnimation()
    {
        PlayerStats player = Level();
        // Holding Horizontal for 10 frames settles the x velocity at 4, moves the player right and
        // sets WalkAnimation active.
        Axes["Horizontal"] = 1;
        Frames(10);
        Assert.Equal(4, player.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.True(player.transform.position.x > 0.5f);
        Assert.True(player.GetComponent<WalkAnimation>().active);

        Axes.Clear();
        // Holding Fire1 for 10 frames fires a shot ahead of the player, and the shot carries the
        // player's downward gravity of -1.
        HeldButtons.Add("Fire1");
        Frames(10);
        GameObject shot = GameObject.Find("Shot(Clone)");
        Assert.True(shot.transform.position.x > player.transform.position.x);
        Assert.Equal(-1, shot.GetComponent<Gravity>().gravityForThisObject.y);
    }

    [Fact]
    public void G1_GravityFlipsOnceASecondShootingWaitsForTheGunAndCancelGoesBackToMenu()
    {
        PlayerStats player = Level();
        // Holding Vertical flips gravity to +1 and turns the player over within 10 frames. After
        // 45 more frames, 55 × 0.02 = 1.1 s in total, gravity is back to -1, so it flips at most
        // once a second.
        Axes["Vertical"] = 1;
        Frames(10);
        Assert.Equal((1f, true), (player.GetComponent<Gravity>().gravityForThisObject.y, player.transform.up.y < -0.99f));
        Frames(45);
        Assert.Equal(-1, player.GetComponent<Gravity>().gravityForThisObject.y);

        Axes.Clear();
        // A rechargeValue of 5 keeps the gun from firing, so Fire1 does not start the shoot
        // animation.
        player.GetComponent<Fire>().rechargeValue = 5;
        HeldButtons.Add("Fire1");
        Frame();
        Assert.False(player.GetComponent<ShootAnimation>().active);

        // Cancel destroys the Main Camera and asks SceneLoader for the Menu scene.
        HeldButtons.Add("Cancel");
        Frame();
        Assert.Equal((null, "Menu"), (GameObject.Find("Main Camera"), SceneLoader.SceneToLoad));
    }

    [Fact]
    public void G1_NewerMoveHeadsTheWayPressedUpsideDownClampsAndSlides()
    {
        PlayerStats player = Level();
        Rigidbody body = player.GetComponent<Rigidbody>();
        // After one frame of Vertical the player is upside down, yet Horizontal still gives +4 on
        // x, so the push follows the key pressed rather than the body's facing.
        Axes["Vertical"] = 1;
        Frame();
        Axes.Clear();
        Axes["Horizontal"] = 1;
        Frames(2);
        Assert.Equal(4, body.velocity.x, 3);
        Assert.True(player.transform.up.y < -0.99f);

        Axes.Clear();
        Frame();
        // A velocity of 9 is clamped to 4 on the next frame. With no input, the following frame
        // slides it down by a factor of 1.2, to 4 / 1.2 ≈ 3.333.
        body.velocity = new Vector3(9, 0, 0);
        Frame();
        Assert.Equal(4, body.velocity.x, 3);
        Frame();
        Assert.Equal(4 / 1.2f, body.velocity.x, 3);
    }

    [Fact]
    public void G1_ASecondPlayersControlsStandDownInAOnePlayerGame()
    {
        PlayerStats player = Level();
        GameObject camera = GameObject.Find("Main Camera");
        NewerMove second = camera.AddComponent<NewerMove>();
        second.playerNumber = 2;
        TouchButtons secondKeys = camera.AddComponent<TouchButtons>();
        secondKeys.playerNumber = 2;
        secondKeys.horizontal = "Horizontal2";
        Axes["Horizontal"] = 1;
        Frames(2);
        // With NumberOfPlayers 1, the player-2 NewerMove destroys itself and the player-2
        // TouchButtons disables itself, while the first NewerMove reports a direction of -1.
        Assert.Equal((true, false, -1f), (second == null, secondKeys.enabled, camera.GetComponent<NewerMove>().direction));
    }

    [Fact]
    public void G2_OnScreenArrowsPushThePlayerAndStopEachOther()
    {
        // The two arrows, at yaw 0 and 180, push along x with force 1 up to maxSpeed 2, and each
        // names the other as otherDirection.
        GameObject player = Body("Player", "Player");
        player.AddComponent<Gravity>();
        Limbs(player);
        NewMove Arrow(float yaw)
        {
            NewMove arrow = Add<NewMove>("Arrow" + yaw);
            arrow.player = player.GetComponent<Rigidbody>();
            arrow.direction = new Vector3(0, yaw, 0);
            arrow.force = 1;
            arrow.maxSpeed = 2;
            return arrow;
        }
        NewMove right = Arrow(0), left = Arrow(180);
        right.otherDirection = left.gameObject;
        left.otherDirection = right.gameObject;
        // OnMouseDown is the message a tap on the arrow sends. The right arrow brings the body to
        // +2 within 5 frames.
        right.gameObject.SendMessage("OnMouseDown");
        Frames(5);
        Assert.Equal(2, player.GetComponent<Rigidbody>().velocity.x, 3);
        // Pressing left clears right's clicking flag at once, and 10 frames later the body runs at
        // -2.
        left.gameObject.SendMessage("OnMouseDown");
        Assert.False(right.clicking);
        Frames(10);
        Assert.Equal(-2, player.GetComponent<Rigidbody>().velocity.x, 3);
    }

    [Fact]
    public void G2_TopDownButtonsFireButtonAndGravityButton()
    {
        Make("Level1", "Level");
        PlayerStats player = Player();
        player.notAPlayer = true;
        Rigidbody body = player.GetComponent<Rigidbody>();
        // With a gravity strength of 0, only the buttons move the body.
        player.GetComponent<Gravity>().strengh = 0;
        moveGlobal left = Add<moveGlobal>("Left");
        left.player = body;
        left.movement = new Vector3(-1, 0, 0);
        left.direction = "Left";
        // Holding the Left button gives -5 on x, and releasing it returns the velocity to 0. A tap
        // instead shifts the position by -0.2 within one frame.
        HeldButtons.Add("Left");
        Frame();
        Assert.Equal(-5, body.velocity.x);
        HeldButtons.Clear();
        Frame();
        Assert.Equal(0, body.velocity.x);
        left.gameObject.SendMessage("OnMouseDown");
        Frame();
        Assert.Equal(-0.2f, player.transform.position.x, 3);

        // A tap on FireButton shoots at once. A tap on ChangeGravity flips the player's gravity to
        // +1 and turns it over.
        Add<FireButton>("FireButton").player = player.gameObject;
        GameObject.Find("FireButton").SendMessage("OnMouseDown");
        Assert.NotNull(GameObject.Find("Shot(Clone)"));
        Add<ChangeGravity>("GravityButton").player = player.gameObject;
        GameObject.Find("GravityButton").SendMessage("OnMouseDown");
        Assert.Equal((1f, true), (player.GetComponent<Gravity>().gravityForThisObject.y, player.transform.up.y < -0.99f));
    }

    [Fact]
    public void G3_GravityPullsAndGravityChangerFlipsEveryIntervalSignallingItsEnemy()
    {
        // Strength 10 over 0.5 s gives -5 on y, 10 × 0.5 = 5, whatever the mass of 2, so the pull
        // acts as an acceleration.
        GameObject ball = Body("Ball");
        ball.GetComponent<Rigidbody>().mass = 2;
        Gravity pull = ball.AddComponent<Gravity>();
        pull.gravityForThisObject = new Vector3(0, -1, 0);
        pull.strengh = 10;
        Frame(0.5f);
        Assert.Equal(-5, ball.GetComponent<Rigidbody>().velocity.y, 3);

        Make("Level1", "Level");
        GameObject shooter = Body("Shooter");
        shooter.AddComponent<Fire>();
        ShootAnimation swing = shooter.AddComponent<ShootAnimation>();
        swing.hand = Make("Hand", parent: shooter);
        Limbs(shooter);
        GravityChanger changer = Body("Changer").AddComponent<GravityChanger>();
        // With interval 1, the strength is still 9.8 at 0.25 s. By 0.5 s it is -9.8, the changer
        // is upside down and the signalled shooter's swing has started.
        changer.interval = 1;
        changer.rotate = true;
        changer.enemyToSignal = shooter;
        Frame(0.25f);
        Assert.Equal(9.8f, changer.strengh);
        Frame(0.25f);
        Assert.Equal((-9.8f, true, true), (changer.strengh, changer.transform.up.y < -0.99f, swing.active));
    }

    [Fact]
    public void G3_ForceChangeGravityFlipsOnceASecondAndSmartGravityOpposesThePlayer()
    {
        GameObject player = Body("Player", "Player");
        Gravity pull = player.AddComponent<Gravity>();
        pull.gravityForThisObject = new Vector3(0, -1, 0);
        MainCamera(player);
        GameObject pad = Body("Pad");
        ForceChangeGravity force = pad.AddComponent<ForceChangeGravity>();
        // At 0.5 s the pad shows InactiveColor (white, red 1) and a touch leaves gravity at -1. By
        // 1.1 s it shows ActiveColor (cyan, red 0), and the next touch flips the player to +1 and
        // turns it over.
        force.ActiveColor = Color.cyan;
        force.InactiveColor = Color.white;
        SmartGravityChange enemy = Body("Enemy", "Enemy").AddComponent<SmartGravityChange>();
        enemy.direction = new Vector3(0, 1, 0);
        enemy.rotate = true;
        GravityChanger changer = Body("Changer").AddComponent<GravityChanger>();
        changer.interval = 4;
        Frame(0.5f);
        Assert.Equal(1, pad.GetComponent<Renderer>().materials[0].color.r);
        pad.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Equal(-1, pull.gravityForThisObject.y);
        Frame(0.6f);
        // After the player's flip, SmartGravityChange's strength goes from 9.8 to -9.8 and the
        // enemy turns over.
        Assert.Equal((0f, 9.8f), (pad.GetComponent<Renderer>().materials[0].color.r, enemy.strengh));
        pad.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        pad.SendMessage("OnTriggerEnter", changer.GetComponent<Collider>());
        Assert.Equal((1f, true), (pull.gravityForThisObject.y, player.transform.up.y < -0.99f));
        Frame(1.1f);
        Assert.Equal((-9.8f, true), (enemy.strengh, enemy.transform.up.y < -0.99f));
        pad.SendMessage("OnTriggerEnter", changer.GetComponent<Collider>());
        Assert.Equal(4, changer.count);
    }

    [Fact]
    public void G4_FireSpawnsAtItsMirroredOffsetWithItsGravityAndWaitsToRecharge()
    {
        Make("Level1", "Level");
        GameObject gun = Body("Gun");
        // From a gun at x 3 with offset (-1, 2, 0), the shot appears at (4, -2, 0), with both
        // offset components negated. The second shoot in the same frame is refused by the 0.5 s
        // recharge, so only one shot exists.
        gun.transform.position = new Vector3(3, 0, 0);
        Fire fire = gun.AddComponent<Fire>();
        fire.shot = Shot(template: true).gameObject;
        fire.offset = new Vector3(-1, 2, 0);
        fire.gravity = new Vector3(0, -1, 0);
        fire.rechargeTime = 0.5f;
        FireIndicator indicator = gun.AddComponent<FireIndicator>();
        indicator.On = Color.white;
        gun.GetComponent<Renderer>().materials = new[] { new Material(), new Material() };
        EnemyStats stats = gun.AddComponent<EnemyStats>();
        (stats.health, stats.materialNumber) = (1, 1);
        Frame();
        fire.shoot();
        fire.shoot();
        GameObject[] shots = GameObject.FindGameObjectsWithTag("PlayerShot");
        Assert.Equal((1, new Vector3(4, -2, 0), -1f), (shots.Length, shots[0].transform.position, shots[0].GetComponent<Gravity>().gravityForThisObject.y));
        // After 30 frames (0.6 s), the red channel of material 0 reads 0.8.
        Frames(30);
        Assert.Equal(0.8f, gun.GetComponent<Renderer>().materials[0].color.r, 3);

        // Turned 180° about y, the x offset flips back, so the forced enemy shot, tagged Enemy,
        // appears at x 3 - 1 = 2.
        gun.transform.localEulerAngles = new Vector3(0, 180, 0);
        (fire.ForceEnemyShot, fire.rechargeValue) = (true, 0);
        fire.shoot();
        GameObject enemyShot = GameObject.FindGameObjectWithTag("Enemy");
        Assert.Equal(2, enemyShot.transform.position.x, 3);
        // With FireChild set, the gun then has exactly one MoveProjectile among its children.
        fire.FireChild = true;
        fire.rechargeValue = 0;
        fire.shoot();
        Assert.Single(gun.transform.GetComponentsInChildren<MoveProjectile>());
    }

    [Fact]
    public void G4_MoveProjectileEndsAtItsLifespanOrRangeAndScalesEnemyDamage()
    {
        // On Difficulty 2 an enemy shot's damage of 2 becomes 3, while IgnoreDifficulty keeps it
        // at 2.
        SetInt("Difficulty", 2);
        MoveProjectile Flying(float lifespan, float range)
        {
            MoveProjectile shot = Shot();
            shot.damageOnly = false;
            shot.lifespan = lifespan;
            shot.range = range;
            return shot;
        }
        // After 7 frames (0.14 s) at speed 10, the range-1 shot has covered 1.4 and is destroyed,
        // while the 0.5 s shot still lives. Twenty more frames, 0.54 s in all, end it.
        MoveProjectile brief = Flying(0.5f, 100), near = Flying(100, 1);
        MoveProjectile enemy = Shot("Enemy", 2), steady = Shot("Enemy", 2);
        steady.IgnoreDifficulty = true;
        Frames(7);
        Assert.Equal((true, true, 3f, 2f), (brief != null, near == null, enemy.damage, steady.damage));
        Frames(20);
        Assert.True(brief == null);

        MoveProjectile touching = Shot();
        touching.destroyOnTouch = true;
        touching.particleOnDeath = Make("Spark");
        // destroyOnTouch ignores hits from Enemy and Player objects. A hit from an untagged wall
        // destroys the shot and spawns a copy of particleOnDeath.
        Hit(touching, Body("Pickle", "Enemy"));
        Hit(touching, Body("Hero", "Player"));
        Frame();
        Assert.True(touching != null);
        Hit(touching, Body("Wall"));
        Frame();
        Assert.Equal((true, true), (touching == null, GameObject.Find("Spark(Clone)") != null));
    }

    /// <summary>
    /// The short 0.1 s immunity lets tests land two hits in one moment and then wait it out.
    /// </summary>
    static EnemyStats Enemy(string name, float health)
    {
        EnemyStats enemy = Body(name, "Enemy").AddComponent<EnemyStats>();
        enemy.health = health;
        enemy.invincabilityTime = 0.1f;
        enemy.invColor = Color.white;
        return enemy;
    }

    [Fact]
    public void G5_ShotsWearAnEnemyDownThroughItsImmunityAndItsDeathIsCounted()
    {
        SetInt("Difficulty", 2);
        MainCamera();
        Image bar = Find<Image>("LifebarE");
        bar.color = new Color(1, 0, 0);
        EnemyStats pickle = Enemy("Pickle", 2);
        Frame();
        MoveProjectile shot = Shot();
        shot.destroyOnHit = true;
        // Two hits arrive in the same moment, the first from a destroyOnHit shot. After the frame,
        // that shot is gone, the bar's green has gone to 1, the enemy's material flashes, and
        // health still reads 2.
        Hit(pickle, shot.gameObject);
        Hit(pickle, Shot().gameObject);
        Assert.Equal(1, bar.color.g);
        Frame();
        // The background bar is twice the health wide: 2 × 2 = 4.
        Assert.Equal((2f, true, 4f, 1f), (pickle.health, shot == null, Find<Image>("LifebarEBG").rectTransform.sizeDelta.x, pickle.GetComponent<Renderer>().materials[0].color.g));
        Frames(20);
        Assert.True(bar.color.g < 0.9f);
        // After the immunity, a 2-damage shot destroys the enemy, and the kill counts as KillCount
        // 1 and Achievement0 1.
        Hit(pickle, Shot(damage: 2).gameObject);
        Frame();
        Assert.True(pickle == null);
        AssertPrefs(("KillCount", 1), ("Achievement0", 1));
    }

    [Fact]
    public void G5_WallsPiercingShotsHealersAndTheWaysAnEnemyDies()
    {
        GameObject camera = MainCamera();
        SetInt("Difficulty", 1);
        // With Shout on, the camera's AudioSource ends up at the voiceover volume of 0.3.
        SetInt("Shout", 1);
        SetFloat("VoiceoverVolume", 0.3f);
        AddAsset("Ah", new AudioClip());
        EnemyStats wall = Enemy("Pickle Wall", 5), shield = Enemy("HoloShield", 5), armoured = Enemy("Armoured", 3);
        EnemyStats healer = Enemy("Healer", 1), dummy = Enemy("Dummy", 1), healed = Enemy("Healed", 2);
        wall.indestructible = shield.indestructible = dummy.RestartOnDeath = true;
        healer.pickleWall = dummy.pickleWall = wall.gameObject;
        Heal heal = Add<Heal>("Healing");
        heal.amount = 1;
        Frame();
        Hit(shield, Shot().gameObject);
        Hit(wall, Shot().gameObject);
        // Hitting the indestructible HoloShield counts in HoloShieldsAttacked and leaves its
        // health at 5.
        Assert.Equal((1, 5f), (Pref("HoloShieldsAttacked"), shield.health));
        Hit(armoured, Shot().gameObject);
        MoveProjectile piercing = Shot();
        piercing.ignoreInvincible = true;
        // The plain shot and the piercing one each take 1 from Armoured, leaving 1; the piercing
        // shot, which ignores the immunity, has its damage used up to 0.
        Hit(armoured, piercing.gameObject);
        Assert.Equal((1f, 0f), (armoured.health, piercing.damage));
        Hit(healer, Shot().gameObject);
        Hit(dummy, Shot().gameObject);
        // Healing 1.5 by 1 is capped at maxHealth: the result is 2, not 2.5.
        healed.health = 1.5f;
        heal.gameObject.SendMessage("OnTriggerEnter", healed.GetComponent<Collider>());
        Frames(2, 0.25f);
        AssertPrefs(("KillCount", 1), ("HealerKillCount", 1));
        // The dummy killed with RestartOnDeath gets a Fade that carries restartOnDeath.
        Assert.Equal((3f, 0.3f, true, 2f, 2f), (wall.health, camera.GetComponent<AudioSource>().volume, dummy.GetComponent<Fade>().restartOnDeath, healed.health, healed.maxHealth));
    }

    [Fact]
    public void G5_AWinEnemysDeathSlowsTimeFadesItAndWins()
    {
        PlayerStats player = Level();
        EnemyStats boss = Enemy("Boss", 1);
        boss.gameObject.AddComponent<Win>().nextLevel = 3;
        Frame();
        // Killing an enemy that has a Win component sets timeScale to 0.2 and disables the player
        // at once.
        Hit(boss, Shot(damage: 2).gameObject);
        Frame();
        Assert.Equal((0.2f, false, true), (Time.timeScale, player.enabled, boss == null));
        // After 20 frames of 0.25 s, time is back to 1, Level is stored as 3, and SceneLoader has
        // Level3.
        Frames(20, 0.25f);
        Assert.Equal((1f, 3, "Level3"), (Time.timeScale, Pref("Level"), SceneLoader.SceneToLoad));
    }

    [Fact]
    public void G6_AnEnemyShotHurtsKnocksBackAndFlashesThenImmunityHolds()
    {
        PlayerStats player = Level(maxSpeed: 2);
        Image bar = Find<Image>("LifebarP");
        bar.color = bar.GetComponent<Lifebar>().BaseColor = new Color(1, 0, 0);
        // A 3-damage EnemyShot takes health from 10 to 7, sets the x velocity to -16 and turns the
        // bar's green to 1.
        Hit(player, Shot("EnemyShot", 3).gameObject, "OnCollisionStay");
        Assert.Equal((7f, -16f, 1f), (player.health, player.GetComponent<Rigidbody>().velocity.x, bar.color.g));
        // A second hit during the 1 s immunity changes nothing. Meanwhile the material shows
        // invColor's blue of 0.5, and the bar width is 7 × 2 = 14.
        Hit(player, Shot("EnemyShot", 3).gameObject, "OnCollisionStay");
        Frame();
        Assert.Equal((7f, 0.5f, 14f), (player.health, player.GetComponent<Renderer>().materials[0].color.b, bar.rectTransform.sizeDelta.x));
        Frames(50);
        Hit(player, Shot("Damager", 3).gameObject, "OnCollisionStay");
        Frames(51);
        player.NoDamage = true;
        player.gameObject.SendMessage("OnTriggerStay", Shot("Damager", 3).GetComponent<Collider>());
        // Health ends at 4, three below the 7 left by the first hit, so only one of the two
        // Damager hits counted.
        Assert.Equal(4, player.health);
    }

    [Fact]
    public void G6_DeathFadesForARestartAndCountsUnlessTheCheatHolds()
    {
        PlayerStats player = Level();
        // While Cheater holds this value, a zero-health player gets no Fade. Once it is cleared,
        // the player fades with SmartRestartOnDeath, the level root is renamed DestroyMe, and the
        // death is counted.
        SetString("Cheater", "78ddF3298VFFD@@fhf^d290");
        player.health = 0;
        Frame();
        Assert.Null(player.GetComponent<Fade>());
        SetString("Cheater", "");
        Frames(2);
        Assert.Equal((true, "DestroyMe"), (player.GetComponent<Fade>().SmartRestartOnDeath, GameObject.FindGameObjectWithTag("Level").name));
        AssertPrefs(("DeathCount", 1), ("Achievement3", 1));
    }

    [Fact]
    public void G6_IceSlowsToHalfSpeedThenDrainsHealthAndMarksOnlyTheFreezingDeath()
    {
        PlayerStats player = Level(maxSpeed: 2, playerNumber: 2);
        GameObject ice = Body("Icicle", "Ice");
        ice.AddComponent<SlowOnTouch>().SlowFactor = 0.5f;
        NewerMove move = Find<NewerMove>("Main Camera");
        void Touch() => player.gameObject.SendMessage("OnTriggerStay", ice.GetComponent<Collider>());
        Frame(0.25f);
        Touch();
        // A touch after 0.25 s multiplies the speed cap by 0.5^0.25: 2 × 0.84 ≈ 1.68. The loop
        // keeps touching until health changes. By then the cap has reached 1, half of 2, and
        // health has dropped by only 0.25.
        Assert.Equal(2 * Mathf.Pow(0.5f, 0.25f), move.maxSpeed, 3);
        for (int i = 0; i < 10 && player.health == 10; i++)
        {
            Frame(0.25f);
            Touch();
        }
        Assert.Equal((1f, 9.75f), (move.maxSpeed, player.health));
        // A touch when health is already below zero is not counted as a freezing death. A touch
        // that takes 0.2 below zero is counted.
        player.health = -1;
        Touch();
        Assert.Equal(0, Pref("KilledByFreezer"));
        player.health = 0.2f;
        Touch();
        Assert.Equal(1, Pref("KilledByFreezer"));
        MoveProjectile shot = Shot("EnemyShot");
        // A destroyOnHit enemy shot is gone one frame after it hits the player.
        shot.destroyOnHit = true;
        Hit(player, shot.gameObject, "OnCollisionStay");
        Frame();
        Assert.True(shot == null);
    }

    [Fact]
    public void G6_HealOnTouchAndAFriendWithoutControlsStillDies()
    {
        PlayerStats player = Level();
        player.health = 5;
        HealOnTouch heart = Body("Heart").AddComponent<HealOnTouch>();
        heart.healAmount = 3;
        // The heart adds 3 to a health of 5 and destroys itself. A notAPlayer PlayerStats with no
        // controls still gets a Fade within one frame.
        heart.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        PlayerStats friend = Body("Friend").AddComponent<PlayerStats>();
        friend.notAPlayer = true;
        Frame();
        Assert.Equal((8f, true, true), (player.health, heart == null, friend.GetComponent<Fade>() != null));
    }

    [Fact]
    public void G7_APlayersFadeRestoresTheMarkedLevelFromResources()
    {
        SceneManager.LoadScene("Level1");
        Frame();
        GameObject prefab = Make("Level1", "Level");
        Make("Pickle", parent: prefab);
        // The active scene is Level1, and the prefab is registered under Levels\Level1 for the
        // fade to rebuild the level from.
        AddAsset("Levels\\Level1", prefab);
        GameObject old = Make("OldPickle", parent: Make("DestroyMe", "Level"));
        Fade fade = Body("Player", "Player").AddComponent<Fade>();
        fade.speed = 10;
        fade.SmartRestartOnDeath = fade.makeTransperent = fade.expand = true;
        fade.expandSpeed = 2;
        // Speed 10 over 0.05 s takes alpha to 0.5, and expandSpeed 2 takes the scale to 1 + 2 ×
        // 0.05 = 1.1. The material switches to transparent rendering (queue 3000, _ALPHABLEND_ON).
        Frame(0.05f);
        Material material = fade.GetComponent<Renderer>().materials[0];
        Assert.Equal((0.5f, 3000, true, 1.1f), (material.color.a, material.renderQueue, material.IsKeywordEnabled("_ALPHABLEND_ON"), fade.transform.localScale.x));
        // The next 0.05 s completes the fade: the DestroyMe level is gone and a fresh Level1 with
        // its Pickle child is in place. One more frame removes the Fade.
        Frame(0.05f);
        Assert.Equal((true, "Level1", true), (old == null, GameObject.FindGameObjectWithTag("Level").name, GameObject.Find("Pickle") != null));
        Frame();
        Assert.True(fade == null);
    }

    [Fact]
    public void G7_WinsAreCountedOnDeathAndPvPResetRestoresTheSettings()
    {
        SetInt("NumberOfPlayers", 1);
        SetInt("Difficulty", 2);
        SetInt("Player1Wins", 3);
        int loads = 0;
        // Every PVP1 load builds a camera with PvPReset. The first load switches to two players
        // and Difficulty 1 and zeroes Player1Wins. When the boss's Win later moves on to Level4,
        // the earlier player count and difficulty are back.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "PVP1") return;
            loads++;
            GameObject camera = Inactive("Main Camera");
            camera.AddComponent<CheckpointController>().DontAffectPos = true;
            camera.AddComponent<PvPReset>();
            camera.SetActive(true);
        };
        SceneManager.LoadScene("PVP1");
        Frame();
        AssertPrefs(("NumberOfPlayers", 2), ("Difficulty", 1), ("Player1Wins", 0));

        Fade Dying(string name)
        {
            Fade dying = Body(name).AddComponent<Fade>();
            // At speed 100 the fade finishes within one 0.02 s frame.
            dying.speed = 100;
            return dying;
        }
        // Player1 dying with SmartRestartOnDeath gives player 2 a win and reloads PVP1. Player2
        // dying with restartOnDeath gives player 1 a win and reloads again.
        Dying("Player1").SmartRestartOnDeath = true;
        Frame();
        Assert.Equal((1, 2), (Pref("Player2Wins"), loads));
        Dying("Player2").restartOnDeath = true;
        Frame();
        Assert.Equal((1, 3), (Pref("Player1Wins"), loads));
        Fade boss = Dying("Boss");
        boss.restartOnDeath = true;
        boss.gameObject.AddComponent<Win>().nextLevel = 4;
        Frame();
        Assert.Equal("Level4", SceneLoader.SceneToLoad);
        AssertPrefs(("Player1Wins", 1), ("NumberOfPlayers", 1), ("Difficulty", 2));
    }
}
