// Stand-ins for outside services: the ad service (GBNHZshow) only logs the placement it would show;
// the balance-sheet server (LANRIDORCloud) is replaced by CSV sheets read from the folder that LANRIDOR_CLOUD names.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class GBNHZshow
{
    public static GBNHZshow Instance { get; } = new GBNHZshow();

    public void Show(string placement) => Debug.Log("Ad placement: " + placement);
}

public static class LANRIDORCloud
{
    /// <summary>Reads &lt;LANRIDOR_CLOUD&gt;/&lt;sheetId&gt;/&lt;sheetName&gt;.csv: the first row names T's public fields; a missing sheet gives no rows.</summary>
    public static T[] ReadSheet<T>(string sheetId, string sheetName) where T : new()
    {
        string folder = Environment.GetEnvironmentVariable("LANRIDOR_CLOUD");
        string path = Path.Combine(folder ?? "", sheetId, sheetName + ".csv");
        if (folder == null || !File.Exists(path))
        {
            return new T[0];
        }
        string[] lines = File.ReadAllLines(path).Where(l => l.Trim() != "").ToArray();
        FieldInfo[] columns = lines[0].Split(',').Select(c => typeof(T).GetField(c.Trim())).ToArray();
        return lines.Skip(1).Select(line =>
        {
            var row = new T();
            string[] cells = line.Split(',');
            for (int i = 0; i < columns.Length && i < cells.Length; i++)
            {
                if (columns[i] != null && cells[i].Trim() != "")
                {
                    columns[i].SetValue(row, Convert.ChangeType(cells[i].Trim(), columns[i].FieldType, CultureInfo.InvariantCulture));
                }
            }
            return row;
        }).ToArray();
    }
}
