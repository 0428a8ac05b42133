using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Describes one placeable object; width and height are counted in grid cells.
	/// </summary>
	public class HTViewerObjectData
	{
		/// <summary>
		/// 横幅（グリッド）
		/// </summary>
		public int width;
		/// <summary>
		/// 縦幅（グリッド）
		/// </summary>
		public int height;

		/// <summary>
		/// エリアタイプ
		/// </summary>
		public HTViewerObjectType type;
		/// <summary>
		/// パターン
		/// </summary>
		public int pattern;
		/// <summary>
		/// 名前
		/// </summary>
		public string name;

		/// <summary>
		/// テクスチャ
		/// </summary>
		public Texture2D texture;

		/// <summary>
		/// プレハブ
		/// </summary>
		public GameObject prefab;
	}
}
