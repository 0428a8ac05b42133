/*
 * Holds a flashing light, two labels, and a win range with a count for one rarity row.
 */
namespace Zentenix
{
    using UnityEngine;

    public class HighAndLowWinRarityResultItem : UIElement
    {
		public GameObject LightFlashing;

		public UILabel Label;

		public UILabel Rarity;

		public int fromWin;

		public int toWin;

		public int count;
	}
}
