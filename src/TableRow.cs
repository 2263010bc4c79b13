using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the table rows: built from one row object of a table file as MiniJSON gives it
/// (integers as long, other numbers as double, arrays as List&lt;object&gt;). Enums are stored by
/// name. A column the row leaves out reads as 0, an empty string, the enum's first member or a
/// null array.
/// </summary>
public class TableRow : Nullable
{
    public int id;

    private Dictionary<string, object> m_row;

    public TableRow(Dictionary<string, object> row)
    {
        m_row = row;
        id = Int("id");
    }

    protected long Long(string key)
    {
        return m_row.ContainsKey(key) ? System.Convert.ToInt64(m_row[key]) : 0;
    }

    protected int Int(string key)
    {
        return (int)Long(key);
    }

    protected float Float(string key)
    {
        return m_row.ContainsKey(key) ? (float)System.Convert.ToDouble(m_row[key]) : 0f;
    }

    protected string Str(string key)
    {
        return m_row.ContainsKey(key) ? (string)m_row[key] : string.Empty;
    }

    /// <summary>
    /// The text of the language key in that column, in the current language.
    /// </summary>
    protected string Text(string key)
    {
        return LangPack.Get(Str(key));
    }

    protected E Enum<E>(string key) where E : struct
    {
        return m_row.ContainsKey(key) ? Util.Parse<E>((string)m_row[key]) : default(E);
    }

    protected int[] Ints(string key)
    {
        return ArrayOf(key, value => (int)System.Convert.ToInt64(value));
    }

    protected float[] Floats(string key)
    {
        return ArrayOf(key, value => (float)System.Convert.ToDouble(value));
    }

    protected E[] Enums<E>(string key) where E : struct
    {
        return ArrayOf(key, value => Util.Parse<E>((string)value));
    }

    /// <summary>
    /// A colour written as "#RRGGBB".
    /// </summary>
    protected Color ColorOf(string key)
    {
        int rgb = System.Convert.ToInt32(Str(key).Substring(1), 16);
        return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f);
    }

    private A[] ArrayOf<A>(string key, System.Func<object, A> convert)
    {
        if (!m_row.ContainsKey(key))
        {
            return null;
        }
        List<object> values = (List<object>)m_row[key];
        A[] result = new A[values.Count];
        for (int i = 0; i < values.Count; i++)
        {
            result[i] = convert(values[i]);
        }
        return result;
    }
}
