namespace Zentenix.Define
{
	//デイリークエストマスタ
	public class Daily_quest
	{
		//クエストのカテゴリタイプ
		public enum QuestCategory {
			/// <summary>
			/// Implicitly numbered 0 to 6; append only.
			/// </summary>
			Skill = 0,				//練習	
			Facilityuse,			//施設利用
			Hometown,				//ふるさとで応援する
			Facilityadvance,		//施設強化
			Excitematch,			//激闘試合
			Scout,					//スカウトを育成
			Another,				//その他
		}
		
		//クエスト報酬タイプ
		public enum RewardType
		{
			Yp = 0	,	//YP
		}
	}
}
