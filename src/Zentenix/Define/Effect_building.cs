namespace Zentenix.Define
{
	//施設効果マスタ

	public class Effect_building
	{
		//共通効果適用先
		public enum Target
		{
			/// <summary>
			/// TargetMp follows implicitly as 2.
			/// </summary>
			TargetYp = 1,	//Yp増加
			TargetMp,		//Mp増加
		}
	}
}
