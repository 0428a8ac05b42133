using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// NewsType, NotificationTarget and Transition hold the raw ints of the Pennant_news enums of the
/// same names.
/// </summary>
[System.Serializable]
public class PennantNewsSpec
{
	public int NewsId;
	public int NewsType;
	public int GameType;
	public int NotificationTarget;
	public int Transition;
	/// <summary>
	/// A text key, not the displayed text.
	/// </summary>
	public string TextId;
}

public class PennantNewsSpecList : ScriptableObject
{
	public List<PennantNewsSpec> list = new List<PennantNewsSpec> ();

}

namespace Zentenix.Define
{
	public class Pennant_news
	{
		/// <summary>
		/// Values are stored as ints in data, so existing numbers must not be renumbered; new types
		/// go at the end.
		/// </summary>
		public enum NewsType {			//ニュースタイプ
			GetTop = 1,					//首位奪取
			WinningStreak3 = 2,			//3連勝中
			WinningStreak5 = 3,			//5連勝中
			WinningStreak7 = 4,			//7連勝中
			WinningStreak10 = 5,		//10連勝中
			MagicStart = 6,				//マジック点灯
			MagicDigestion = 7,			//マジック消化
			BattingAvgNow = 8,			//首位打者争い
			HomerunsNumNow = 9,			//本塁打王争い
			RunsBattedInNow = 10,		//打点王争い
			StolenBasesNow = 11,		//盗塁王争い
			HitsNumNow = 12,			//最多安打争い
			OnBasePerNow = 13,			//出塁率王争い
			EarnedRunAvgNow = 14,		//最優秀防御率争い
			WinsNow = 15,				//最多勝争い
			StrikeoutsNow = 16,			//最多奪三振争い
			SaveNumNow = 17,			//最多セーブ争い
			ReliefNow = 18,				//最優秀中継ぎ争い
			WinRateNow = 19,			//最高勝率争い
			InterleagueInfo = 20,		//交流戦順位情報
			InterleagueSituation = 21,	//交流戦現状況
			ClimaxIntermediate1 = 22,	//クライマックス中間発表1
			ClimaxFinals = 23,			//クライマックス決定
			ClimaxIntermediate2 = 24,	//クライマックス(途中)
			ClimaxVictory = 25,			//クライマックス(完了)
			FinalStart = 26,			//日本シリーズ開始
			FinalIntermediate = 27,		//日本シリーズ(途中)
			FinalVictory = 28,			//日本シリーズ(完了)
		}
		
		/// <summary>
		/// Starts at 1, so a stored 0 matches no member.
		/// </summary>
		public enum NotificationTarget {	//通知対象
			League = 1,				//リーグ
			Group = 2,				//グループ
		}
		
		/// <summary>
		/// Values are stored as ints in data; keep the existing numbers stable.
		/// </summary>
		public enum Transition {			//遷移先
			PennantFielderResult = 1,		//ペナントレース野手成績画面
			PennantRanking = 2,				//ペナントレースランキング画面
			PennantSchedule = 3,			//ペナントレース日程画面
			PennantPitcherResult = 4,		//ペナントレース投手成績画面
			PO_PLAYER = PennantFielderResult,
			PO_PITCHER = PennantPitcherResult,
			PO_RANKING = PennantRanking,
			PO_SCHEDULE = PennantSchedule,
		}
		
	}
}
