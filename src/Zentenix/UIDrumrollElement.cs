using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// One row of a UIDrumrollWindow drum: the id and text it was made from and the label that
	/// shows the text.
	/// </summary>
	public class UIDrumrollElement : MonoBehaviour
	{
		public long id;
		public string label;
		public UILabel uiLabel;
	}
}
