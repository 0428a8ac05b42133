using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Keeps the id of the value a widget shows (e.g. the season or team a header label names), as
	/// text, so the value can be found again from the widget.
	/// </summary>
	public class UIElementID : MonoBehaviour
	{
		public string ID;
	}
}
