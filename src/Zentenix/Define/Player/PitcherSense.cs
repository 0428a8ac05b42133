namespace Zentenix.Define.Player
{
	public enum PitcherSense
	{
		/// <summary>
		/// Each role has an A and a B; StarterA is 0 and CloserB is 7.
		/// </summary>
		StarterA,				//先発A
		StarterB,				//先発B
		MiddleA,				//中継ぎA
		MiddleB,				//中継ぎB
		SetUpperA,				//セットアッパーA
		SetUpperB,				//セットアッパーB
		CloserA,				//クローザーA
		CloserB,				//クローザーB
	}
}
