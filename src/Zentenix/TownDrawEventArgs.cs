/*
 * Event arguments pairing a TownDrawEventType with an optional untyped payload, null if omitted.
 */
namespace Zentenix {
	using UnityEngine;

	public class TownDrawEventArgs : System.EventArgs {
		public TownDrawEventType type;
		public object data;

		public TownDrawEventArgs(TownDrawEventType type, object data = null) {
			this.type = type;
			this.data = data;
		}
	}
}
