namespace Zentenix.Define
{
	/// <summary>
	/// Event screens' values (beginners league, Gekito Japan, dream scout, excite match).
	/// </summary>
	public partial class CommonDefine
	{
		/// <summary>秒を分に換算する除数</summary>
		public const int SECOND_TO_MINUTE = 60;

		/// <summary>ランキング等で自チームを示すチームID</summary>
		public enum TEAM_ID
		{
			USER_TEAM = 0,
		}

		/// <summary>UpdateBeginnersLeagueProgress の request.type</summary>
		public enum BeginnersLeagueProgressType
		{
			NextProgress = (int)BeginnersLeagueSceneManager.UpdateProgressType.Play,		// 次へ進める
			ResumeToCheckPoint = 2,	// チェックポイントまで戻す
		}

		/// <summary>ビギナーズリーグのクエスト内の段階 (progress)</summary>
		public enum BeginnersLeagueQuestStepType
		{
			Step1 = 1,
			Step2 = 2,
		}

		/// <summary>報酬条件の進行状態 (clear)</summary>
		public enum UnderwayStatusType
		{
			UNDERWAY = 0,	// 進行中
			CLEAR = 1,		// 達成
		}

		/// <summary>GetEventQuest で取得するクエスト種別</summary>
		public enum GettableQuestType
		{
			EVENT_QUEST = QuestType.EventGekitoJapan,
		}

		/// <summary>イベント詳細の開き方 (eventInfo.detailOpenStatus; DetailOpenStatus と同じ値)</summary>
		public enum EventDetailOpenStatus
		{
			None = DetailOpenStatus.None,
			Exterior = DetailOpenStatus.Web,		// 外部 (Web)
			Interior = DetailOpenStatus.Dialog,		// アプリ内 (情報画面)
		}

		/// <summary>ProtocolResponse.result: 0 は成功, LOGIC_ERROR はサーバーの業務エラー (status に理由)</summary>
		public enum ProtocolResult
		{
			SUCCESS = 0,
			LOGIC_ERROR = 1,
		}

		/// <summary>オンリーワン選手のプロフィール登録で禁止語を含んだ欄 (status; ErrorCode.StatusCode と同じ値)</summary>
		public static class ErrorId
		{
			public const int FAILURE_WORD_CHECK_IN_FIRST_NAME = (int)ErrorCode.StatusCode.EOriginalPlayerFirstnameError;
			public const int FAILURE_WORD_CHECK_IN_LAST_NAME = (int)ErrorCode.StatusCode.EOriginalPlayerLastnameError;
			public const int FAILURE_WORD_CHECK_IN_USER_NAME = (int)ErrorCode.StatusCode.EOriginalPlayerBacknameError;
		}

		/// <summary>イベント対戦相手の難易度 (difficulties の添字)</summary>
		public enum EventDifficultyLevel
		{
			Low = 0,
			Middle = 1,
			High = 2,
		}
	}
}
