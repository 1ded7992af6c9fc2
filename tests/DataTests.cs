/*
 * Checks the analytics log lines and the stage-mode save tables using the captured console and the
 * save files in the test's own folder. Each test boots the Game or Gotcha scene and calls the
 * static OPAnalytics, DataIOUtil and GLManager members. It then asserts on console text, on
 * DataIOUtil getters and on raw save-file lines. Restart rebuilds the engine over the same save
 * folder, so any value written before it is checked as it is read back from disk on the next
 * start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 19 and 20: analytics events and the stage-mode tables, saved and read back.
/// </summary>
public class DataTests : GameTest
{
    /// <summary>
    /// The save path is set again after Engine.Reset, as the base constructor does, so the rebooted
    /// scene reads the files this test has just written.
    /// </summary>
    void Restart(string scene)
    {
        Engine.Reset();
        Application.persistentDataPath = _saveDir;
        Boot(scene);
    }

    [Fact]
    public void AnalyticsSendEventsWithFieldsAndCounters()
    {
        Boot("Game");
        // These counters are static and persist across boots, so they are read first. The asserts
        // below expect each base plus the calls made here: two label views, one revival and one
        // jump.
        int label = OPAnalytics._adLabelViewCount, revival = OPAnalytics._adRevivalViewCount, jump = OPAnalytics._jumpCount;
        // InitGameOver comes before the score and perfect count are set, so the Gameover line
        // below carries 4 and 1 rather than values reset by it.
        OPAnalytics.InitGameOver();
        OPAnalytics._score = 4;
        ConditionCostumeManager._instance._perfectOneRoundCount = 1;

        // The three arguments show up in the log as Stage_3, Wind_1 and Costume_2.
        OPAnalytics.GameOver(3, 1, 2);
        OPAnalytics.AdShowLabel(0);
        OPAnalytics.AdShowLabel(0);
        OPAnalytics.AdShowRevival();
        OPAnalytics.Jump(30, "Coin");
        OPAnalytics.StageModeFail(2, 1);

        // The whole console is captured, so each expected event is matched as a substring of
        // everything logged.
        Assert.Contains("[Analytics] Gameover Stage=Stage_3, Score=4, Coin=0, Wind=Wind_1, Time=0, Costume=Costume_2, Perfect=1, Percent_perfect=25", Output);
        Assert.Contains("[Analytics] ADShowLabel Count=Count_" + (label + 2) + ", Coin=0", Output);
        Assert.Contains("[Analytics] ADShowRevival Count=Count_" + (revival + 1) + ", Score=4", Output);
        Assert.Contains("[Analytics] Jump Count=Count_" + (jump + 1) + ", Score=JumpTo_30, Pay=Coin", Output);
        Assert.Contains("[Analytics] StageModeFail Stage=2, Order=1", Output);
    }

    [Fact]
    public void StageModeDataIsReadWrittenAndReadBackOnTheNextStart()
    {
        Boot("Game");
        // Default values are read straight from the tables loaded at boot: two areas, ten stages,
        // and the first stage's fields, winds, balls, reward, star value and a costume name.
        Assert.Equal(new[] { 0, 1 }, DataIOUtil.GetAreaIds());
        Assert.Equal(Enumerable.Range(0, 10), DataIOUtil.GetStageIds());
        Assert.Equal(new[] { 1, 3 }, DataIOUtil.GetCurFields());
        Assert.Equal(new[] { 0, 0 }, DataIOUtil.GetCurStageWinds());
        Assert.Equal(5, DataIOUtil.GetMaxBall());
        Assert.Equal(1, DataIOUtil.GetCurStageBall());
        Assert.Equal(0, DataIOUtil.GetCurRewardType());
        Assert.Equal(100, DataIOUtil.GetCurRewardValue());
        Assert.Equal(1, DataIOUtil.GetCurStarValue());
        Assert.Equal("Snowman", DataIOUtil.GetCostumeName(3));

        // Each setter writes its save file at once. The raw files are split on newlines, and data
        // row n sits on line n+1.
        DataIOUtil.SetStageClear();
        DataIOUtil.SetStageClearOpen(1);
        DataIOUtil.SetStageClearFirstPerfect();
        DataIOUtil.SetStageModeData(E.STAGEMODE_SAVE_DATA_TYPE.CURSTAGE, 3);
        DataIOUtil.SetSelectedCostumeId(4);
        string[] clear = Saved("StageClearSaveData2").Split('\n');
        // The clear table rows are compared whole, as comma-joined TRUE/FALSE flags.
        Assert.Equal("TRUE,TRUE,FALSE,FALSE,TRUE", clear[1]);
        Assert.Equal("FALSE,TRUE,FALSE,TRUE,TRUE", clear[2]);
        Assert.Equal("3", Saved("StageModeSaveData2").Split('\n')[1]);
        Assert.Equal("4", Saved("SaveData").Split('\n')[6]);

        // After the restart, current stage 3 gives fields 3 and 5 instead of the default 1 and 3.
        Restart("Game");
        Assert.Equal(3, DataIOUtil.GetCurStage());
        Assert.Equal(new[] { 3, 5 }, DataIOUtil.GetCurFields());
        Assert.Equal("TRUE", DataIOUtil.GetCurStageClearValue(0));
        Assert.False(DataIOUtil.GetCurStageClearFirstPerfectValue(0));
        Assert.True(DataIOUtil.GetStageClearOpenValue(1));
        Assert.Equal("4", GLManager.saveDataTableList[5]["saveValue"]);
    }

    [Fact]
    public void AreasAndLastStages()
    {
        Boot("Game");
        // Stages 0 to 4 map to area 0 and stages 5 to 9 map to area 1. Stages -1 and 10 lie
        // outside both and give -1.
        Assert.Equal(new[] { -1, 0, 0, 1, 1, -1 }, new[] { -1, 0, 4, 5, 9, 10 }.Select(s => DataIOUtil.GetCurArea(s)));
        // The open-area check gives the same area for stages 4 and 5, and gives -1 past the last
        // stage.
        Assert.Equal(new[] { 0, 1, -1 }, new[] { 4, 5, 10 }.Select(s => DataIOUtil.GetOpenAreaCheck(s)));
        // Only stages 4 and 9, the final stage of each area, count as last.
        Assert.Equal(new[] { false, true, false, true }, new[] { 3, 4, 5, 9 }.Select(s => DataIOUtil.IsLastStageOfArea(s)));

        // With nothing saved, no stage is cleared and only stage 0 is open.
        Assert.Equal(-1, DataIOUtil.GetLastClearedStageId());
        Assert.Equal(0, DataIOUtil.GetLastOpenedStageId());
        // Stage 3 is cleared as well, past the unplayed stage 2. Even so, both getters report 1,
        // not 3.
        foreach (int stage in new[] { 0, 1, 3 })
        {
            DataIOUtil.SetStageModeData(E.STAGEMODE_SAVE_DATA_TYPE.CURSTAGE, stage);
            DataIOUtil.SetStageClear();
            DataIOUtil.SetStageClearOpen();
        }
        Assert.Equal(1, DataIOUtil.GetLastClearedStageId());
        Assert.Equal(1, DataIOUtil.GetLastOpenedStageId());
    }

    [Fact]
    public void OwnedCostumesHoldingCommasSurviveARestart()
    {
        Boot("Gotcha");
        // Slot 6 holds the owned costume ids as one comma-joined value. After the restart it must
        // come back whole, not split at its commas.
        GLManager.SaveDataForGotcha(new Dictionary<int, string> { { 6, "0,3,5" } });

        Restart("Game");
        Assert.Equal("0,3,5", GLManager.saveDataTableList[6]["saveValue"]);
        Assert.Equal(new[] { 0, 3, 5 }, DataIOUtil.GetOwnedCostumeIds());
    }
}
