using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Holds the game tables read from CSV, one Hashtable of strings per row keyed by column name, and
/// writes the save tables back to storage.
/// </summary>
public static class GLManager
{
    public static List<Hashtable> fieldDataTableList;
    public static List<Hashtable> stageDataTableList;
    public static List<Hashtable> expertStageDataTableList;
    public static List<Hashtable> jumpStageDataTableList;
    public static List<Hashtable> areaDataTableList;
    public static List<Hashtable> stageModeDataTableList;
    public static List<Hashtable> costumeDataTableList;
    public static List<Hashtable> saveDataTableList;
    public static List<Hashtable> stageClearSaveDataTableList;
    public static List<Hashtable> stageModeSaveDataTableList;

    public static List<string> saveKeyList;
    public static List<string> stageClearSaveKeyList;
    public static List<string> stageModeSaveKeyList;

    public static string _prefix = "gl_";
    public static string _extension = ".csv";

    //  Reads every table from Resources/Data; a save table saved before is read from storage instead.
    public static void LoadTables()
    {
        List<string> keys;
        fieldDataTableList = ParseCSV(LoadText("FieldData", null), out keys);
        stageDataTableList = ParseCSV(LoadText("StageData", null), out keys);
        expertStageDataTableList = ParseCSV(LoadText("ExpertStageData", null), out keys);
        jumpStageDataTableList = ParseCSV(LoadText("JumpStageData", null), out keys);
        areaDataTableList = ParseCSV(LoadText("AreaData", null), out keys);
        stageModeDataTableList = ParseCSV(LoadText("StageModeData", null), out keys);
        costumeDataTableList = ParseCSV(LoadText("CostumeData", null), out keys);

        saveDataTableList = ParseCSV(LoadText("SaveData", "SaveData"), out saveKeyList);
        stageClearSaveDataTableList = ParseCSV(LoadText("StageClearSaveData", "StageClearSaveData2"), out stageClearSaveKeyList);
        stageModeSaveDataTableList = ParseCSV(LoadText("StageModeSaveData", "StageModeSaveData2"), out stageModeSaveKeyList);
    }

    //  The saved file of that storage name when there is one, else the table under Resources/Data.
    private static string LoadText(string name, string storageName)
    {
        string path = storageName == null ? null : Path.Combine(Application.persistentDataPath, _prefix + storageName + _extension);
        return path != null && File.Exists(path) ? File.ReadAllText(path) : (Resources.Load("Data/" + name) as TextAsset).text;
    }

    //  The first line gives the keys; a value holding a comma or a quote is written in quotes, and
    //  an empty one as "" so a one-column row is not read back as an empty line.
    public static void ParseTableListToCSV(List<Hashtable> table, out string data, List<string> keys)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(string.Join(",", keys.ToArray())).Append('\n');

        foreach (Hashtable row in table)
        {
            List<string> values = new List<string>();
            foreach (string key in keys)
            {
                string value = row[key].ToString();
                if (value.Length == 0 || value.Contains(",") || value.Contains("\""))
                {
                    value = "\"" + value.Replace("\"", "\"\"") + "\"";
                }
                values.Add(value);
            }
            builder.Append(string.Join(",", values.ToArray())).Append('\n');
        }

        data = builder.ToString();
    }

    public static void SaveFileToStorage(string name, byte[] data, string prefix, string extension)
    {
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, prefix + name + extension), data);
    }

    public static void SaveDataForGotcha()
    {
        saveDataTableList[(int)E.SAVEDATATYPE.COIN]["saveValue"] = GotchaManager._instance.coin.ToString();
        DataIOUtil.SaveData();
    }

    //  Each key is a save slot (E.SAVEDATATYPE); the coin slot is always written from the draw scene.
    public static void SaveDataForGotcha(Dictionary<int, string> _slots)
    {
        foreach (KeyValuePair<int, string> slot in _slots)
        {
            saveDataTableList[slot.Key]["saveValue"] = slot.Value;
        }
        SaveDataForGotcha();
    }

    //  One row per non-empty line; in quotes a comma is kept and "" is a quote.
    private static List<Hashtable> ParseCSV(string text, out List<string> keys)
    {
        List<Hashtable> rows = new List<Hashtable>();
        keys = null;

        foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
        {
            if (line.Length == 0)
            {
                continue;
            }

            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;

            for (int i = 0; i < line.Length; i++)
            {
                if (quoted && line[i] == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (line[i] == '"')
                {
                    quoted = !quoted;
                }
                else if (line[i] == ',' && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else
                {
                    field.Append(line[i]);
                }
            }
            fields.Add(field.ToString());

            if (keys == null)
            {
                keys = fields;
                continue;
            }

            Hashtable row = new Hashtable();
            for (int i = 0; i < keys.Count; i++)
            {
                row[keys[i]] = fields[i];
            }
            rows.Add(row);
        }

        return rows;
    }
}
