using UnityEngine;
using System.Collections;

/// <summary>
/// Places the ball for the current hole of a stage-mode stage and ends the stage on a fail.
/// </summary>
public class StageModeManager : MonoBehaviour
{
    public static StageModeManager _instance = null;

    public Vector3 _startPos;

    //  Order of the hole in the stage
    private int _stageOrder;
    private int _fieldIndex;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        _stageOrder = 0;
        _fieldIndex = DataIOUtil.GetCurFields()[_stageOrder];

        //  The ball drops onto the tee from 0.5 above it
        _startPos = GroundInfoManager._instance.GetStartPos(_fieldIndex);
        _startPos.y += 0.5f;
    }

    public Vector3 GetHolePos()
    {
        return GroundInfoManager._instance.GetHolePos(_fieldIndex);
    }

    //  Game Over Check
    public IEnumerator CoGameOverCheck(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        OPAnalytics.StageModeFail(DataIOUtil.GetCurStage(), _stageOrder);

        PlayerPrefs.SetInt("STAGEMODE_LAST_FIELD_INDEX", _fieldIndex);
        PlayerPrefs.SetString("SETVIEW", "StageModeResult");
        Application.LoadLevel("Game");
    }
}
