/*
 * Declares the shared state of the tournament scene worker: static tournament and game fields read
 * by the static helpers, the instance id list filled in Awake, the state polled by Update, the two
 * inspector-assigned top panels, the organization worker reference and the help types.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;

namespace Zentenix
{
	//-----------------------------------------------
	// 表示大会の基本情報などの受け取り
	//-----------------------------------------------
	public partial class TournamentSceneWorker
	{
		/// <summary>
		/// Static, so the value survives across worker instances and is read by the static helpers.
		/// </summary>
		static public CommonDefine.Transition tournamentType;
		static public List<ProtocolService.Param.TournamentInfo> currentTournamentInfoList;
		static public ProtocolService.Param.TournamentInfo currentTournamentInfo;
		public List<int> tournamentIdList = new List<int>();

		public TournamentResultPanel resultPanel;

		static public long currentGameId;
		static public ProtocolService.Param.TournamentGameResult currentRoundResult;
		static public int currentGameRound;

		static public GameObject uiRoot;
	}

	//-----------------------------------------------
	// 常態チェック
	//-----------------------------------------------
	public partial class TournamentSceneWorker
	{
		/// <summary>
		/// Idle by default; only AddOrganizationScene sets WaitOrderEditOpen, and Update returns
		/// the state to Idle.
		/// </summary>
		public State currentState = State.Idle;
		public enum State
		{
			None,

			Idle,
			WaitOrderEditOpen,
		}

		[SerializeField]
		private UIElement topWCT;
		[SerializeField]
		private UIElement topTournament;
	}

	//-----------------------------------------------
	// オーダー編集シーン
	//-----------------------------------------------
	public partial class TournamentSceneWorker
	{
		private TeamOrganizationSceneWorker m_teamOrganizationSceneWorker;
	}

	//-----------------------------------------------
	// ヘルプボタンの種類
	//-----------------------------------------------
	public partial class TournamentSceneWorker
	{
		/// <summary>
		/// None makes SetSceneIdToHelpButton do nothing.
		/// </summary>
		public enum TournamentHelpType
		{
			None,
			Top,
			Entry,
			Schedule,
			Block,
			Best16,
			Final,
			Log,
		}
	}
}
