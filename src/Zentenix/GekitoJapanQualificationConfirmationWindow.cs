namespace Zentenix
{
	using UnityEngine;

	/// <summary>
	/// 格ゲー日本　
	/// 出場資格あるか確認ウィンドウ
	/// </summary>
	public class GekitoJapanQualificationConfirmationWindow : AppUIWindow
	{
		//-------------------------------------------------------------------------
		// 関数群
		//-------------------------------------------------------------------------
		#region function

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="go"></param>
		public GekitoJapanQualificationConfirmationWindow(AppUIControl parent, GameObject go) : base(parent, go, Type.None, true, true)
		{
		}
		#endregion
	}
}
