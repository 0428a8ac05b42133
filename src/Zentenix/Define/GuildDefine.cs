namespace Zentenix.Define
{
	/// <summary>加入条件 (playStyle.subscribeTypes): 0 = 承認制, 1 = 自由加入, 2 = 募集しない</summary>
	public enum JoinCondition
	{
		NeedConfirm = 0,	// 承認が必要
		NoConfirm = 1,		// 承認不要
		NoRecruit = 2,		// 募集しない
	}

	/// <summary>イベントへの取り組み方 (playStyle.eventDegree, アイコンのキー 1-4)</summary>
	public enum PlayStyleEventDegree
	{
		NotUsed = 0,		// 指定なし (検索)
		Agreeable = 1,		// 1番目の選択肢 (ギルド作成時の初期値)
	}

	/// <summary>掲示板の使い方 (playStyle.chatStyle, アイコンのキー 1-3)</summary>
	public enum PlayStyleChatStyle
	{
		NotUsed = 0,		// 指定なし (検索)
		Agreeable = 1,		// 1番目の選択肢 (ギルド作成時の初期値)
	}

	/// <summary>活動時間帯 (playStyle.activeTimes): 0 は未指定 (GuildActiveTimeTextSpec.Activetime)</summary>
	public enum PlayTimeSlot
	{
		NotUsed = 0,
	}

	/// <summary>RequestJoinGuild の joinResult</summary>
	public enum JoinGuildResult
	{
		Joined = 0,		// そのまま加入した
		Accept = 1,		// 加入申請を受け付けた (承認待ち)
	}
}

namespace Zentenix
{
	/// <summary>DeleteGuildChatMessage の from: 削除するメッセージの場所 (CommonDefine.GuildChatFrom と同じ値)</summary>
	public enum DeleteGuildChatMessageFlag
	{
		GuildChat = Define.CommonDefine.GuildChatFrom.Guild,
		GvgChat = Define.CommonDefine.GuildChatFrom.Gvg,
	}

	/// <summary>ギルド間交流戦の定義</summary>
	public static class GvgDefine
	{
		/// <summary>イベント詳細の開き方 (detailOpenStatus; CommonDefine.DetailOpenStatus と同じ値)</summary>
		public enum OpenStatus
		{
			NONE = Define.CommonDefine.DetailOpenStatus.None,
			WEB = Define.CommonDefine.DetailOpenStatus.Web,
			APP = Define.CommonDefine.DetailOpenStatus.Dialog,
		}
	}
}
