using UnityEngine;
namespace Zentenix.Define.Baseball
{
	/// <summary>
	/// BaseballDefines :野球の定義.
	/// </summary>
	/// <remarks>
	/// 野球の定義を記載する。
	/// </remarks>
	public class BaseballDefines 
	{
		/// <summary>
		/// AnimationsPath :アニメーション置き場のパス.
		/// </summary>
		/// <remarks>
		/// プレイバックエンジンで使用する、アニメーションのファイル位置定義。
		/// </remarks>
		public const string AnimationsPath = "Animations/";

		/// <summary>
		/// AnimationsEditorPath :アニメーション置き場のパス.
		/// </summary>
		/// <remarks>
		/// EditorメニューのOpenResourceFolderで開くフォルダのパス定義。
		/// </remarks>
		public const string AnimationsEditorPath = "Baseball/Resources/Animations";
	}
}
