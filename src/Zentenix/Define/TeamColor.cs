namespace Zentenix.Define {
	/// <summary>
	/// Members are numbered implicitly from 0 in declaration order, so reordering them changes
	/// their stored values.
	/// </summary>
	public class TeamColor {
		/// <summary>
		/// Common=0 is the default, so an unset category reads as the shared colour scheme.
		/// </summary>
		public enum Category {
			/// <summary>
			/// 共用配色.
			/// </summary>
			Common,

			/// <summary>
			/// 通常配色.
			/// </summary>
			Fielder,

			/// <summary>
			/// 投手配色.
			/// </summary>
			Pitcher,

			/// <summary>
			/// 監督配色.
			/// </summary>
			Manager,
			Staff = Manager
		}
	}
}
