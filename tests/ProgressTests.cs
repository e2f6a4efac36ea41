/*
 * Drives the progression components through the EngineTest harness. Each test seeds PlayerPrefs,
 * builds objects with Make, Add, Inactive, Label and MainCamera, then advances time with Frame or
 * Frames. It then checks prefs, the active scene, SceneLoader.SceneToLoad and component state.
 * Fields are set before the first Frame so the components see them when that frame runs. Local
 * helpers such as Goal and Score build a fresh component for each case, so no state leaks between
 * cases beyond the prefs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Engine;
using static UnityEngine.PlayerPrefs;

public class ProgressTests : EngineTest
{
    /// <summary>
    /// Creates a Win on a new object named Goal with the level it leads to. Tests then either fire
    /// its trigger with SendMessage or call win directly.
    /// </summary>
    static Win Goal(int nextLevel)
    {
        Win goal = Add<Win>("Goal");
        goal.nextLevel = nextLevel;
        return goal;
    }

    [Fact]
    public void P1_ReachingTheGoalRecordsProgressAndLoadsTheNextLevel()
    {
        // The camera is kept only so the test can check that winning destroys it.
        GameObject camera = Make("Main Camera");
        SetInt("Level", 1);
        SetInt("Difficulty", 1);
        Win goal = Goal(2);
        Collider enemy = Add<Collider>("Pickle", "Enemy");
        Collider player = Add<Collider>("Player", "Player");
        // One frame runs first so the goal and both colliders are set up before any trigger fires.
        Frame();
        // A collider tagged Enemy entering the goal must change nothing, so Level is still 1.
        goal.gameObject.SendMessage("OnTriggerEnter", enemy);
        Assert.Equal(1, Pref("Level"));

        // The Player-tagged collider wins the level. After one more frame, Level is 2, difficulty
        // 1 is stored as Level1Difficulty and LastWorldPlayed is 0. The active scene is
        // LoadingScreen with Level2 queued.
        goal.gameObject.SendMessage("OnTriggerEnter", player);
        Frame();
        AssertPrefs(("Level", 2), ("Level1Difficulty", 1), ("LastWorldPlayed", 0));
        Assert.Equal((true, "LoadingScreen", "Level2"), (camera == null, SceneManager.GetActiveScene().name, SceneLoader.SceneToLoad));
    }

    [Fact]
    public void P1_WinRoutesToWorldEndCutsceneLevelOrLastLevelAndNeverLowersLevel()
    {
        // Builds a new goal for each case, calls win directly and returns the queued scene, so
        // routing is checked without triggers or frames.
        string Route(int nextLevel, bool lastLevel = false, bool worldEnd = false, bool cutscene = false)
        {
            Win goal = Goal(nextLevel);
            goal.lastLevel = lastLevel;
            goal.WorldEnd = worldEnd;
            goal.Cutscene = cutscene;
            goal.win();
            return SceneLoader.SceneToLoad;
        }
        // The cases run as follows. Level 6 routes to WorldEnd with no flag, and the flag forces
        // WorldEnd for level 3. Level 5 goes to Cutscene5, lastLevel goes to LastLevel, and a
        // plain goal loads LevelN.
        Assert.Equal("WorldEnd", Route(6));
        Assert.Equal("WorldEnd", Route(3, worldEnd: true));
        Assert.Equal("Cutscene5", Route(5));
        Assert.Equal("LastLevel", Route(25, lastLevel: true));
        Assert.Equal("Level4", Route(4));
        // Routes ran for 6, 3, 5, 25 and then 4, yet Level is 25, so the later, lower wins never
        // lowered it.
        Assert.Equal(25, Pref("Level"));

        DeleteAll();
        // After DeleteAll, a cutscene goal still loads Level7 but leaves Level at 0. GetInt
        // returns its default -1, showing no Level6Difficulty key was written.
        Assert.Equal(("Level7", 0, -1), (Route(7, cutscene: true), Pref("Level"), GetInt("Level6Difficulty", -1)));
    }

    [Fact]
    public void P1_CompletionCountsOnlyAHigherDifficultyAndPickleFriendNeedsCharacter2Alone()
    {
        // Sets the difficulty, then wins the given level through a goal that points one level past
        // it.
        void WinLevel(int level, int difficulty)
        {
            SetInt("Difficulty", difficulty);
            Goal(level + 1).win();
        }
        // Character 2 played alone is the setup that writes the PickleFriend keys.
        SetInt("SelectedPlayer1", 2);
        SetInt("NumberOfPlayers", 1);
        // A difficulty 0 win sets PickleFriend3 but not the hard variant, and leaves
        // NormalCompleted at 0.
        WinLevel(3, 0);
        AssertPrefs(("NormalCompleted", 0), ("PickleFriend3", 1), ("PickleFriendHard3", 0));
        WinLevel(3, 2);
        WinLevel(3, 2);
        WinLevel(3, 1);
        // Two wins on difficulty 2 and one on 1 leave each completion counter at exactly 1, so
        // repeats and the lower difficulty add nothing. The hard PickleFriend key is now set.
        AssertPrefs(("NormalCompleted", 1), ("HardCompleted", 1), ("PickleFriendHard3", 1));

        // With a second player, even a difficulty 2 win leaves PickleFriend4 at 0.
        SetInt("NumberOfPlayers", 2);
        WinLevel(4, 2);
        Assert.Equal(0, Pref("PickleFriend4"));
    }

    [Fact]
    public void P2_LevelSelectHidesWhatIsNotReachedAndShowsTheLastWorld()
    {
        // With Level 5 reached and maxLevel 10, the test expects Start5 and PVP1 to stay active
        // while Start6 and PVP2 are hidden.
        SetInt("Level", 5);
        SetInt("LastWorldPlayed", 1);
        GameObject start5 = Make("Start5"), start6 = Make("Start6"), pvp1 = Make("PVP1"), pvp2 = Make("PVP2");
        Add<unlockLevels>("Levels").maxLevel = 10;
        // Both worlds start inactive. LastWorldPlayed 1 must activate World2, the array index 1.
        GameObject[] worlds = { Inactive("World1"), Inactive("World2") };
        Add<ToggleWorld>("Worlds").WorldObjects = worlds;
        ColorByWorld title = Add<ColorByWorld>("Title");
        title.TextToColor = Label();
        // The title takes the colour at index 1, cyan, whose red channel is 0, which is what the
        // assert reads.
        title.ColorsOfWorlds = new[] { Color.white, Color.cyan };
        Frame();
        Assert.Equal((true, false, true, false, true, 0f), (start5.activeSelf, start6.activeSelf, pvp1.activeSelf, pvp2.activeSelf, worlds[1].activeSelf, title.TextToColor.color.r));
    }

    [Fact]
    public void P2_PostGameNeedsAll25KeysAndTotalBestTimeSumsTheWorldsFiveTimes()
    {
        // Every Star key from 1 to 25 is set except Star13, so this PostGame object must hide
        // itself.
        for (int i = 1; i <= 25; i++)
            if (i != 13) SetInt("Star" + i, 1);
        GameObject locked = Make("PostGame");
        locked.AddComponent<PostGameUnlock>().PlayerPrefToCheck = "Star";
        Frame();
        Assert.False(locked.activeSelf);
        SetInt("Star13", 1);
        // A new object is built because the first one has already run its check and been hidden.
        GameObject open = Make("PostGame");
        open.AddComponent<PostGameUnlock>().PlayerPrefToCheck = "Star";
        Frame();
        Assert.True(open.activeSelf);

        SetInt("LastWorldPlayed", 1);
        SetInt("Difficulty", 2);
        // World index 1 at difficulty 2 covers levels 6 to 10, holding 1 to 5, so the total is 15.
        // The level 5 and Dif1 values of 100 must be left out, and the heading shows world number
        // 2.
        for (int level = 6; level <= 10; level++) SetFloat("HighScoreLevel" + level + "Dif2", level - 5);
        SetFloat("HighScoreLevel5Dif2", 100);
        SetFloat("HighScoreLevel6Dif1", 100);
        TotalBestTime total = Add<TotalBestTime>("Total");
        total.DisplayText = Label();
        Frame();
        Assert.Equal("Finished world 2!\n\nTotal best time: 15", total.DisplayText.text);
    }

    /// <summary>
    /// Puts a MinigameScoreController on a new Main Camera object with fresh labels for the score
    /// and the high score.
    /// </summary>
    static MinigameScoreController Score(string name)
    {
        MinigameScoreController score = Add<MinigameScoreController>("Main Camera");
        score.minigameName = name;
        score.score = Label();
        score.highScore = Label();
        return score;
    }

    [Fact]
    public void P3_TimeScoreBecomesTheHighScoreForThisAndLowerDifficulties()
    {
        SetInt("Difficulty", 1);
        SetFloat("HighScoreRunDif1", 0.5f);
        SetFloat("HighScoreRunDif2", 9);
        MinigameScoreController score = Score("Run");
        Frame(0.25f);
        // After the first quarter-second frame, only the stored difficulty 1 best of 0.5 is shown.
        Assert.Equal("High score: 0.5", score.highScore.text);
        // Four 0.25 s frames give a score of 1, which beats 0.5. It is written for difficulties 0
        // and 1, while difficulty 2 keeps its 9.
        Frames(3, 0.25f);
        Assert.Equal(("Score: 1", "High score: 1"), (score.score.text, score.highScore.text));
        Assert.Equal((1f, 1f, 9f), (GetFloat("HighScoreRunDif0"), GetFloat("HighScoreRunDif1"), GetFloat("HighScoreRunDif2")));

        // In distance mode the score follows the runner's x. It shows 3 after the first frame and
        // stays 3 after x falls to 2.
        MinigameScoreController distance = Score("Far");
        distance.DistanceMode = Make("Runner");
        distance.DistanceMode.transform.position = new Vector3(3, 0, 0);
        Frame();
        distance.DistanceMode.transform.position = new Vector3(2, 0, 0);
        Frame();
        Assert.Equal("Score: 3", distance.score.text);
    }

    [Fact]
    public void P3_ReverseModeWritesALowerTimeOnlyWhenTheLevelIsWon()
    {
        // In Reverse mode two 0.25 s frames leave the stored best at positive infinity. Only a win
        // with SetHighScore writes the 0.5 s time and updates the label.
        MinigameScoreController score = Score("Level1");
        score.Reverse = true;
        Frames(2, 0.25f);
        Assert.Equal(float.PositiveInfinity, GetFloat("HighScoreLevel1Dif0"));
        Win goal = Goal(2);
        goal.SetHighScore = true;
        goal.win();
        Assert.Equal((0.5f, "High score: 0.5"), (GetFloat("HighScoreLevel1Dif0"), score.highScore.text));
    }

    [Fact]
    public void P4_CheckpointSavesTheStartAndAPickleWallPullsPlayersBehindItForward()
    {
        // Player1 at x 1 is behind the checkpoint at x 6, and Player2 at x 9 is ahead of it.
        SetInt("NumberOfPlayers", 2);
        GameObject behind = Make("Player1", "Player"), ahead = Make("Player2", "Player");
        behind.transform.position = new Vector3(1, 0, 0);
        ahead.transform.position = new Vector3(9, 0, 0);
        GameObject camera = MainCamera(behind, ahead);
        CheckpointController controller = camera.AddComponent<CheckpointController>();
        // DontAffectPos stops the controller's Start from moving players. This is undone later to
        // check that case.
        controller.DontAffectPos = true;
        GameObject gate = Make("Gate"), wall = Inactive("Pickle Wall");
        wall.transform.position = new Vector3(5, 0, 0);
        SetCheckpoint checkpoint = Add<SetCheckpoint>("Checkpoint");
        checkpoint.transform.position = new Vector3(6, 0, 0);
        checkpoint.DestroyOnTouch = new[] { gate };
        checkpoint.CreateOnTouch = new[] { wall };
        Frame();
        // Touching the checkpoint destroys the gate and the checkpoint and activates the wall. It
        // also creates The Light at intensity 4, moves only the player behind up to x 6, and
        // stores x 6 as startPos.
        checkpoint.gameObject.SendMessage("OnTriggerEnter", behind.AddComponent<Collider>());
        Frame();
        Assert.Equal((true, true, true, 4f), (gate == null, checkpoint == null, wall.activeSelf, Find<Light>("The Light").intensity));
        Assert.Equal((new Vector3(6, 0, 0), new Vector3(9, 0, 0), new Vector3(6, 0, 0)), (behind.transform.position, ahead.transform.position, controller.startPos));
        // The light is gone again within five frames.
        Frames(5);
        Assert.Null(GameObject.Find("The Light"));

        // With DontAffectPos cleared, rerunning Start places Player2 at x 5, the Pickle Wall's
        // position.
        controller.DontAffectPos = false;
        controller.Start();
        Assert.Equal(new Vector3(5, 0, 0), ahead.transform.position);
    }

    [Fact]
    public void P4_OneCheckpointControllerIsKeptAcrossASceneLoad()
    {
        // Every loaded scene adds its own controller. After the load only one remains, and it is
        // the original.
        SceneManager.sceneLoaded += (scene, mode) => Add<CheckpointController>("Main Camera");
        CheckpointController kept = Add<CheckpointController>("Main Camera");
        kept.DontAffectPos = true;
        SceneManager.LoadScene("Level1");
        Frame();
        Assert.Equal((true, 1), (kept != null, Object.FindObjectsOfType(typeof(CheckpointController)).Length));
    }

    [Fact]
    public void P5_AchievementsAreSavedAndAnnouncedOnceWithTheirIcon()
    {
        // MainCamera supplies the AchievementController and CommentryController used below.
        GameObject camera = MainCamera();
        AchievementController achievements = camera.GetComponent<AchievementController>();
        Sprite commentator = camera.GetComponent<CommentryController>().Icons[0];
        Frame();
        // KillCount 100 unlocks achievements 0, 1 and 2, but not 3.
        SetInt("KillCount", 100);
        achievements.CheckAchievements();
        AssertPrefs(("Achievement0", 1), ("Achievement1", 1), ("Achievement2", 1), ("Achievement3", 0));
        Text line = Find<Text>("commentryText");
        // The announcement names achievement 2 with its sprite on a yellow background, while the
        // commentator's Icons[0] is left unchanged.
        Assert.Equal(("Achievement unlocked: Pickle Annihilator", achievements.AchievementSprites[2], commentator, Color.yellow.b),
            (line.text, Find<Image>("commentryIcon").sprite, camera.GetComponent<CommentryController>().Icons[0], Find<Image>("commentryBG").color.b));

        // The text is cleared and the check repeated with nothing new, and it stays empty, so each
        // unlock is announced once.
        line.text = "";
        achievements.CheckAchievements();
        Assert.Equal("", line.text);
    }

    [Fact]
    public void P5_EachAchievementUnlocksAtItsThreshold()
    {
        MainCamera();
        SetInt("DeathCount", 9);
        SetInt("HoloShieldsAttacked", 20);
        SetInt("HealerKillCount", 9);
        SetInt("KilledByFreezer", 1);
        SetInt("NormalCompleted", 15);
        SetInt("HardCompleted", 25);
        Frame();
        // These indices are the ones the counts above reach. Every other index up to 14 must stay
        // 0.
        int[] unlocked = { 3, 6, 8, 9, 10, 12, 13, 14 };
        for (int i = 0; i < 15; i++)
            Assert.Equal(System.Array.IndexOf(unlocked, i) >= 0 ? 1 : 0, Pref("Achievement" + i));
    }

    [Fact]
    public void P5_TheAchievementScreenPlacesIconsAndLabelsByRowAndColumn()
    {
        GameObject canvas = Make("Canvas");
        Image icon = Add<Image>("Icon");
        AchievementDescription template = icon.gameObject.AddComponent<AchievementDescription>();
        template.DescriptionObject = Label("Description");
        Text label = Label("Name");
        label.rectTransform.sizeDelta = new Vector2(100, 30);
        SetInt("HealerKillCount", 10);
        AchievementController screen = Add<AchievementController>("Achievements");
        screen.AchievementSprites = new Sprite[15];
        screen.AchievementScreen = true;
        screen.AchievementIcon = icon;
        screen.AchievementText = label;
        screen.TheCanvas = canvas;
        Frame();
        Image shown = canvas.GetComponentsInChildren<Image>()[0];
        Text name = canvas.GetComponentsInChildren<Text>()[0];
        // The icon for the HealerKillCount 10 achievement sits at y -130 and its name label sits
        // at y -230.
        Assert.Equal((new Vector3(0, -130, 0), new Vector3(0, -230, 0), "But they're harmless!"), (shown.rectTransform.localPosition, name.rectTransform.localPosition, name.text));
        // Clicking the placed copy writes the name and description into the template's
        // DescriptionObject, which the copy shares.
        shown.GetComponent<AchievementDescription>().OnPointerClick(new PointerEventData());
        Assert.Equal("But they're harmless!: Kill 10 Healer Pickles.", template.DescriptionObject.text);
    }

    [Fact]
    public void P6_CommentaryShowsALineWithIconAndVoiceThenHidesAfterItsTimeout()
    {
        GameObject camera = MainCamera();
        // VoiceoverVolume 0.5 must reach both the intro source, through InitVoiceActing, and the
        // camera's AudioSource when a line plays.
        SetFloat("VoiceoverVolume", 0.5f);
        Commentry comment = Add<Commentry>("Comment");
        comment.text = "Watch out!";
        comment.timeout = 1;
        comment.voiceOver = new AudioClip();
        AudioSource intro = Add<AudioSource>("Intro");
        intro.gameObject.AddComponent<InitVoiceActing>();
        Frame();
        Assert.Equal(0.5f, intro.volume);
        comment.setCommentry();
        Text line = Find<Text>("commentryText");
        Assert.Equal(("Watch out!", camera.GetComponent<CommentryController>().Icons[0], Color.cyan.b, 0.5f),
            (line.text, Find<Image>("commentryIcon").sprite, Find<Image>("commentryBG").color.b, camera.GetComponent<AudioSource>().volume));
        // With a timeout of 1, the line is still shown after 0.75 s and both the text and the
        // background are hidden at 1 s.
        Frames(3, 0.25f);
        Assert.True(line.enabled);
        Frame(0.25f);
        Assert.Equal((false, false), (line.enabled, Find<Image>("commentryBG").enabled));
    }

    [Fact]
    public void P6_MultiCommentryPlaysTheSelectedCharactersLinesOnTheMainCamera()
    {
        GameObject camera = MainCamera();
        SetInt("SelectedPlayer1", 1);
        MultiCommentry Lines(string name, int id, params string[] texts)
        {
            MultiCommentry lines = Add<MultiCommentry>(name);
            lines.PlayerID = id;
            // Each line's timeout is its length in seconds, so "one" lasts 3 and "four" lasts 4.
            lines.commentries = System.Array.ConvertAll(texts, t => new CommentryInfo { text = t, timeout = t.Length });
            return lines;
        }
        MultiCommentry other = Lines("Pickle0", 0, "never"), mine = Lines("Pickle1", 1, "one", "four", "x");
        // Only PlayerID 1, matching SelectedPlayer1, plays. Both source objects are destroyed
        // within two frames and the first line shows.
        Frames(2, 0.25f);
        Text line = Find<Text>("commentryText");
        Assert.Equal((true, true, "one"), (other == null, mine == null, line.text));
        // "one" still shows at 3.25 s of total frame time and gives way to "four" at 3.5 s. By 7.5
        // s "x" is showing.
        Frames(11, 0.25f);
        Assert.Equal("one", line.text);
        Frame(0.25f);
        Assert.Equal("four", line.text);
        Frames(16, 0.25f);
        Assert.Equal("x", line.text);
        // The lines now run from a single MultiCommentry on the camera.
        Assert.Single(camera.GetComponents<MultiCommentry>());
    }
}
