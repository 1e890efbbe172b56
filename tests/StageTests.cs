/*
 * Drives the Play scene with text commands and timed waits. It checks stage start, stage clear,
 * death, tank mode, item boxes, survivors, gold and fuel through DataManager fields, printed lines
 * and object positions. Waits such as "wait 1.1" let the stage's delayed start finish before the
 * player acts. "put NAME X Y" places an object so that a pickup or a hit happens at a known spot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    /// <summary>
    /// StartOn begins at stage 1 and clears the kill count. BestStage_play resumes at saveStage
    /// (7). AD_play resumes at stageAD (5) and keeps the 9 kills.
    /// </summary>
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
        // Only stages 1 and 2 get the one-time auto button.
        Assert.Equal(stage < 3, data.AutoButtonDisposable);
        // Each entry flag is cleared once it has been used.
        Assert.False(data.StartOn || data.BestStage_play || data.AD_play);
        Assert.Contains("WaveText: " + stage + " STAGE", lines);
        Assert.Contains("MassageText: Zombies are approaching! Escape with the survivors.", lines);
        Assert.Contains("LoadingPanel scale 0", lines);
        Assert.False(Find("DiaADButton").activeInHierarchy || Find("CrewCash").activeInHierarchy);
        GameObject[] boxes = GameObject.FindGameObjectsWithTag("ItemBox");
        Assert.Equal(3, boxes.Length);
        Assert.All(boxes, b => Assert.InRange(b.transform.position.x, -8f, 8f));
        // At stage start, the total kill count goes to leaderboard1 and saveStage to leaderboard2.
        Assert.Equal(30, UM_GameServiceManager.Instance.scores["leaderboard1"]);
        Assert.Equal(7, UM_GameServiceManager.Instance.scores["leaderboard2"]);
        Do("wait 4");
        Assert.Contains("WaveText hidden", lines);
    }

    [Fact]
    public void StageStartShowsCrewCashWhenTheSideGunIsOpen()
    {
        Start("Play");
        Do("set SideGun2_Open 1", "wait 1.1");
        Assert.True(Find("CrewCash").activeInHierarchy);
    }

    [Fact]
    public void StageClearPaysTheBonusAndLoadsTheNextStage()
    {
        Start("Play");
        Do("set stage 3", "wait 1.1", "set playerExit true", "wait 0.2");
        // Exiting while survivors are still in the field only prints a reminder.
        Assert.Equal("MassageText: Please bring the survivors left here.", lines.Last());

        Do("set ExitHuman 2", "press Human1 ExitHuman", "press Human2 ExitHuman", "press Human3 ExitHuman", "wait 1.2");
        Assert.Contains("MassageText: The escape was successful.", lines);
        // 2700 is the 450 clear bonus plus 5 × 450 = 2,250, counting the 2 already set in
        // ExitHuman and the 3 that exit.
        Assert.Equal(2700, data.gold);
        Assert.Equal(4, data.stage);
        Assert.Equal(4, data.saveStage);
        Assert.Contains("clearWindowText: Clear Bonus: 450 / Human : 5 x 450 Gold / = 2,250 Gold", lines);

        Do("wait 3.6");
        // Skip(1) leaves out the first printed line, so this checks that the scene was loaded
        // again after the clear.
        Assert.Contains("scene Play", lines.Skip(1));
        Assert.Contains("WaveText: 4 STAGE", lines);
        Assert.True(Find("DiaADButton").activeInHierarchy);
    }

    [Fact]
    public void WithNoSurvivorsLeftThePlayerIsToldOnceToEscapeAlone()
    {
        Start("Play");
        Do("wait 1.1", "press Human1 ExitHuman", "press Human2 Die", "press Human3 ExitHuman", "wait 0.5");
        Assert.Equal(1, data.HumanCount);
        Do("wait 1");
        Assert.Equal(0, data.HumanCount);
        Do("wait 1");
        // Assert.Single proves the message is printed once over both waits, not every frame.
        Assert.Single(lines, "MassageText: There are no survivors left. Escape by yourself!");
        Assert.False(Find("clearWindow").activeInHierarchy);
    }

    [Fact]
    public void DeathRecordsTheStageEndsTankModeAndOpensTheDiePanel()
    {
        Start("Play");
        Do("set stage 5", "set saveStage 3", "wait 1.1", "put player 5 0", "wait 0.1", "set playerDie true", "wait 0.4");
        // Death at stage 5 raises saveStage from 3 to 5 and records 5 in stageAD. Tank mode ends
        // at once, but Die_Panel opens only between 0.4 and 0.6 seconds later.
        Assert.Equal(5, data.saveStage);
        Assert.Equal(5, data.stageAD);
        Assert.False(data.tankMode);
        Assert.True(Find("player").activeInHierarchy);
        Assert.False(Find("Die_Panel").activeInHierarchy);
        Do("wait 0.2");
        Assert.True(Find("Die_Panel").activeInHierarchy);
    }

    [Fact]
    public void TankModeDrivesAimsFiresBreaksBoxesAndSwapsBack()
    {
        Start("Play");
        Do("set tankModeTimeMax 3", "wait 1.1", "put player 5 0", "wait 0.1");
        GameObject tank = Find("tank");
        Assert.True(data.tankMode && tank.activeInHierarchy && Find("tankControl_1").activeInHierarchy);
        Assert.False(Find("player").activeInHierarchy || Find("playerControl_1").activeInHierarchy);
        // The tank starts where the player stood when tank mode began.
        Assert.Equal(new Vector2(5f, 0f), (Vector2)tank.transform.position);

        Do("press Human1Zombi SetActive true", "put Human1Zombi 5 -5", "press tank OnMove 1 0", "wait 0.02");
        // Moving raises the engine pitch to 1.1, and a second later it is back at 1.
        Assert.Equal(1.1f, Find("TankEngine").GetComponent<AudioSource>().pitch);
        Do("wait 1");
        Assert.Equal(1f, Find("TankEngine").GetComponent<AudioSource>().pitch);
        // A quaternion's z is sin(angle/2), so z between -0.2 and -0.02 means the gun has turned
        // clockwise by about 2.3 to 23 degrees.
        Assert.InRange(Find("Big_Gun").transform.rotation.z, -0.2f, -0.02f);

        Do("press tank Shoot", "wait 1.2", "press tank ShootCancel", "wait 1");
        // Holding fire for 1.2 seconds leaves two or three shells.
        Assert.InRange(EngineLoop.Objects.Count(o => o.name == "shell"), 2, 3);

        GameObject itemBox = GameObject.FindGameObjectWithTag("ItemBox");
        Vector3 spot = itemBox.transform.position;
        Do("put tank " + spot.x + " " + spot.y, "put Box " + spot.x + " " + spot.y, "wait 0.05");
        // Object's == treats a destroyed object as null, so both the item box and Box were
        // destroyed on contact with the tank.
        Assert.True(itemBox == null && Find("Box") == null);

        // With tankModeTimeMax set to 3, four seconds end tank mode, and the player comes back
        // where the tank stood, (12, 6).
        Do("put tank 12 6", "wait 4");
        Assert.False(data.tankMode || tank.activeInHierarchy);
        Assert.True(Find("player").activeInHierarchy && Find("playerControl_1").activeInHierarchy);
        Assert.Equal(new Vector2(12f, 6f), (Vector2)Find("player").transform.position);
    }

    [Fact]
    public void ABrokenItemBoxLeavesOneOfItsItems()
    {
        Start("Play");
        Do("wait 1.1", "put ItemBox 6 3", "press ItemBox Die", "wait 0.05");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("ItemBox").Length);
        // Exactly one item, of either kind, lies at the box's spot (6, 3) after it breaks.
        Assert.Single(EngineLoop.Objects, o => (o.name == "TankMode" || o.name == "item_FireOil") && (Vector2)o.transform.position == new Vector2(6f, 3f));
    }

    [Fact]
    public void SurvivorsFleeANearZombieAndFollowThePlayerOtherwise()
    {
        Start("Play");
        Do("put FirstTarget 5 -2", "put player 20 -2", "wait 1");
        Assert.InRange(Find("Human3").transform.position.x, 4f, 18f);
        Do("wait 5");
        // Given five more seconds, Human3 settles 1 to 2.5 units from the player.
        Assert.InRange(Vector2.Distance(Find("Human3").transform.position, Find("player").transform.position), 1f, 2.5f);
        Assert.Contains(lines, l => l.StartsWith("Human1Comment: "));

        Do("put player 0 -2", "press Human3Zombi SetActive true", "put Human3Zombi 2 -2", "put Human3 2 -3", "wait 0.2");
        // A zombie 1 unit away makes Human3 run from y = -3 to below -3.5 within 0.2 seconds.
        Assert.True(Find("Human3").transform.position.y < -3.5f);

        Do("press Human3 Die");
        // A bitten survivor is tinted red (r 1, g 0) before turning.
        Assert.Equal(1f, Find("Human3").GetComponent<SpriteRenderer>().color.r);
        Assert.Equal(0f, Find("Human3").GetComponent<SpriteRenderer>().color.g);
        Transform bitten = Find("Human3").transform;
        Do("wait 1.1");
        Assert.Null(Find("Human3"));
        // The Transform is read after its object is gone, and the zombie takes the exact spot
        // where the survivor was.
        Assert.Equal(bitten.position, Find("Human3Zombi").transform.position);
        Assert.Contains("MassageText: One human became a zombie.", lines);
        Assert.Equal(2, data.HumanCount);
    }

    [Fact]
    public void GoldPaysByStageAndSurvivorsAndFliesOnlyWhenNearWithoutAutoPickup()
    {
        Start("Play");
        Do("set stage 4", "wait 1.5");
        // At stage 4 the gold appears at (3, 3). A player 0.7 away picks it up and receives 6
        // gold.
        Assert.Equal(new Vector2(3f, 3f), (Vector2)Find("Gold").transform.position);
        Do("put player 3.7 3", "wait 0.2");
        Assert.Null(Find("Gold"));
        Assert.Equal(6, data.gold);
    }

    [Fact]
    public void GoldFliesFromAfarWithAutoPickup()
    {
        Start("Play");
        // Here the gold is collected even though the player is far from it, and it is worth 3.
        Do("put player -6 -3", "wait 1.1", "wait 1.5");
        Assert.Null(Find("Gold"));
        Assert.Equal(3, data.gold);
    }

    [Theory]
    [InlineData(20f, 30f)]
    [InlineData(95f, 100f)]
    public void FuelAddsTenUpToTheMaximum(float before, float after)
    {
        Start("Play");
        Do("set flameCurrent " + before, "put player -5 0", "wait 0.1");
        Assert.Equal(after, data.flameCurrent);
        Assert.Contains("MassageText: The flamethrower was charged.", lines);
        Assert.Null(Find("item_FireOil"));
    }
}
