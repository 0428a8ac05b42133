/*
 * Bridges a native clipboard plugin. SetClipboard sends text to the plugin binding, and the plugin
 * calls GetClipboard with the clipboard text, which is handed to the callback stored by
 * SetCallback.
 */
using UnityEngine;

namespace Zentenix {
	/// <summary>
	/// android,iOSでクリップボードを使うためのGameObjectを貼り付けてつかって下さい
	/// このスクリプトをgameobjectに貼り付けてプラグインへ登録してあります。
	/// </summary>
	public class ClipboardHelper : MonoBehaviour {
		
		System.Action<string> callback;

		//--------------------------------
		public void SetCallback( System.Action<string> c ) {
 			callback = c;
		}
		
		/// <summary>
		/// プラグインからクリップボードにコピーする
		/// </summary>
		public void SetClipboard(string str)
		{
			Binding.Instance.CopyClipboard( str );
		}
		
		/// <summary>
		/// プラグインからクリップボードの値を取得
		/// </summary>
		public void GetClipboard(string str)
		{
			// With no callback registered, the received text is dropped.
			if( callback != null )
			{
				callback( str );
			}
		}
		
	}

}
