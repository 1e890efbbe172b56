/*
 * Drives the Lobby scene's settings panel and tutorial with text commands and checks the results
 * through printed lines, DataManager fields and the in-memory game services. It covers pausing,
 * the game links chosen by system language, the sound switch, leaderboard submission, cloud save
 * and load, the survey reward and the tutorial pages. Each test sets stored values and presses
 * buttons in the order a player would.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : GameTest
{
    /// <summary>
    /// These are indexed by the number at the end of a link image's sprite name. The Korean list
    /// applies when the survey is shown, the English one otherwise.
    /// </summary>
    static readonly string[] KoreanGames = { "ProCommentMan", "DeliveryMan", "idolevo", "brain", "fruitgame", "WorldTree", "ExactShot" };
    static readonly string[] EnglishGames = { "RnBBall", "bunnymon", "TowerGuard", "WK", "blast", "WaterCapacity", "ExactShot" };

    [Theory]
    [InlineData("en_US.UTF-8", "LinkgameImage_Eng", false)]
    [InlineData("ko_KR.UTF-8", "LinkgameImage", true)]
    public void SettingsPanelPausesAndPromotesTwoGamesOfTheSystemLanguage(string language, string images, bool survey)
    {
        Start("Lobby", language);
        Do("press SystemPanel SetActive true", "press SystemPanel Link_1_Button", "press SystemPanel Link_2_Button");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(survey, Find("Poll_OG").activeInHierarchy);
        string[] games = survey ? KoreanGames : EnglishGames;
        string[] urls = lines.Where(l => l.StartsWith("url ")).ToArray();
        // A sprite name is the images prefix followed by an index. With images
        // "LinkgameImage_Eng", a name "LinkgameImage_Eng3" parses to 3, which picks
        // EnglishGames[3], "WK".
        int[] shown = new[] { "linkgame1_Image", "linkgame2_Image" }.Select(n => Find(n).GetComponent<Image>().sprite.name).Select(s => int.Parse(s.Substring(images.Length))).ToArray();
        Assert.NotEqual(shown[0], shown[1]);
        // The URLs must come in the same order as the two images, each ending in a dot and the
        // game name taken from the list.
        Assert.EndsWith("." + games[shown[0]], urls[0]);
        Assert.EndsWith("." + games[shown[1]], urls[1]);
        Assert.NotEqual(Find("LinkgameText1").GetComponent<Text>().text, Find("LinkgameText2").GetComponent<Text>().text);
    }

    [Fact]
    public void SoundTurnsEverySoundOffAndBackOn()
    {
        Start("Lobby");
        // Review_Button plays a click. With sound off the sources are muted, and a muted Play
        // prints no "sound Click" line.
        Do("press SystemPanel SetActive true", "press SystemPanel SoundOnOff", "press SystemPanel Review_Button");
        Assert.Equal(0, data.SoundOnOff);
        Assert.All(SoundManager.Instance.sounds, s => Assert.True(s.mute));
        Assert.DoesNotContain("sound Click", lines);
        Do("press SystemPanel SoundOnOff", "press SystemPanel Review_Button");
        Assert.Equal(1, data.SoundOnOff);
        Assert.All(SoundManager.Instance.sounds, s => Assert.False(s.mute));
        Assert.Contains("sound Click", lines);
        // The review link is printed after the click sound, so it is the last line.
        Assert.Equal("url market://details?id=com.tellavex.zombiems", lines.Last());
    }

    [Fact]
    public void LeaderboardsGetAllThreeScoresBeforeTheyShow()
    {
        Start("Lobby");
        Do("set killZombiToTal 55", "set saveStage 6", "set TimeAttackBestRoad 3.21", "press SystemPanel SetActive true",
            "press SystemPanel LeaderBoard_Button", "press SystemPanel Achievement_Button");
        Assert.Contains("leaderboard leaderboard1 = 55", lines);
        Assert.Contains("leaderboard leaderboard2 = 6", lines);
        // TimeAttackBestRoad 3.21 reaches its leaderboard as 321, a hundred times the stored
        // value.
        Assert.Contains("leaderboard leaderboard3 = 321", lines);
        Assert.Contains("achievements: none unlocked", lines);
    }

    [Fact]
    public void CloudSavesProgressThatIsAheadAndLoadsItIntoProgressThatIsBehind()
    {
        Start("Lobby", "ko_KR.UTF-8");
        // The cloud slot starts empty, so this press saves, and the reply is in Korean because
        // LANG starts with "ko".
        Do("set saveStage 6", "set gold 500", "set Dia 7", "set TimeAttackBestRoad 3.5", "press SystemPanel GoogleCloudSaveLoad_Button");
        Assert.Equal("MassageText: 클라우드에 저장하였습니다.", lines.Last());

        // Application.systemLanguage reads LANG on every call, so later replies come in English
        // without restarting the scene.
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        // Progress behind the saved copy (stage 2 against 6) makes the press load, which restores
        // all four values checked below.
        Do("set saveStage 2", "set gold 0", "set Dia 0", "set TimeAttackBestRoad 0", "press SystemPanel GoogleCloudSaveLoad_Button");
        Assert.Equal("MassageText: Loaded from the cloud.", lines.Last());
        Assert.Equal(6, data.saveStage);
        Assert.Equal(500, data.gold);
        Assert.Equal(7, data.Dia);
        Assert.Equal(3.5f, data.TimeAttackBestRoad);

        Do("set saveStage 9", "set gold 1", "press SystemPanel GoogleCloudSaveLoad_Button");
        Assert.Equal("MassageText: Saved to the cloud.", lines.Last());
        // Stage 9 is ahead of the saved 6, so this press saves again, and the slot text begins
        // with saveStage, then gold.
        Assert.StartsWith("9,1,", UM_GameServiceManager.Instance.cloudSlot);
    }

    [Fact]
    public void SurveyPaysTwoGemsAndItsButtonStaysHidden()
    {
        Start("Lobby");
        Do("press SystemPanel SetActive true");
        Assert.True(Find("PollButton").activeInHierarchy);
        Do("press SystemPanel PollLink");
        Assert.Equal(2, data.Dia);
        Assert.Equal(1, data.Poll);
        Assert.False(Find("PollButton").activeInHierarchy);
        Assert.Contains("url https://survey.example/forms/poll", lines);

        // The button must stay hidden after a reload too. The short wait lets the new scene finish
        // loading before the panel opens.
        EngineLoop.LoadScene("Lobby");
        Do("wait 0.02", "press SystemPanel SetActive true");
        Assert.False(Find("PollButton").activeInHierarchy);
    }

    [Fact]
    public void TutorialPagesCloseOneByOneAndTheLastMarksItSeen()
    {
        Start("Lobby");
        // Each page button closes its own page and shows the next. Page 4 is the last, and closing
        // it hides the whole tutorial and sets tutorial to 1.
        Do("press tutorial page_1_Button", "press tutorial page_2_Button");
        Assert.False(Find("page_2").activeInHierarchy);
        Assert.True(Find("page_3").activeInHierarchy);
        Do("press tutorial page_3_Button", "press tutorial page_4_Button");
        Assert.False(Find("tutorial").activeInHierarchy);
        Assert.Equal(1, data.tutorial);
    }
}
