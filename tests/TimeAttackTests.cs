/*
 * Exercises the time-attack mode through the shared GameTest harness: each test starts a scene,
 * drives it with scripted commands passed to Do, then checks game data, the logged text lines and
 * which objects are active. The tests cover the timer running out, death, zombie waves, the result
 * panel, and the lobby window's gem and rewarded-ad entry paths.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class TimeAttackTests : GameTest
{
    [Fact]
    public void TimeOverKeepsTheBestDistanceAndEndsTheRun()
    {
        Start("PlayTimeAttack");
        // The waits add up to 60.6 seconds, so the run is still going; the later wait of 1.5
        // brings it to 62.1 seconds, past the end, and the timer score drops to zero.
        Do("set TimeAttackBestRoad 9", "wait 1.1", "set TimeAttackRoad 12.34", "wait 59.5");
        Assert.InRange(data.timeScore, 1, 1000);
        Assert.DoesNotContain("clearWindowText: Time over.", lines);
        Do("wait 1.5");
        Assert.Equal(0, data.timeScore);
        // The distance of 12.34 beats the stored best of 9, so it is kept, and the leaderboard
        // receives it scaled by 100 as 1234.
        Assert.Equal(12.34f, data.TimeAttackBestRoad);
        Assert.Equal(1234, UM_GameServiceManager.Instance.scores["leaderboard3"]);
        Assert.Contains("WaveText: Time Attack! Advance Touchdown!", lines);
        Assert.Equal("clearWindowText: Time over.", lines.Last(l => l.StartsWith("clearWindowText")));
        Assert.True(Find("clearWindow").activeInHierarchy && Find("End_Panel").activeInHierarchy);
    }

    [Fact]
    public void DeathEndsTheRunAsAnInfectedZombieAndKeepsALongerBest()
    {
        // The second argument runs the scene under a Korean locale, so the wave and end texts are
        // checked in Korean.
        Start("PlayTimeAttack", "ko_KR.UTF-8");
        Do("set TimeAttackBestRoad 9", "wait 1.1", "set TimeAttackRoad 4", "set playerDie true", "wait 1.1");
        // A distance of 4 does not beat the stored 9, so the best stays at 9 and the BestScore
        // badge stays hidden.
        Assert.Equal(9f, data.TimeAttackBestRoad);
        Assert.Contains("WaveText: 타임어택! 전진 터치다운!", lines);
        Assert.Equal("clearWindowText: 감염되여 좀비가 되었습니다.", lines.Last(l => l.StartsWith("clearWindowText")));
        Assert.True(Find("End_Panel").activeInHierarchy);
        Assert.False(Find("BestScore").activeInHierarchy);
    }

    [Fact]
    public void ZombiesComeInWavesOfFiveAheadOfThePlayerUpToTheCap()
    {
        Start("PlayTimeAttack");
        Do("put player 2 -1", "wait 0.1");
        GameObject[] zombies = EngineLoop.Objects.Where(o => o.name.StartsWith("Zombi")).ToArray();
        Assert.Equal(5, zombies.Length);
        // With the player at y -1, every zombie of the first wave sits 10 to 15 units ahead of it.
        Assert.All(zombies, z => Assert.InRange(z.transform.position.y, 9f, 14f));
        Do("wait 0.6");
        Assert.Equal(10, EngineLoop.Objects.Count(o => o.name.StartsWith("Zombi")));
        Do("wait 30");
        // After about 30.7 seconds the tagged count is checked against a range of 71 to 75, not an
        // exact number.
        Assert.InRange(GameObject.FindGameObjectsWithTag("Zombi").Length, 71, 75);
        int all = EngineLoop.Objects.Count(o => o.name.StartsWith("Zombi"));
        Do("wait 3");
        // The count does not grow over three more seconds, which shows the cap has been reached.
        Assert.Equal(all, EngineLoop.Objects.Count(o => o.name.StartsWith("Zombi")));
    }

    [Fact]
    public void ResultPanelShowsTheRecordPaysGoldAndRetriesForAGem()
    {
        Start("PlayTimeAttack");
        // Setting the run's distance equal to the best makes this a record run, so the BestScore
        // badge is shown.
        Do("set attackLevel 3", "set GunLevel 2", "set Dia 1", "set TimeAttackRoad 12.7", "set TimeAttackBestRoad 12.7", "press End_Panel SetActive true");
        Assert.Equal(1440, data.gold);
        Assert.True(Find("BestScore").activeInHierarchy);
        Assert.Contains("RoadScore: Forward distance / 12.70M", lines);
        Assert.Contains("Gold: Reward : 1,440Gold acquisition!", lines);
        Assert.Contains("Dia: 1", lines);

        Do("press End_Panel Ranking_Button");
        Assert.Contains("leaderboard leaderboard3 = 1270", lines);
        // A retry costs one gem: the balance goes from 1 to 0 and the time-attack scene is loaded
        // again.
        Do("press End_Panel DIaBuyStart", "wait 0.02");
        Assert.Equal(0, data.Dia);
        Assert.Equal("scene PlayTimeAttack", lines.Last(l => l.StartsWith("scene")));

        // With no gems left, a second retry opens the shop and a message instead of loading the
        // scene.
        Do("press End_Panel DIaBuyStart");
        Assert.True(Find("shop").activeInHierarchy);
        Assert.StartsWith("messageText: There is not enough Dia.", lines.Last());
        Do("press End_Panel MainGO_Button", "wait 0.02");
        Assert.Equal("scene Lobby", lines.Last(l => l.StartsWith("scene")));
    }

    [Fact]
    public void WindowStartsForTwoGemsOrTellsThereAreTooFew()
    {
        Start("Lobby");
        Do("set Dia 3", "set TimeAttackBestRoad 8.5", "wait 0.02");
        Assert.Contains("Dia_Text: x 3", lines);
        Assert.Contains("BestRoad_Text: 8.50M", lines);
        Do("press TimeAttackWindow Dia_Play_Button", "wait 0.02");
        // Starting from the lobby window costs two gems, taking the balance from 3 to 1.
        Assert.Equal(1, data.Dia);
        Assert.Equal("scene PlayTimeAttack", lines.Last(l => l.StartsWith("scene")));

        Start("Lobby");
        Do("set Dia 1", "press TimeAttackWindow Dia_Play_Button", "wait 0.02");
        // With only one gem the balance is left unchanged and a message window is shown.
        Assert.Equal(1, data.Dia);
        Assert.Contains("messageWIndows shown", lines);
        Do("press TimeAttackWindow Close_Button");
        Assert.False(Find("TimeAttack_Panel").activeInHierarchy);
    }

    [Theory]
    [InlineData(null, "messageText: Your ads are exhausted or temporarily unloaded. Please try again later (25 times a day).")]
    [InlineData(ShowResult.Skipped, "log The ad was skipped before reaching the end.")]
    [InlineData(ShowResult.Finished, "scene PlayTimeAttack")]
    public void WindowStartsOnlyAfterAFinishedRewardedAd(ShowResult? result, string last)
    {
        Start("Lobby");
        // A null case leaves no rewarded ad ready, which produces the ads-exhausted message.
        if (result != null) Advertisement.MakeReady("rewardedVideo", result.Value);
        Do("press TimeAttackWindow AD_Play_Button", "wait 0.02");
        Assert.Contains(last, lines);
        // Start itself logs one scene line, so only a finished ad adds a second one.
        Assert.Equal(result == ShowResult.Finished ? 2 : 1, lines.Count(l => l.StartsWith("scene")));
    }
}
