/*
 * Watches a shot ball after it is struck and decides when the ball has failed. MachineStart
 * records the hole position, resets the warning counters and starts a coroutine that checks every
 * half second. Each check updates counters of consecutive bad readings, such as moving away from
 * the hole, being away and nearly still, or staying in place. When a counter reaches its limit,
 * the check starts game-over handling for practice, stage or normal mode and stops. MachineStop
 * ends the loop at the next check.
 */
using UnityEngine;
using System.Collections;

public class FailCheckMachine : MonoBehaviour
{
    private bool _isChecking = false;
    public GameManager _gameManager;
    public StageManager _stageManager;
    public BallManager _ballManager;
    public Transform _ballTr;
    public Rigidbody2D _ballRigid;

    private Vector3 _holePos;
    private bool _isLog = false;
    /// <summary>
    /// Time between checks in seconds; together with each limit it sets how long a fault must last,
    /// for example 4 distance warnings take about 2 seconds.
    /// </summary>
    private float _defaultDelay = 0.5f;

    private float _distance = 0f;
    private int _distanceWarning = 0;
    /// <summary>
    /// Each limit counts consecutive checks, because the matching counter goes back to zero on any
    /// check that does not warn.
    /// </summary>
    private int _distanceCut = 4;

    private int _distanceVelocityWarning = 0;
    private int _distanceVelocityCut = 3;

    private int _velocityWarning = 0;
    private int _velocityCut = 3;

    private Vector3 _preBallPos = Vector3.zero;
    private float _ballDistance = 0f;
    private int _ballDistanceWarning = 0;
    private int _ballDistanceCut = 3;    

    //  Machine Start
    public void MachineStart()
    {
        Logger("Machine --> Start");
        _isChecking = true;

        if (GameManager._instance._isStageMode)
            _holePos = StageModeManager._instance.GetHolePos();
        else
            _holePos = _stageManager.GetHolePos();

        // Resetting before the first wait makes the first check compare against the ball's
        // position at start, and StopAllCoroutines keeps a restart from leaving two check chains
        // running.
        ResetSaveValue();
        StopAllCoroutines();
        StartCoroutine(CoMachineCheck(_defaultDelay));
    }

    //  Machine Stop
    public void MachineStop()
    {
        Logger("Machine --> Stop");
        _isChecking = false;
    }

    //  Machine Check
    IEnumerator CoMachineCheck(float _delay)
    {
        if (!_isChecking)
            yield break;

        yield return new WaitForSeconds(_delay);

        // Checked again after the wait so that a MachineStop called during the delay ends the
        // chain without judging.
        if (!_isChecking)
            yield break;

        //  Distance
        if (_distance < Vector3.Distance(_ballTr.position, _holePos) && _ballTr.position.y < 10)
        {
            _distanceWarning++;
            _distance = Vector3.Distance(_ballTr.position, _holePos);
            Logger("Machine --> Warning : Distance");
        }
        else
        {
            _distanceWarning = 0;
            _distance = Vector3.Distance(_ballTr.position, _holePos);
        }

        //  Distance & Velocity
        if (_distanceWarning > 0 && Mathf.Abs(_ballRigid.velocity.x) < 0.1f && Mathf.Abs(_ballRigid.velocity.y) < 0.1f)
        {
            _distanceVelocityWarning++;
            Logger("Machine --> Warning : Distance & Velocity");
        }
        else
        {
            _distanceVelocityWarning = 0;
        }

        //  Ball Distance
        if (Vector3.Distance(_preBallPos, _ballTr.position) < 0.1f)
        {
            _ballDistanceWarning++;
            Logger("Machine --> Warning : Ball Distance");
        }
        else
        {
            _ballDistanceWarning = 0;
            _preBallPos = _ballTr.position;
        }

        //  Fail
        if (FailJudge())
        {
            // Practice mode is checked before stage mode, so a practice shot always goes to
            // PracticeJudge.
            if (_stageManager._isPracticeMode)
                _ballManager.StartCoroutine(_ballManager.PracticeJudge(false));
            else if (GameManager._instance._isStageMode)
                StageModeManager._instance.StartCoroutine(StageModeManager._instance.CoGameOverCheck(0f));
            else                
                _gameManager.StartCoroutine(_gameManager.CoGameOverCheck());

            // Ends the chain without scheduling another check; MachineStart must be called again
            // to resume watching.
            yield break;
        }

        Logger("Machine --> Checking");
        // Starts a new coroutine for the next check instead of looping, so each check runs only
        // after the previous one has finished.
        StartCoroutine(CoMachineCheck(_defaultDelay));
    }

    //  Judge
    bool FailJudge()
    {
        // Checks the limits in a fixed order and returns on the first one reached, so only that
        // reason is logged.
        if (_distanceWarning >= _distanceCut)
        {
            Logger("Machine --> Fail : Distance");
            return true;
        }

        if (_distanceVelocityWarning >= _distanceVelocityCut)
        {
            Logger("Machine --> Fail : Distance & Velocity");
            return true;
        }

        if (_velocityWarning >= _velocityCut)
        {
            Logger("Machine --> Fail : Velocity");
            return true;
        }
        
        if (_ballDistanceWarning >= _ballDistanceCut)
        {
            Logger("Machine --> Fail : Ball Distance");
            return true;
        }

        return false;
    }

    //  Reset Save Value
    void ResetSaveValue()
    {
        _distance = Vector3.Distance(_ballTr.position, _holePos);
        _preBallPos = _ballTr.position;

        _distanceWarning = 0;
        _distanceVelocityWarning = 0;
        _velocityWarning = 0;

        _ballDistance = 0f;
        _ballDistanceWarning = 0;
        
    }

    //  Log
    void Logger(string _log)
    {
        // _isLog is private and starts false, so nothing is printed unless that field is changed
        // in code.
        if(_isLog)
            Debug.Log(_log);
    }
}
