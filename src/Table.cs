/*
 * Loads tab-separated tables into static per-type stores that are looked up by integer id.
 * TableAsset.Load parses the text: the first line names the columns, the second is skipped, and
 * each later non-blank line becomes a T with matching fields filled. Table<T>.Load<T2> copies a
 * saved asset's rows from Resources at Asset/<type name> into the static values and indexes read
 * by Find, GetRow and FindRow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public class Table<T> : ScriptableObject where T : BaseData
{

    /// <summary>
    /// Replaces every static row for T; path is only kept in file (TableAsset.Load names its own
    /// path in error messages).
    /// </summary>
    public static void Load<T2>(string path = "") where T2 : TableAsset<T>, new()
    {
        file = path;
        indexes.Clear();
        values.Clear();

        //Load Asset.
        T2 tableAsset = Resources.Load<T2>("Asset/" + typeof(T2).ToString());

        // Rows are copied in order, so each index entry is a row's position in values.
        for (int i = 0; i < tableAsset.values.Count; i++)
        {
            values.Add(tableAsset.values[i]);
            indexes.Add(tableAsset.values[i].UID, values.Count - 1);
        }
    }


    public static Dictionary<int, int> indexes = new Dictionary<int, int>();
    public static List<T> values = new List<T>();
    public static string file = "";



    #region Interfaces
    public static T Find(int id)
    {
        int row = 0;
        if (indexes.TryGetValue(id, out row))
        {
            return values[row];
        }
        return default(T);
    }

    public static int GetRowCount()
    {
        return values.Count;
    }

    public static T GetRow(int row)
    {
        // Out-of-range rows give default; -1 is accepted so that FindRow's not-found result passes
        // straight through.
        return row >= 0 && row < values.Count ? values[row] : default(T);
    }

    public static int FindRow(int id)
    {
        int row = 0;
        return indexes.TryGetValue(id, out row) ? row : -1;
    }
    #endregion


}


[Serializable]
public class TableAsset<T> : ScriptableObject where T : BaseData
{
    /// <summary>
    /// Unity doesn't serialize Dictionary fields, so after a saved asset loads only values
    /// survives; Table rebuilds its own index.
    /// </summary>
    public Dictionary<int, int> indexes = new Dictionary<int, int>();
    public List<T> values = new List<T>();
    public string file = "";
    public void Load(TextReader reader, string path = "")
    {
        file = path;
        indexes.Clear();
        values.Clear();

        //Read Lines.
        string line = string.Empty;
        // Counts every physical line, skipped ones included; it drives the switch and is the line
        // number in error messages.
        int row = 0;
        string[] columns = new string[0];
        while ((line = reader.ReadLine()) != null)
        {

            switch (row)
            {
                case 0:
                    columns = line.Split('\t');
                    break;
                case 1:
                    row++;
                    continue;
                case -1:
                    break;
                default:
                    if (line.Trim() == "")
                    {
                        row++;
                        continue;
                    }

                    //Read Values.
                    string[] values = line.Split('\t');
                    // Short rows are logged and skipped; extra trailing cells are ignored.
                    if (values.Length < columns.Length)
                    {
                        Debug.LogError(string.Format("Not match Line:{0} in Table:{1}", row, file));
                        row++;
                        continue;
                    }

                    Type type = typeof(T);
                    T data = (T)Activator.CreateInstance(type);

                    foreach (var field in type.GetFields())
                    {

                        // Fields match columns by exact name, e.g. header "ID\tSpeed" and line
                        // "3\t1.5" give ID=3 and Speed=1.5; fields with no column or with an empty
                        // cell keep their initial values.
                        int index = System.Array.IndexOf(columns, field.Name);
                        if (index >= 0 && values[index].Length > 0)
                        {
                            try
                            {
                                // A conversion that fails is logged, and that field keeps its
                                // previous value.
                                field.SetValue(data, Convert.ChangeType(values[index], field.FieldType));
                            }
                            catch (Exception e)
                            {
                                Debug.LogError(string.Format("Can't Parse Line:{0} Field:{1} Value:{2} in Table:{3} {4}", row, field, values[index], file, e.Message));
                            }
                        }
                    }

                    //转换后处理
                    data.PostLoad();

                    // The first row for a UID wins; later duplicates are dropped silently.
                    if (indexes.ContainsKey(data.UID))
                    {
                        row++;
                        continue;
                    }
                    this.values.Add(data);
                    indexes.Add(data.UID, this.values.Count - 1);

                    break;

            }


            row++;
        }
        // The reader passed in is closed here.
        reader.Close();


    }
}
