using System.Collections.Generic;
using System.Text;

namespace Zentenix
{
	/// <summary>
	/// String helpers for the labels: digit grouping, Japanese line wrapping, half-width and
	/// full-width katakana, and full-width ("em") forms of ASCII text.
	/// </summary>
	public static class StringConversion
	{
		/// <summary>Largest number a six-digit display field can show.</summary>
		public const int MAX_6BYTE_NUM = 999999;

		/// <summary>Full-width katakana and their half-width spelling (voiced ones take two characters).</summary>
		private static readonly string[,] katakanaTable = new string[,]
		{
			{ "ァ", "ｧ" }, { "ア", "ｱ" }, { "ィ", "ｨ" }, { "イ", "ｲ" }, { "ゥ", "ｩ" }, { "ウ", "ｳ" },
			{ "ェ", "ｪ" }, { "エ", "ｴ" }, { "ォ", "ｫ" }, { "オ", "ｵ" },
			{ "カ", "ｶ" }, { "ガ", "ｶﾞ" }, { "キ", "ｷ" }, { "ギ", "ｷﾞ" }, { "ク", "ｸ" }, { "グ", "ｸﾞ" },
			{ "ケ", "ｹ" }, { "ゲ", "ｹﾞ" }, { "コ", "ｺ" }, { "ゴ", "ｺﾞ" },
			{ "サ", "ｻ" }, { "ザ", "ｻﾞ" }, { "シ", "ｼ" }, { "ジ", "ｼﾞ" }, { "ス", "ｽ" }, { "ズ", "ｽﾞ" },
			{ "セ", "ｾ" }, { "ゼ", "ｾﾞ" }, { "ソ", "ｿ" }, { "ゾ", "ｿﾞ" },
			{ "タ", "ﾀ" }, { "ダ", "ﾀﾞ" }, { "チ", "ﾁ" }, { "ヂ", "ﾁﾞ" }, { "ッ", "ｯ" }, { "ツ", "ﾂ" },
			{ "ヅ", "ﾂﾞ" }, { "テ", "ﾃ" }, { "デ", "ﾃﾞ" }, { "ト", "ﾄ" }, { "ド", "ﾄﾞ" },
			{ "ナ", "ﾅ" }, { "ニ", "ﾆ" }, { "ヌ", "ﾇ" }, { "ネ", "ﾈ" }, { "ノ", "ﾉ" },
			{ "ハ", "ﾊ" }, { "バ", "ﾊﾞ" }, { "パ", "ﾊﾟ" }, { "ヒ", "ﾋ" }, { "ビ", "ﾋﾞ" }, { "ピ", "ﾋﾟ" },
			{ "フ", "ﾌ" }, { "ブ", "ﾌﾞ" }, { "プ", "ﾌﾟ" }, { "ヘ", "ﾍ" }, { "ベ", "ﾍﾞ" }, { "ペ", "ﾍﾟ" },
			{ "ホ", "ﾎ" }, { "ボ", "ﾎﾞ" }, { "ポ", "ﾎﾟ" },
			{ "マ", "ﾏ" }, { "ミ", "ﾐ" }, { "ム", "ﾑ" }, { "メ", "ﾒ" }, { "モ", "ﾓ" },
			{ "ャ", "ｬ" }, { "ヤ", "ﾔ" }, { "ュ", "ｭ" }, { "ユ", "ﾕ" }, { "ョ", "ｮ" }, { "ヨ", "ﾖ" },
			{ "ラ", "ﾗ" }, { "リ", "ﾘ" }, { "ル", "ﾙ" }, { "レ", "ﾚ" }, { "ロ", "ﾛ" },
			{ "ワ", "ﾜ" }, { "ヲ", "ｦ" }, { "ン", "ﾝ" }, { "ヴ", "ｳﾞ" }, { "ヷ", "ﾜﾞ" }, { "ヺ", "ｦﾞ" },
			{ "・", "･" }, { "ー", "ｰ" }, { "「", "｢" }, { "」", "｣" }, { "。", "｡" }, { "、", "､" },
			{ "゛", "ﾞ" }, { "゜", "ﾟ" },
			// Letters with no half-width form of their own; their half-width spelling reads back
			// as the plain letter listed earlier.
			{ "ヮ", "ﾜ" }, { "ヰ", "ｲ" }, { "ヱ", "ｴ" }, { "ヵ", "ｶ" }, { "ヶ", "ｹ" },
		};

		private static Dictionary<char, string> toHalf;
		private static Dictionary<string, char> toFull;

		private static void BuildKatakanaTables()
		{
			if (toHalf != null) return;
			Dictionary<char, string> half = new Dictionary<char, string>();
			Dictionary<string, char> full = new Dictionary<string, char>();
			for (int i = 0; i < katakanaTable.GetLength(0); i++)
			{
				char f = katakanaTable[i, 0][0];
				string h = katakanaTable[i, 1];
				half[f] = h;
				if (!full.ContainsKey(h)) full[h] = f;
			}
			toFull = full;
			toHalf = half;
		}

		/// <summary>Digits grouped by three with commas: 1234567 gives "1,234,567".</summary>
		public static string CommaStyle(this int value)
		{
			return value.ToString("#,0");
		}

		public static string CommaStyle(this long value)
		{
			return value.ToString("#,0");
		}

		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}

		/// <summary>Null, empty, or only spaces (half- or full-width), tabs and line breaks.</summary>
		public static bool IsNullOrWhiteSpace(this string value)
		{
			if (value == null) return true;
			foreach (char c in value)
			{
				if (!char.IsWhiteSpace(c)) return false;
			}
			return true;
		}

		/// <summary>
		/// Full-width katakana (and Japanese punctuation) to half-width; voiced letters become the
		/// letter plus a half-width voicing mark. Other characters stay as they are.
		/// </summary>
		public static string ToKatakanaHalfFromKatakana(this string value)
		{
			if (string.IsNullOrEmpty(value)) return value;
			BuildKatakanaTables();
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				string h;
				if (toHalf.TryGetValue(c, out h)) sb.Append(h); else sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Half-width katakana to full-width; a letter followed by a voicing mark becomes the voiced
		/// letter. Other characters stay as they are.
		/// </summary>
		public static string ToKatakanaFromKatakanaHalf(this string value)
		{
			if (string.IsNullOrEmpty(value)) return value;
			BuildKatakanaTables();
			StringBuilder sb = new StringBuilder(value.Length);
			for (int i = 0; i < value.Length; i++)
			{
				char f;
				if (i + 1 < value.Length && toFull.TryGetValue(value.Substring(i, 2), out f))
				{
					sb.Append(f);
					i++;
				}
				else if (toFull.TryGetValue(value.Substring(i, 1), out f))
				{
					sb.Append(f);
				}
				else
				{
					sb.Append(value[i]);
				}
			}
			return sb.ToString();
		}

		/// <summary>Half-width ASCII (letters, digits, symbols, space) to the full-width forms.</summary>
		public static string ConvertToEm(string value)
		{
			if (string.IsNullOrEmpty(value)) return value;
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == ' ') sb.Append('\u3000');
				else if (c >= '!' && c <= '~') sb.Append((char)(c - '!' + '\uFF01'));
				else sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>Only the digits 0-9 to full-width digits; everything else stays.</summary>
		public static string ConvertToEmNum(string value)
		{
			if (string.IsNullOrEmpty(value)) return value;
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c >= '0' && c <= '9') sb.Append((char)(c - '0' + '\uFF10'));
				else sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>Characters that may not start a line (closing brackets, punctuation, small kana, long vowel).</summary>
		private const string NotAtLineStart = "、。，．・：；？！゛゜ヽヾゝゞ々ー’”）〕］｝〉》」』】ぁぃぅぇぉっゃゅょゎァィゥェォッャュョヮヵヶ,.:;?!)]}｡｣､･ｰﾞﾟｧｨｩｪｫｯｬｭｮ";

		/// <summary>Characters that may not end a line (opening brackets).</summary>
		private const string NotAtLineEnd = "‘“（〔［｛〈《「『【([{｢";

		/// <summary>
		/// Wraps text into rows of at most maxLength columns (a half-width character takes one
		/// column, any other character two) and keeps at most maxRow rows; text beyond them is
		/// dropped. Line breaks in the text are kept. Japanese line-breaking rules apply: a closing
		/// bracket or punctuation mark is kept on the row before it, and an opening bracket moves
		/// to the next row with what follows it.
		/// </summary>
		public static string JPHyphenation(int maxLength, int maxRow, string text)
		{
			if (string.IsNullOrEmpty(text) || maxLength <= 0 || maxRow <= 0) return text;

			List<string> rows = new List<string>();
			foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
			{
				WrapLine(line, maxLength, rows);
			}
			if (rows.Count > maxRow)
			{
				rows.RemoveRange(maxRow, rows.Count - maxRow);
			}
			return string.Join("\n", rows.ToArray());
		}

		private static void WrapLine(string line, int maxLength, List<string> rows)
		{
			int firstRow = rows.Count;
			StringBuilder row = new StringBuilder();
			int width = 0;
			int i = 0;
			while (i < line.Length)
			{
				char c = line[i];
				int w = ColumnWidth(c);
				if (width + w > maxLength && row.Length > 0)
				{
					if (NotAtLineStart.IndexOf(c) >= 0)
					{
						// The closing mark hangs on the current row rather than starting a new one.
						row.Append(c);
						i++;
						rows.Add(row.ToString());
						row.Length = 0;
						width = 0;
						continue;
					}
					// An opening bracket at the row's end moves down with the text it opens.
					int carry = 0;
					while (carry < row.Length - 1 && NotAtLineEnd.IndexOf(row[row.Length - 1 - carry]) >= 0)
					{
						carry++;
					}
					string moved = row.ToString(row.Length - carry, carry);
					row.Length -= carry;
					rows.Add(row.ToString());
					row.Length = 0;
					row.Append(moved);
					width = 0;
					foreach (char m in moved) width += ColumnWidth(m);
				}
				row.Append(c);
				width += w;
				i++;
			}
			if (row.Length > 0 || rows.Count == firstRow)
			{
				rows.Add(row.ToString());
			}
		}

		private static int ColumnWidth(char c)
		{
			// ASCII and half-width katakana take one column.
			if (c < 0x80 || (c >= '\uFF61' && c <= '\uFF9F')) return 1;
			return 2;
		}
	}
}
