/*
 * Parses each CSV table on its first request and caches it by name, so later calls share the same
 * dictionaries and never see later file changes. Rows are looked up by id.ToString(), so id 1 and
 * "1" reach the same row. A missing file, id or column throws.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Config tables from StreamingAssets/config/&lt;table&gt;.csv: the first row names the columns, and
/// each row is keyed by its first column. A table is read once.
/// </summary>
public class ConfigMgr : Singleton<ConfigMgr>
{
    private Dictionary<string, Dictionary<string, Dictionary<string, string>>> m_Tables = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();

    public Dictionary<string, Dictionary<string, string>> getTable(string name)
    {
        Dictionary<string, Dictionary<string, string>> table;
        if (!m_Tables.TryGetValue(name, out table))
        {
            table = new Dictionary<string, Dictionary<string, string>>();
            string[] lines = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "config", name + ".csv"));
            string[] columns = lines[0].Split(',');
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(',');
                Dictionary<string, string> row = new Dictionary<string, string>();
                for (int c = 0; c < columns.Length; c++)
                {
                    // Short rows get empty strings for their missing columns, and extra cells are
                    // dropped. Cells split on every comma, so no cell can hold one.
                    row[columns[c]] = c < cells.Length ? cells[c] : string.Empty;
                }
                table[cells[0]] = row;
            }
            m_Tables[name] = table;
        }
        return table;
    }

    public Dictionary<string, string> getLine(int id, string name)
    {
        return getTable(name)[id.ToString()];
    }

    public string getValue(object id, string column, string name)
    {
        return getTable(name)[id.ToString()][column];
    }
}
