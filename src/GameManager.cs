using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the round state (score, best score, lives) and ends the round when the last life is lost.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager _instance = null;
    public static bool _isFirstStart = false;

    public bool _isStageMode;
    public bool _isCanPutting;
    public bool _isAdLifeUse;
    public bool _isSpecialScore;
    public bool _isPlaying;

    public int _score;
    public int _highScore;
    public int _life;

    public StageManager _stageManager;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        _highScore = int.Parse(GLManager.saveDataTableList[(int)E.SAVEDATATYPE.HIGHSCORE]["saveValue"].ToString());

        //  The view to open is read once, then cleared
        string _setView = PlayerPrefs.GetString("SETVIEW");
        PlayerPrefs.SetString("SETVIEW", "");

        if (_setView == "Result")
            _stageManager.InitStageForResultView();
        else if (_setView == "StageModeResult")
            _stageManager.InitStageForStageModeResultView();
        else
            _stageManager.InitStage();
    }

    //  Game Over Check
    public IEnumerator CoGameOverCheck()
    {
        _isCanPutting = false;

        if (_life > 0)
        {
            _life--;
            _stageManager.Retry();
        }
        else
        {
            //  The round is over: keep it for the result view
            PlayerPrefs.SetInt("LAST_FIELD_INDEX", _stageManager._curFieldIndex);
            PlayerPrefs.SetInt("LAST_SCORE", _score);
            PlayerPrefs.SetInt("LAST_PERFECT_SCORE", ConditionCostumeManager._instance._perfectOneRoundCount);

            if (_score > _highScore)
            {
                GLManager.saveDataTableList[(int)E.SAVEDATATYPE.HIGHSCORE]["saveValue"] = _score;
                DataIOUtil.SaveData();
            }

            PlayerPrefs.SetInt("PLAY_COUNT", PlayerPrefs.GetInt("PLAY_COUNT", 1) + 1);
            PlayerPrefs.SetInt("PLAY_COUNT_FOR_FLOW", PlayerPrefs.GetInt("PLAY_COUNT_FOR_FLOW", 0) + 1);
            PlayerPrefs.SetString("SETVIEW", "Result");
            Application.LoadLevel("Game");
        }

        yield break;
    }
}
