namespace Zentenix
{
	/// <summary>
	/// Index of each catch animation in the override list of the shared catch clip
	/// (ConstAnimationClipName.F_SHARED_CATCH), one public static int field per animation, named exactly
	/// as the animation. BaseballAnimationOverrideFielder finds the field by the catch animation name
	/// (reflection), so the names and numbers follow the animation assets (animation_override_clip)
	/// and the throw setup data; neither is in this tree, so no field is listed here yet.
	/// The lookup runs only when the throw setup data is loaded.
	/// </summary>
	public static class ConstAnimationClipIndex
	{
	}
}
