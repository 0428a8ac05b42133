namespace Zentenix.Define
{
	//海外修行アイテム
	public class Abroad_item
	{
		/// <summary>
		/// Numbering starts at 1.
		/// </summary>
		public enum ItemType			//アイテム種別
		{
			Interpretation	= 1,		//通訳
			ExclusiveCoach	= 2,		//専属コーチ
			SpecialCoach	= 3,		//スペシャルコーチ
		}
	}
}
