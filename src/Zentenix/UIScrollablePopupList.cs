namespace Zentenix
{
	/// <summary>
	/// Pop-up list of the test viewers: items, value, onChange and current work as in NGUI's
	/// UIPopupList.
	/// </summary>
	public class UIScrollablePopupList : UIPopupList
	{
	}
}
