/*
 * Sends Unity Analytics custom events for rounds, ads, jumps, practice, shares and stage mode.
 * State is kept in static fields between calls. InitGameOver and InitPracticeEnd stamp the start
 * time that GameOver and PracticeEnd subtract from the current time. The ad and jump counters only
 * increase within the process and are sent as "Count_n" labels. _score and _coin are public and
 * are reset to zero by InitGameOver.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Collections.Generic; 

public static class OPAnalytics
{
	/// <summary>
	/// _score is also sent as the Score value by AdShowPlus and AdShowRevival.
	/// </summary>
	public  static int _score = 0;
    public static DateTime _startTime;
    public static int _coin;
    public static int _adLabelViewCount;
    public static int _adPlusViewCount;
    public static int _adRevivalViewCount;
    public static int _jumpCount;

    private static DateTime _endTime;
    private static TimeSpan _compareTime;

    /// <summary>
    /// Call before GameOver; otherwise the duration is measured from DateTime's default value.
    /// </summary>
    public static void InitGameOver()
    {
        _startTime = DateTime.Now;
        _score = 0;
        _coin = 0;
    }

    public static void GameOver(int _stageNum, int _windPower, int _costumeID)
    {
        _endTime = DateTime.Now;
        _compareTime = _endTime - _startTime;
        // The whole round in seconds, so a 125 second round reports 125.
        int _runTime = (int) _compareTime.TotalSeconds;

        string _eventName = "Gameover";
        // Percent_perfect divides the perfect count by the score: 12 perfects over a score of 48
        // gives 25. A score of 0 reports 0 instead of dividing by zero.
        var data = new Dictionary<string, object>
        {
            { "Stage", string.Format("Stage_{0}",_stageNum)},
            { "Score", _score},
            { "Coin", _coin},
            { "Wind", string.Format("Wind_{0}",_windPower)},
            { "Time", _runTime},
            { "Costume", string.Format("Costume_{0}", _costumeID) },
            { "Perfect", ConditionCostumeManager._instance._perfectOneRoundCount },
            { "Percent_perfect", _score == 0 ? 0f : (float)ConditionCostumeManager._instance._perfectOneRoundCount / _score * 100f }
        };

        Analytics.CustomEvent(_eventName, data);
    }

    public static void AdShowLabel(int _curCoin)
    {
        // The counter increments before sending, so the first call reports Count_1.
        _adLabelViewCount++;
        string _eventName = "ADShowLabel";
        var data = new Dictionary<string, object>
        {
            { "Count", string.Format("Count_{0}",_adLabelViewCount)},
            { "Coin", _curCoin}
        };

        Analytics.CustomEvent(_eventName, data);
    }

    public static void AdShowPlus()
    {
        _adPlusViewCount++;
        string _eventName = "ADShowPlus";
        var data = new Dictionary<string, object>
        {
            { "Count", string.Format("Count_{0}",_adPlusViewCount)},
            { "Score", _score}
        };

        Analytics.CustomEvent(_eventName, data);
    }

    public static void AdShowRevival()
    {
        _adRevivalViewCount++;
        string _eventName = "ADShowRevival";
        var data = new Dictionary<string, object>
        {
            { "Count", string.Format("Count_{0}",_adRevivalViewCount)},
            { "Score", _score}
        };

        Analytics.CustomEvent(_eventName, data);
    }

    public static void Jump(int _jumpStage, string _pay)
    {
        _jumpCount++;
        string _eventName = "Jump";
        var data = new Dictionary<string, object>
        {
            { "Count", string.Format("Count_{0}",_jumpCount)},
            { "Score", string.Format("JumpTo_{0}",_jumpStage)},
            { "Pay", _pay},
        };

        Analytics.CustomEvent(_eventName, data);
    }

    /// <summary>
    /// Resets only the start time; PracticeEnd measures from it the way GameOver does.
    /// </summary>
    public static void InitPracticeEnd()
    {
        _startTime = DateTime.Now;
    }
    
    public static void PracticeEnd(int _stageNum)
    {        
        _endTime = DateTime.Now;
        _compareTime = _endTime - _startTime;
        // As in GameOver, the whole run in seconds.
        int _runTime = (int) _compareTime.TotalSeconds;

        string _eventName = "PracticeEnd";
        var data = new Dictionary<string, object>
        {
            { "Stage", string.Format("Stage_{0}",_stageNum)},
            { "Time", _runTime},
        };

        Analytics.CustomEvent(_eventName, data);
    }

    public static void Share(string _shareZone)
    {
        string _eventName = "Share";
        var data = new Dictionary<string, object>
        {
            { "ShareZone", _shareZone},
        };

        Analytics.CustomEvent(_eventName, data);
    }

    /// <summary>
    /// Stage and order are sent as raw ints, unlike the Stage_n string in GameOver.
    /// </summary>
    public static void StageModeFail(int _stageNum, int _stageOrder)
    {
        string _eventName = "StageModeFail";
        var data = new Dictionary<string, object>
        {
            { "Stage", _stageNum},
            { "Order", _stageOrder},
        };

        Analytics.CustomEvent(_eventName, data);
    }

    public static void AdShowBall(int _ballCount, int _area)
    {
        string _eventName = "AdShowBall";
        var data = new Dictionary<string, object>
        {
            { "Ball_Count", _ballCount},
            { "Area", _area},
        };

        Analytics.CustomEvent(_eventName, data);
    }
}
