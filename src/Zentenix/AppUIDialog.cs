/*
 * Wraps a dialog GameObject as an AppUIWindow of Type.None, passing both boolean options to the
 * base as true.
 */
using UnityEngine;

using Zentenix;

namespace Zentenix
{
	/// <summary>
	/// Dialog専用コンストローラ。
	/// </summary>
	public class AppUIDialog : AppUIWindow
	{
		private UISprite m_header;
		private UISprite m_headerIcon;
		private UISprite m_window;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AppUIDialog( AppUIControl parent, GameObject go )
			: base( parent, go, Type.None, true, true ) {
		}
	}
}
