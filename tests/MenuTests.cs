/*
 * Drives the menu and settings scripts, one fact per behaviour, and checks their effect on
 * PlayerPrefs, labels, quality levels, scenes and which objects survive a frame. Each test usually
 * stores prefs first, then creates objects and sets their fields, then runs Frame before reading
 * results. Methods a UI button would trigger, such as change, Switch or Select, are called
 * directly. The static imports let Frame, HeldButtons, MousePosition and the pref accessors be
 * used unqualified.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Engine;
using static UnityEngine.PlayerPrefs;

public class MenuTests : EngineTest
{
    /// <summary>
    /// The defaults object is built inactive and then activated, so SetDefultPlayerPrefs acts once
    /// on activation. Calling FirstStart again simulates a second launch of the game.
    /// </summary>
    static void FirstStart()
    {
        GameObject defaults = Inactive("Defaults");
        defaults.AddComponent<SetDefultPlayerPrefs>();
        defaults.SetActive(true);
    }

    static GameObject BetaOnly()
    {
        GameObject beta = Make("BetaOnly");
        beta.AddComponent<BetaTesterOnly>();
        // One frame lets BetaTesterOnly decide from the BetaTester pref whether its object stays
        // active.
        Frame();
        return beta;
    }

    [Fact]
    public void M1_FirstStartSetsTheDefaultsOnceAndHidesBetaObjects()
    {
        FirstStart();
        GameObject beta = BetaOnly();
        // With no saved Level, a first start writes FirstTime 1, Level 1 and BetaTester 0, and the
        // beta-only object ends up inactive.
        AssertPrefs(("FirstTime", 1), ("Level", 1), ("BetaTester", 0));
        Assert.Equal((1f, 1f, false), (GetFloat("MusicVolume"), GetFloat("VoiceoverVolume"), beta.activeSelf));

        // Values changed after the first start survive a second FirstStart, so the defaults are
        // written only once.
        SetInt("Level", 4);
        SetFloat("MusicVolume", 0.3f);
        FirstStart();
        Assert.Equal((4, 0.3f), (Pref("Level"), GetFloat("MusicVolume")));
    }

    [Fact]
    public void M1_AnOlderLevelAboveOneMarksABetaTester()
    {
        // A stored Level of 3 before the first start makes it set BetaTester to 1 while still
        // resetting Level to 1. The beta-only object then stays active.
        SetInt("Level", 3);
        FirstStart();
        AssertPrefs(("BetaTester", 1), ("Level", 1));
        Assert.True(BetaOnly().activeSelf);
    }

    [Fact]
    public void M2_DifficultyButtonCyclesItsLabelsAndTheLevelBadgeFollows()
    {
        ChangeDifficulty button = Add<ChangeDifficulty>("Difficulty");
        // In secondMode the button steps through its text array and stores the index as
        // Difficulty: Easy 0, Normal 1, Hard 2, and after three presses back to Easy 0.
        button.secondMode = true;
        button.text = new[] { "Easy", "Normal", "Hard" };
        button.theText = Label();
        Frame();
        Assert.Equal("Easy", button.theText.text);

        button.change();
        Assert.Equal(("Normal", 1), (button.theText.text, Pref("Difficulty")));
        button.change();
        button.change();
        Assert.Equal(("Easy", 0), (button.theText.text, Pref("Difficulty")));

        // A level with Level3Difficulty 2 shows badges[3]. Level 4 has no stored difficulty and
        // shows badges[0].
        Sprite[] badges = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        SetInt("Level3Difficulty", 2);
        DifficultyByNumber played = Add<Image>("Badge3").gameObject.AddComponent<DifficultyByNumber>();
        played.Sprites = badges;
        played.LevelNumber = 3;
        DifficultyByNumber unplayed = Add<Image>("Badge4").gameObject.AddComponent<DifficultyByNumber>();
        unplayed.Sprites = badges;
        unplayed.LevelNumber = 4;
        Frame();
        Assert.Equal((badges[3], badges[0]), (played.GetComponent<Image>().sprite, unplayed.GetComponent<Image>().sprite));
    }

    [Fact]
    public void M2_FixedButtonStoresItsValueAndDifficultRemovesOnlyWhenNotDisabled()
    {
        ChangeDifficulty hard = Add<ChangeDifficulty>("Hard");
        // Without secondMode the button stores its fixed difficulty value directly.
        hard.difficulty = 2;
        hard.change();
        Assert.Equal(2, Pref("Difficulty"));

        // With Difficulty 1, a Difficult that needs 2 and has Disabled false is destroyed. One
        // that needs 2 but keeps its default Disabled survives, and one that needs 1 survives. The
        // ColorByDifficulty label takes Colors[1], cyan, whose red channel is 0.
        SetInt("Difficulty", 1);
        Difficult removed = Add<Difficult>("HardOnly");
        removed.minimumDifficulty = 2;
        removed.Disabled = false;
        Difficult disabled = Add<Difficult>("HardOnlyOff");
        disabled.minimumDifficulty = 2;
        Difficult kept = Add<Difficult>("NormalOnly");
        kept.minimumDifficulty = 1;
        kept.Disabled = false;
        Text coloured = Label();
        coloured.gameObject.AddComponent<ColorByDifficulty>().Colors = new[] { Color.white, Color.cyan, Color.yellow };
        Frame();
        Assert.Equal((true, true, true, 0f), (removed == null, disabled != null, kept != null, coloured.color.r));
    }

    [Fact]
    public void M3_QualityCyclesHighMediumLowAndHighQualityOnlyFollows()
    {
        // A Quality pref of 2 reads as Low Quality at quality level 0. Each change steps to High
        // (level 5) and then to Medium (level 2, stored as pref 1).
        SetInt("Quality", 2);
        ChangeQuality quality = Add<ChangeQuality>("Quality");
        quality.theText = Label();
        Frame();
        Assert.Equal(("Low Quality", 0), (quality.theText.text, QualitySettings.GetQualityLevel()));
        quality.change();
        Assert.Equal(("High Quality", 5), (quality.theText.text, QualitySettings.GetQualityLevel()));
        quality.change();
        Assert.Equal(("Medium Quality", 2, 1), (quality.theText.text, QualitySettings.GetQualityLevel(), Pref("Quality")));

        // Both objects are configured while inactive. With the Medium setting now stored, the
        // HighQualityOnly object is destroyed and the Reverse one is kept.
        GameObject highOnly = Inactive("HighOnly");
        highOnly.AddComponent<HighQualityOnly>();
        GameObject lowOnly = Inactive("LowOnly");
        lowOnly.AddComponent<HighQualityOnly>().Reverse = true;
        highOnly.SetActive(true);
        lowOnly.SetActive(true);
        Frame();
        Assert.Equal((true, true), (highOnly == null, lowOnly != null));
    }

    [Fact]
    public void M4_ViewAndPlayerCountShowTheStoredSettingAndToggle()
    {
        // ViewMode 1 reads as Far View. With no stored NumberOfPlayers, the players button shows
        // One player and stores 1. One toggle of each gives Normal View 0 and Two players 2.
        SetInt("ViewMode", 1);
        ChangeView view = Add<ChangeView>("View");
        view.theText = Label();
        ChangePlayersNumber players = Add<ChangePlayersNumber>("Players");
        players.theText = Label();
        Frame();
        Assert.Equal(("Far View", 1, "One player", 1), (view.theText.text, Pref("ViewMode"), players.theText.text, Pref("NumberOfPlayers")));

        view.change();
        players.switchAmount();
        Assert.Equal(("Normal View", 0, "Two players", 2), (view.theText.text, Pref("ViewMode"), players.theText.text, Pref("NumberOfPlayers")));
    }

    [Fact]
    public void M4_PCOnlyRemovesByPlatformAndForcesOnePlayerOnAndroid()
    {
        // On the engine's starting platform, a Reverse PCOnly is removed and a disableCoOp one is
        // kept, with NumberOfPlayers left at 2.
        SetInt("NumberOfPlayers", 2);
        PCOnly desktopReverse = Add<PCOnly>("TouchHint");
        desktopReverse.Reverse = true;
        PCOnly desktop = Add<PCOnly>("CoOpDesktop");
        desktop.disableCoOp = true;
        Frame();
        Assert.Equal((true, true, 2), (desktopReverse == null, desktop != null, Pref("NumberOfPlayers")));

        // On Android the roles swap: the disableCoOp object is removed, the Reverse one is kept,
        // and NumberOfPlayers is forced to 1.
        Application.platform = RuntimePlatform.Android;
        PCOnly coOp = Add<PCOnly>("CoOp");
        coOp.disableCoOp = true;
        PCOnly touch = Add<PCOnly>("Touch");
        touch.Reverse = true;
        Frame();
        Assert.Equal((true, true, 1), (coOp == null, touch != null, Pref("NumberOfPlayers")));
    }

    [Fact]
    public void M5_FullscreenToggleAndVolumeSliderAndMusic()
    {
        // After the first frame, the fullscreen label reads Fullscreen, the slider has picked up
        // the stored MusicVolume of 0.4, and SetMusic has stored its musicID under Music.
        ToggleFullscreen fullscreen = Add<ToggleFullscreen>("Fullscreen");
        fullscreen.text = Label();
        SetFloat("MusicVolume", 0.4f);
        Slider slider = Add<Slider>("Slider");
        VolumeSlider volume = slider.gameObject.AddComponent<VolumeSlider>();
        volume.SoundType = "Music";
        volume.UISlider = slider;
        Add<SetMusic>("Music").musicID = 3;
        Frame();
        Assert.Equal(("Fullscreen", 0.4f, 3), (fullscreen.text.text, slider.value, Pref("Music")));

        // The click switches to windowed mode; after the next frame fullScreen is false and the
        // width is 1728.
        fullscreen.Click();
        Frame();
        Assert.Equal(("Windowed", false, 1728), (fullscreen.text.text, Screen.fullScreen, Screen.width));
        // UpdateVolume writes the slider's value back to the pref read at start, MusicVolume for
        // the Music sound type.
        slider.value = 0.7f;
        volume.UpdateVolume();
        Assert.Equal(0.7f, GetFloat("MusicVolume"));
    }

    [Fact]
    public void M6_PreferenceSwitchesResetAndShowPrefs()
    {
        // Change toggles an int pref between 0 and 1, starting from the unset value.
        ChangePref shout = Add<ChangePref>("Shout");
        shout.PrefName = "Shout";
        shout.Change();
        Assert.Equal(1, Pref("Shout"));
        shout.Change();
        Assert.Equal(0, Pref("Shout"));

        // The reset runs before the frame, yet the label still shows Kills: 7, so the reset keeps
        // KillCount. It sets Level1Difficulty to -1, Achievement9 to 0 and NormalCompleted to 4.
        SetInt("KillCount", 7);
        Text kills = Label();
        SetTextToPref show = kills.gameObject.AddComponent<SetTextToPref>();
        show.PrefName = "KillCount";
        show.VisibleName = "Kills";
        Add<ResetData>("Reset").Reset();
        Frame();
        Assert.Equal("Kills: 7", kills.text);
        AssertPrefs(("Level1Difficulty", -1), ("Achievement9", 0), ("NormalCompleted", 4));
    }

    [Fact]
    public void M6_CheatSwitchIsShownOnlyWhileTheCheaterPrefHoldsOneOfItsValues()
    {
        // With no Cheater pref the controller is gone after one frame. Once Cheater holds Off, it
        // survives and shows that value, and Switch alternates the pref between Off and Alive.
        const string Alive = "78ddF3298VFFD@@fhf^d290", Off = "78ddF3298VFFD@afhf^d290";
        CheatController hidden = Add<CheatController>("Cheat");
        hidden.theText = Label();
        Frame();
        Assert.True(hidden == null);

        SetString("Cheater", Off);
        CheatController shown = Add<CheatController>("Cheat");
        shown.theText = Label();
        Frame();
        Assert.Equal((true, Off), (shown != null, shown.theText.text));
        shown.Switch();
        Assert.Equal(Alive, GetString("Cheater"));
        shown.Switch();
        Assert.Equal(Off, GetString("Cheater"));
    }

    [Fact]
    public void M7_StartButtonGoesThroughTheLoadingScreenToLevel1UntilLevel2IsReached()
    {
        // The handler gives the LoadingScreen scene its LoadingScreen object, which the test
        // relies on to move on to the target scene.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "LoadingScreen") Add<LoadingScreen>("Loading");
        };
        SwitchScene start = Add<SwitchScene>("Start");
        start.StartButton = true;
        start.scene = "LevelSelect";
        // Time is paused first to show that the start button restores timeScale to 1.
        Time.timeScale = 0;
        // With Level 1, the start button ignores its scene and goes to Level1 through
        // LoadingScreen, one frame per step. Once Level is 2, it goes to its own LevelSelect
        // scene.
        start.change();
        Frame();
        Assert.Equal(("LoadingScreen", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
        Frame();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);

        SetInt("Level", 2);
        start.change();
        Frames(2);
        Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void M7_KeyActivatedButtonLoadsItsSceneAndDropsTheKeptCamera()
    {
        // The untagged camera is kept across scene loads; destroyCurrentCam has to remove it when
        // the button's key fires.
        GameObject cam = Make("Main Camera");
        Object.DontDestroyOnLoad(cam);
        SwitchScene back = Add<SwitchScene>("Back");
        back.scene = "Menu";
        back.ActivateKeyCode = "Cancel";
        back.destroyCurrentCam = true;
        Frame();
        Assert.Equal("", SceneManager.GetActiveScene().name);

        // Holding Cancel triggers the button: the active scene becomes LoadingScreen, with Menu
        // recorded in SceneLoader.SceneToLoad.
        HeldButtons.Add("Cancel");
        Frame();
        Assert.Equal((true, "LoadingScreen", "Menu"), (cam == null, SceneManager.GetActiveScene().name, SceneLoader.SceneToLoad));
    }

    [Fact]
    public void M7_TransitMenuSlidesTheCanvasPanelsOverOneOverSpeedSeconds()
    {
        CanvasSwitcher canvas = Add<CanvasSwitcher>("Canvas");
        // Speed 2 makes the slide last 0.5 s. After 0.25 s both panels are halfway, at -160. After
        // another 0.3 s the move has stopped at its end: the main panel is at -320, the options
        // panel at 0, and Current is 1.
        canvas.Speed = 2;
        canvas.Panels = new List<RectTransform> { Add<Image>("Main").rectTransform, Add<Image>("Options").rectTransform };
        SwitchScene options = Add<SwitchScene>("OptionsButton");
        options.TransitMenu = true;
        options.TargetMenu = 1;
        Frame();
        options.change();
        Frame(0.25f);
        Assert.Equal((-160f, -160f), (canvas.Panels[0].localPosition.x, canvas.Panels[1].localPosition.x));
        Frame(0.3f);
        Assert.Equal((-320f, 0f, 1), (canvas.Panels[0].localPosition.x, canvas.Panels[1].localPosition.x, canvas.Current));
    }

    [Fact]
    public void M7_PauseTogglesTimeAndQuitEndsTheHostLoop()
    {
        Pause pause = Add<Pause>("Pause");
        // ThePause toggles timeScale between 0 and 1.
        pause.ThePause();
        Assert.Equal(0, Time.timeScale);
        pause.ThePause();
        Assert.Equal(1, Time.timeScale);
        // The quit button's effect is checked through the engine's QuitRequested flag.
        Add<Quit>("Quit").quit();
        Assert.True(QuitRequested);
    }

    [Fact]
    public void M8_BrowsingCharactersWrapsBothWaysAndSelectPlayer2FollowsTheChoice()
    {
        // Both models start inactive, and the first frame activates model 0.
        GameObject[] models = { Inactive("Pickle0"), Inactive("Pickle1") };
        ChangePlayer Browser(int direction)
        {
            ChangePlayer browser = Add<ChangePlayer>("Browse" + direction);
            browser.increasePlayer = true;
            browser.SetPlayer = false;
            browser.Direction = direction;
            browser.maxPlayer = 2;
            browser.playerName = models;
            browser.playerVisibleName = new[] { "A", "B" };
            browser.playerDescription = new[] { "a", "b" };
            browser.nameText = Label();
            browser.description = Label();
            return browser;
        }
        // Both browsers share the model and label arrays. Going back from 0 wraps to 1, and going
        // forward from 1 wraps to 0.
        ChangePlayer previous = Browser(-1), next = Browser(1);
        SelectPlayer2 select = Add<SelectPlayer2>("Select");
        select.displayText = Label();
        Frame();
        // Selected Player 2 shows while the viewed model matches the stored SelectedPlayer2, which
        // starts unset. Viewing model 1 switches the label to Select Player 2 until Select stores
        // 1.
        Assert.Equal((true, "Selected Player 2"), (models[0].activeSelf, select.displayText.text));

        previous.change();
        Assert.Equal((false, true, "B", "b"), (models[0].activeSelf, models[1].activeSelf, previous.nameText.text, previous.description.text));
        Frame();
        Assert.Equal("Select Player 2", select.displayText.text);
        select.Select();
        Frame();
        Assert.Equal(("Selected Player 2", 1), (select.displayText.text, Pref("SelectedPlayer2")));

        next.change();
        // Going forward wraps back to model 0 and stores it as Viewing.
        Assert.Equal((true, 0), (models[0].activeSelf, Pref("Viewing")));
        Sprite[] icons = { new Sprite(), new Sprite() };
        // With SelectedPlayer2 stored as 1, an icon for player 2 shows Icons[1].
        ChangeImageToPlayer image = Add<Image>("Icon").gameObject.AddComponent<ChangeImageToPlayer>();
        image.playerNumber = 2;
        image.Icons = icons;
        Frame();
        Assert.Same(icons[1], image.GetComponent<Image>().sprite);
    }

    [Fact]
    public void M8_PlayerChangerSwitchesOnAClickWhoseRayHitsAColliderOfItsName()
    {
        // A click 40 pixels to the right of screen centre leaves character 0 active. A centred
        // click hits the colliders at the origin.
        GameObject cam = Make("Main Camera", "MainCamera");
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        GameObject[] characters = { Make("Character"), Inactive("Character"), Inactive("Character") };
        for (int i = 0; i < 3; i++)
        {
            characters[i].AddComponent<Collider>();
            characters[i].AddComponent<ChangePlayer>().player = i + 1;
            // Each changer names the next character, wrapping from index 2 back to 0. All three
            // share the name Character.
            characters[i].AddComponent<PlayerChanger>().nextPlayer = characters[(i + 1) % 3];
        }
        MousePosition = new Vector3(Screen.width / 2 + 40, Screen.height / 2, 0);
        MouseClicked = true;
        Frame();
        Assert.True(characters[0].activeSelf);

        // The centred click deactivates character 0, activates character 1 and stores the clicked
        // character's player value, 1, as SelectedPlayer1.
        MousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        MouseClicked = true;
        Frame();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(characters, c => c.activeSelf));
        Assert.Equal(1, Pref("SelectedPlayer1"));
    }

    [Fact]
    public void M8_PlayerStatsHidesCharactersNotChosenAndPlayerSearcherFindsTheChosen()
    {
        // One player chose character 1. Pickle1 with ID 1 keeps its object active but loses its
        // PlayerStats component. Pickle0 and the player-2 copy are deactivated.
        SetInt("NumberOfPlayers", 1);
        SetInt("SelectedPlayer1", 1);
        PlayerStats Character(string name, int id, int playerNumber)
        {
            PlayerStats stats = Add<PlayerStats>(name, "Player");
            stats.ID = id;
            stats.playerNumber = playerNumber;
            stats.OnlyCheckActive = true;
            return stats;
        }
        PlayerStats chosen = Character("Pickle1", 1, 1), other = Character("Pickle0", 0, 1), second = Character("Pickle0P2", 0, 2);
        PlayerSearcher searcher = Add<PlayerSearcher>("Main Camera");
        searcher.players = new GameObject[2];
        searcher.playerNames = new[] { "Pickle0", "Pickle1" };
        Frame();
        Assert.Equal((true, true, false, false), (chosen.gameObject.activeSelf, chosen == null, other.gameObject.activeSelf, second.gameObject.activeSelf));
        // searchPlayer1 returns the chosen Pickle1 object, and in a one-player game searchPlayer2
        // returns null.
        Assert.Same(chosen.gameObject, searcher.searchPlayer1());
        Assert.Null(searcher.searchPlayer2());
    }
}
