/*
 * Reads a fixed text file into a size-by-size int grid, one row per line, with 0 for '.' and 1 for
 * any other character; a file that cannot be opened yields an all-zero grid.
 */
namespace Zentenix {
	using System.IO;
	using UnityEngine;

	/// <summary>
	/// 外周道用のパスを管理する
	/// </summary>
	public class RoundPathManager {
		string FilePath = "Assets/Operation/Scripts/Debug/PathTestMap.txt";

		/// <summary>
		/// ファイルを読み込みマップを適用する
		/// </summary>
		public int[,] InputFile(int size) {
			int[,] value = new int[size, size];
			int sizeY = 0;
			FileStream fs = null;
			StreamReader sr = null;
			try {
				fs = new FileStream(this.FilePath, FileMode.Open, FileAccess.Read);
				sr = new StreamReader(fs);
			} catch (System.Exception) {
				return value;
			}

			if (sr != null) {
				while (sr.EndOfStream == false) {
					string _line = sr.ReadLine();
					for (int sizeX = 0; sizeX < size; sizeX++) {
						char _c = _line[sizeX];
						// Characters past index size-1 on a line are ignored, so "..#x" with size
						// 3 gives 0,0,1.
						value[sizeY, sizeX] = (_c == '.') ? 0 : 1;
					}

					sizeY++;
				}

				sr.Close();
			}

			return value;
		}
	}
}
