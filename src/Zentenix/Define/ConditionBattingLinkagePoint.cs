namespace Zentenix.Define
{
	//打撃連動値調整条件用定義
	public class ConditionBattingLinkagePoint
	{
		public enum Condition
		{
			/// <summary>
			/// Implicitly numbered 0 (Worst) to 4 (Best); reordering changes the stored meaning.
			/// </summary>
			Worst,		//絶不調
			Bad,		//不調
			Normal,		//普通
			Good,		//好調
			Best,		//絶好調
		}
	}
}
