/*
 * Drives the enemy, boss, rail, portal and level-building scripts through the stub engine. Each
 * test builds objects with the EngineTest helpers, steps frames of set lengths and checks
 * positions, angles, speeds, counts, flags and stats against numbers traced from its setup.
 * Scripted contacts are sent with SendMessage, because nothing detects them. Gun and Rail give
 * several tests their shooters and rail spikes, and Count tallies objects by tag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Engine;
using static UnityEngine.PlayerPrefs;

public class EnemyTests : EngineTest
{
    /// <summary>
    /// Returns the Fire of a new body, its shot set to a damage-only projectile template tagged
    /// shotTag; the counts of 0 before any firing show the template itself is not among the tagged
    /// objects found.
    /// </summary>
    static Fire Gun(string name, string shotTag)
    {
        Fire fire = Body(name).AddComponent<Fire>();
        MoveProjectile shot = Shot(shotTag, template: true);
        shot.damageOnly = true;
        fire.shot = shot.gameObject;
        return fire;
    }

    /// <summary>
    /// Number of objects FindGameObjectsWithTag returns for the tag, used to tally fired shots,
    /// markers, level parts and sheep.
    /// </summary>
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    [Fact]
    public void G8_MultiPhaseBossCyclesItsPhasePatternsAndEnemyStatsMovesItToTheNextPhase()
    {
        SetInt("Difficulty", 1);
        MainCamera();
        // Kept so the test can check, after the phase change, that this next lifebar has shrunk to
        // width 0.
        Image nextBar = Add<Image>("LifebarEBBG");
        GameObject boss = Body("Boss", "Enemy");
        DegreeBasedFire swing = boss.AddComponent<DegreeBasedFire>();
        swing.Places = new List<float>();
        MultiPhaseBoss phases = boss.AddComponent<MultiPhaseBoss>();
        phases.Shooter = boss;
        phases.Rate = 1;
        // Each pattern holds one place equal to its index, so the places appended to swing record
        // which pattern ran: 0, 1, 0 in the first phase and 2, 3, 2 after it.
        phases.Phases = new DegreeBasedFire[4];
        for (int i = 0; i < 4; i++)
        {
            phases.Phases[i] = Inactive("Pattern" + i).AddComponent<DegreeBasedFire>();
            phases.Phases[i].Places = new List<float> { i };
        }
        EnemyStats stats = boss.AddComponent<EnemyStats>();
        stats.MultiPhase = true;
        stats.health = 2;
        // After a starting frame and two frames of 1 at Rate 1, the expected places 0, 1, 0 show
        // the first phase alternating its two patterns, with the swing left readying.
        Frame();
        Frame(1);
        Frame(1);
        Assert.Equal(new List<float> { 0, 1, 0 }, swing.Places);
        Assert.True(swing.Readying);

        // With MultiPhase set, zero health moves the boss on rather than ending it: Phase becomes
        // 2, health refills to its starting 2, LifebarE's red channel reads 1 and the next bar's
        // width is 0.
        stats.health = 0;
        Frame();
        Assert.Equal(2, phases.Phase);
        Assert.Equal(2, stats.health);
        Assert.Equal(1, Find<Image>("LifebarE").color.r);
        Assert.Equal(0, nextBar.rectTransform.sizeDelta.x);
        Frames(3, 1);
        Assert.Equal(new List<float> { 0, 1, 0, 2, 3, 2 }, swing.Places);
        // A second drop to zero ends the boss: the EnemyStats component is expected to compare
        // equal to null.
        stats.health = 0;
        Frame();
        Assert.True(stats == null);
    }

    [Fact]
    public void G8_DegreeAndRotationBasedFireShootOnceAtEachPlaceOrBand()
    {
        Make("Level1", "Level");
        // Makes a gun that also swings at Speed 90 about z, or about x when xAxis is set, already
        // readying, with its places and the Fire's shot template.
        DegreeBasedFire Swing(string shotTag, bool xAxis, params float[] places)
        {
            DegreeBasedFire swing = Gun(shotTag, shotTag).gameObject.AddComponent<DegreeBasedFire>();
            swing.Speed = 90;
            swing.XAxis = xAxis;
            swing.Readying = true;
            swing.Places = new List<float>(places);
            swing.Shot = swing.GetComponent<Fire>().shot;
            return swing;
        }
        DegreeBasedFire z = Swing("ZShot", false, -60, -30), x = Swing("XShot", true, -45);
        Fire turret = Gun("Turret", "YShot");
        Rotate spin = turret.gameObject.AddComponent<Rotate>();
        spin.speed = new Vector3(0, 40, 0);
        RotationBasedFire bands = turret.gameObject.AddComponent<RotationBasedFire>();
        bands.Base = spin;
        bands.Interval = 30;
        // At 2.5 in all, the turret has spun 40 × 2.5 = 100 degrees, crossing its 30-degree bands
        // at 30, 60 and 90 for 3 YShots; the swings fire once per place, 2 ZShots and 1 XShot,
        // leaving z.Places empty.
        Frames(5, 0.25f);
        Assert.Equal(270, z.transform.localEulerAngles.z, 3);
        Assert.Equal(0, Count("ZShot"));
        Frames(5, 0.25f);
        Assert.Equal(2, Count("ZShot"));
        Assert.Equal(1, Count("XShot"));
        Assert.Equal(3, Count("YShot"));
        Assert.Empty(z.Places);
    }

    [Fact]
    public void G8_MultiPhaseBossAltPlaysEachPartsAnimationAndFiresOnItsStep()
    {
        SetInt("Difficulty", 1);
        Make("Level1", "Level");
        MainCamera();
        Add<Image>("LifebarEBBG");
        // Each arm moves from local x 1 to 2 and turns to 90 about z over two steps of 0.5; only
        // arms[0] starts active, and MinPhase 9 keeps every part except part 1, set to 1 below,
        // from firing here.
        AdvancedAnimation[] arms = new AdvancedAnimation[6];
        GameObject[] parts = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            arms[i] = Add<AdvancedAnimation>("Arm" + i);
            arms[i].Positions = new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0) };
            arms[i].Rotations = new[] { Vector3.zero, new Vector3(0, 0, 90) };
            arms[i].Seconds = new[] { 0.5f, 0.5f };
            parts[i] = Gun("Part" + i, "BossShot").gameObject;
            parts[i].AddComponent<EnemyFireAI>().MinPhase = 9;
        }
        arms[0].Active = true;
        MultiPhaseBossAlt boss = Body("Boss", "Enemy").AddComponent<MultiPhaseBossAlt>();
        boss.Phases = parts;
        boss.PhaseAnimations = arms;
        boss.AmountInPhase = 3;
        foreach (GameObject part in parts) part.GetComponent<EnemyFireAI>().boss = boss;
        EnemyStats stats = boss.gameObject.AddComponent<EnemyStats>();
        stats.MultiPhaseAlt = true;
        stats.health = 1;
        EnemyFireAI ai = parts[1].GetComponent<EnemyFireAI>();
        ai.noAnimation = true;
        ai.AnimationBased = arms[1];
        ai.SpecificStep = 1;
        ai.MinPhase = 1;
        parts[1].GetComponent<Fire>().rechargeTime = 10;
        // At 0.25 the arm is halfway through its first 0.5 step toward x 1, so x is 0.5; four more
        // frames finish both steps at 1.0, leaving it inactive at (2,0,0) turned 90.
        Frame(0.25f);
        Assert.Equal(0.5f, arms[0].transform.localPosition.x, 3);
        Frames(4, 0.25f);
        Assert.False(arms[0].Active);
        Assert.Equal(new Vector3(2, 0, 0), arms[0].transform.localPosition);
        Assert.Equal(90, arms[0].transform.localEulerAngles.z, 3);
        // The intro leaves part 1 active and part 0 not; part 1 then fires once on step 1 of arm
        // 1, and its rechargeTime of 10 holds off a second shot.
        Assert.True(parts[1].activeSelf);
        Assert.False(parts[0].activeSelf);
        Assert.Equal(0, Count("BossShot"));
        Frames(2, 0.25f);
        Assert.Equal(1, Count("BossShot"));
        Frames(6, 0.25f);
        Assert.True(parts[0].activeSelf);

        // With MultiPhaseAlt set, zero health refills health to 1, and five frames later part 0 is
        // off and arms[4], in the second group of three, is animating.
        stats.health = 0;
        Frames(5, 0.25f);
        Assert.Equal(1, stats.health);
        Assert.False(parts[0].activeSelf);
        Assert.True(arms[4].Active);
    }

    [Fact]
    public void G9_SmartPickleChargesWhileItsSightSeesThePlayerAndArmourWidensIt()
    {
        // move.speed is expected to go from 2 to 6, matching 2 times SpeedIncrease 3, while a
        // sight reports the player, with LookAtPlayer on and ChangeDirection off; twelve frames
        // without a report bring it back to 2.
        GameObject player = Body("Player", "Player");
        MainCamera(player);
        Sight small = Add<Sight>("SightSmall"), large = Add<Sight>("SightLarge");
        GameObject pickle = Body("Pickle", "Enemy");
        MoveProjectile move = pickle.AddComponent<MoveProjectile>();
        move.speed = 2;
        move.lifespan = move.range = 100;
        pickle.AddComponent<EnemyStats>().health = 5;
        pickle.AddComponent<LookAtPlayer>();
        pickle.AddComponent<ChangeDirection>();
        SmartPickleMove smart = pickle.AddComponent<SmartPickleMove>();
        smart.SightSmall = small.gameObject;
        smart.SightLarge = large.gameObject;
        smart.SpeedIncrease = 3;
        EnemyStats armour = Body("Armour", "Enemy").AddComponent<EnemyStats>();
        armour.health = 5;
        smart.Armor = new[] { armour.gameObject };
        // Sends one OnTriggerStay to the sight with the player's collider, as the host would
        // deliver a contact.
        void See(Sight sight) => sight.gameObject.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
        Frame();
        Assert.Equal(2, move.speed);
        See(small);
        Frame();
        Assert.Equal(6, move.speed);
        Assert.True(pickle.GetComponent<LookAtPlayer>().enabled);
        Assert.False(pickle.GetComponent<ChangeDirection>().enabled);
        Frames(12);
        Assert.Equal(2, move.speed);
        // A report from the large sight alone leaves the speed at 2; the same report counts once
        // the armour's invincible is set to 1, which is how the test shows armour widening the
        // sight.
        See(large);
        Frame();
        Assert.Equal(2, move.speed);
        See(large);
        armour.invincible = 1;
        Frame();
        Assert.Equal(6, move.speed);
    }

    [Fact]
    public void G9_LookAtFollowChangeDirectionAndFlipOnEdgeTurnByThePlayersSide()
    {
        Make("Level1", "Level");
        GameObject player = Make("Player", "Player");
        player.transform.position = new Vector3(5, 0, 0);
        MainCamera(player);
        LookAtPlayer look = Add<LookAtPlayer>("Looker");
        look.MarginOfError = 1;
        Fire aim = Add<Fire>("Turret");
        aim.gameObject.AddComponent<FollowPlayer>().YOnly = true;
        // Player at x 5: the looker turns to y 180 and the turret's gravity y is -1 with the
        // player level. At x -0.5, within MarginOfError 1, the looker stays at 180 while the
        // player's y of 5 flips gravity to 1. At x -5 the looker turns back to 0.
        Frame();
        Assert.Equal(180, look.transform.localEulerAngles.y, 3);
        Assert.Equal(-1, aim.gravity.y);
        player.transform.position = new Vector3(-0.5f, 5, 0);
        Frame();
        Assert.Equal(180, look.transform.localEulerAngles.y, 3);
        Assert.Equal(1, aim.gravity.y);
        player.transform.position = new Vector3(-5, 0, 0);
        Frame();
        Assert.Equal(0, look.transform.localEulerAngles.y, 3);

        ChangeDirection walker = Add<ChangeDirection>("Walker");
        walker.boundryL = -5;
        walker.boundryR = 5;
        walker.transform.position = new Vector3(-6, 0, 0);
        FlipOnEdge edge = Add<FlipOnEdge>("Edge");
        edge.FullBody = walker.gameObject;
        edge.Min = -4;
        edge.Max = 4;
        // Past the left boundary (x -6 < -5) the walker faces 180, and past the right (6 > 5) it
        // faces 0; FlipOnEdge's Min and Max of -4 and 4 are crossed as well.
        Frame();
        Assert.Equal(180, walker.transform.localEulerAngles.y, 3);
        walker.transform.position = new Vector3(6, 0, 0);
        Frame();
        Assert.Equal(0, walker.transform.localEulerAngles.y, 3);
    }

    /// <summary>
    /// An empty object at (x, y, 0), used as a rail point.
    /// </summary>
    static Transform Point(float x, float y)
    {
        Transform point = Make("Point").transform;
        point.position = new Vector3(x, y, 0);
        return point;
    }

    /// <summary>
    /// Exact rails get Speed 2 and velocity rails 4, the values the rail tests' numbers are traced
    /// from.
    /// </summary>
    static RailSpike Rail(bool exact, params Transform[] points)
    {
        RailSpike spike = Body("Spike").AddComponent<RailSpike>();
        spike.RailParts = new List<Transform>(points);
        spike.ExactMode = exact;
        spike.Speed = exact ? 2 : 4;
        return spike;
    }

    [Fact]
    public void G10_ExactRailTakesOneOverSpeedASegmentReversingAtTheEndsOrLooping()
    {
        RailSpike back = Rail(true, Point(0, 0), Point(2, 0), Point(2, 2), Point(0, 2));
        RailSpike loop = Rail(true, Point(0, 0), Point(2, 0), Point(2, 2), Point(0, 2));
        loop.LoopMode = true;
        Frame(0.25f);
        Assert.Equal(new Vector3(1, 0, 0), back.transform.position);
        Frames(5, 0.25f);
        Assert.Equal(new Vector3(0, 2, 0), back.transform.position);
        Frame(0.25f);
        Assert.Equal(new Vector3(1, 2, 0), back.transform.position);
        Assert.Equal(new Vector3(1, 1, 0), loop.transform.position);
    }

    [Fact]
    public void G10_VelocityRailHeadsForTheNextPointAndStepsOnPassingIt()
    {
        RailSpike spike = Rail(false, Point(0, 0), Point(4, 0), Point(8, 3)), vertical = Rail(false, Point(0, 0), Point(0, 4));
        // At speed 4 toward (4,0) the velocity is (4,0,0). Past that point the spike heads for
        // (8,3), whose offset (4,3) has length 5, so the velocity is (4,3)/5 × 4 = (3.2,2.4) and
        // NextPart is 2. The two-point vertical rail is expected heading back down at y -4.
        Frame(0.25f);
        Assert.Equal(new Vector3(4, 0, 0), spike.GetComponent<Rigidbody>().velocity);
        Frames(5, 0.25f);
        Assert.Equal(new Vector3(3.2f, 2.4f, 0), spike.GetComponent<Rigidbody>().velocity);
        Assert.Equal(2, spike.NextPart);
        Assert.Equal(-4, vertical.GetComponent<Rigidbody>().velocity.y, 3);
    }

    [Fact]
    public void G10_TrackerRecordsThePlayerMarkSpawnsMarkersAndARailRunsOldestToNewest()
    {
        // The tracker samples every 0.25 and keeps 3 places. With the player standing at x 1 to 4,
        // Places holds the newest first, (4,3,2). A TrackPlayer rail built from them runs oldest
        // to newest, so RailParts[0] is at x 2 and RailParts[2] at x 4.
        GameObject player = Make("Player", "Player");
        MainCamera(player);
        PlayerTracker tracker = Add<PlayerTracker>("PlayerTracker");
        tracker.TrackRate = 0.25f;
        tracker.MemorySize = 3;
        tracker.Marker = Inactive("Marker", "Marker");
        Frame(0.01f);
        for (int x = 1; x <= 4; x++)
        {
            player.transform.position = new Vector3(x, 0, 0);
            Frame(0.25f);
        }
        Assert.Equal(new[] { new Vector3(4, 0, 0), new Vector3(3, 0, 0), new Vector3(2, 0, 0) }, tracker.Places);
        RailSpike spike = Rail(true);
        spike.TrackPlayer = true;
        Frame(0.01f);
        Assert.Equal(new Vector3(2, 0, 0), spike.RailParts[0].position);
        Assert.Equal(new Vector3(4, 0, 0), spike.RailParts[2].position);

        // Activating an object that has a MarkTracker stops tracking and leaves three Marker
        // objects, matching MemorySize.
        GameObject mark = Inactive("Mark");
        mark.AddComponent<MarkTracker>();
        mark.SetActive(true);
        Assert.False(tracker.Tracking);
        Assert.Equal(3, Count("Marker"));
    }

    [Fact]
    public void G11_APortalSendsToARandomOtherPortalThatRestsBriefly()
    {
        // The stone's contact leaves it at the origin, while the player's sends the player to
        // another portal's position. That portal then rests (Active false) and The Light reads
        // intensity 4. Touching a resting portal moves no one, and two frames of 0.25 make it
        // active again. Leaving a resting portal reactivates it at once.
        Add<PortalController>("PortalController").Portals = new List<GameObject>();
        Portal[] portals = new Portal[3];
        for (int i = 0; i < 3; i++)
        {
            portals[i] = Body("Portal" + i).AddComponent<Portal>();
            portals[i].transform.position = new Vector3(10 * i, 0, 0);
        }
        GameObject player = Body("Player", "Player"), stone = Body("Stone");
        Frame();
        portals[0].gameObject.SendMessage("OnCollisionEnter", new Collision(stone));
        Assert.Equal(Vector3.zero, stone.transform.position);
        portals[0].gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Portal arrival = System.Array.Find(portals, p => p.transform.position == player.transform.position);
        Assert.NotSame(portals[0], arrival);
        Assert.False(arrival.Active);
        Assert.Equal(4, Find<Light>("The Light").intensity);
        arrival.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.Equal(arrival.transform.position, player.transform.position);
        Frames(2, 0.25f);
        Assert.True(arrival.Active);
        arrival.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Portal next = System.Array.Find(portals, p => !p.Active);
        next.gameObject.SendMessage("OnCollisionExit", new Collision(player));
        Assert.True(next.Active);

        // TeleportOnTouch is expected to move Base Bounds to the player's x, with y and z at 0.
        Make("Base Bounds");
        Body("Exit").AddComponent<TeleportOnTouch>().gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.Equal(new Vector3(player.transform.position.x, 0, 0), GameObject.Find("Base Bounds").transform.position);
    }

    [Fact]
    public void G12_LevelPartsChainsAndClonesAreBuiltAsThePlayerAdvances()
    {
        // The player at x 3 still leaves one Part. Once AdditionalPlayer is set, a third Part is
        // expected at the helper's x 10 plus the offset (0,-1,0), giving (10,-1,0).
        GameObject player = Make("Player", "Player"), helper = Make("Player2");
        GameObject camera = MainCamera(player);
        GenerateRandomLevelParts parts = camera.AddComponent<GenerateRandomLevelParts>();
        parts.levelParts = new[] { Make("Part", "Part") };
        AddAsset("Part", parts.levelParts[0]);
        parts.offset = new Vector3(0, -1, 0);
        Frame();
        player.transform.position = new Vector3(3, 0, 0);
        Frame();
        Assert.Equal(1, Count("Part"));
        player.transform.position = new Vector3(5, 0, 0);
        Frame();
        parts.AdditionalPlayer = helper;
        helper.transform.position = new Vector3(10, 0, 0);
        Frame();
        Assert.Equal(new Vector3(10, -1, 0), GameObject.FindGameObjectsWithTag("Part")[2].transform.position);

        // Three links 2 apart end with Link3 at (0,6,0). Links carry no GenerateChain, and the
        // chain holds four transforms: its own and three links. RotateChain then turns the last
        // link 10 about its local z.
        GenerateChain chain = Add<GenerateChain>("Link");
        chain.Length = 3;
        chain.Distance = 2;
        chain.Degree = new Vector3(0, 0, 10);
        chain.Generate();
        Frame();
        Transform last = GameObject.Find("Link3").transform;
        Assert.Equal(new Vector3(0, 6, 0), last.position);
        Assert.Null(last.GetComponent<GenerateChain>());
        Assert.Equal(4, chain.GetComponentsInChildren<Transform>().Length);
        chain.RotateChain(chain.gameObject);
        Assert.Equal(10, last.localEulerAngles.z, 3);

        // Starting from one Sheep, four frames of 0.25 make 2 and four more make 3: one new sheep
        // per 1 of time.
        Add<Clone>("Sheep", "Sheep");
        Frames(4, 0.25f);
        Assert.Equal(2, Count("Sheep"));
        Frames(4, 0.25f);
        Assert.Equal(3, Count("Sheep"));
    }
}
