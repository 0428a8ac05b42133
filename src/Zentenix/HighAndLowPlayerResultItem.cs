/*
 * Bundles inspector references for one result row: lamp objects plus name and cost labels.
 */
namespace Zentenix
{
	using UnityEngine;

	public class HighAndLowPlayerResultItem : UIElement
	{
		public GameObject Lamp;

		public UILabel Name;

		public UILabel Cost;

		public GameObject LampWin;

		public GameObject LampLost;
	}
}
