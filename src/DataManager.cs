/*
 * Reads tab-separated config tables from Resources and caches them. GetAllData builds one
 * dictionary per BaseData subtype from the file named after that type, keyed by getId, and GetData
 * looks a row up in it. The language, var and error code tables are plain key-to-text maps built
 * by ReadMap on their first lookup. All of them rest on ReadRows, which turns a file into one
 * column-to-cell dictionary per line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Config tables from Resources/Data/&lt;name&gt;.txt: tab-separated, the first line names the
/// columns. Each table is read once, on first use.
/// </summary>
public class DataManager
{
    private static DataManager instance;
    public static DataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// One table per row type. Each is filled on the first GetAllData of that type and reused
    /// afterwards.
    /// </summary>
    private Dictionary<Type, Dictionary<int, BaseData>> tables = new Dictionary<Type, Dictionary<int, BaseData>>();
    private Dictionary<string, string> language;
    private Dictionary<string, string> vars;
    private Dictionary<string, string> errorCodes;

    public T GetData<T>(long id) where T : BaseData, new()
    {
        BaseData data;
        // The id is cast to int to match the table keys; an unknown id leaves data null, so
        // GetData returns null.
        GetAllData<T>().TryGetValue((int)id, out data);
        return data as T;
    }

    public Dictionary<int, BaseData> GetAllData<T>() where T : BaseData, new()
    {
        Dictionary<int, BaseData> table;
        if (!tables.TryGetValue(typeof(T), out table))
        {
            table = new Dictionary<int, BaseData>();
            // The file name is the type's name: equipData is read from Data/equipData.
            foreach (Dictionary<string, string> row in ReadRows(typeof(T).Name))
            {
                T data = new T();
                data.initData(row);
                // Rows with the same id overwrite each other, so the last one wins.
                table[data.getId()] = data;
            }
            tables[typeof(T)] = table;
        }
        return table;
    }

    /// <summary>
    /// "@Key" gives the text of Key in the language table, or "@Key" itself when there is none.
    /// </summary>
    public string parseLanSymbol(string key)
    {
        if (language == null)
        {
            language = ReadMap("languageData", "key", "value");
        }
        string text;
        // Every leading '@' is stripped before the lookup, so "@title" looks up "title". A key
        // without '@' is looked up as it is.
        return language.TryGetValue(key.TrimStart('@'), out text) ? text : key;
    }

    public string getVar(string key)
    {
        if (vars == null)
        {
            vars = ReadMap("varData", "key", "value");
        }
        string value;
        // Returns null for an unknown key.
        return vars.TryGetValue(key, out value) ? value : null;
    }

    public string getErrorCode(int code)
    {
        if (errorCodes == null)
        {
            errorCodes = ReadMap("errorCode", "id", "text");
        }
        string text;
        // An unknown code gives a fixed fallback text that includes the code number.
        return errorCodes.TryGetValue(code.ToString(), out text) ? text : "未知错误（" + code + "）";
    }

    private Dictionary<string, string> ReadMap(string name, string keyColumn, string valueColumn)
    {
        Dictionary<string, string> map = new Dictionary<string, string>();
        foreach (Dictionary<string, string> row in ReadRows(name))
        {
            // The table needs both named columns, or the row lookup throws. A repeated key keeps
            // its last value.
            map[row[keyColumn]] = row[valueColumn];
        }
        return map;
    }

    /// <summary>
    /// A missing file gives no rows. A row shorter than the header gets empty values.
    /// </summary>
    public static List<Dictionary<string, string>> ReadRows(string name)
    {
        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        TextAsset asset = Resources.Load("Data/" + name) as TextAsset;
        if (asset == null)
        {
            // Logs the error before returning the empty list.
            Debug.LogError("config table " + name + " not found");
            return rows;
        }
        string[] columns = null;
        foreach (string line in asset.text.Split('\n'))
        {
            // Strips the '\r' of CRLF files so that the last column holds no stray character.
            string text = line.TrimEnd('\r');
            if (text.Length == 0)
            {
                continue;
            }
            string[] cells = text.Split('\t');
            // The first non-blank line is the header. Cells beyond the header's count are ignored.
            if (columns == null)
            {
                columns = cells;
                continue;
            }
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int i = 0; i < columns.Length; i++)
            {
                row[columns[i]] = i < cells.Length ? cells[i] : string.Empty;
            }
            rows.Add(row);
        }
        return rows;
    }
}
