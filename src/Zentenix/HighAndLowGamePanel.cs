using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// The game screen of the high-and-low scout: the High / Low / Draw buttons, the win count, one
	/// row per card of the game (index 0 is the opening card) and the win-range rows of the rarity
	/// table. HighAndLowPanel drives it; Open and Close come from UIElement.
	/// </summary>
	public class HighAndLowGamePanel : UIElement
	{
		/// <summary>
		/// Serializable so Unity shows these nested groups in the Inspector and saves their
		/// assigned references.
		/// </summary>
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton High;
			public UIButton Low;
			public UIButton Draw;
		}

		[System.Serializable]
		public class LabelGroup
		{
			public UILabel WinNow;
		}

		public ButtonGroup Buttons;
		public LabelGroup Labels;

		/// <summary>
		/// One row per card: the opening card and one per guess, so it holds the number of guesses
		/// plus one.
		/// </summary>
		public HighAndLowPlayerResultItem[] PlayerResults;

		/// <summary>
		/// Rows of the win-count to rarity table, in rising order.
		/// </summary>
		public HighAndLowWinRarityResultItem[] WinRarityResults;
	}
}
