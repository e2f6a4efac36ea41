using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    static void FirstStart()
    {
        GameObject defaults = Inactive("Defaults");
        defaults.AddComponent<SetDefultPlayerPrefs>();
        defaults.SetActive(true);
    }

    [Fact]
    public void M1_FirstStartSetsTheDefaultsOnceAndHidesBetaObjects()
    {
        FirstStart();
        GameObject beta = Make("BetaOnly");
        beta.AddComponent<BetaTesterOnly>();
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0, PlayerPrefs.GetInt("BetaTester"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("VoiceoverVolume"));
        Assert.False(beta.activeSelf);

        PlayerPrefs.SetInt("Level", 4);
        PlayerPrefs.SetFloat("MusicVolume", 0.3f);
        FirstStart();
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0, PlayerPrefs.GetInt("BetaTester"));
    }

    [Fact]
    public void M1_AnOlderLevelAboveOneMarksABetaTester()
    {
        PlayerPrefs.SetInt("Level", 3);
        FirstStart();
        GameObject beta = Make("BetaOnly");
        beta.AddComponent<BetaTesterOnly>();
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("BetaTester"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.True(beta.activeSelf);
    }

    [Fact]
    public void M2_DifficultyButtonCyclesItsLabelsAndTheLevelBadgeFollows()
    {
        ChangeDifficulty button = Make("Difficulty").AddComponent<ChangeDifficulty>();
        button.secondMode = true;
        button.text = new[] { "Easy", "Normal", "Hard" };
        button.theText = Label();
        Engine.Frame();
        Assert.Equal("Easy", button.theText.text);

        button.change();
        Assert.Equal("Normal", button.theText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));
        button.change();
        button.change();
        Assert.Equal("Easy", button.theText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Difficulty"));

        Sprite[] badges = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        PlayerPrefs.SetInt("Level3Difficulty", 2);
        DifficultyByNumber played = Make("Badge3").AddComponent<Image>().gameObject.AddComponent<DifficultyByNumber>();
        played.Sprites = badges;
        played.LevelNumber = 3;
        DifficultyByNumber unplayed = Make("Badge4").AddComponent<Image>().gameObject.AddComponent<DifficultyByNumber>();
        unplayed.Sprites = badges;
        unplayed.LevelNumber = 4;
        Engine.Frame();
        Assert.Same(badges[3], played.GetComponent<Image>().sprite);
        Assert.Same(badges[0], unplayed.GetComponent<Image>().sprite);
    }

    [Fact]
    public void M2_FixedButtonStoresItsValueAndDifficultRemovesOnlyWhenNotDisabled()
    {
        ChangeDifficulty hard = Make("Hard").AddComponent<ChangeDifficulty>();
        hard.difficulty = 2;
        hard.change();
        Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));

        PlayerPrefs.SetInt("Difficulty", 1);
        Difficult removed = Make("HardOnly").AddComponent<Difficult>();
        removed.minimumDifficulty = 2;
        removed.Disabled = false;
        Difficult disabled = Make("HardOnlyOff").AddComponent<Difficult>();
        disabled.minimumDifficulty = 2;
        Difficult kept = Make("NormalOnly").AddComponent<Difficult>();
        kept.minimumDifficulty = 1;
        kept.Disabled = false;
        Text coloured = Label();
        coloured.gameObject.AddComponent<ColorByDifficulty>().Colors = new[] { Color.white, Color.cyan, Color.yellow };
        Engine.Frame();
        Assert.True(removed == null);
        Assert.True(disabled != null);
        Assert.True(kept != null);
        Assert.Equal(Color.cyan.r, coloured.color.r);
        Assert.Equal(Color.cyan.g, coloured.color.g);
    }

    [Fact]
    public void M3_QualityCyclesHighMediumLowAndHighQualityOnlyFollows()
    {
        PlayerPrefs.SetInt("Quality", 2);
        ChangeQuality quality = Make("Quality").AddComponent<ChangeQuality>();
        quality.theText = Label();
        Engine.Frame();
        Assert.Equal("Low Quality", quality.theText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        quality.change();
        Assert.Equal("High Quality", quality.theText.text);
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        quality.change();
        Assert.Equal("Medium Quality", quality.theText.text);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(1, PlayerPrefs.GetInt("Quality"));

        GameObject highOnly = Inactive("HighOnly");
        highOnly.AddComponent<HighQualityOnly>();
        GameObject lowOnly = Inactive("LowOnly");
        lowOnly.AddComponent<HighQualityOnly>().Reverse = true;
        highOnly.SetActive(true);
        lowOnly.SetActive(true);
        Engine.Frame();
        Assert.True(highOnly == null);
        Assert.True(lowOnly != null);
    }

    [Fact]
    public void M4_ViewAndPlayerCountShowTheStoredSettingAndToggle()
    {
        PlayerPrefs.SetInt("ViewMode", 1);
        ChangeView view = Make("View").AddComponent<ChangeView>();
        view.theText = Label();
        ChangePlayersNumber players = Make("Players").AddComponent<ChangePlayersNumber>();
        players.theText = Label();
        Engine.Frame();
        Assert.Equal("Far View", view.theText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("ViewMode"));
        Assert.Equal("One player", players.theText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("NumberOfPlayers"));

        view.change();
        players.switchAmount();
        Assert.Equal("Normal View", view.theText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("ViewMode"));
        Assert.Equal("Two players", players.theText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("NumberOfPlayers"));
    }

    [Fact]
    public void M4_PCOnlyRemovesByPlatformAndForcesOnePlayerOnAndroid()
    {
        PlayerPrefs.SetInt("NumberOfPlayers", 2);
        PCOnly desktopReverse = Make("TouchHint").AddComponent<PCOnly>();
        desktopReverse.Reverse = true;
        PCOnly desktop = Make("CoOpDesktop").AddComponent<PCOnly>();
        desktop.disableCoOp = true;
        Engine.Frame();
        Assert.True(desktopReverse == null);
        Assert.True(desktop != null);
        Assert.Equal(2, PlayerPrefs.GetInt("NumberOfPlayers"));

        Application.platform = RuntimePlatform.Android;
        PCOnly coOp = Make("CoOp").AddComponent<PCOnly>();
        coOp.disableCoOp = true;
        PCOnly touch = Make("Touch").AddComponent<PCOnly>();
        touch.Reverse = true;
        Engine.Frame();
        Assert.True(coOp == null);
        Assert.True(touch != null);
        Assert.Equal(1, PlayerPrefs.GetInt("NumberOfPlayers"));
    }

    [Fact]
    public void M5_FullscreenToggleAndVolumeSliderAndMusic()
    {
        ToggleFullscreen fullscreen = Make("Fullscreen").AddComponent<ToggleFullscreen>();
        fullscreen.text = Label();
        PlayerPrefs.SetFloat("MusicVolume", 0.4f);
        Slider slider = Make("Slider").AddComponent<Slider>();
        VolumeSlider volume = slider.gameObject.AddComponent<VolumeSlider>();
        volume.SoundType = "Music";
        volume.UISlider = slider;
        Make("Music").AddComponent<SetMusic>().musicID = 3;
        Engine.Frame();
        Assert.Equal("Fullscreen", fullscreen.text.text);
        Assert.Equal(0.4f, slider.value);
        Assert.Equal(3, PlayerPrefs.GetInt("Music"));

        fullscreen.Click();
        Assert.Equal("Windowed", fullscreen.text.text);
        Assert.False(Screen.fullScreen);
        Assert.Equal(1728, Screen.width);
        Assert.Equal(972, Screen.height);
        slider.value = 0.7f;
        volume.UpdateVolume();
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("MusicVolume"));
    }

    [Fact]
    public void M6_PreferenceSwitchesResetAndShowPrefs()
    {
        ChangePref shout = Make("Shout").AddComponent<ChangePref>();
        shout.PrefName = "Shout";
        shout.Change();
        Assert.Equal(1, PlayerPrefs.GetInt("Shout"));
        shout.Change();
        Assert.Equal(0, PlayerPrefs.GetInt("Shout"));

        PlayerPrefs.SetInt("KillCount", 7);
        Text kills = Label();
        SetTextToPref show = kills.gameObject.AddComponent<SetTextToPref>();
        show.PrefName = "KillCount";
        show.VisibleName = "Kills";
        Make("Reset").AddComponent<ResetData>().Reset();
        Engine.Frame();
        Assert.Equal("Kills: 7", kills.text);
        Assert.Equal(-1, PlayerPrefs.GetInt("Level1Difficulty"));
        Assert.Equal(0, PlayerPrefs.GetInt("Achievement9"));
        Assert.Equal(4, PlayerPrefs.GetInt("NormalCompleted"));
    }

    [Fact]
    public void M6_CheatSwitchIsShownOnlyWhileTheCheaterPrefHoldsOneOfItsValues()
    {
        const string Alive = "78ddF3298VFFD@@fhf^d290", Off = "78ddF3298VFFD@afhf^d290";
        CheatController hidden = Make("Cheat").AddComponent<CheatController>();
        hidden.theText = Label();
        Engine.Frame();
        Assert.True(hidden == null);

        PlayerPrefs.SetString("Cheater", Off);
        CheatController shown = Make("Cheat").AddComponent<CheatController>();
        shown.theText = Label();
        Engine.Frame();
        Assert.True(shown != null);
        Assert.Equal(Off, shown.theText.text);
        shown.Switch();
        Assert.Equal(Alive, PlayerPrefs.GetString("Cheater"));
        shown.Switch();
        Assert.Equal(Off, PlayerPrefs.GetString("Cheater"));
    }

    [Fact]
    public void M7_StartButtonGoesThroughTheLoadingScreenToLevel1UntilLevel2IsReached()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "LoadingScreen") Make("Loading").AddComponent<LoadingScreen>();
        };
        SwitchScene start = Make("Start").AddComponent<SwitchScene>();
        start.StartButton = true;
        start.scene = "LevelSelect";
        Time.timeScale = 0;
        start.change();
        Engine.Frame();
        Assert.Equal("LoadingScreen", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Engine.Frame();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);

        PlayerPrefs.SetInt("Level", 2);
        start = Make("Start").AddComponent<SwitchScene>();
        start.StartButton = true;
        start.scene = "LevelSelect";
        start.change();
        Frames(2);
        Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void M7_KeyActivatedButtonLoadsItsSceneAndDropsTheKeptCamera()
    {
        GameObject cam = Make("Main Camera");
        Object.DontDestroyOnLoad(cam);
        SwitchScene back = Make("Back").AddComponent<SwitchScene>();
        back.scene = "Menu";
        back.ActivateKeyCode = "Cancel";
        back.destroyCurrentCam = true;
        Engine.Frame();
        Assert.Equal("", SceneManager.GetActiveScene().name);

        Engine.HeldButtons.Add("Cancel");
        Engine.Frame();
        Assert.True(cam == null);
        Assert.Equal("LoadingScreen", SceneManager.GetActiveScene().name);
        Assert.Equal("Menu", SceneLoader.SceneToLoad);
    }

    [Fact]
    public void M7_TransitMenuSlidesTheCanvasPanelsOverOneOverSpeedSeconds()
    {
        CanvasSwitcher canvas = Make("Canvas").AddComponent<CanvasSwitcher>();
        canvas.Speed = 2;
        canvas.Panels = new List<RectTransform> { Make("Main").AddComponent<Image>().rectTransform, Make("Options").AddComponent<Image>().rectTransform };
        SwitchScene options = Make("OptionsButton").AddComponent<SwitchScene>();
        options.TransitMenu = true;
        options.TargetMenu = 1;
        Engine.Frame();
        options.change();
        Engine.Frame(0.25f);
        Assert.Equal(-160, canvas.Panels[0].localPosition.x, 3);
        Assert.Equal(-160, canvas.Panels[1].localPosition.x, 3);
        Engine.Frame(0.3f);
        Assert.Equal(0, canvas.Panels[1].localPosition.x);
        Assert.Equal(1, canvas.Current);
    }

    [Fact]
    public void M7_PauseTogglesTimeAndQuitEndsTheHostLoop()
    {
        Pause pause = Make("Pause").AddComponent<Pause>();
        pause.ThePause();
        Assert.Equal(0, Time.timeScale);
        pause.ThePause();
        Assert.Equal(1, Time.timeScale);
        Make("Quit").AddComponent<Quit>().quit();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void M8_BrowsingCharactersWrapsBothWaysAndSelectPlayer2FollowsTheChoice()
    {
        GameObject[] models = { Inactive("Pickle0"), Inactive("Pickle1"), Inactive("Pickle2"), Inactive("Pickle3") };
        ChangePlayer Browser(int direction)
        {
            ChangePlayer browser = Make("Browse" + direction).AddComponent<ChangePlayer>();
            browser.increasePlayer = true;
            browser.SetPlayer = false;
            browser.Direction = direction;
            browser.playerName = models;
            browser.playerVisibleName = new[] { "A", "B", "C", "D" };
            browser.playerDescription = new[] { "a", "b", "c", "d" };
            browser.nameText = Label();
            browser.description = Label();
            return browser;
        }
        ChangePlayer previous = Browser(-1), next = Browser(1);
        SelectPlayer2 select = Make("Select").AddComponent<SelectPlayer2>();
        select.displayText = Label();
        Engine.Frame();
        Assert.True(models[0].activeSelf);
        Assert.Equal("Selected Player 2", select.displayText.text);

        previous.change();
        Assert.False(models[0].activeSelf);
        Assert.True(models[3].activeSelf);
        Assert.Equal("D", previous.nameText.text);
        Assert.Equal("d", previous.description.text);
        Engine.Frame();
        Assert.Equal("Select Player 2", select.displayText.text);
        select.Select();
        Engine.Frame();
        Assert.Equal("Selected Player 2", select.displayText.text);
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedPlayer2"));

        next.change();
        Assert.True(models[0].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Viewing"));
        Sprite[] icons = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        ChangeImageToPlayer image = Make("Icon").AddComponent<Image>().gameObject.AddComponent<ChangeImageToPlayer>();
        image.playerNumber = 2;
        image.Icons = icons;
        Engine.Frame();
        Assert.Same(icons[3], image.GetComponent<Image>().sprite);
    }

    [Fact]
    public void M8_PlayerChangerSwitchesOnAClickWhoseRayHitsAColliderOfItsName()
    {
        GameObject cam = Make("Main Camera", "MainCamera");
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        GameObject shown = Make("Character");
        shown.AddComponent<Collider>();
        shown.AddComponent<ChangePlayer>().player = 2;
        GameObject hidden = Inactive("Character2");
        shown.AddComponent<PlayerChanger>().nextPlayer = hidden;
        Engine.MousePosition = new Vector3(Screen.width / 2 + 40, Screen.height / 2, 0);
        Engine.MouseClicked = true;
        Engine.Frame();
        Assert.True(shown.activeSelf);

        Engine.MousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Engine.MouseClicked = true;
        Engine.Frame();
        Assert.False(shown.activeSelf);
        Assert.True(hidden.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedPlayer1"));
    }

    [Fact]
    public void M8_PlayerStatsHidesCharactersNotChosenAndPlayerSearcherFindsTheChosen()
    {
        PlayerPrefs.SetInt("NumberOfPlayers", 1);
        PlayerPrefs.SetInt("SelectedPlayer1", 1);
        PlayerStats Character(string name, int id, int playerNumber)
        {
            PlayerStats stats = Make(name, "Player").AddComponent<PlayerStats>();
            stats.ID = id;
            stats.playerNumber = playerNumber;
            stats.OnlyCheckActive = true;
            return stats;
        }
        PlayerStats chosen = Character("Pickle1", 1, 1), other = Character("Pickle0", 0, 1), second = Character("Pickle0P2", 0, 2);
        PlayerSearcher searcher = Make("Main Camera").AddComponent<PlayerSearcher>();
        searcher.players = new GameObject[2];
        searcher.playerNames = new[] { "Pickle0", "Pickle1" };
        Engine.Frame();
        Assert.True(chosen.gameObject.activeSelf);
        Assert.True(chosen == null);
        Assert.False(other.gameObject.activeSelf);
        Assert.False(second.gameObject.activeSelf);
        Assert.Same(chosen.gameObject, searcher.searchPlayer1());
        Assert.Null(searcher.searchPlayer2());
    }
}
