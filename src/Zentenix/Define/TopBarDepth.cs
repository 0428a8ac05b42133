namespace Zentenix.Define
{
	/// <summary>
	/// Panel depths given to WindowManager.ChangeTopBarDepth. In is the depth a scene opened over
	/// the main screen puts the top bar at, so the bar stays above the scene's own panels (the
	/// value most scenes pass); UndoTopBarDepth puts it back.
	/// </summary>
	public static class TopBarDepth
	{
		public const int In = 20;
	}
}
