/*
 * Carries a contract-extension event type and an untyped payload, which OnEventMainPanel casts
 * according to the type.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 契約延長シーン固有拡張
	/// イベント引数クラス
	/// </summary>
	public class ExtendContractEventArgs : System.EventArgs
	{
		public ExtendContractEventType type;
		public object data;
		public ExtendContractEventArgs(ExtendContractEventType type ,object data = null)
		{
			this.type = type;
			this.data = data;
		}
	}
}
