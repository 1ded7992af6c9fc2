/*
 * Reads and writes the game's configuration and save tables, which GLManager holds as lists of
 * Hashtables keyed by column name, and turns their cell values into ints, strings or booleans.
 * Most getters that take no stage argument first read the current stage or open area from the
 * stage-mode save table, then use it as a row index into the area, stage-mode or stage-clear
 * tables. Area rows hold their stage range as text such as "0~9", and several lookups parse that
 * range. Every setter changes the table in memory and then rewrites that table's whole save file
 * at once.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public static class DataIOUtil
{
    //  Key Define
    //  -------------------------    
    const string KEY_STAGEMODESAVEDATA_SAVEVALUE = "SaveValue";
    const string KEY_SAVEDATA_SAVEVALUE = "saveValue";

    /// <summary>
    /// Column names of the area table, whose stage group cell is a range written as "first~last".
    /// </summary>
    const string KEY_AREADATA_AREAID = "area_id";
    const string KEY_AREADATA_AREABALLMAX = "area_ball_max";
    const string KEY_AREADATA_STAGEGROUP = "stage_group";
    const string KEY_AREADATA_ADBALL = "stage_ad_ball";
    
    /// <summary>
    /// Column names of the stage-mode table; the field and wind cells hold comma-separated integer
    /// lists.
    /// </summary>
    const string KEY_STAGEMODEDATA_STAGEID = "stage_id";
    const string KEY_STAGEMODEDATA_STAGEFIELDID = "stage_field_id";
    const string KEY_STAGEMODEDATA_STAGEWINDCONDITION = "stage_wind_condition";
    const string KEY_STAGEMODEDATA_STAGEENTERVALUE = "stage_enter_value";
    const string KEY_STAGEMODEDATA_STAGEREWARDTYPE = "stage_reward_type";
    const string KEY_STAGEMODEDATA_STAGEREWARDVALUE = "stage_reward_value";
    const string KEY_STAGEMODEDATA_STAGESTARVALUE = "stage_star_value";
    
    const string KEY_COSTUMEDATA_COSTUMENAME = "Cos_Name";

    /// <summary>
    /// Column names of the stage-clear save table, whose flags are compared with the text "TRUE"
    /// rather than stored as booleans.
    /// </summary>
    const string KEY_STAGECLEARSAVEDATA_CLEAR = "Clear";
    const string KEY_STAGECLEARSAVEDATA_FIRSTCLEAR = "FirstClear";
    const string KEY_STAGECLEARSAVEDATA_PERFECT = "Perfect";
    const string KEY_STAGECLEARSAVEDATA_FIRSTPERFECT = "FirstPerfect";
    const string KEY_STAGECLEARSAVEDATA_OPEN = "Open";

    //  -------------------------


    //  Get Ball
    public static int GetMaxBall()
    {
        // The ball limit comes from the open area stored in the save data, not from the area of
        // the current stage.
        int curArea = GetOpenArea();
        return int.Parse(GLManager.areaDataTableList[curArea][KEY_AREADATA_AREABALLMAX].ToString());
    }

    public static int GetCoin()
    {
        return int.Parse(GLManager.saveDataTableList[(int)E.SAVEDATATYPE.COIN][KEY_SAVEDATA_SAVEVALUE].ToString());
    }

    /// <summary>
    /// Scans the areas in order and returns the index of the first one whose inclusive range holds
    /// the stage; for example, with groups "0~9" and "10~19", stage 12 gives 1, and a stage in no
    /// group gives -1.
    /// </summary>
    public static int GetCurArea(int stageId)
    {
        var curStage = stageId;

        for (int i = 0; i < GLManager.areaDataTableList.Count; i++)
        {
            var stageIds = GLManager.areaDataTableList[i][KEY_AREADATA_STAGEGROUP].ToString().Split('~');

            if (int.Parse(stageIds[0]) <= curStage && int.Parse(stageIds[1]) >= curStage)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Does the same range scan as GetCurArea, applied to the given stage.
    /// </summary>
    public static int GetOpenAreaCheck(int _openStage)
    {
        for (int i = 0; i < GLManager.areaDataTableList.Count; i++)
        {
            var stageIds = GLManager.areaDataTableList[i][KEY_AREADATA_STAGEGROUP].ToString().Split('~');

            if (int.Parse(stageIds[0]) <= _openStage && int.Parse(stageIds[1]) >= _openStage)
            {
                return i;
            }
        }

        return -1;
    }

    public static int GetCurArea()
    {
        return GetCurArea(GetCurStage());
    }

    /// <summary>
    /// Matches the stage's text against the upper bound of its area's range, so with group "10~19"
    /// only stage 19 returns true; a group that does not split into exactly two parts gives false.
    /// </summary>
    public static bool IsLastStageOfArea(int stageId)
    {
        var areaIdx = GetCurArea(stageId);
        var stageIds = GLManager.areaDataTableList[areaIdx][KEY_AREADATA_STAGEGROUP].ToString().Split('~');

        bool isLast = false;
        if (stageIds.Length == 2)
            isLast = stageId.ToString() == stageIds[1];

        return isLast;
    }

    public static bool IsLastStageOfArea()
    {
        return IsLastStageOfArea(GetCurStage());
    }

    /// <summary>
    /// Both results are last row indexes, so an empty table gives -1.
    /// </summary>
    public static int GetLastArea()
    {
        return GLManager.areaDataTableList.Count - 1;
    }

    public static int GetLastStage()
    {
        return GLManager.stageDataTableList.Count - 1;
    }

    //  전체 stage 기준으로 clear한 마지막 스테이지.
    public static int GetLastClearedStageId()
    {
        // Walks the stages from 0 and stops at the first one that is not cleared, returning the
        // index before it; for example, flags TRUE, TRUE, FALSE give 1, all cleared gives Count-1,
        // and an empty table or an uncleared stage 0 gives -1.
        int maxStageId = -1;

        var stageCount = GLManager.stageClearSaveDataTableList.Count;
        for (int i = 0; i < stageCount; i++)
        {
            var isClear = GetCurStageClearValue(i) == "TRUE";
            maxStageId = i;

            if (!isClear)
            {
                maxStageId = i - 1;
                break;
            }
        }

        return maxStageId;
    }

    //  전체 stage 기준으로 open한 마지막 스테이지.
    public static int GetLastOpenedStageId()
    {
        // Uses the same scan as GetLastClearedStageId, but checks the Open flag instead of the
        // Clear flag.
        int maxStageId = -1;

        var stageCount = GLManager.stageClearSaveDataTableList.Count;
        for (int i = 0; i < stageCount; i++)
        {
            var isOpen = GetStageClearOpenValue(i);
            maxStageId = i;

            if (!isOpen)
            {
                maxStageId = i - 1;
                break;
            }
        }

        return maxStageId;
    }

    //  특정 Area마다 정해진 AD 버튼 횟수
    public static int GetAdBallValue()
    {
        // Like the ball limit, the number of ad-button balls is looked up by the saved open area.
        int curArea = GetOpenArea();
        return int.Parse(GLManager.areaDataTableList[curArea][KEY_AREADATA_ADBALL].ToString());
    }

    //  Get Stage Field Ids
    public static int[] GetCurFields()
    {
        var curStage = GetCurStage();

        // Turns a cell such as "2,5,7" into {2, 5, 7}; Int32.Parse throws if any item is empty or
        // not a number.
        string[] arr = GLManager.stageModeDataTableList[curStage][KEY_STAGEMODEDATA_STAGEFIELDID].ToString().Split(new char[]{','});
        List<string> list = new List<string>(arr);
        List<int> intList = list.ConvertAll<int>(delegate(string s) { return Int32.Parse(s); });

        return intList.ToArray();
    }

    //  Get Stage Wind Information
    public static int[] GetCurStageWinds()
    {
        var curStage = GetCurStage();

        string[] arr = GLManager.stageModeDataTableList[curStage][KEY_STAGEMODEDATA_STAGEWINDCONDITION].ToString().Split(new char[] { ',' });
        List<string> list = new List<string>(arr);
        List<int> intList = list.ConvertAll<int>(delegate(string s) { return Int32.Parse(s); });

        return intList.ToArray();
    }

    //  Get Stage Enter Ball
    public static int GetCurStageBall()
    {
        var curStage = GetCurStage();
        return int.Parse(GLManager.stageModeDataTableList[curStage][KEY_STAGEMODEDATA_STAGEENTERVALUE].ToString());
    }

    /// <summary>
    /// Does the same lookup as the overload above, for a stage given by the caller instead of the
    /// current stage.
    /// </summary>
    public static int GetCurStageBall(int _stage)
    {
        return int.Parse(GLManager.stageModeDataTableList[_stage][KEY_STAGEMODEDATA_STAGEENTERVALUE].ToString());
    }

    //  Get Stage Reward Type Ids
    public static int GetCurRewardType()
    {
        var curStage = GetCurStage();
        return int.Parse(GLManager.stageModeDataTableList[curStage][KEY_STAGEMODEDATA_STAGEREWARDTYPE].ToString());
    }

    //  Get Stage Reward Type Value
    public static int GetCurRewardValue()
    {
        var curStage = GetCurStage();
        return int.Parse(GLManager.stageModeDataTableList[curStage][KEY_STAGEMODEDATA_STAGEREWARDVALUE].ToString());
    }

    //  Get Star Value
    public static int GetCurStarValue()
    {
        var curStage = GetCurStage();
        return int.Parse(GLManager.stageModeDataTableList[curStage][KEY_STAGEMODEDATA_STAGESTARVALUE].ToString());
    }

    public static int GetCurStarValue(int _stage)
    {
        return int.Parse(GLManager.stageModeDataTableList[_stage][KEY_STAGEMODEDATA_STAGESTARVALUE].ToString());
    }

    public static string GetCostumeName(int _cosId)
    {
        return GLManager.costumeDataTableList[_cosId][KEY_COSTUMEDATA_COSTUMENAME].ToString();
    }

    //  Get StageClear SaveData Count
    public static int GetStageClearDataCount()
    {
        return GLManager.stageClearSaveDataTableList.Count;
    }

    //  Get Current Stage Clear Value
    public static string GetCurStageClearValue()
    {
        var curStage = GetCurStage();
        return GLManager.stageClearSaveDataTableList[curStage][KEY_STAGECLEARSAVEDATA_CLEAR].ToString();
    }

    //  Get Stage Clear Value
    public static string GetCurStageClearValue(int _stageId)
    {
        return GLManager.stageClearSaveDataTableList[_stageId][KEY_STAGECLEARSAVEDATA_CLEAR].ToString();
    }

    //  Get Current Stage Clear FirstClear Value
    public static bool GetCurStageClearFirstClearValue(int _stage)
    {
        return GLManager.stageClearSaveDataTableList[_stage][KEY_STAGECLEARSAVEDATA_FIRSTCLEAR].ToString() == "TRUE";
    }

    public static bool GetCurStageClearFirstClearValue()
    {
        return GetCurStageClearFirstClearValue(GetCurStage());
    }

    //  Set Stage Clear
    public static void SetStageClear()
    {
        var curStage = GetCurStage();

        // The flag is written as the text "TRUE" so the string comparisons in the getters see it,
        // and the whole stage-clear file is saved right away.
        GLManager.stageClearSaveDataTableList[curStage][KEY_STAGECLEARSAVEDATA_CLEAR] = "TRUE";
        SaveStageClearData();
    }

    //  Get Current Stage Clear Perfect Value
    public static string GetCurStageClearPerfectValue()
    {
        return GetCurStageClearPerfectValue(GetCurStage());
    }

    //  get Current Stage Clear Perfect Value
    public static string GetCurStageClearPerfectValue(int _stage)
    {
        return GLManager.stageClearSaveDataTableList[_stage][KEY_STAGECLEARSAVEDATA_PERFECT].ToString();
    }

    //  Set Stage Clear Perfect
    public static void SetStageClearPerfect()
    {
        var curStage = GetCurStage();

        GLManager.stageClearSaveDataTableList[curStage][KEY_STAGECLEARSAVEDATA_PERFECT] = "TRUE";
        SaveStageClearData();
    }

    //  Get Current Stage Clear FirstPerfect Value
    public static bool GetCurStageClearFirstPerfectValue(int _stage)
    {
        return GLManager.stageClearSaveDataTableList[_stage][KEY_STAGECLEARSAVEDATA_FIRSTPERFECT].ToString() == "TRUE";
    }

    public static bool GetCurStageClearFirstPerfectValue()
    {
        return GetCurStageClearFirstPerfectValue(GetCurStage());
    }

    //  Set Stage Clear FirstPerfect
    public static void SetStageClearFirstPerfect()
    {
        SetStageClearFirstPerfect(GetCurStage());
    }

    //  Set Stage Clear FirstPerfect
    public static void SetStageClearFirstPerfect(int stageId)
    {
        // Writes "FALSE" to the FirstPerfect cell, so GetCurStageClearFirstPerfectValue returns
        // false for this stage from then on.
        GLManager.stageClearSaveDataTableList[stageId][KEY_STAGECLEARSAVEDATA_FIRSTPERFECT] = "FALSE";
        SaveStageClearData();
    }

    //  Set Stage ClearFirst
    public static void SetStageClearFirstClear(int stageId)
    {
        // Writes "FALSE" to the FirstClear cell, so GetCurStageClearFirstClearValue returns false
        // for this stage afterwards.
        GLManager.stageClearSaveDataTableList[stageId][KEY_STAGECLEARSAVEDATA_FIRSTCLEAR] = "FALSE";
        SaveStageClearData();
    }

    //  Set Stage ClearFirst
    public static void SetStageClearFirstClear()
    {
        SetStageClearFirstClear(GetCurStage());
    }

    //  Get Current Stage Clear Open Value
    public static bool GetCurStageClearOpenValue()
    {
        return GetStageClearOpenValue(GetCurStage());
    }

    //  Get Stage Clear Open Value
    public static bool GetStageClearOpenValue(int _stageId)
    {
        return GLManager.stageClearSaveDataTableList[_stageId][KEY_STAGECLEARSAVEDATA_OPEN].ToString() == "TRUE";
    }

    //  Get get AreaLastStage Clear Value
    public static bool GetAreaLastStageClearValue()
    {
        int area = GetOpenArea();
        // Uses the upper bound of the open area's range as a stage index; for group "10~19" it
        // checks the Clear flag of stage row 19.
        int lastStage = int.Parse(GLManager.areaDataTableList[area][KEY_AREADATA_STAGEGROUP].ToString().Split('~')[1]);
        return GLManager.stageClearSaveDataTableList[lastStage][KEY_STAGECLEARSAVEDATA_CLEAR].ToString() == "TRUE";        
    }

    //  Get Stage ids
    public static List<int> GetStageIds()
    {
        List<Hashtable> tbList = GLManager.stageModeDataTableList;
        // Parses the stage_id column of every row, in row order.
        List<int> intList = tbList.ConvertAll<int>(delegate(Hashtable h) { return int.Parse(h[KEY_STAGEMODEDATA_STAGEID].ToString()); });

        return intList;
    }

    //  Get Area ids
    public static List<int> GetAreaIds()
    {
        List<Hashtable> tbList = GLManager.areaDataTableList;
        List<int> intList = tbList.ConvertAll<int>(delegate(Hashtable h) { return int.Parse(h[KEY_AREADATA_AREAID].ToString()); });

        return intList;
    }

    //  Get Reward Type
    public static int GetStageRewardType(int stageId)
    {
        return int.Parse(GLManager.stageModeDataTableList[stageId][KEY_STAGEMODEDATA_STAGEREWARDTYPE].ToString());
    }

    //  Get Owned costumee Ids
    public static int[] GetOwnedCostumeIds()
    {
        // Parses the comma-separated owned costume list from the general save table in the same
        // way as the field ids.
        string[] arr = GLManager.saveDataTableList[(int)E.SAVEDATATYPE.OWNEDCOSTUMESID][KEY_SAVEDATA_SAVEVALUE].ToString().Split(new char[] { ',' });
        List<string> list = new List<string>(arr);
        List<int> intList = list.ConvertAll<int>(delegate(string s) { return Int32.Parse(s); });

        return intList.ToArray();
    }

    //  Set Stage Clear Open By Current Stage
    public static void SetStageClearOpen()
    {
        SetStageClearOpen(GetCurStage());
    }

    //  Set Stage Clear Open By Value
    public static void SetStageClearOpen(int stageId)
    {
        GLManager.stageClearSaveDataTableList[stageId][KEY_STAGECLEARSAVEDATA_OPEN] = "TRUE";
        SaveStageClearData();
    }

    //  Set Selected Costume Id
    public static void SetSelectedCostumeId(int _id)
    {
        // Stores the id as a boxed int rather than text; readers still work because they call
        // ToString before parsing.
        GLManager.saveDataTableList[(int)E.SAVEDATATYPE.SELECTEDCOSTUMEID][KEY_SAVEDATA_SAVEVALUE] = _id;
        SaveData();
    }

    //  Save Stage Mode Data
    private static void SaveStageModeData()
    {
        string data = string.Empty;
        // Serializes the rows as CSV in the column order of the key list, then writes the UTF-8
        // bytes under this file name with GLManager's prefix and extension.
        GLManager.ParseTableListToCSV(GLManager.stageModeSaveDataTableList, out data, GLManager.stageModeSaveKeyList); // 테이블 정보값을 CSV 형태로 변경한다.

        GLManager.SaveFileToStorage("StageModeSaveData2", Encoding.UTF8.GetBytes(data), GLManager._prefix, GLManager._extension); // StageModeData 세이브 파일 저장을 호출
    }

    //  Save Data
    public static void SaveData()
    {
        string data = string.Empty;
        GLManager.ParseTableListToCSV(GLManager.saveDataTableList, out data, GLManager.saveKeyList);

        GLManager.SaveFileToStorage("SaveData", Encoding.UTF8.GetBytes(data), GLManager._prefix, GLManager._extension);
    }

    /// <summary>
    /// Rewrites the whole stage-clear table each time it is called, so every clear, perfect or open
    /// flag change saves all stages.
    /// </summary>
    private static void SaveStageClearData()
    {
        string data = string.Empty;
        GLManager.ParseTableListToCSV(GLManager.stageClearSaveDataTableList, out data, GLManager.stageClearSaveKeyList); 
        GLManager.SaveFileToStorage("StageClearSaveData2", Encoding.UTF8.GetBytes(data), GLManager._prefix, GLManager._extension); 
    }

    //  Get Current Stage
    public static int GetCurStage()
    {
        // The current stage index is kept as text in the stage-mode save table and parsed on each
        // call, so the getters that rely on it follow any later SetStageModeData write.
        return int.Parse(GLManager.stageModeSaveDataTableList[(int)E.STAGEMODE_SAVE_DATA_TYPE.CURSTAGE][KEY_STAGEMODESAVEDATA_SAVEVALUE].ToString());
    }

    // Get Ball
    public static int GetBall()
    {
        return int.Parse(GLManager.stageModeSaveDataTableList[(int)E.STAGEMODE_SAVE_DATA_TYPE.BALL][KEY_STAGEMODESAVEDATA_SAVEVALUE].ToString());
    }

    //  Get Open Area
    public static int GetOpenArea()
    {
        return int.Parse(GLManager.stageModeSaveDataTableList[(int)E.STAGEMODE_SAVE_DATA_TYPE.OPEN_AREA][KEY_STAGEMODESAVEDATA_SAVEVALUE].ToString());
    }

    //  Get Medal
    public static int GetMedal()
    {
        return int.Parse(GLManager.stageModeSaveDataTableList[(int)E.STAGEMODE_SAVE_DATA_TYPE.MEDAL][KEY_STAGEMODESAVEDATA_SAVEVALUE].ToString());
    }

    //  Set ModeSave Data
    public static void SetStageModeData(E.STAGEMODE_SAVE_DATA_TYPE _dType, object _obj)
    {
        // The value is stored as given, and the getters read it back through ToString and
        // int.Parse, so a value whose text is not an integer makes them throw.
        GLManager.stageModeSaveDataTableList[(int)_dType][KEY_STAGEMODESAVEDATA_SAVEVALUE] = _obj;
        SaveStageModeData();
    }
}
