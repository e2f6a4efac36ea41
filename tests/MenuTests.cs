using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    static Text Label(string name = "Label") => Make(name).AddComponent<Text>();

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
}
