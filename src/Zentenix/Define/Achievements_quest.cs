namespace Zentenix.Define
{
	//実績クエストマスタ
	public class Achievements_quest
	{
		//クエストのカテゴリタイプ
		public enum QuestCategory {
			/// <summary>
			/// Later members are numbered implicitly (1, 2, 3), so inserting one shifts every value
			/// after it.
			/// </summary>
			Record = 0,				//記録に挑戦
			Hometown,				//ふるさとの場所の応援
			Alubum,					//アルバムを埋める
			Another,				//その他
		}
		
		//クリア条件のタイプ
		public enum ConditionType {
			/// <summary>
			/// Implicitly numbered 0 to 7; only append new types at the end.
			/// </summary>
			Pennant = 0,			//ペナントシーズン
			Originalplayer,			//オリジナル選手を作成する
			Hometown,				//ふるさとで応援する
			Studyabroad,			//海外修行に行く
			Scout,					//ドラフト会議
			Compleat,				//クエストをコンプリートする
			Rarity,					//高レア
			Another,				//特殊
		}
		
		//クエスト報酬タイプ
		public enum RewardType
		{
			Yp = 0	,	//YP
		}		
	}
}
