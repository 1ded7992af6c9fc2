/*
 * Builds and advances a sequence of playing fields. Each field is a prefab loaded from Resources
 * by its row index in GLManager.fieldDataTableList. Fields are grouped by difficulty level into
 * shuffled lists and chosen by percentage rolls taken from the active row of a stage table.
 * InitStage, or SetJumpStage for a jump start, places the first field; SetNextField then rolls
 * that field's wind and pre-builds the following field 20 units further along under _fieldObj.
 * NextField later slides the whole group 20 units left, destroys the old field and calls
 * SetNextField again. Separate entry points rebuild a saved field for the result screens and set
 * up practice mode, and both reuse the same ball reset steps.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class StageManager : MonoBehaviour {

    /// <summary>
    /// Folder under Resources from which every field prefab is loaded as "Field_" followed by the
    /// field's row index in GLManager.fieldDataTableList.
    /// </summary>
    private const string _prefabPath = "Prefabs/Fields/ellania_new/";

    public GameManager              _gameManager                = null;
    public UIManager                _uiManager                  = null;
    public BallManager              _ballManager                = null;
    public PlayerManager            _playerManager              = null;
    public CloudManager             _cloudManager               = null;
    public ParticleManager          _particleManager            = null;
    public CameraMovementManager    _cameraMovementManager      = null;
    public WindTutorialManager      _windTutorialManager        = null;

    public GameObject               _fieldObj                   = null;
    public GameObject               _allFieldObj                = null;
    public GameObject               _playerObj                  = null;
    public BoxCollider2D            _windCollider               = null;
    public Material                 _playerMaterial             = null;
    public Transform                _cloudGroupTr               = null;
    public Material                 _cloudMaterial1             = null;
    public Material                 _cloudMaterial2             = null;

    /// <summary>
    /// Wait in seconds before sliding to the next field when the shot was neither a special score
    /// nor perfect; CoNextField uses 3 s and 2.5 s for those two cases instead.
    /// </summary>
    public float                    _nextStageDelay             = 0.7f;
    
    [HideInInspector]
    public int                      _curScore                   = 0;
    /// <summary>
    /// Stage counter for the current progression, read from PlayerPrefs "CurStage" by InitStage.
    /// SetNextField increments it for each field and moves to the next stage table row once it
    /// passes _stageMaximum.
    /// </summary>
    [HideInInspector]
    public int                      _curStage                   = 0;
    /// <summary>
    /// Wind force for the current field: 0 when calm, otherwise 50, 75 or 100 for wind power 1, 2
    /// or 3, as set by SetWind.
    /// </summary>
    [HideInInspector]
    public float                    _windForce                  = 0;
    [HideInInspector]
    public bool                     _isPerfect                  = true;
    /// <summary>
    /// Chosen by SetWind as left or right with equal chance on every windy field; calm fields leave
    /// the previous value in place.
    /// </summary>
    [HideInInspector]
    public E.WIND_DIRECTION_TYPE    _windDirectionType; 
    [HideInInspector]
    public bool                     _isPracticeMode             = false;

    private int                     _ranFieldIndex              = 0;

    /// <summary>
    /// Row index in GLManager.fieldDataTableList of the field being played; GroundInfoManager looks
    /// up the hole and start positions by this index.
    /// </summary>
    [HideInInspector]
    public int                      _curFieldIndex              = 0;

    /// <summary>
    /// Ball spawn point on the current field: the ground start position raised 0.5 on y
    /// (SetJumpStage also forces z to 1). Retry and CoSetPractice return the ball here. The
    /// result-view setups store the raw start position instead.
    /// </summary>
    private Vector3                 _startPos                   = Vector3.zero;
    /// <summary>
    /// Row index of the already-built field that follows the current one; CoNextField makes it
    /// current.
    /// </summary>
    private int                     _nextFieldIndex             = 0;
    private Vector3                 _tempPos                    = Vector3.zero;
    /// <summary>
    /// Shared scratch value for 1-100 rolls and for the wind direction roll. SetWind overwrites it,
    /// so any caller that needs a roll afterwards must roll again.
    /// </summary>
    private int                     _tempInt                    = 0;
    /// <summary>
    /// Cursors into the shuffled lists for the first, second and third difficulty slots. Each pick
    /// pre-increments its cursor and wraps to 0 at the list end, so -1 makes the next pick take
    /// element 0. ShuffleFields resets all three to -1 whenever the stage row changes.
    /// </summary>
    private int                     _firstLevelIndex            = -1;
    private int                     _secondLevelIndex           = -1; 
    private int                     _thirdLevelIndex            = -1;

    [HideInInspector]
    public bool                     _isWindy                    = false;
    /// <summary>
    /// Count of fields built since it was last zeroed; SetJumpStage zeroes it. A field built at
    /// count n sits at local x = n * 20 under _fieldObj.
    /// </summary>
    private int                     _fieldCount                 = 0;
    /// <summary>
    /// Gravity scale restored on the ball at every respawn, retry and practice reset.
    /// </summary>
    private float                   _gravityScale               = 0.99f;
    /// <summary>
    /// Jump mode caps its starting stage at this value. After the last jump table row, it restarts
    /// counting at one past this value.
    /// </summary>
    private int                     _loopStartStage             = 70;
    /// <summary>
    /// One list per difficulty level 0-9, each holding the fieldDataTableList row indices of that
    /// level in shuffled order. InitStage builds the lists and ShuffleFields reorders them.
    /// </summary>
    private List<int>[]             _globalFieldList            = null;
    /// <summary>
    /// Row of the active stage table (normal, expert or jump) that supplies the level and wind
    /// parameters below.
    /// </summary>
    private int                     _stageGroupId               = 0;
    /// <summary>
    /// Jump table row that SetNextField returns to after the last jump row has been passed.
    /// </summary>
    private int                     _jumpLoopStartStageGroupId  = 0;
    /// <summary>
    /// Parameters copied from the active stage table row. _stageMaximum is the last stage of the
    /// row, and the three level numbers index _globalFieldList. The Per values are percentages
    /// tested cumulatively against a 1-100 roll, both for the levels and for wind powers 1-3. These
    /// initial values stay in force only when InitStage finds no matching row.
    /// </summary>
    private int                     _stageMaximum               = 5;
    private int                     _stageFirstLevel            = 1;
    private int                     _stageFirstLevelPer         = 100;
    private int                     _stageSecondLevel           = 2;
    private int                     _stageSecondLevelPer        = 0;
    private int                     _stageThirdLevel            = 3;
    private int                     _stageThirdLevelPer         = 0;
    private int                     _stageWindPer1              = 0;
    private int                     _stageWindPer2              = 0;
    private int                     _stageWindPer3              = 0;
    private float                   _startX                     = 0;
    private float                   _endX                       = 0;
    /// <summary>
    /// Set by SetJumpStage; it makes SetNextField read rows from jumpStageDataTableList and loop
    /// back at the end.
    /// </summary>
    private bool                    _isJumpMode                 = false;
    /// <summary>
    /// Player material colours: opaque white and fully transparent white. CoSetVisiblePlayer fades
    /// from one to the other through _tempColor.
    /// </summary>
    private Color                   _visibleColor               = new Color(1f, 1f, 1f, 1f);
    private Color                   _invisibleColor             = new Color(1f, 1f, 1f, 0f);
    private Color                   _tempColor                  = new Color();
    private Object                  _tempObj                    = null;

    /// <summary>
    /// The field being played and the pre-built next one. Both are children of _fieldObj, except in
    /// the result views, where the field is left without a parent.
    /// </summary>
    public GameObject               _curFieldObj                = null;
    public GameObject               _nextFieldObj               = null;
    
    /// <summary>
    /// Rebuilds the last endless round's field for the result screen from values saved in
    /// PlayerPrefs. The field is placed at the world origin without a parent, the ball is hidden
    /// and cannot collide, and _startPos keeps the raw ground start position.
    /// </summary>
    public void InitStageForResultView()
    {
        _uiManager._coinAnimator.SetTrigger("Down");

        // PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved, field 0 and a
        // score of 0 are shown.
        _curFieldIndex = PlayerPrefs.GetInt("LAST_FIELD_INDEX");
        _gameManager._score = PlayerPrefs.GetInt("LAST_SCORE");

        ConditionCostumeManager._instance._perfectOneRoundCount = PlayerPrefs.GetInt("LAST_PERFECT_SCORE");

        // A score equal to the stored high score (a new or tied best) gets the tinted background,
        // the pollen particles and the new-best label instead of the best label.
        if(_gameManager._score == _gameManager._highScore)
        {
            _uiManager._uiBackgroundImage.color = new Color32(253, 246, 188, 230);
            _particleManager.PlayParticle(E.PARTICLE_TYPE.POLLEN);

            _uiManager.SetActive(E.UITYPE.NEWBESTLABEL, true);
            _uiManager.SetActive(E.UITYPE.BESTLABEL, false);
        }

        _uiManager.SetScoreText();
        _uiManager.SetActive(E.UITYPE.PERFECT_SCORE, true);

        _tempObj = Resources.Load(string.Format("{0}Field_{1}", _prefabPath, _curFieldIndex));
        _curFieldObj = Instantiate(_tempObj, Vector3.zero, Quaternion.identity) as GameObject;
        _curFieldObj.SetActive(true);
        _curFieldObj.transform.localPosition = Vector3.zero;
        
        _startPos = GroundInfoManager._instance.GetStartPos(_curFieldIndex);

        _tempPos = _startPos;
        // The player sits one unit higher in z than the ground start position.
        _tempPos.z++;
        
        _playerObj.transform.position = _tempPos;

        // The ball stays in the scene but cannot collide, has no velocity and is drawn fully
        // transparent.
        _ballManager._ballCollider.enabled = false;
        _ballManager._ballRigidbody.velocity = Vector2.zero;
        _ballManager._ballSpriteRenderer.color = Color.clear;

        _cloudManager.SetWindAnimation();
    }

    /// <summary>
    /// Same rebuild for the stage-mode result screen, using its own saved field index and touching
    /// neither the score UI nor the wind animation.
    /// </summary>
    public void InitStageForStageModeResultView()
    {
        _curFieldIndex = PlayerPrefs.GetInt("STAGEMODE_LAST_FIELD_INDEX");

        _tempObj = Resources.Load(string.Format("{0}Field_{1}", _prefabPath, _curFieldIndex));
        _curFieldObj = Instantiate(_tempObj, Vector3.zero, Quaternion.identity) as GameObject;
        _curFieldObj.SetActive(true);
        _curFieldObj.transform.localPosition = Vector3.zero;
        
        _startPos = GroundInfoManager._instance.GetStartPos(_curFieldIndex);

        _tempPos = _startPos;
        _tempPos.z++;
        
        _playerObj.transform.position = _tempPos;

        _ballManager._ballCollider.enabled = false;
        _ballManager._ballRigidbody.velocity = Vector2.zero;
        _ballManager._ballSpriteRenderer.color = Color.clear;
    }

    /// <summary>
    /// Starts an endless round. It groups and shuffles fields by level, picks the stage table row
    /// for the saved stage, and places the first field, ball and player. SetNextField then chooses
    /// the wind and pre-builds the next field before putting is allowed. It must run before
    /// NextField, because it creates _globalFieldList.
    /// </summary>
    public void InitStage() 
    {
        _curStage = PlayerPrefs.GetInt("CurStage", 0);

        // Ten lists, one per field_level 0-9. A field_level outside that range throws
        // IndexOutOfRangeException at the Add below, and a non-numeric value makes int.Parse
        // throw.
        _globalFieldList = new List<int>[10];

        for (int i = 0; i < _globalFieldList.Length; i++)
        {
            _globalFieldList[i] = new List<int>();
        }

        int key = 0;

        for (int i = 0; i < GLManager.fieldDataTableList.Count; i++)
        {
            key = int.Parse(GLManager.fieldDataTableList[i]["field_level"].ToString());

            _globalFieldList[key].Add(i);
        }

        ShuffleFields();

        // Expert tables apply when EXPERT is "TRUE" or PLAY_COUNT is above 5, where a missing
        // PLAY_COUNT counts as 1. SetNextField repeats this test on every field.
        if (PlayerPrefs.GetString("EXPERT", "FALSE").Equals("TRUE") || PlayerPrefs.GetInt("PLAY_COUNT", 1) > 5)
        {
            // Takes the first row whose stage_maximum is at least _curStage. Example: with maxima
            // 10, 30 and 70 and a _curStage of 12, row 1 is selected. With no match, the field
            // initializers stay in force.
            for(int i = 0; i < GLManager.expertStageDataTableList.Count; i++)
            {
                if(int.Parse(GLManager.expertStageDataTableList[i]["stage_maximum"].ToString()) >= _curStage)
                {
                    _stageGroupId            = i;
                    _stageMaximum            = int.Parse(GLManager.expertStageDataTableList[i]["stage_maximum"].ToString());
                    _stageFirstLevel         = int.Parse(GLManager.expertStageDataTableList[i]["stage_first_level"].ToString());
                    _stageFirstLevelPer      = int.Parse(GLManager.expertStageDataTableList[i]["stage_first_level_per"].ToString());
                    _stageSecondLevel        = int.Parse(GLManager.expertStageDataTableList[i]["stage_second_level"].ToString());
                    _stageSecondLevelPer     = int.Parse(GLManager.expertStageDataTableList[i]["stage_second_level_per"].ToString());
                    _stageThirdLevel         = int.Parse(GLManager.expertStageDataTableList[i]["stage_third_level"].ToString());
                    _stageThirdLevelPer      = int.Parse(GLManager.expertStageDataTableList[i]["stage_third_level_per"].ToString());
                    _stageWindPer1           = int.Parse(GLManager.expertStageDataTableList[i]["stage_wind_per1"].ToString());
                    _stageWindPer2           = int.Parse(GLManager.expertStageDataTableList[i]["stage_wind_per2"].ToString());
                    _stageWindPer3           = int.Parse(GLManager.expertStageDataTableList[i]["stage_wind_per3"].ToString());

                    break;
                }
            }
        }
        else
        {
            for(int i = 0; i < GLManager.stageDataTableList.Count; i++)
            {
                if(int.Parse(GLManager.stageDataTableList[i]["stage_maximum"].ToString()) >= _curStage)
                {
                    _stageGroupId            = i;
                    _stageMaximum            = int.Parse(GLManager.stageDataTableList[i]["stage_maximum"].ToString());
                    _stageFirstLevel         = int.Parse(GLManager.stageDataTableList[i]["stage_first_level"].ToString());
                    _stageFirstLevelPer      = int.Parse(GLManager.stageDataTableList[i]["stage_first_level_per"].ToString());
                    _stageSecondLevel        = int.Parse(GLManager.stageDataTableList[i]["stage_second_level"].ToString());
                    _stageSecondLevelPer     = int.Parse(GLManager.stageDataTableList[i]["stage_second_level_per"].ToString());
                    _stageThirdLevel         = int.Parse(GLManager.stageDataTableList[i]["stage_third_level"].ToString());
                    _stageThirdLevelPer      = int.Parse(GLManager.stageDataTableList[i]["stage_third_level_per"].ToString());
                    _stageWindPer1           = int.Parse(GLManager.stageDataTableList[i]["stage_wind_per1"].ToString());
                    _stageWindPer2           = int.Parse(GLManager.stageDataTableList[i]["stage_wind_per2"].ToString());
                    _stageWindPer3           = int.Parse(GLManager.stageDataTableList[i]["stage_wind_per3"].ToString());

                    break;
                }
            }
        }

        // A first start always opens on field row 0. Otherwise the life UI is shown and the first
        // field is taken from the shuffled level-0 list, which must not be empty. The cursor goes
        // from -1 to 0, so the list's first element is used, and the next first-slot pick
        // continues from element 1 of whichever list _stageFirstLevel names, unless a reshuffle
        // resets the cursor first.
        if (GameManager._isFirstStart)
        {
            _ranFieldIndex = 0;
            _curFieldIndex = 0;
        }
        else
        {
            _uiManager.SetActive(E.UITYPE.LIFE, true);

            _ranFieldIndex = Random.Range(0, _globalFieldList[0].Count);

            _firstLevelIndex++;
            _curFieldIndex = _globalFieldList[0][_firstLevelIndex];
        }
        
        _tempObj = Resources.Load(string.Format("{0}Field_{1}", _prefabPath, _curFieldIndex));
        _curFieldObj = Instantiate(_tempObj, Vector3.zero, Quaternion.identity) as GameObject;
        _curFieldObj.SetActive(true);
        _curFieldObj.transform.parent = _fieldObj.transform;
        _curFieldObj.transform.localPosition = Vector3.zero;
        
        // The ball's parent is moved to the ground start and the player goes one unit higher in z.
        // _startPos becomes the ground point raised 0.5 on y, which is the ball's respawn spot.
        _tempPos = GroundInfoManager._instance.GetStartPos(_curFieldIndex);

        _ballManager.transform.parent.position = _tempPos;

        _tempPos.z++;
        
        _playerObj.transform.position = _tempPos;

        _tempPos.z--;
        _tempPos.y += 0.5f;
        _startPos = _tempPos;

        // Counts this field as a stage, sets its wind and builds the following field at local x
        // 20.
        SetNextField(_curFieldIndex);

        TrajectoryManager._instance.SetPointGroup();

        _gameManager._isCanPutting = true;
    } //--InitStage();

    /// <summary>
    /// Starts jump mode from a stage derived from the high score. It destroys the existing fields,
    /// selects a row from jumpStageDataTableList, builds the first field at local x 0 and resets
    /// the ball; SetNextField then builds the next field.
    /// </summary>
    public void SetJumpStage()
    {
        _isJumpMode = true;

        Destroy(_curFieldObj);
        Destroy(_nextFieldObj);

        _ballManager._ballCollider.enabled = false;

        _fieldCount = 0;

        // Rounds the high score down to tens and steps back one block of ten. Example: a high
        // score of 47 gives (4 - 1) * 10 = 30. A high score of 125 gives 110, which is past
        // _loopStartStage, so _curStage is capped at 70 while the score still starts from 110.
        int scoreKey = ((_gameManager._highScore / 10) - 1) * 10;

        if(scoreKey >= _loopStartStage)
        {
            _curStage = _loopStartStage;
        }
        else
        {
            _curStage = scoreKey;
        }

        _gameManager._score = scoreKey;


        // Below the loop start, this takes the first row whose stage_maximum reaches scoreKey. At
        // or past the loop start, it takes the first row reaching _loopStartStage and also records
        // that row as the loop-back row. Otherwise _jumpLoopStartStageGroupId keeps its earlier
        // value.
        for (int i = 0; i < GLManager.jumpStageDataTableList.Count; i++)
        {
            if(scoreKey >= _loopStartStage)
            {
                if(int.Parse(GLManager.jumpStageDataTableList[i]["stage_maximum"].ToString()) >= _loopStartStage)
                {
                    _jumpLoopStartStageGroupId = i;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if(int.Parse(GLManager.jumpStageDataTableList[i]["stage_maximum"].ToString()) < scoreKey)
                {
                    continue;
                }
            }

            _stageGroupId            = i;
            _stageMaximum            = int.Parse(GLManager.jumpStageDataTableList[i]["stage_maximum"].ToString());
            _stageFirstLevel         = int.Parse(GLManager.jumpStageDataTableList[i]["stage_first_level"].ToString());
            _stageFirstLevelPer      = int.Parse(GLManager.jumpStageDataTableList[i]["stage_first_level_per"].ToString());
            _stageSecondLevel        = int.Parse(GLManager.jumpStageDataTableList[i]["stage_second_level"].ToString());
            _stageSecondLevelPer     = int.Parse(GLManager.jumpStageDataTableList[i]["stage_second_level_per"].ToString());
            _stageThirdLevel         = int.Parse(GLManager.jumpStageDataTableList[i]["stage_third_level"].ToString());
            _stageThirdLevelPer      = int.Parse(GLManager.jumpStageDataTableList[i]["stage_third_level_per"].ToString());
            _stageWindPer1           = int.Parse(GLManager.jumpStageDataTableList[i]["stage_wind_per1"].ToString());
            _stageWindPer2           = int.Parse(GLManager.jumpStageDataTableList[i]["stage_wind_per2"].ToString());
            _stageWindPer3           = int.Parse(GLManager.jumpStageDataTableList[i]["stage_wind_per3"].ToString());

            break;
        }

        // Rolls 1-100, because Random.Range excludes its upper int bound, and tests the roll
        // cumulatively. Example: a first share of 60 and a second of 30 send rolls 1-60 to the
        // first level, 61-90 to the second and 91-100 to the third. Each branch advances its own
        // cursor and wraps to 0 at the end of the list.
        _tempInt = Random.Range(1, 101);

        if(_tempInt <= _stageFirstLevelPer)
        {
            _firstLevelIndex++;

            if (_globalFieldList[_stageFirstLevel].Count == _firstLevelIndex)
            {
                _firstLevelIndex = 0;
            }

            _curFieldIndex = _globalFieldList[_stageFirstLevel][_firstLevelIndex];
        }
        else if(_tempInt <= _stageSecondLevelPer + _stageFirstLevelPer)
        {
            _secondLevelIndex++;

            if (_globalFieldList[_stageSecondLevel].Count == _secondLevelIndex)
            {
                _secondLevelIndex = 0;
            }

            _curFieldIndex = _globalFieldList[_stageSecondLevel][_secondLevelIndex];
        }
        else
        {
            _thirdLevelIndex++;

            if (_globalFieldList[_stageThirdLevel].Count == _thirdLevelIndex)
            {
                _thirdLevelIndex = 0;
            }

            _curFieldIndex = _globalFieldList[_stageThirdLevel][_thirdLevelIndex];
        }

        _tempObj = Resources.Load(string.Format("{0}Field_{1}", _prefabPath, _curFieldIndex));

        _curFieldObj = Instantiate(_tempObj, Vector3.zero, Quaternion.identity) as GameObject;
        _curFieldObj.transform.parent = _fieldObj.transform;
        // _fieldCount is 0 here, so this field sits at _fieldObj's local origin.
        _curFieldObj.transform.localPosition = new Vector3(_fieldCount * 20, 0, 0);
        _curFieldObj.SetActive(true);

        _startPos = GroundInfoManager._instance.GetStartPos(_curFieldIndex);
        // The player is forced to z 2 and the ball to z 1, 0.5 above the ground start; the same
        // point becomes _startPos for retries.
        _startPos.z = 2f;
        _playerObj.transform.position = _startPos;

        _startPos.z--;
        _startPos.y += 0.5f;
        _ballManager.transform.position = _startPos;

        // The ball is made visible, stilled and given the normal gravity scale before its collider
        // is switched back on.
        _ballManager._ballSpriteRenderer.color = Color.white;
        _ballManager._ballRigidbody.velocity = Vector2.zero;
        _ballManager._ballRigidbody.angularVelocity = 0;
        _ballManager._ballRigidbody.gravityScale = _gravityScale;
        _ballManager._ballCollider.enabled = true;

        SetNextField(_curFieldIndex);
    }

    /// <summary>
    /// Fisher-Yates shuffle of each level list in place, followed by a reset of all three cursors
    /// to -1 so the next pick from any slot takes element 0. Random.Range(j, Count) excludes Count,
    /// so each position swaps with itself or a later one; empty lists are skipped.
    /// </summary>
    private void ShuffleFields() 
    {
        _firstLevelIndex = -1;
        _secondLevelIndex = -1;
        _thirdLevelIndex = -1;

        int randomIndex = 0;
        int tempFieldID = 0;

        for (int i = 0; i < _globalFieldList.Length; i++)
        {
            for (int j = 0; j < _globalFieldList[i].Count; j++)
            {
                tempFieldID = _globalFieldList[i][j];

                randomIndex = Random.Range(j, _globalFieldList[i].Count);

                _globalFieldList[i][j] = _globalFieldList[i][randomIndex];
                _globalFieldList[i][randomIndex] = tempFieldID;
            }
        }
    }

    /// <summary>
    /// Advances a field every four seconds without a shot. It turns off the ball collider, starts
    /// NextField and, after the wait, starts a fresh copy of itself, so it repeats until the
    /// coroutines on this object are stopped.
    /// </summary>
    IEnumerator AutoMode() 
    {
        _ballManager._ballCollider.enabled = false;

        NextField();

        yield return new WaitForSeconds(4f);

        StartCoroutine(AutoMode());
    }

    /// <summary>
    /// Begins the move to the pre-built next field. Wind is cleared at once so the wind trigger
    /// stays off during the transition; SetNextField picks the wind for the new field at the end of
    /// CoNextField.
    /// </summary>
    public void NextField() 
    {
        _windCollider.enabled = false;
        _isWindy = false;
        
        StartCoroutine(CoNextField());
    }

    /// <summary>
    /// Transition coroutine. It waits according to the outcome, hides the trajectory points and
    /// swaps in the pre-built field. It then slides _fieldObj 20 units left while the clouds cycle,
    /// destroys the old field and respawns the player and ball. Finally it pre-builds the next
    /// field and re-enables putting.
    /// </summary>
    IEnumerator CoNextField() 
    {
        PracticeButtonDwarfManager._instance.Reset();

        if(_gameManager._isSpecialScore){
            yield return new WaitForSeconds(3f);
        }
        else if(_isPerfect)
        {
            yield return new WaitForSeconds(2.5f);
        }
        else
        {
            yield return new WaitForSeconds(_nextStageDelay);
        }

        // Both point groups are cleared in one loop bounded by _pointGroup1, so _pointGroup2 must
        // be at least as long.
        for (int i = 0; i < TrajectoryManager._instance._pointGroup1.Length; i++)
        {
            TrajectoryManager._instance._pointGroup1[i]._pointSprite.color = Color.white;
            TrajectoryManager._instance._pointGroup1[i].gameObject.SetActive(false);
            TrajectoryManager._instance._pointGroup1[i].gameObject.transform.position = Vector3.zero;
            TrajectoryManager._instance._pointGroup2[i]._pointSprite.color = Color.white;
            TrajectoryManager._instance._pointGroup2[i].gameObject.SetActive(false);
            TrajectoryManager._instance._pointGroup2[i].gameObject.transform.position = Vector3.zero;
        }

        // Kept so the old field can be destroyed after the slide has finished.
        GameObject _tempGameObject = _curFieldObj;

        _curFieldIndex = _nextFieldIndex;
        _curFieldObj = _nextFieldObj;

        // A field_waterfall value of exactly "1" turns the waterfall sound on; any other value
        // turns it off.
        if (GLManager.fieldDataTableList[_curFieldIndex]["field_waterfall"].ToString().Equals("1"))
        {
            SoundManager._instance.SetWaterfallSound(true);
        }
        else
        {
            SoundManager._instance.SetWaterfallSound(false);
        }

        _endX = _startX - 20f;
        _startX = _endX;

        _cameraMovementManager._isCameraMove = false;

        // The player is hidden immediately and faded back in once moved to the new start.
        _playerMaterial.color = _invisibleColor;

        StartCoroutine(CoCloudMove());

        // The new current field was built 20 units further along than the old one, so moving the
        // parent 20 units left puts it where the old field was.
        Vector3 _targetPos = _fieldObj.transform.position;
        _targetPos.x -= 20f;

        iTween.MoveTo(_fieldObj, iTween.Hash(
            "position", _targetPos,
            "time", 1.5f,
            "easetype", iTween.EaseType.easeOutQuart));

        // The 1.6 s wait outlasts the 1.5 s tween, so the old field is destroyed only after it has
        // slid away.
        yield return new WaitForSeconds(1.6f);

        Destroy(_tempGameObject);

        _startPos = GroundInfoManager._instance.GetStartPos(_curFieldIndex);
        _startPos.z++;

        // The animations are set before the 0.1 s wait; after it, the player is moved to the new
        // start and fades in.
        _playerManager.PlayAnim(E.PLAYER_ANIMATION_TYPE.IDLE);
        _playerManager.PlayAnim(E.PLAYER_ANIMATION_TYPE.MOVE);

        yield return new WaitForSeconds(0.1f);

        _playerObj.transform.position = _startPos;

        SetPlayerVisible(true);

        // Back to the ground's z and 0.5 higher on y: this point becomes both the ball spawn and
        // the retry point.
        _startPos.z--;
        _startPos.y += 0.5f;
        _ballManager.transform.position = _startPos;

        _ballManager._ballSpriteRenderer.color = Color.white;
        _ballManager._ballRigidbody.velocity = Vector2.zero;
        _ballManager._ballRigidbody.angularVelocity = 0;
        _ballManager._ballRigidbody.gravityScale = _gravityScale;
        _ballManager._ballCollider.enabled = true;

        // Must follow the swap, because it compares against the new _curFieldIndex so that the
        // following field differs from it.
        SetNextField(_curFieldIndex);

        TrajectoryManager._instance.SetPointGroup();

        _gameManager._isCanPutting = true;
        
        // With no lives left, the ad life not yet used and a positive PLAY_COUNT_FOR_FLOW, the
        // ad-life offer is shown.
        if(_gameManager._life == 0 && !_gameManager._isAdLifeUse && PlayerPrefs.GetInt("PLAY_COUNT_FOR_FLOW", 0) > 0)
        {
            _uiManager.SetActive(E.UITYPE.ADLIFE, true);
        }

        // Returns the player to IDLE one second after putting is re-enabled.
        yield return new WaitForSeconds(1f);
        _playerManager.PlayAnim(E.PLAYER_ANIMATION_TYPE.IDLE); 
    }

    /// <summary>
    /// Takes the clouds out and back in around a field change. For about 0.5 s they drift toward x
    /// -5 while fading out; they are then reset through InitCloud and placed at x 5. For about 3 s
    /// they ease back to x 0 while fading in, and they end fully opaque. The starting colour is
    /// read from CostumeManager's cloud material, and both of this class's cloud materials receive
    /// every value.
    /// </summary>
    public IEnumerator CoCloudMove()
    {
        Vector3 _cloudPos = new Vector3(0f, 0f, 10f);
        float _time = 0f;
        Color _cloudColor = CostumeManager._instance._cloudMaterial1.color;

        while(_time < 0.5f)
        {
            _time += Time.deltaTime;

            // A Lerp by 10 * deltaTime each frame covers a fixed share of the remaining distance,
            // about one sixth per frame at 60 fps. Alpha falls by 0.1 per frame, not per second,
            // so it reaches 0 after about ten frames and can drop below 0 until it is set to 0
            // after the loop.
            _cloudPos.x = Mathf.Lerp(_cloudPos.x, -5f, 10f * Time.deltaTime);
            _cloudGroupTr.position = _cloudPos;
            _cloudColor.a -= 0.1f;

            _cloudMaterial1.color = _cloudColor;
            _cloudMaterial2.color = _cloudColor;

            yield return null;
        }

        _cloudColor.a = 0f;
        _cloudMaterial1.color = _cloudColor;
        _cloudMaterial2.color = _cloudColor;

        _cloudPos.x = 0f;
        _cloudGroupTr.position = _cloudPos;

        // InitCloud runs while the clouds are invisible and centred, before they are moved out to
        // x 5.
        _cloudManager.InitCloud();

        _cloudPos.x = 5f;
        _cloudGroupTr.position = _cloudPos;

        _time = 0f;

        while(_time < 3f)
        {
            _time += Time.deltaTime;

            // Alpha rises by 0.05 per frame, so from 0 it reaches 1 within about twenty frames at
            // any frame rate, well before the 3 s are up. It can pass 1, and the assignment after
            // the loop sets it to exactly 1.
            _cloudPos.x = Mathf.Lerp(_cloudPos.x, 0f, 1.5f * Time.deltaTime);
            _cloudGroupTr.position = _cloudPos;
            _cloudColor.a += 0.05f;

            _cloudMaterial1.color = _cloudColor;
            _cloudMaterial2.color = _cloudColor;

            yield return null;
        }

        _cloudColor.a = 1f;
        _cloudMaterial1.color = _cloudColor;
        _cloudMaterial2.color = _cloudColor;
    }

    /// <summary>
    /// Called with the index of the field now being played. It counts that field as a new stage,
    /// rolls its wind and moves to the next stage table row when _curStage passes _stageMaximum. It
    /// then picks and builds a following field, different from fieldIndex, at local x _fieldCount *
    /// 20.
    /// </summary>
    private void SetNextField(int fieldIndex) 
    {
        _curStage++;    
        _fieldCount++;
        
        // Wind powers use the same cumulative test on a 1-100 roll. Example: shares of 20, 10 and
        // 5 give power 1 on rolls 1-20, power 2 on 21-30, power 3 on 31-35 and calm on 36-100; a
        // zero share never matches its band.
        _tempInt = Random.Range(1, 101);

        if(_stageWindPer1 == 0 && _stageWindPer2 == 0 && _stageWindPer3 == 0)
        {
            SetWind(false, 0);
        }
        else if(_stageWindPer1 != 0 && _tempInt <= _stageWindPer1)
        {
            SetWind(true, 1);
        }
        else if(_stageWindPer2 != 0 && _tempInt <= _stageWindPer1 + _stageWindPer2)
        {
            SetWind(true, 2);
        }
        else if(_stageWindPer3 != 0 && _tempInt <= _stageWindPer1 + _stageWindPer2 + _stageWindPer3)
        {
            SetWind(true, 3);
        }
        else
        {
            SetWind(false, 0);
        }

        // On a row change, jump mode moves to the next jump row and, after the last one, returns
        // to _jumpLoopStartStageGroupId with _curStage at 71. The expert and normal tables simply
        // advance one row, so they need a following row whenever _curStage passes _stageMaximum.
        // Every row change reshuffles, which restarts the cursors.
        if(_isJumpMode)
        {
            if(_curStage > _stageMaximum)
            {
                if(GLManager.jumpStageDataTableList.Count == _stageGroupId + 1)
                {
                    _stageGroupId = _jumpLoopStartStageGroupId;
                    _curStage = _loopStartStage + 1;
                }
                else
                {
                    _stageGroupId++;
                }

                _stageMaximum            = int.Parse(GLManager.jumpStageDataTableList[_stageGroupId]["stage_maximum"].ToString());
                _stageFirstLevel         = int.Parse(GLManager.jumpStageDataTableList[_stageGroupId]["stage_first_level"].ToString());
                _stageFirstLevelPer      = int.Parse(GLManager.jumpStageDataTableList[_stageGroupId]["stage_first_level_per"].ToString());
                _stageSecondLevel        = int.Parse(GLManager.jumpStageDataTableList[_stageGroupId]["stage_second_level"].ToString());
                _stageSecondLevelPer     = int.Parse(GLManager.jumpStageDataTableList[_stageGroupId]["stage_second_level_per"].ToString());
                _stageThirdLevel         = int.Parse(GLManager.jumpStageDataTableList[_stageGroupId]["stage_third_level"].ToString());
                _stageThirdLevelPer      = int.Parse(GLManager.jumpStageDataTableList[_stageGroupId]["stage_third_level_per"].ToString());
                _stageWindPer1           = int.Parse(GLManager.jumpStageDataTableList[_stageGroupId]["stage_wind_per1"].ToString());
                _stageWindPer2           = int.Parse(GLManager.jumpStageDataTableList[_stageGroupId]["stage_wind_per2"].ToString());
                _stageWindPer3           = int.Parse(GLManager.jumpStageDataTableList[_stageGroupId]["stage_wind_per3"].ToString());

                ShuffleFields();
            }
        }
        else if (PlayerPrefs.GetString("EXPERT", "FALSE").Equals("TRUE") || PlayerPrefs.GetInt("PLAY_COUNT", 1) > 5)
        {
            if(_curStage > _stageMaximum)
            {
                _stageGroupId++;
                
                _stageMaximum            = int.Parse(GLManager.expertStageDataTableList[_stageGroupId]["stage_maximum"].ToString());
                _stageFirstLevel         = int.Parse(GLManager.expertStageDataTableList[_stageGroupId]["stage_first_level"].ToString());
                _stageFirstLevelPer      = int.Parse(GLManager.expertStageDataTableList[_stageGroupId]["stage_first_level_per"].ToString());
                _stageSecondLevel        = int.Parse(GLManager.expertStageDataTableList[_stageGroupId]["stage_second_level"].ToString());
                _stageSecondLevelPer     = int.Parse(GLManager.expertStageDataTableList[_stageGroupId]["stage_second_level_per"].ToString());
                _stageThirdLevel         = int.Parse(GLManager.expertStageDataTableList[_stageGroupId]["stage_third_level"].ToString());
                _stageThirdLevelPer      = int.Parse(GLManager.expertStageDataTableList[_stageGroupId]["stage_third_level_per"].ToString());
                _stageWindPer1           = int.Parse(GLManager.expertStageDataTableList[_stageGroupId]["stage_wind_per1"].ToString());
                _stageWindPer2           = int.Parse(GLManager.expertStageDataTableList[_stageGroupId]["stage_wind_per2"].ToString());
                _stageWindPer3           = int.Parse(GLManager.expertStageDataTableList[_stageGroupId]["stage_wind_per3"].ToString());

                ShuffleFields();
            }
        }
        else
        {
            if(_curStage > _stageMaximum)
            {
                _stageGroupId++;
                
                _stageMaximum            = int.Parse(GLManager.stageDataTableList[_stageGroupId]["stage_maximum"].ToString());
                _stageFirstLevel         = int.Parse(GLManager.stageDataTableList[_stageGroupId]["stage_first_level"].ToString());
                _stageFirstLevelPer      = int.Parse(GLManager.stageDataTableList[_stageGroupId]["stage_first_level_per"].ToString());
                _stageSecondLevel        = int.Parse(GLManager.stageDataTableList[_stageGroupId]["stage_second_level"].ToString());
                _stageSecondLevelPer     = int.Parse(GLManager.stageDataTableList[_stageGroupId]["stage_second_level_per"].ToString());
                _stageThirdLevel         = int.Parse(GLManager.stageDataTableList[_stageGroupId]["stage_third_level"].ToString());
                _stageThirdLevelPer      = int.Parse(GLManager.stageDataTableList[_stageGroupId]["stage_third_level_per"].ToString());
                _stageWindPer1           = int.Parse(GLManager.stageDataTableList[_stageGroupId]["stage_wind_per1"].ToString());
                _stageWindPer2           = int.Parse(GLManager.stageDataTableList[_stageGroupId]["stage_wind_per2"].ToString());
                _stageWindPer3           = int.Parse(GLManager.stageDataTableList[_stageGroupId]["stage_wind_per3"].ToString());

                ShuffleFields();
            }
        }

        // A fresh roll is needed because a windy SetWind overwrites _tempInt with its 0-1
        // direction roll.
        _tempInt = Random.Range(1, 101);

        // Repeats the pick after a reshuffle and a fresh roll until it differs from the current
        // hole, so a level holding only that hole gives way to another.
        while (true)
        {
            if(_tempInt <= _stageFirstLevelPer)
            {
                _firstLevelIndex++;

                if (_globalFieldList[_stageFirstLevel].Count == _firstLevelIndex)
                {
                    _firstLevelIndex = 0;
                }

                _nextFieldIndex = _globalFieldList[_stageFirstLevel][_firstLevelIndex];
            }
            else if(_tempInt <= _stageSecondLevelPer + _stageFirstLevelPer)
            {
                _secondLevelIndex++;

                if (_globalFieldList[_stageSecondLevel].Count == _secondLevelIndex)
                {
                    _secondLevelIndex = 0;
                }

                _nextFieldIndex = _globalFieldList[_stageSecondLevel][_secondLevelIndex];
            }
            else
            {
                _thirdLevelIndex++;

                if (_globalFieldList[_stageThirdLevel].Count == _thirdLevelIndex)
                {
                    _thirdLevelIndex = 0;
                }

                _nextFieldIndex = _globalFieldList[_stageThirdLevel][_thirdLevelIndex];
            }

            if(_nextFieldIndex == fieldIndex)
            {
                ShuffleFields();
                _tempInt = Random.Range(1, 101);
            }
            else
            {
                break;
            }
        }

        // The next field is placed 20 units past the current one; CoNextField's 20-unit slide
        // later moves it into the current field's place.
        _tempObj = Resources.Load(string.Format("{0}Field_{1}", _prefabPath, _nextFieldIndex));
        _nextFieldObj = Instantiate(_tempObj, Vector3.zero, Quaternion.identity) as GameObject;
        _nextFieldObj.transform.parent = _fieldObj.transform;
        _nextFieldObj.transform.localPosition = new Vector3(_fieldCount * 20, 0, 0);
        _nextFieldObj.SetActive(true);
    }

    /// <summary>
    /// Applies either calm, with the power ignored, or wind of power 1-3 in a random direction. The
    /// wind reaches the clouds, the particles and _windForce, and a matching sound plays. The
    /// parameter shadows the field, so the field is written as this._isWindy. A power outside 1-3
    /// would keep the previous _windForce but still mark the field windy. The wind tutorial starts
    /// on every windy field while WIND_TUTORIAL reads "FALSE", which is also the value for a
    /// missing key.
    /// </summary>
    private void SetWind(bool _isWindy, int _power)
    {
        switch(_isWindy)
        {
            case false:
                _windForce = 0f;
                _cloudManager.SetCloudSpeed(0, E.WIND_DIRECTION_TYPE.LEFT);
                _particleManager.CoSetWind(E.WIND_DIRECTION_TYPE.LEFT, 0);

                this._isWindy = false;

                break;

            case true:
                // Random.Range(0, 2) yields 0 or 1: left or right with equal chance.
                _tempInt = Random.Range(0, 2);

                switch(_tempInt)
                {
                    case 0:
                        _windDirectionType = E.WIND_DIRECTION_TYPE.LEFT;
                        break;

                    case 1:
                        _windDirectionType = E.WIND_DIRECTION_TYPE.RIGHT;
                        break;
                }

                switch(_power)
                {
                    case 1:
                        _windForce = 50f;
                        _cloudManager.SetCloudSpeed(1, _windDirectionType);
                        _particleManager.CoSetWind(_windDirectionType, 1);
                        SoundManager._instance.PlaySFX(E.SFXTYPE.WIND_WEAK);

                        break;

                    case 2:
                        _windForce = 75f;
                        _cloudManager.SetCloudSpeed(2, _windDirectionType);
                        _particleManager.CoSetWind(_windDirectionType, 2);
                        SoundManager._instance.PlaySFX(E.SFXTYPE.WIND_MEDIUM);

                        break;

                    case 3:
                        _windForce = 100f;
                        _cloudManager.SetCloudSpeed(3, _windDirectionType);
                        _particleManager.CoSetWind(_windDirectionType, 3);
                        SoundManager._instance.PlaySFX(E.SFXTYPE.WIND_STRONG);
                        
                        break;
                }

                this._isWindy = true;

                if (PlayerPrefs.GetString("WIND_TUTORIAL", "FALSE").Equals("FALSE"))
                {
                    _windTutorialManager.WindTutorial();
                }

                break;
        }
    } //--SetWind(bool _isWindy);

    /// <summary>
    /// Turns on the wind trigger only on windy fields; SetOffWindCollider mirrors it, and on calm
    /// fields both leave the collider as it is.
    /// </summary>
    public void WindCheck() 
    {
        if(_isWindy)
        {
            _windCollider.enabled = true;
        }
    }

    public void SetOffWindCollider() 
    {
        if (_isWindy)
        {
            _windCollider.enabled = false;
        }
    }

    /// <summary>
    /// Puts the ball back for another try on the same field: endless mode uses _startPos, and stage
    /// mode uses StageModeManager's start position. The collider is off while the ball is moved and
    /// its drag and gravity are restored, and it is switched on again before the velocity is
    /// cleared.
    /// </summary>
    public void Retry() 
    {
        _playerManager.PlayAnim(E.PLAYER_ANIMATION_TYPE.IDLE);

        _ballManager._ballCollider.enabled = false;
        _ballManager._ballRigidbody.drag = 0f;
        _ballManager._ballRigidbody.gravityScale = _gravityScale;

        if(_gameManager._isStageMode)
        {
            _ballManager.transform.position = StageModeManager._instance._startPos;
        }
        else
        {
            _ballManager.transform.position = _startPos;
        }

        _ballManager._ballCollider.enabled = true;
        _ballManager._ballRigidbody.velocity = Vector2.zero;
        _ballManager._ballRigidbody.angularVelocity = 0;

        TrajectoryManager._instance.SetPointGroup();

        _gameManager._isCanPutting = true;

        // The ad-life offer applies only outside stage mode.
        if(!_gameManager._isStageMode && _gameManager._life == 0 && !_gameManager._isAdLifeUse && PlayerPrefs.GetInt("PLAY_COUNT_FOR_FLOW", 0) > 0)
        {
            _uiManager.SetActive(E.UITYPE.ADLIFE, true);
        }
    } //--Retry();

    /// <summary>
    /// Returns false only when the point is within 2.5 units of the current hole and not below the
    /// hole's height. Example: 1 unit away and 0.2 above gives false; 1 unit away but 0.2 below, or
    /// 3 units away in any direction, gives true. The distance is three-dimensional, so z
    /// differences count too.
    /// </summary>
    public bool DistanceCheck(Vector3 _pointPos) 
    {
        float dist = Vector3.Distance(_pointPos, GroundInfoManager._instance.GetHolePos(_curFieldIndex));

        if (dist > 2.5f)
        {
            return true;
        }
        else
        {
            if(GroundInfoManager._instance.GetHolePos(_curFieldIndex).y > _pointPos.y)
            {
                return true;
            } 
            else
            {
                return false;
            }
        }
    }

    public Vector3 GetHolePos() 
    {
        return GroundInfoManager._instance.GetHolePos(_curFieldIndex);
    }

    /// <summary>
    /// Hiding is instant; showing starts a fade from fully transparent.
    /// </summary>
    public void SetPlayerVisible(bool _isVisible)
    {
        switch(_isVisible)
        {
            case false:

                _playerMaterial.color = _invisibleColor;

                break;

            case true:
                StartCoroutine(CoSetVisiblePlayer());
                break;
        }
    }

    /// <summary>
    /// Raises alpha by 0.1 every 0.1 s, which takes about one second over ten steps, then sets the
    /// exact opaque colour so float drift cannot leave the player slightly transparent.
    /// </summary>
    IEnumerator CoSetVisiblePlayer() 
    {
        _tempColor = _invisibleColor;

        while(_tempColor.a < 1f) 
        {
            _tempColor.a += 0.1f;
            _playerMaterial.color = _tempColor;

            yield return new WaitForSeconds(0.1f);
        }

        _playerMaterial.color = _visibleColor;
    }

    /// <summary>
    /// Practice sequence. It marks practice and playing, clears the trajectory points and plays the
    /// counting animation unless the one-time NEW_FIRST_PRACTICE flag is set. Over about 4.6 s it
    /// then runs the UI and player start animations, shows the practice text, resets the ball
    /// through CoSetPractice and hides the result UI.
    /// </summary>
    public IEnumerator CoInitPracticeMode() 
    {
        _isPracticeMode = true;
        _gameManager._isPlaying = true;
        TrajectoryManager._instance.ResetPoint();

        // The flag is consumed here: it is set back to "FALSE", so only that first practice skips
        // the counting animation.
        if(PlayerPrefs.GetString("NEW_FIRST_PRACTICE", "FALSE").Equals("TRUE"))
        {
            PlayerPrefs.SetString("NEW_FIRST_PRACTICE", "FALSE");
        }
        else
        {
            _uiManager.PlayPracticeCountingAnim();
        }
        

        _uiManager.SetActive(E.UITYPE.PERFECT_SCORE, false);
        _uiManager.SetActive(E.UITYPE.EVERYPLAY_PRACTICE, true);

        yield return new WaitForSeconds(0.5f);

        _uiManager.PlayUIAnimation(E.UI_ANIM_TYPE.PRACTICE_PLAY);

        _playerManager.PlayAnim(E.PLAYER_ANIMATION_TYPE.IDLE);
        yield return new WaitForSeconds(0.1f);
        _playerManager.PlayAnim(E.PLAYER_ANIMATION_TYPE.START);

        yield return new WaitForSeconds(1.3f);

        _uiManager._practiceTextObj.SetActive(true);
        
        yield return new WaitForSeconds(0.7f);

        // Started, not awaited. CoSetPractice yields only at its end, so the whole reset runs
        // within this call.
        StartCoroutine(CoSetPractice());

        yield return new WaitForSeconds(2f);

        _uiManager._practiceTextObj.SetActive(false);
        _uiManager.SetActive(E.UITYPE.RESTART, false);
        _uiManager.SetActive(E.UITYPE.PRACTICE, false);
        _uiManager.SetActive(E.UITYPE.GAMECENTERRESULT, false);
        _uiManager.SetActive(E.UITYPE.EVERYPLAY_RESULT_MENU, false);
        _uiManager.SetActive(E.UITYPE.EVERYPLAY_RESULT_LINK, false);
        _uiManager.SetActive(E.UITYPE.NEWBESTLABEL, false);
        _uiManager.SetActive(E.UITYPE.BESTLABEL, false);
        _uiManager._labelAnimator1.gameObject.SetActive(false);
        _uiManager._labelAnimator2.gameObject.SetActive(false);

        yield return null;
    } //--CoInitPracticeMode();

    /// <summary>
    /// Resets the ball to _startPos for practice. It stops camera movement, turns off the wind
    /// trigger, restores drag, gravity and visibility, and clears velocity. It then switches the
    /// trajectory to practice points before allowing a putt.
    /// </summary>
    public IEnumerator CoSetPractice()
    {
        if(_cameraMovementManager._isCameraMove)
        {
            _cameraMovementManager._isCameraMove = false;
        }

        _playerManager.PlayAnim(E.PLAYER_ANIMATION_TYPE.IDLE);

        _windCollider.enabled = false;

        _ballManager._ballCollider.enabled = false;
        _ballManager._ballRigidbody.drag = 0f;
        _ballManager._ballRigidbody.gravityScale = _gravityScale;
        _ballManager.transform.position = _startPos;
        _ballManager._ballCollider.enabled = true;
        _ballManager._ballRigidbody.velocity = Vector2.zero;
        _ballManager._ballSpriteRenderer.color = Color.white;
        _ballManager._ballRigidbody.angularVelocity = 0;

        TrajectoryManager._instance.SetPracticePoint();

        _gameManager._isCanPutting = true;
        
        yield return null;
    } //--CoSetPractice();
}
