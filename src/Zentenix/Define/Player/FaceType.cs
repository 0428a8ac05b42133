/*
 * Faces take implicit values 0 to 19, and HgnToK_1 is pinned at 20, so inserting any earlier
 * member would make it collide.
 */
namespace Zentenix.Define.Player
{
	/// <summary>
	/// 顔の識別ID。TeamHeadColor(FaceType).xlsxのNoと一致<para />
	/// [*_*]プロト使用時append_skin_typeとappend_color_typeの値に使用しているのだが、使用している側でenum値に合わせる型でキャストする。
	/// </summary>
	public enum FaceType
	{
		Yellow_1,
		White_1,
		Yellow_2,
		Yellow_3,
		Yellow_4,
		Black_1,
		Brown_1,
		Black_2,
		White_2,
		White_3,
		Brown_2,
		Brown_3,
		Black_3,
		Yellow_5,
		Yellow_6,
		Yellow_7,
		Yellow_8,
		Yellow_9,
		Yellow_10,
		Yellow_11,
		HgnToK_1 = 20,
	}
}
