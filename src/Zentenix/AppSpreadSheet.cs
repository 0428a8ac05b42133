// 複数スプレッドシートの読み込み、フォーマットの変化に対応するためのツール
//
// 使い方：
// 初期化時
// AppSpreadSheet spreadSheet = new AppSpreadSheet();
// spreadSheet.LoadFromTsvImage( string tsvImage );
// スプシ行へのアクセス
// AppSpreadSheet.RowCount : スプシの行数
// AppSpreadSheet.GetColumnCount( int iRowIndex ) : スプシの列数
// AppSpreadSheet.GetCell( int iRowIndex, int iColumnIndex) : スプシの各セルの内容
//
// スプシ列へのアクセス
// AppSpreadSheet.GetColumnIndexFromColumnName( string ) : スプシの列名を使って実際の列の数値を知る

using System.Collections.Generic;
using Zentenix;

namespace Zentenix
{
	// 各々のデータ構造で固有処理は含まれない。
	public class AppSpreadSheet
	{
		// データ。行と列。
		List<List<string>> m_datas = new List<List<string>>();

		// 列の名前。
		Dictionary<string, int> m_columnNameTbl;

		/// <summary>
		/// Always returns 0. Rows are appended, so a second load adds onto the first.
		/// </summary>
		public int LoadFromTsvImage(string tsvImage)
		{
			int res = 0;

			// 改行で行ごとに分割
			string[] rows = tsvImage.Replace("\r", string.Empty).Split('\n');

			foreach (var row in rows)
			{
				// タブで列ごとに分割
				string[] columns = row.Split('\t');

				// 改行を処理
				List<string> list = new List<string>();
				foreach (var c in columns)
				{
					// Literal backslash-n in a cell becomes a real newline.
					string s = c.Replace("\\n", "\n");
					list.Add(s);
				}

				m_datas.Add(list);
			}

			// 1行目の文字を、列名に記憶
			m_columnNameTbl = new Dictionary<string, int>();
			// Header row names the columns; a duplicated name maps to its last column.
			for (int columnIndex = 0; columnIndex < ColumnCount; columnIndex++)
			{
				// 列のキー名を使う
				string keyName = GetCell(0, columnIndex);
				m_columnNameTbl[keyName] = columnIndex;
			}

			return res;
		}

		public int RowCount { get { return m_datas.Count; } }

		/// <summary>
		/// Width comes from the header row alone; GetCell checks each row's own width.
		/// </summary>
		public int ColumnCount { get { if (RowCount > 0) { return m_datas[0].Count; } return 0; } }

		public string GetCell(int rowIndex, int columnIndex)
		{
			if (rowIndex >= 0 && rowIndex < RowCount && columnIndex >= 0 && columnIndex < m_datas[rowIndex].Count)
			{
				return m_datas[rowIndex][columnIndex];
			}
			// Null for any index outside the table, including when nothing was loaded.
			return null;
		}

		public int GetColumnCount(int rowIndex)
		{
			if (rowIndex >= 0 && rowIndex < RowCount)
			{
				return m_datas[rowIndex].Count;
			}
			return -1;
		}

		public int GetColumnIndexFromColumnName(string columnName)
		{
			// Throws if called before LoadFromTsvImage, since the table is created there.
			if(m_columnNameTbl.ContainsKey(columnName))
			{
				return m_columnNameTbl[columnName];
			}
			return -1;
		}
	}
}
