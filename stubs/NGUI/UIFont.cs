// Stand-in for NGUI 2.x UIFont, written from its callers. No glyphs are loaded: sizes are in the
// label's local units, where every character is one unit wide and a line one unit high.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
		Uncolored,
		Colored,
	}

	public Vector2 CalculatePrintedSize (string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		if (encoding) text = NGUITools.StripSymbols(text);
		string[] lines = text.Split('\n');
		int width = 0;
		foreach (string line in lines) width = Mathf.Max(width, line.Length);
		return new Vector2(width, lines.Length);
	}

	// Breaks each line after maxWidth characters (colour codes take no room) and keeps at most
	// maxLineCount lines (0: no limit).
	public string WrapText (string text, float maxWidth, int maxLineCount, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text)) return "";
		int width = Mathf.Max(1, Mathf.FloorToInt(maxWidth));
		List<string> lines = new List<string>();
		foreach (string line in text.Split('\n'))
		{
			StringBuilder sb = new StringBuilder();
			int count = 0;
			for (int i = 0; i < line.Length; )
			{
				int n = encoding ? NGUITools.SymbolLength(line, i) : 0;
				if (n > 0)
				{
					sb.Append(line, i, n);
					i += n;
					continue;
				}
				if (count == width)
				{
					lines.Add(sb.ToString());
					sb.Length = 0;
					count = 0;
				}
				sb.Append(line[i]);
				++count;
				++i;
			}
			lines.Add(sb.ToString());
		}
		if (maxLineCount > 0 && lines.Count > maxLineCount) lines.RemoveRange(maxLineCount, lines.Count - maxLineCount);
		return string.Join("\n", lines);
	}
}
