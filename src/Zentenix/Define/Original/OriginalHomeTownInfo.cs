/*
 * Plain data holder for five home-town counters, each set to zero by the default constructor.
 */
namespace Zentenix.Define.Original
{
	public class OriginalHomeTownInfo
	{
		// デフォルトコンストラクタ
		public OriginalHomeTownInfo()
		{
			this.population = 0;
			this.life = 0;
			this.traffic = 0;
			this.economy = 0;
			this.amusement = 0;
		}
		public int population;	// 人口
		public int life;		// 生活向上
		public int traffic;		// 交通
		public int economy;		// 経済
		public int amusement;	// 娯楽
	}
}
