// Stand-in for the NGUI UI library (ByteReader): plain .NET code so the client runs without NGUI.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>Reads UTF-8 text line by line from bytes, with CSV rows (quoted fields may hold commas, quotes and line breaks).</summary>
public class ByteReader
{
	byte[] mBuffer;
	int mOffset = 0;

	public ByteReader(byte[] bytes) { mBuffer = bytes; }
	public ByteReader(TextAsset asset) { mBuffer = asset != null ? asset.bytes : null; }

	public bool canRead { get { return mBuffer != null && mOffset < mBuffer.Length; } }

	/// <summary>Reads the next line without its end (\n, \r\n or \r); null at the end. With skipEmptyLines, blank lines are passed over.</summary>
	public string ReadLine(bool skipEmptyLines)
	{
		while (canRead)
		{
			// A UTF-8 byte-order mark at the very start is not part of the text.
			if (mOffset == 0 && mBuffer.Length >= 3 && mBuffer[0] == 0xEF && mBuffer[1] == 0xBB && mBuffer[2] == 0xBF) mOffset = 3;
			int start = mOffset;
			int end = start;
			while (end < mBuffer.Length && mBuffer[end] != (byte)'\n' && mBuffer[end] != (byte)'\r') ++end;
			string line = Encoding.UTF8.GetString(mBuffer, start, end - start);
			mOffset = end;
			if (mOffset < mBuffer.Length && mBuffer[mOffset] == (byte)'\r') ++mOffset;
			if (mOffset < mBuffer.Length && mBuffer[mOffset] == (byte)'\n') ++mOffset;
			if (skipEmptyLines && line.Trim().Length == 0) continue;
			return line;
		}
		return null;
	}

	/// <summary>
	/// Reads one CSV row. Fields are split at commas; a field in double quotes may hold commas,
	/// line breaks and doubled quotes (""), which stand for one quote. A literal \n in the text
	/// becomes a line break. Returns null at the end of the data.
	/// </summary>
	public BetterList<string> ReadCSV()
	{
		BetterList<string> fields = new BetterList<string>();
		string line = ReadLine(true);
		if (line == null) return null;
		StringBuilder sb = new StringBuilder();
		bool insideQuotes = false;
		bool wasQuoted = false;
		while (true)
		{
			for (int i = 0; i < line.Length; ++i)
			{
				char ch = line[i];
				if (insideQuotes)
				{
					if (ch == '"')
					{
						if (i + 1 < line.Length && line[i + 1] == '"')
						{
							sb.Append('"');
							++i;
						}
						else insideQuotes = false;
					}
					else sb.Append(ch);
				}
				else if (ch == '"' && sb.Length == 0 && !wasQuoted)
				{
					insideQuotes = true;
					wasQuoted = true;
				}
				else if (ch == ',')
				{
					fields.Add(sb.ToString().Replace("\\n", "\n"));
					sb.Length = 0;
					wasQuoted = false;
				}
				else sb.Append(ch);
			}
			if (!insideQuotes) break;
			// The quoted field goes on in the next line.
			string next = ReadLine(false);
			if (next == null) break;
			sb.Append('\n');
			line = next;
		}
		fields.Add(sb.ToString().Replace("\\n", "\n"));
		return fields;
	}
}
