/*
 * Exercises the Game scene's round logic through StageManager, GameManager, StageModeManager,
 * FailCheckMachine and BallManager. It covers the starting row and fields, the hole change, jump
 * tiers, retries, the fail check, game over, practice, wind and the player's fade. The helpers
 * read the live StageManager and ball, and they compute the tee from GroundInfoManager for the
 * current field. StartWith edits one stage-table row between building the scene and its first
 * frame, so Start reads the changed values. Coroutines are advanced with Engine.Run, and the tests
 * assert between the steps.
 */
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 8 to 18: a round of holes on the Game scene, its tables, wind, retries and fail check.
/// </summary>
public class RoundTests : GameTest
{
    /// <summary>
    /// Looked up on every use, because a scene reload replaces the StageManager.
    /// </summary>
    static StageManager Stage
    {
        get { return Find<StageManager>(); }
    }

    static Transform Ball
    {
        get { return Stage._ballManager.transform; }
    }

    /// <summary>
    /// Gives the tee of the current field raised by the given amount. A ball reset to the tee is
    /// expected at a raise of 0.5.
    /// </summary>
    static Vector3 Tee(float raise)
    {
        Vector3 tee = GroundInfoManager._instance.GetStartPos(Stage._curFieldIndex);
        tee.y += raise;
        return tee;
    }

    static int FieldOf(GameObject field)
    {
        // Takes the field id from the object name, between the first underscore and any "(" from
        // cloning. For example, "X_3(Clone)" gives 3.
        return int.Parse(field.name.Split('_', '(')[1]);
    }

    //  Builds the Game scene, sets a row of the stage table, then starts the round.
    static void StartWith(int row, params string[] values)
    {
        Boot("Game", false);
        // The values alternate key and value. A last key without a value is ignored.
        for (int i = 0; i + 1 < values.Length; i += 2)
            GLManager.stageDataTableList[row][values[i]] = values[i + 1];
        Engine.Run(0f);
    }

    [Fact]
    public void RoundStartsOnTheFirstRow()
    {
        // The first row gives stage 1, with distinct current and next fields drawn from fields 0
        // and 1. The next field waits 20 units to the right.
        Boot("Game");
        Assert.Equal(1, Stage._curStage);
        Assert.InRange(Stage._curFieldIndex, 0, 1);
        Assert.InRange(FieldOf(Stage._nextFieldObj), 0, 1);
        Assert.NotEqual(Stage._curFieldIndex, FieldOf(Stage._nextFieldObj));
        Assert.Equal(20f, Stage._nextFieldObj.transform.localPosition.x);
        Assert.Equal(Tee(0f), Ball.parent.position);
        Assert.Equal(Tee(0f).z + 1, Stage._playerObj.transform.position.z);
        Assert.True(GameManager._instance._isCanPutting);
    }

    [Fact]
    public void ExpertTableAfterFivePlays()
    {
        // A play count of 6 switches to the table whose next fields are 2 to 5.
        PlayerPrefs.SetInt("PLAY_COUNT", 6);
        Boot("Game");
        Assert.InRange(FieldOf(Stage._nextFieldObj), 2, 5);
    }

    [Fact]
    public void LevelRollAndNextRow()
    {
        // A 0% first level and a 100% second level of 2 force the next field into fields 4 or 5.
        StartWith(0, "stage_first_level_per", "0", "stage_second_level", "2", "stage_second_level_per", "100");
        Assert.InRange(FieldOf(Stage._nextFieldObj), 4, 5);

        // The save path must be set again after the reset. CurStage 5 makes the round start on the
        // second row, as stage 6.
        Engine.Reset();
        Application.persistentDataPath = _saveDir;
        PlayerPrefs.SetInt("CurStage", 5);
        StartWith(1, "stage_first_level", "3", "stage_first_level_per", "100", "stage_second_level_per", "0");
        Assert.Equal(6, Stage._curStage);
        Assert.InRange(FieldOf(Stage._nextFieldObj), 6, 7);

        //  Level 0 holds only the current hole: the roll is drawn again until it gives level 1.
        Engine.Reset();
        Application.persistentDataPath = _saveDir;
        Boot("Game", false);
        GLManager.fieldDataTableList[1]["field_level"] = "9";
        GLManager.stageDataTableList[0]["stage_first_level_per"] = "50";
        GLManager.stageDataTableList[0]["stage_second_level_per"] = "50";
        // The run goes on a task with a 5 s limit, so an endless redraw fails the test instead of
        // hanging it.
        Assert.True(Task.Run(() => Engine.Run(0f)).Wait(5000));
        Assert.Equal(0, Stage._curFieldIndex);
        Assert.InRange(FieldOf(Stage._nextFieldObj), 2, 3);
    }

    [Fact]
    public void NextHoleSlidesIn()
    {
        Boot("Game");
        StageManager stage = Stage;
        GameObject old = stage._curFieldObj;
        GameObject next = stage._nextFieldObj;
        // NextField switches the wind collider off at once. The slide is over within 4.3 s.
        stage.NextField();
        Assert.False(stage._windCollider.enabled);

        Engine.Run(4.3f);
        // After the slide, the field root sits at -20 and the old field reads false as a destroyed
        // Unity object. A new next field then waits at 40.
        Assert.Equal(-20f, stage._fieldObj.transform.position.x);
        Assert.False(old);
        Assert.Same(next, stage._curFieldObj);
        Assert.Equal(Tee(0.5f), Ball.position);
        Assert.Equal(Tee(0f).z + 1, stage._playerObj.transform.position.z);
        Assert.Equal(40f, stage._nextFieldObj.transform.localPosition.x);
        // The waterfall sound plays only on a field whose field_waterfall is "1".
        Assert.Equal(GLManager.fieldDataTableList[stage._curFieldIndex]["field_waterfall"].ToString() == "1", SoundManager._instance._waterfallSource.isPlaying);
        Assert.Equal(2, stage._curStage);

        // Within 3 more seconds, the cloud and player materials are back to full alpha.
        Engine.Run(3f);
        Assert.Equal(1f, stage._cloudMaterial1.color.a);
        Assert.Equal(1f, stage._playerMaterial.color.a);
    }

    [Fact]
    public void JumpTierFromTheBestScore()
    {
        Boot("Game");
        // A best score of 47 gives a jump to score 30 and stage 31, on one of fields 2 to 5.
        GameManager._instance._highScore = 47;
        Stage.SetJumpStage();
        Assert.Equal(30, GameManager._instance._score);
        Assert.Equal(31, Stage._curStage);
        Assert.InRange(Stage._curFieldIndex, 2, 5);
    }

    [Fact]
    public void JumpLoopsBackPastSeventy()
    {
        Boot("Game");
        // A best score of 85 jumps to score 70. Each hole change then moves through stages 72 to
        // 75 and wraps to 71 instead of 76.
        GameManager._instance._highScore = 85;
        Stage.SetJumpStage();
        Assert.Equal(70, GameManager._instance._score);
        foreach (int stage in new[] { 72, 73, 74, 75, 71 })
        {
            Stage.NextField();
            // 5.5 s covers a whole slide to the next hole.
            Engine.Run(5.5f);
            Assert.Equal(stage, Stage._curStage);
        }
    }

    [Fact]
    public void RetryPutsTheBallOnTheTee()
    {
        Boot("Game");
        // With no lives and a flow play count of 1, Retry in stage mode puts the ball on the
        // stage-mode start and leaves the ad-life panel hidden. In normal mode, the ball goes to
        // the raised tee and the panel opens.
        GameObject adLife = Stage._uiManager._uiObjects[(int)E.UITYPE.ADLIFE];
        GameManager._instance._life = 0;
        PlayerPrefs.SetInt("PLAY_COUNT_FOR_FLOW", 1);

        GameManager._instance._isStageMode = true;
        Stage.Retry();
        Assert.Equal(StageModeManager._instance._startPos, Ball.position);
        Assert.False(adLife.activeSelf);

        GameManager._instance._isStageMode = false;
        Stage.Retry();
        Assert.Equal(Tee(0.5f), Ball.position);
        Assert.True(adLife.activeSelf);
    }

    [Fact]
    public void StillBallFailsOnceAndRetries()
    {
        Boot("Game");
        // A still ball fails within 1.6 s: life drops to 0 and the ball returns to the tee.
        Find<FailCheckMachine>().MachineStart();
        Engine.Run(1.6f);
        Assert.Equal(0, GameManager._instance._life);
        Assert.Equal(Tee(0.5f), Ball.position);

        Engine.Run(3f);
        // Only the output after the first Game load is searched, so a second load within the next
        // 3 s would fail the test.
        Assert.DoesNotContain("[Scene] Game", Output.Substring(Output.IndexOf("[Scene] Game") + 1));
    }

    [Theory]
    [InlineData(0f, 3)]
    [InlineData(5f, 4)]
    public void DriftingBallFailsAtItsLimit(float speed, int checks)
    {
        Boot("Game");
        Ball.position = Tee(0f);
        // The ball is pushed 1 unit left every half second. At speed 0 the fail comes after 3
        // pushes, and at speed 5 after 4.
        Stage._ballManager._ballRigidbody.velocity = new Vector2(-speed, 0f);
        Find<FailCheckMachine>().MachineStart();
        Engine.Run(0.25f);
        for (int i = 1; i <= checks; i++)
        {
            Assert.Equal(1, GameManager._instance._life);
            Ball.position = Ball.position - new Vector3(1f, 0f, 0f);
            Engine.Run(0.5f);
        }
        Assert.Equal(0, GameManager._instance._life);
    }

    [Fact]
    public void FailGoesToPracticeOrStageModeAndStopEndsTheLoop()
    {
        Boot("Game");
        FailCheckMachine machine = Find<FailCheckMachine>();
        machine.MachineStart();
        Engine.Run(0.6f);
        // Stopped after 0.6 s, before any fail, so life stays at 1 however long time runs on.
        machine.MachineStop();
        Engine.Run(3f);
        Assert.Equal(1, GameManager._instance._life);

        // A fail in practice plays the fail sound but logs no stage-mode fail. Outside practice,
        // the same fail logs StageModeFail for stage 0 and order 0.
        Stage._isPracticeMode = true;
        GameManager._instance._isStageMode = true;
        machine.MachineStart();
        Engine.Run(1.6f);
        Assert.Contains("[Sound] FAIL", Output);
        Assert.DoesNotContain("StageModeFail", Output);

        Stage._isPracticeMode = false;
        Engine.Run(1f);
        machine.MachineStart();
        Engine.Run(1.6f);
        Assert.Contains("[Analytics] StageModeFail Stage=0, Order=0", Output);
    }

    [Theory]
    [InlineData("0", 12, true)]
    [InlineData("20", 20, false)]
    public void GameOverOpensTheResultView(string best, int savedBest, bool isNewBest)
    {
        // The best score is set before Start. Starting from 0, the score of 12 is a new best and
        // SaveData is written. Starting from 20, the best stays and no save file exists.
        Boot("Game", false);
        GLManager.saveDataTableList[0]["saveValue"] = best;
        Engine.Run(0f);
        GameManager game = GameManager._instance;
        int field = Stage._curFieldIndex;
        game._life = 0;
        game._score = 12;
        ConditionCostumeManager._instance._perfectOneRoundCount = 3;

        // Game over counts the play and reloads Game. The new GameManager keeps the field, and the
        // result view shows the score and the perfect count.
        game.StartCoroutine(game.CoGameOverCheck());
        Engine.Run(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("PLAY_COUNT"));
        Assert.Equal(1, PlayerPrefs.GetInt("PLAY_COUNT_FOR_FLOW"));
        Assert.Equal(savedBest, GameManager._instance._highScore);
        Assert.Equal(isNewBest, System.IO.File.Exists(SavePath("SaveData")));

        Assert.NotSame(game, GameManager._instance);
        Assert.Equal(field, Stage._curFieldIndex);
        Assert.Equal("12", Stage._uiManager._scoreText.text);
        Assert.Equal(3, ConditionCostumeManager._instance._perfectOneRoundCount);
        Assert.Equal(isNewBest, Stage._uiManager._uiObjects[(int)E.UITYPE.NEWBESTLABEL].activeSelf);
    }

    [Fact]
    public void StageModeFailOpensItsHole()
    {
        Boot("Game");
        // A stage-mode game over with zero delay logs its fail first, then reloads Game on field
        // 1.
        StageModeManager._instance.StartCoroutine(StageModeManager._instance.CoGameOverCheck(0f));
        Engine.Run(0.1f);
        Assert.Contains("[Analytics] StageModeFail Stage=0, Order=0", Output);
        Assert.Contains("[Scene] Game", Output.Substring(Output.IndexOf("StageModeFail")));
        Assert.Equal(1, Stage._curFieldIndex);
    }

    [Fact]
    public void PracticeCountsAndResetsTheBall()
    {
        Boot("Game");
        UIManager ui = Stage._uiManager;
        // Starting practice triggers the counting animation. After 2.7 s it is in PRACTICE_PLAY,
        // with the ball back on the tee.
        Stage.StartCoroutine(Stage.CoInitPracticeMode());
        Assert.True(Stage._isPracticeMode);
        Assert.Contains("Counting", ui._practiceCountingAnimator.triggers);

        Ball.position = Vector3.zero;
        Engine.Run(2.7f);
        Assert.Equal("PRACTICE_PLAY", ui._uiAnimator.state);
        Assert.Equal(Tee(0.5f), Ball.position);

        Ball.position = Vector3.zero;
        BallManager ball = Stage._ballManager;
        // A successful judge plays the success sound and returns the ball to the tee within 1.1 s.
        ball.StartCoroutine(ball.PracticeJudge(true));
        Assert.Contains("[Sound] SUCCESS_GENERAL", Output);
        Engine.Run(1.1f);
        Assert.Equal(Tee(0.5f), Ball.position);
    }

    [Fact]
    public void FirstPracticeSkipsTheCountingOnce()
    {
        // With NEW_FIRST_PRACTICE set to TRUE, the counting is skipped and the flag becomes FALSE,
        // so later practices count.
        PlayerPrefs.SetString("NEW_FIRST_PRACTICE", "TRUE");
        Boot("Game");
        Stage.StartCoroutine(Stage.CoInitPracticeMode());
        Assert.Empty(Stage._uiManager._practiceCountingAnimator.triggers);
        Assert.Equal("FALSE", PlayerPrefs.GetString("NEW_FIRST_PRACTICE"));
    }

    [Fact]
    public void StrongWindBlowsOnItsSide()
    {
        // A strong-wind chance of 100% gives force 100, the strong sound, and the tutorial shown
        // with its flag saved. It also shows one strong particle on the side the wind comes from.
        StartWith(0, "stage_wind_per3", "100");
        StageManager stage = Stage;
        Assert.Equal(100f, stage._windForce);
        Assert.Contains("[Sound] WIND_STRONG", Output);
        Assert.True(Find<WindTutorialManager>()._tutorialObj.activeSelf);
        Assert.Equal("TRUE", PlayerPrefs.GetString("WIND_TUTORIAL"));

        E.PARTICLE_WIND_INDEX shown = stage._windDirectionType == E.WIND_DIRECTION_TYPE.LEFT ? E.PARTICLE_WIND_INDEX.LEFT_STRONG : E.PARTICLE_WIND_INDEX.RIGHT_STRONG;
        GameObject[] particles = stage._particleManager._windParticles;
        // Of the seven wind particles, only the one matching the wind side may be active.
        Assert.Equal(new[] { (int)shown }, System.Array.FindAll(new[] { 0, 1, 2, 3, 4, 5, 6 }, i => particles[i].activeSelf));

        // WindCheck turns the collider on, and SetOffWindCollider turns it off again.
        stage.WindCheck();
        Assert.True(stage._windCollider.enabled);
        stage.SetOffWindCollider();
        Assert.False(stage._windCollider.enabled);
    }

    [Theory]
    [InlineData("0", "0", 0f)]
    [InlineData("100", "0", 50f)]
    [InlineData("0", "100", 75f)]
    public void WindRollGivesItsForce(string weak, string medium, float force)
    {
        // A weak wind gives force 50 and a medium wind gives 75. With both chances at 0 there is
        // no force, and WindCheck leaves the collider off.
        StartWith(0, "stage_wind_per1", weak, "stage_wind_per2", medium);
        Assert.Equal(force, Stage._windForce);
        Stage.WindCheck();
        Assert.Equal(force > 0f, Stage._windCollider.enabled);
    }

    [Fact]
    public void HoleDistanceIsFarOrBelow()
    {
        Boot("Game");
        // A point 3 units across counts as far. One unit across and 0.5 up does not, but one unit
        // across and 0.5 below the hole does.
        Vector3 hole = Stage.GetHolePos();
        Assert.True(Stage.DistanceCheck(hole + new Vector3(3f, 0f, 0f)));
        Assert.False(Stage.DistanceCheck(hole + new Vector3(1f, 0.5f, 0f)));
        Assert.True(Stage.DistanceCheck(hole + new Vector3(1f, -0.5f, 0f)));
    }

    [Fact]
    public void PlayerFadesInOverASecond()
    {
        Boot("Game");
        // Hiding the player sets alpha to 0 at once. Showing fades it in, mid-range at 0.5 s and
        // full by 1.2 s.
        Stage.SetPlayerVisible(false);
        Assert.Equal(0f, Stage._playerMaterial.color.a);
        Stage.SetPlayerVisible(true);
        Engine.Run(0.5f);
        Assert.InRange(Stage._playerMaterial.color.a, 0.4f, 0.7f);
        Engine.Run(0.7f);
        Assert.Equal(1f, Stage._playerMaterial.color.a);
    }
}
