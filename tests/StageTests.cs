using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    [Theory]
    [InlineData("StartOn", 1, 0)]
    [InlineData("BestStage_play", 7, 0)]
    [InlineData("AD_play", 5, 9)]
    public void StageStartAppliesTheEntryFlag(string flag, int stage, int kills)
    {
        Start("Play");
        Do("set stage 4", "set saveStage 7", "set stageAD 5", "set killZombi 9", "set killZombiToTal 30", "set " + flag + " true", "wait 2.1");

        Assert.Equal(stage, data.stage);
        Assert.Equal(kills, data.killZombi);
        Assert.Equal(stage < 3, data.AutoButtonDisposable);
        Assert.False(data.StartOn || data.BestStage_play || data.AD_play);
        Assert.Contains("WaveText: " + stage + " STAGE", lines);
        Assert.Contains("MassageText: Zombies are approaching! Escape with the survivors.", lines);
        Assert.Contains("LoadingPanel scale 0", lines);
        Assert.Contains("DiaADButton hidden", lines);
        Assert.Contains("CrewCash hidden", lines);
        GameObject[] boxes = GameObject.FindGameObjectsWithTag("ItemBox");
        Assert.Equal(3, boxes.Length);
        Assert.All(boxes, b => Assert.InRange(b.transform.position.x, -8f, 8f));
        Assert.Equal(30, UM_GameServiceManager.Instance.scores["leaderboard1"]);
        Assert.Equal(7, UM_GameServiceManager.Instance.scores["leaderboard2"]);
        Do("wait 4");
        Assert.Contains("WaveText hidden", lines);
    }
}
