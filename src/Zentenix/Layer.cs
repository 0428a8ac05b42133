namespace Zentenix
{
	/// <summary>
	/// NGUI object layers a panel moves between: UI1 the normal UI layer, UI2 the top UI layer that
	/// draws over the normal UI (the layers WindowManager names).
	/// </summary>
	public enum Layer
	{
		UI1 = WindowManager.UILayer,
		UI2 = WindowManager.UITopLayer,
	}
}
