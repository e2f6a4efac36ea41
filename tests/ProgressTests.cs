using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : EngineTest
{
    static Win Goal(int nextLevel)
    {
        Win goal = Make("Goal").AddComponent<Win>();
        goal.nextLevel = nextLevel;
        return goal;
    }

    [Fact]
    public void P1_ReachingTheGoalRecordsProgressAndLoadsTheNextLevel()
    {
        GameObject camera = Make("Main Camera");
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("Difficulty", 1);
        Win goal = Goal(2);
        Collider enemy = Make("Pickle", "Enemy").AddComponent<Collider>();
        Collider player = Make("Player", "Player").AddComponent<Collider>();
        Engine.Frame();
        goal.gameObject.SendMessage("OnTriggerEnter", enemy);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));

        goal.gameObject.SendMessage("OnTriggerEnter", player);
        Engine.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1Difficulty"));
        Assert.Equal(1, PlayerPrefs.GetInt("NormalCompleted"));
        Assert.Equal(0, PlayerPrefs.GetInt("HardCompleted"));
        Assert.Equal(0, PlayerPrefs.GetInt("LastWorldPlayed"));
        Assert.True(camera == null);
        Assert.Equal("LoadingScreen", SceneManager.GetActiveScene().name);
        Assert.Equal("Level2", SceneLoader.SceneToLoad);
    }

    [Fact]
    public void P1_WinRoutesToWorldEndCutsceneLevelOrLastLevelAndNeverLowersLevel()
    {
        string Route(int nextLevel, bool lastLevel = false, bool worldEnd = false, bool cutscene = false)
        {
            Win goal = Goal(nextLevel);
            goal.lastLevel = lastLevel;
            goal.WorldEnd = worldEnd;
            goal.Cutscene = cutscene;
            goal.win();
            return SceneLoader.SceneToLoad;
        }
        Assert.Equal("WorldEnd", Route(6));
        Assert.Equal("WorldEnd", Route(3, worldEnd: true));
        Assert.Equal("Cutscene5", Route(5));
        Assert.Equal("LastLevel", Route(25, lastLevel: true));
        Assert.Equal("Level4", Route(4));
        Assert.Equal(25, PlayerPrefs.GetInt("Level"));

        PlayerPrefs.DeleteAll();
        Assert.Equal("Level7", Route(7, cutscene: true));
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        Assert.Equal(-1, PlayerPrefs.GetInt("Level6Difficulty", -1));
    }

    [Fact]
    public void P1_CompletionCountsOnlyAHigherDifficultyAndPickleFriendNeedsCharacter2Alone()
    {
        void WinLevel(int level, int difficulty)
        {
            PlayerPrefs.SetInt("Difficulty", difficulty);
            Goal(level + 1).win();
        }
        PlayerPrefs.SetInt("SelectedPlayer1", 2);
        PlayerPrefs.SetInt("NumberOfPlayers", 1);
        WinLevel(3, 0);
        Assert.Equal(0, PlayerPrefs.GetInt("NormalCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("PickleFriend3"));
        Assert.Equal(0, PlayerPrefs.GetInt("PickleFriendHard3"));
        WinLevel(3, 2);
        WinLevel(3, 2);
        WinLevel(3, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("NormalCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("HardCompleted"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level3Difficulty"));
        Assert.Equal(1, PlayerPrefs.GetInt("PickleFriendHard3"));

        PlayerPrefs.SetInt("NumberOfPlayers", 2);
        WinLevel(4, 2);
        Assert.Equal(0, PlayerPrefs.GetInt("PickleFriend4"));
    }

    [Fact]
    public void P2_LevelSelectHidesWhatIsNotReachedAndShowsTheLastWorld()
    {
        PlayerPrefs.SetInt("Level", 5);
        PlayerPrefs.SetInt("LastWorldPlayed", 1);
        GameObject start5 = Make("Start5"), start6 = Make("Start6"), pvp1 = Make("PVP1"), pvp2 = Make("PVP2");
        Make("Levels").AddComponent<unlockLevels>().maxLevel = 10;
        GameObject[] worlds = { Inactive("World1"), Inactive("World2") };
        Make("Worlds").AddComponent<ToggleWorld>().WorldObjects = worlds;
        ColorByWorld title = Make("Title").AddComponent<ColorByWorld>();
        title.TextToColor = Label();
        title.ColorsOfWorlds = new[] { Color.white, Color.cyan };
        Engine.Frame();
        Assert.True(start5.activeSelf);
        Assert.False(start6.activeSelf);
        Assert.True(pvp1.activeSelf);
        Assert.False(pvp2.activeSelf);
        Assert.False(worlds[0].activeSelf);
        Assert.True(worlds[1].activeSelf);
        Assert.Equal(0, title.TextToColor.color.r);
    }

    [Fact]
    public void P2_PostGameNeedsAll25KeysAndTotalBestTimeSumsTheWorldsFiveTimes()
    {
        for (int i = 1; i <= 25; i++)
            if (i != 13) PlayerPrefs.SetInt("Star" + i, 1);
        GameObject locked = Make("PostGame");
        locked.AddComponent<PostGameUnlock>().PlayerPrefToCheck = "Star";
        Engine.Frame();
        Assert.False(locked.activeSelf);
        PlayerPrefs.SetInt("Star13", 1);
        GameObject open = Make("PostGame");
        open.AddComponent<PostGameUnlock>().PlayerPrefToCheck = "Star";
        Engine.Frame();
        Assert.True(open.activeSelf);

        PlayerPrefs.SetInt("LastWorldPlayed", 1);
        PlayerPrefs.SetInt("Difficulty", 2);
        for (int level = 6; level <= 10; level++) PlayerPrefs.SetFloat("HighScoreLevel" + level + "Dif2", level - 5);
        PlayerPrefs.SetFloat("HighScoreLevel5Dif2", 100);
        PlayerPrefs.SetFloat("HighScoreLevel6Dif1", 100);
        TotalBestTime total = Make("Total").AddComponent<TotalBestTime>();
        total.DisplayText = Label();
        Engine.Frame();
        Assert.Equal("Finished world 2!\n\nTotal best time: 15", total.DisplayText.text);
    }

    static MinigameScoreController Score(string name)
    {
        MinigameScoreController score = Make("Main Camera").AddComponent<MinigameScoreController>();
        score.minigameName = name;
        score.score = Label();
        score.highScore = Label();
        return score;
    }

    [Fact]
    public void P3_TimeScoreBecomesTheHighScoreForThisAndLowerDifficulties()
    {
        PlayerPrefs.SetInt("Difficulty", 1);
        PlayerPrefs.SetFloat("HighScoreRunDif1", 0.5f);
        PlayerPrefs.SetFloat("HighScoreRunDif2", 9);
        MinigameScoreController score = Score("Run");
        Engine.Frame(0.25f);
        Assert.Equal("High score: 0.5", score.highScore.text);
        Frames(3, 0.25f);
        Assert.Equal("Score: 1", score.score.text);
        Assert.Equal("High score: 1", score.highScore.text);
        Assert.Equal(1f, PlayerPrefs.GetFloat("HighScoreRunDif0"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("HighScoreRunDif1"));
        Assert.Equal(9f, PlayerPrefs.GetFloat("HighScoreRunDif2"));

        MinigameScoreController distance = Score("Far");
        distance.DistanceMode = Make("Runner");
        distance.DistanceMode.transform.position = new Vector3(3, 0, 0);
        Engine.Frame();
        distance.DistanceMode.transform.position = new Vector3(2, 0, 0);
        Engine.Frame();
        Assert.Equal("Score: 3", distance.score.text);
    }

    [Fact]
    public void P3_ReverseModeWritesALowerTimeOnlyWhenTheLevelIsWon()
    {
        MinigameScoreController score = Score("Level1");
        score.Reverse = true;
        Frames(2, 0.25f);
        Assert.Equal(float.PositiveInfinity, PlayerPrefs.GetFloat("HighScoreLevel1Dif0"));
        Win goal = Goal(2);
        goal.SetHighScore = true;
        goal.win();
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("HighScoreLevel1Dif0"));
        Assert.Equal("High score: 0.5", score.highScore.text);
    }

    [Fact]
    public void P4_CheckpointSavesTheStartAndAPickleWallPullsPlayersBehindItForward()
    {
        PlayerPrefs.SetInt("NumberOfPlayers", 2);
        GameObject behind = Make("Player1", "Player"), ahead = Make("Player2", "Player");
        behind.transform.position = new Vector3(1, 0, 0);
        ahead.transform.position = new Vector3(9, 0, 0);
        GameObject camera = MainCamera(behind, ahead);
        CheckpointController controller = camera.AddComponent<CheckpointController>();
        controller.DontAffectPos = true;
        GameObject gate = Make("Gate"), wall = Inactive("Pickle Wall");
        wall.transform.position = new Vector3(5, 0, 0);
        SetCheckpoint checkpoint = Make("Checkpoint").AddComponent<SetCheckpoint>();
        checkpoint.transform.position = new Vector3(6, 0, 0);
        checkpoint.DestroyOnTouch = new[] { gate };
        checkpoint.CreateOnTouch = new[] { wall };
        Engine.Frame();
        checkpoint.gameObject.SendMessage("OnTriggerEnter", behind.AddComponent<Collider>());
        Engine.Frame();
        Assert.True(gate == null);
        Assert.True(checkpoint == null);
        Assert.True(wall.activeSelf);
        Assert.Equal(new Vector3(6, 0, 0), behind.transform.position);
        Assert.Equal(new Vector3(9, 0, 0), ahead.transform.position);
        Assert.Equal(new Vector3(6, 0, 0), controller.startPos);
        Assert.Equal(4, Find<Light>("The Light").intensity);
        Frames(5);
        Assert.Null(GameObject.Find("The Light"));

        controller.DontAffectPos = false;
        controller.Start();
        Assert.Equal(new Vector3(5, 0, 0), ahead.transform.position);
    }

    [Fact]
    public void P4_OneCheckpointControllerIsKeptAcrossASceneLoad()
    {
        SceneManager.sceneLoaded += (scene, mode) => Make("Main Camera").AddComponent<CheckpointController>();
        CheckpointController kept = Make("Main Camera").AddComponent<CheckpointController>();
        kept.DontAffectPos = true;
        SceneManager.LoadScene("Level1");
        Engine.Frame();
        Assert.True(kept != null);
        Assert.Single(Object.FindObjectsOfType(typeof(CheckpointController)));
    }

    [Fact]
    public void P5_AchievementsAreSavedAndAnnouncedOnceWithTheirIcon()
    {
        GameObject camera = MainCamera();
        AchievementController achievements = camera.GetComponent<AchievementController>();
        Sprite commentator = camera.GetComponent<CommentryController>().Icons[0];
        Engine.Frame();
        PlayerPrefs.SetInt("KillCount", 100);
        achievements.CheckAchievements();
        for (int i = 0; i < 3; i++) Assert.Equal(1, PlayerPrefs.GetInt("Achievement" + i));
        Assert.Equal(0, PlayerPrefs.GetInt("Achievement3"));
        Text line = Find<Text>("commentryText");
        Assert.Equal("Achievement unlocked: Pickle Annihilator", line.text);
        Assert.Same(achievements.AchievementSprites[2], Find<Image>("commentryIcon").sprite);
        Assert.Same(commentator, camera.GetComponent<CommentryController>().Icons[0]);
        Assert.Equal(Color.yellow.b, Find<Image>("commentryBG").color.b);

        line.text = "";
        achievements.CheckAchievements();
        Assert.Equal("", line.text);
    }

    [Fact]
    public void P5_EachAchievementUnlocksAtItsThreshold()
    {
        MainCamera();
        PlayerPrefs.SetInt("DeathCount", 9);
        PlayerPrefs.SetInt("HoloShieldsAttacked", 20);
        PlayerPrefs.SetInt("HealerKillCount", 9);
        PlayerPrefs.SetInt("KilledByFreezer", 1);
        PlayerPrefs.SetInt("NormalCompleted", 15);
        PlayerPrefs.SetInt("HardCompleted", 25);
        Engine.Frame();
        int[] unlocked = { 3, 6, 8, 9, 10, 12, 13, 14 };
        for (int i = 0; i < 15; i++)
            Assert.Equal(System.Array.IndexOf(unlocked, i) >= 0 ? 1 : 0, PlayerPrefs.GetInt("Achievement" + i));
    }

    [Fact]
    public void P5_TheAchievementScreenPlacesIconsAndLabelsByRowAndColumn()
    {
        GameObject canvas = Make("Canvas");
        Image icon = Make("Icon").AddComponent<Image>();
        AchievementDescription template = icon.gameObject.AddComponent<AchievementDescription>();
        template.DescriptionObject = Label("Description");
        Text label = Label("Name");
        label.rectTransform.sizeDelta = new Vector2(100, 30);
        PlayerPrefs.SetInt("HealerKillCount", 10);
        AchievementController screen = Make("Achievements").AddComponent<AchievementController>();
        screen.AchievementSprites = new Sprite[15];
        screen.AchievementScreen = true;
        screen.AchievementIcon = icon;
        screen.AchievementText = label;
        screen.TheCanvas = canvas;
        Engine.Frame();
        Image shown = canvas.GetComponentsInChildren<Image>()[0];
        Text name = canvas.GetComponentsInChildren<Text>()[0];
        Assert.Equal(new Vector3(0, -130, 0), shown.rectTransform.localPosition);
        Assert.Equal(new Vector3(0, -230, 0), name.rectTransform.localPosition);
        Assert.Equal("But they're harmless!", name.text);
        shown.GetComponent<AchievementDescription>().OnPointerClick(new PointerEventData());
        Assert.Equal("But they're harmless!: Kill 10 Healer Pickles.", template.DescriptionObject.text);
    }

    [Fact]
    public void P6_CommentaryShowsALineWithIconAndVoiceThenHidesAfterItsTimeout()
    {
        GameObject camera = MainCamera();
        PlayerPrefs.SetFloat("VoiceoverVolume", 0.5f);
        Commentry comment = Make("Comment").AddComponent<Commentry>();
        comment.text = "Watch out!";
        comment.timeout = 1;
        comment.voiceOver = new AudioClip();
        AudioSource intro = Make("Intro").AddComponent<AudioSource>();
        intro.gameObject.AddComponent<InitVoiceActing>();
        Engine.Frame();
        Assert.Equal(0.5f, intro.volume);
        comment.setCommentry();
        Text line = Find<Text>("commentryText");
        Assert.Equal("Watch out!", line.text);
        Assert.Same(camera.GetComponent<CommentryController>().Icons[0], Find<Image>("commentryIcon").sprite);
        Assert.Equal(Color.cyan.b, Find<Image>("commentryBG").color.b);
        Assert.Equal(0.5f, camera.GetComponent<AudioSource>().volume);
        Frames(3, 0.25f);
        Assert.True(line.enabled);
        Engine.Frame(0.25f);
        Assert.False(line.enabled);
        Assert.False(Find<Image>("commentryBG").enabled);
    }

    [Fact]
    public void P6_MultiCommentryPlaysTheSelectedCharactersLinesOnTheMainCamera()
    {
        GameObject camera = MainCamera();
        PlayerPrefs.SetInt("SelectedPlayer1", 1);
        MultiCommentry Lines(string name, int id, params string[] texts)
        {
            MultiCommentry lines = Make(name).AddComponent<MultiCommentry>();
            lines.PlayerID = id;
            lines.commentries = System.Array.ConvertAll(texts, t => new CommentryInfo { text = t, timeout = t.Length });
            return lines;
        }
        MultiCommentry other = Lines("Pickle0", 0, "never"), mine = Lines("Pickle1", 1, "one", "four", "x");
        Engine.Frame(0.25f);
        Assert.True(other == null);
        Assert.True(mine == null);
        Text line = Find<Text>("commentryText");
        Assert.Equal("one", line.text);
        Frames(11, 0.25f);
        Assert.Equal("one", line.text);
        Engine.Frame(0.25f);
        Assert.Equal("four", line.text);
        Frames(16, 0.25f);
        Assert.Equal("x", line.text);
        Assert.Single(camera.GetComponents<MultiCommentry>());
    }
}
