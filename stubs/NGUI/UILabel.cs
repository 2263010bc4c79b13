// Stand-in for NGUI's UILabel: keeps its text and reports a printed size worked out from it; no font, no rendering.
using UnityEngine;
using System.Text.RegularExpressions;

public class UILabel : UIWidget
{
    // NGUI's colour codes ([ff0000], [-]) take no room on screen.
    static readonly Regex s_colorCode = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-)\]");

    [SerializeField] protected string m_text = "";
    [SerializeField] protected int m_fontSize = 16;

    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; }
    }

    /// <summary>
    /// Each character of the longest line is fontSize wide and each line fontSize high; an empty
    /// text prints nothing.
    /// </summary>
    public Vector2 printedSize
    {
        get
        {
            if (m_text.Length == 0)
            {
                return Vector2.zero;
            }

            string[] lines = s_colorCode.Replace(m_text, "").Split('\n');
            int longest = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                longest = Mathf.Max(longest, lines[i].Length);
            }
            return new Vector2(longest * m_fontSize, lines.Length * m_fontSize);
        }
    }
}
