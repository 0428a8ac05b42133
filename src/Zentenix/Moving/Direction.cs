/*
 * Car maneuvers and compass directions, listed clockwise from Up.
 */
namespace Zentenix.Moving {
	public enum CarAction {
		TurnLeft,
		TurnRight,
		UTurn,
		Change1stLane,
		Change2ndLane,
	}

	/// <summary>
	/// 方向の列挙定数
	/// </summary>
	public enum Direction {
		Up,
		Right,
		Down,
		Left,
		/// <summary>
		/// Directions is not a direction: its value 4 counts the entries above.
		/// </summary>
		Directions,
	}

	public enum Direction8 {
		Up,
		RightUp,
		Right,
		RightDown,
		Down,
		LeftDown,
		Left,
		LeftUp,
		/// <summary>
		/// Directions here is 8, the number of directions above.
		/// </summary>
		Directions,
	}
}
