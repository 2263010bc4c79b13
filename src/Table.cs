using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Base of the game's data tables. XTable.loadDatas() reads Resources/Table/X.json, an array of
/// row objects, into the static Datas list; each row is built by its row class from the object.
/// Statics belong to the closed type, so every table keeps its own Datas.
/// </summary>
public abstract class Table<T> where T : TableRow
{
    public static List<T> Datas = new List<T>();

    public void loadDatas()
    {
        string name = GetType().Name;
        TextAsset textAsset = Resources.Load<TextAsset>("Table/" + name.Substring(0, name.Length - "Table".Length));
        Datas.Clear();
        foreach (object row in Json.Deserialize(textAsset.text) as List<object>)
        {
            Datas.Add((T)System.Activator.CreateInstance(typeof(T), row));
        }
    }

    /// <summary>
    /// The row with that id, or null.
    /// </summary>
    public static T GetData(int id)
    {
        return Datas.Find(data => data.id == id);
    }
}
