/*
 * Skin tones take implicit values 0 to 7 in order, so reordering changes them.
 */
namespace Zentenix.Define.Player
{
	/// <summary>
	/// 肌の色の識別ID<para />
	/// [*_*]TeamHeadColor(FaceType).xlsxのtypeと一致
	/// </summary>
	public enum SkinType
	{
		Yellow_1,
		Yellow_2,
		Yellow_3,
		White,
		Black_1,
		Black_2,
		Brown_1,
		Brown_2,
	}
}
