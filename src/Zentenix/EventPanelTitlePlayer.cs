/*
 * Fills a title-holders panel from a GetTitleAnnounced response. Each TitlePlayer slot in
 * TitlePlayerList gets the next title id, starting at 1 for the batter side or 7 for the pitcher
 * side. For each id, Action looks up a holder, preferring one from the player's own team. It then
 * writes the score through CreateScore and picks a medal sprite from a table chosen by league rank
 * and title id. It also fills the team name, logo, count of other holders and a minicard. Filling
 * stops at the first title id with no holder, or once the side's last id has been shown.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;

namespace Zentenix
{
/// <summary>
/// パネル 優勝選手一覧
/// </summary>
public class EventPanelTitlePlayer : EventPanel
{
	/// <summary>
	/// One display slot, filled by Action with the holder of a single title.
	/// </summary>
	[System.Serializable]
	public class TitlePlayer
	{
		public GameObject		TitleObject;	// タイトルアレー
		public UILabel			TitleLabel;		// タイトル名
		public UILabel			ScoreLabel;		// スコア値
		public GameObject		MinicardArea;	// ミニカードを置くエリア
		public UIWidget			TeamLogo;		// チームロゴを置くエリア
		public UILabel			TeamNameLabel;	// チーム名
		public UILabel			OtherMemberLabel;	// その他選手数
		public UISprite			MedalSprite;	// メダルスプライト
		public GameObject		MedalEffect;	// メダルエフェクト
	}

	/// <summary>
	/// Maps league rank to a per-title sprite table and is rebuilt on every Action call. Ranks 1
	/// and 2 share the C table, which holds generic batter and pitcher icons in place of medals.
	/// Example: rank 4 with title 2 gives AScoreSpriteDictionary[2], "MEDAL_HOMERUN_LEADER_A".
	/// </summary>
	Dictionary<int, Dictionary<int, string>>	RankSpriteDictionary;
	/// <summary>
	/// Keys 1–6 are batter titles and 7–12 pitcher titles, matching the ranges Action walks; the S,
	/// A, B and C tables below use the same keys.
	/// </summary>
	Dictionary<int, string>					SsScoreSpriteDictionary = new Dictionary<int, string>() {
		{ 1, "MEDAL_BATTING_LEADER_SS" },		// 打者成績「アベレージ」
		{ 2, "MEDAL_HOMERUN_LEADER_SS" },		// 打者成績「HR」
		{ 3, "MEDAL_RBI_LEADER_SS" },			// 打者成績「打点」
		{ 4, "MEDAL_STOLEN_BASE_LEADER_SS" },	// 打者成績「盗塁」
		{ 5, "MEDAL_HITS_LEADER_SS" },			// 打者成績「安打」
		{ 6, "MEDAL_OBP_LEADER_SS" },			// 打者成績「出塁率」
		{ 7, "MEDAL_ERA_LEADER_SS" },			// 投手成績「防御率」
		{ 8, "MEDAL_WINNING_LEADER_SS" },		// 投手成績「勝ち数」
		{ 9, "MEDAL_STRIKE_OUTS_LEADER_SS" },	// 投手成績「奪三振」
		{ 10, "MEDAL_SAVES_LEADER_SS" },		// 投手成績「セーブ数」
		{ 11, "MEDAL_HOLD_LEADER_SS" },			// 投手成績「ホールド数」
		{ 12, "MEDAL_WINNING_ONE_PITCHERSS" },		// 投手成績「勝率」
	};
	Dictionary<int, string>					SScoreSpriteDictionary = new Dictionary<int, string>() {
		{ 1, "MEDAL_BATTING_LEADER_S" },		// 打者成績「アベレージ」
		{ 2, "MEDAL_HOMERUN_LEADER_S" },		// 打者成績「HR」
		{ 3, "MEDAL_RBI_LEADER_S" },			// 打者成績「打点」
		{ 4, "MEDAL_STOLEN_BASE_LEADER_S" },	// 打者成績「盗塁」
		{ 5, "MEDAL_HITS_LEADER_S" },			// 打者成績「安打」
		{ 6, "MEDAL_OBP_LEADER_S" },			// 打者成績「出塁率」
		{ 7, "MEDAL_ERA_LEADER_S" },			// 投手成績「防御率」
		{ 8, "MEDAL_WINNING_LEADER_S" },		// 投手成績「勝ち数」
		{ 9, "MEDAL_STRIKE_OUTS_LEADER_S" },	// 投手成績「奪三振」
		{ 10, "MEDAL_SAVES_LEADER_S" },			// 投手成績「セーブ数」
		{ 11, "MEDAL_HOLD_LEADER_S" },			// 投手成績「ホールド数」
		{ 12, "MEDAL_WINNING_ONE_PITCHERS" },		// 投手成績「勝率」
	};
	Dictionary<int, string>					AScoreSpriteDictionary = new Dictionary<int, string>() {
		{ 1, "MEDAL_BATTING_LEADER_A" },		// 打者成績「アベレージ」
		{ 2, "MEDAL_HOMERUN_LEADER_A" },		// 打者成績「HR」
		{ 3, "MEDAL_RBI_LEADER_A" },			// 打者成績「打点」
		{ 4, "MEDAL_STOLEN_BASE_LEADER_A" },	// 打者成績「盗塁」
		{ 5, "MEDAL_HITS_LEADER_A" },			// 打者成績「安打」
		{ 6, "MEDAL_OBP_LEADER_A" },			// 打者成績「出塁率」
		{ 7, "MEDAL_ERA_LEADER_A" },			// 投手成績「防御率」
		{ 8, "MEDAL_WINNING_LEADER_A" },		// 投手成績「勝ち数」
		{ 9, "MEDAL_STRIKE_OUTS_LEADER_A" },	// 投手成績「奪三振」
		{ 10, "MEDAL_SAVES_LEADER_A" },			// 投手成績「セーブ数」
		{ 11, "MEDAL_HOLD_LEADER_A" },			// 投手成績「ホールド数」
		{ 12, "MEDAL_WINNING_ONE_PITCHERA" },		// 投手成績「勝率」
	};
	Dictionary<int, string>					BScoreSpriteDictionary = new Dictionary<int, string>() {
		{ 1, "MEDAL_BATTING_LEADER_B" },		// 打者成績「アベレージ」
		{ 2, "MEDAL_HOMERUN_LEADER_B" },		// 打者成績「HR」
		{ 3, "MEDAL_RBI_LEADER_B" },			// 打者成績「打点」
		{ 4, "MEDAL_STOLEN_BASE_LEADER_B" },	// 打者成績「盗塁」
		{ 5, "MEDAL_HITS_LEADER_B" },			// 打者成績「安打」
		{ 6, "MEDAL_OBP_LEADER_B" },			// 打者成績「出塁率」
		{ 7, "MEDAL_ERA_LEADER_B" },			// 投手成績「防御率」
		{ 8, "MEDAL_WINNING_LEADER_B" },		// 投手成績「勝ち数」
		{ 9, "MEDAL_STRIKE_OUTS_LEADER_B" },	// 投手成績「奪三振」
		{ 10, "MEDAL_SAVES_LEADER_B" },			// 投手成績「セーブ数」
		{ 11, "MEDAL_HOLD_LEADER_B" },			// 投手成績「ホールド数」
		{ 12, "MEDAL_WINNING_ONE_PITCHERB" },		// 投手成績「勝率」
	};
	Dictionary<int, string>					CScoreSpriteDictionary = new Dictionary<int, string>() {
		{ 1, "UIparts_icon_batter" },		// 打者成績「アベレージ」
		{ 2, "UIparts_icon_batter" },		// 打者成績「HR」
		{ 3, "UIparts_icon_batter" },		// 打者成績「打点」
		{ 4, "UIparts_icon_batter" },	    // 打者成績「盗塁」
		{ 5, "UIparts_icon_batter" },		// 打者成績「安打」
		{ 6, "UIparts_icon_batter" },		// 打者成績「出塁率」
		{ 7, "UIparts_icon_pitcher" },		// 投手成績「防御率」
		{ 8, "UIparts_icon_pitcher" },		// 投手成績「勝ち数」
		{ 9, "UIparts_icon_pitcher" },	// 投手成績「奪三振」
		{ 10, "UIparts_icon_pitcher" },		// 投手成績「セーブ数」
		{ 11, "UIparts_icon_pitcher" },		// 投手成績「ホールド数」
		{ 12, "UIparts_icon_pitcher" },		// 投手成績「勝率」
	};

	/// <summary>
	/// Instantiated once per filled slot under that slot's MinicardArea, and must carry a
	/// MiniCardDrawer component.
	/// </summary>
	public GameObject MinicardPrefab;

	public List<TitlePlayer> TitlePlayerList;

	/// <summary>
	/// True selects title ids 1–6; false selects 7–12.
	/// </summary>
	public	bool	Batter;		// 打者側

	/// <summary>
	/// スタート処理
	/// </summary>
	void Start ()
	{
	}
	
	/// <summary>
	/// アップデート処理
	/// </summary>
	void Update ()
	{
	}

	void OnDestroy()
	{
		MinicardPrefab = null;
	}

	public override void Action(object obj)
	{
		// Base handling and the sprite table setup run even when the payload is not a title
		// response.
		base.Action (obj);
		// スプライト名辞書を生成
		RankSpriteDictionary = new Dictionary<int, Dictionary<int, string>>(){
			{ 1, CScoreSpriteDictionary },
			{ 2, CScoreSpriteDictionary },
			{ 3, BScoreSpriteDictionary },
			{ 4, AScoreSpriteDictionary },
			{ 5, SScoreSpriteDictionary },
			{ 6, SsScoreSpriteDictionary }
		};
		if(!(obj is Zentenix.ProtocolService.GetTitleAnnounced.Response))
		{
			return;
		}
		var response = obj as Zentenix.ProtocolService.GetTitleAnnounced.Response;

		// ここはサーバのレスポンスをそのまま表示してるだけ
		if(response.leagueRank == 0)
		{
			// A rank of 0 is shown as rank 1, and this change is written back into the response
			// object that was passed in.
			response.leagueRank = 1;
		}

		int titleIndexType = Batter ? 1 : 7;
		int allowableMax = Batter ? 6 : 12 ;
		foreach(var item in TitlePlayerList)
		{
			// タイトル取得
			Zentenix.ProtocolService.Param.TitleInfo titleInfo = response.titleLists.Find(x=>(x.titleId == titleIndexType && x.playerInfo.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId));
			// No holder on the player's own team, so the first holder of this title in the list is
			// used.
			if(titleInfo == null)
			{
				titleInfo = response.titleLists.Find(x=>(x.titleId == titleIndexType));
			}
			// タイトルが終了したら抜ける
			if(titleInfo == null)
			{
				// No holder at all, so this slot and every later slot keep their previous
				// contents.
				break;
			}
			// スコア文字列
			item.ScoreLabel.text = CreateScore(titleInfo.performance, titleIndexType);
			// 該当するリーグランクの表示テーブルが無ければメダルを非表示
			if(RankSpriteDictionary.ContainsKey(response.leagueRank))
			{
				// The key is the league rank (after the 0-to-1 adjustment), then the current title
				// id. Ranks outside 1–6 take the else branch, which hides the medal sprite and its
				// effect.
				item.MedalSprite.spriteName = RankSpriteDictionary[response.leagueRank][titleIndexType];
			}
			else
			{
				NGUITools.SetActive(item.MedalEffect, false);
				NGUITools.SetActive(item.MedalSprite.gameObject, false);
			}
			// チーム名
			item.TeamNameLabel.text = titleInfo.playerInfo.teamName;
			// 自分のチーム用の短縮ニックネーム取得
			UITeamName.SetShiftOwnerInformation(item.TeamNameLabel.gameObject, titleInfo.playerInfo.teamName, titleInfo.playerInfo.teamId);
			// チームエンブレム
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(item.TeamLogo,titleInfo.playerInfo.teamLogo);
			// 該当タイトルが複数ある場合は人数差し込み
			int findCount = response.titleLists.FindAll(x=>(x.titleId == titleIndexType)).Count;
			// Counts holders of this title across all teams. With 3 holders, Number117 is set to 2
			// and the label shows the other-player text.
			if(findCount > 1)
			{
				NGUITools.SetActive(item.OtherMemberLabel.gameObject, true);
				SetWildCard(TextWildCard.Number117, (findCount - 1).ToString());
				item.OtherMemberLabel.text = GetText(TextId.PENNANT_OTHER_PLAYER_COUNT_WC);
			}
			else
			{
				NGUITools.SetActive(item.OtherMemberLabel.gameObject, false);
			}
			// ミニカード
			PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(titleInfo.playerInfo.playerCardId, titleInfo.playerInfo.originalPlayerId);
			// Without a player spec the slot gets no minicard, and continue also skips the title
			// id increment at the end of the loop.
			if(spec == null){ continue; }
			GameObject minicardObject = NGUITools.AddChild(item.MinicardArea, MinicardPrefab);
			MiniCardDrawer minicard = minicardObject.GetComponent<MiniCardDrawer>();
			// Index 4 is optional and becomes 0 when cardInfo has fewer than five entries. Indexes
			// 0–2 below are read unconditionally, so cardInfo needs at least three entries.
			int voteFlag = titleInfo.playerInfo.cardInfo.Count >= 5 ? (int)titleInfo.playerInfo.cardInfo[4] : 0;
			if(titleInfo.playerInfo.cardInfo[0] == (int)Zentenix.Define.Player.Rarity.DEFAULT) //  デフォルトキャラの場合はチームロゴテクスチャに差し替える
			{
				minicard.SetOriginalTeamLogo(titleInfo.playerInfo.teamLogo);  
			}
			// The boolean argument is true when the holder belongs to the player's own team.
			minicard.SetPlayerInfo(spec, 
			                       (Zentenix.Define.Player.Rarity)titleInfo.playerInfo.cardInfo[0],
			                       (int)titleInfo.playerInfo.cardInfo[1],
			                       (int)titleInfo.playerInfo.cardInfo[2],
						           (titleInfo.playerInfo.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
								   ,voteFlag);
			// titleInfo is declared inside the loop, so each card's handler captures its own
			// holder. The handler returns without action when no EventPlayerSceneWorker is found.
			minicard.OnDoubleClickAction = (GameObject g) => {
				EventPlayerSceneWorker worker = SceneManager.FindWorker<EventPlayerSceneWorker>();
				if(worker == null){ return; }
				Zentenix.ProtocolService.Param.ComGetPlayerInfo playerInfo = new Zentenix.ProtocolService.Param.ComGetPlayerInfo();
				playerInfo.teamId = titleInfo.playerInfo.teamId;
				playerInfo.playerId = titleInfo.playerInfo.playerId;
				worker.OnDoubleClickMiniCard(playerInfo);
			};
			// カウントアップ
			titleIndexType++;
			// Stops once the side's last title id (6 or 12) has been shown, even if slots remain.
			if(titleIndexType > allowableMax)
			{
				break;
			}
		}
	}

	/// <summary>
    /// スコアの表示方法を変える
    /// </summary>
	private string CreateScore(double score, int count)
	{
		// 規定に満たない選手のスコアに // のWCがついてくるため、最初に置き換えなければならない
		string resultScore = score.ToString();
		SetWildCard(TextWildCard.UnAchievedScore, resultScore);

		// count holds a title id, compared against TitleInfoType values. Ratio and ERA titles are
		// formatted from score by GameScoreUtility, count titles return localized templates from
		// GetText, and an id with no case returns score.ToString() unchanged.
		switch(count)
		{
		case (int)Zentenix.Event.TitleInfoType.BATTING:
			// 打率: 「________　3割0分0厘」
			return GameScoreUtility.FixBatting(score);
		case (int)Zentenix.Event.TitleInfoType.HOMERUN:
			// ホームラン数: 「________　ｘ　___本」
			return GetText(TextId.PENNANT_TITLE_HOMERUN_COUNT_WC);
		case (int)Zentenix.Event.TitleInfoType.RBI:
			// 打点数: 「________　___点」
			return GetText(TextId.PENNANT_TITLE_RBI_COUNT_WC);
		case (int)Zentenix.Event.TitleInfoType.STEAL:
			// 盗塁数: 「________　___盗塁」
			return GetText(TextId.PENNANT_TITLE_STEAL_COUNT_WC);
		case (int)Zentenix.Event.TitleInfoType.HIT:
			// 安打数: 「________　___安打」
			return GetText(TextId.PENNANT_TITLE_HIT_COUNT_WC);
		case (int)Zentenix.Event.TitleInfoType.OBP:
			// 出塁率: 「________　3割0分0厘」（小数点以下4位）
			return GameScoreUtility.FixPennantScore(score, 4, false, true, true);
		case (int)Zentenix.Event.TitleInfoType.ERA:
			// 防御率: 「________　0.000」（小数点以下3位）
			return GameScoreUtility.FixPitcherDefense(score, true);
		case (int)Zentenix.Event.TitleInfoType.WINNING:
			// 勝利数: 「________　___勝」
			return GetText(TextId.PENNANT_TITLE_WIN_COUNT_WC);
		case (int)Zentenix.Event.TitleInfoType.STRIKE:
			// 奪三振数: 「________　___奪三振」
			return GetText(TextId.PENNANT_TITLE_STRIKE_OUT_COUNT_WC);
		case (int)Zentenix.Event.TitleInfoType.SAVE:
			// セーブ数: 「________　___S」
			return GetText(TextId.PENNANT_TITLE_SAVE_COUNT_WC);
		case (int)Zentenix.Event.TitleInfoType.HOLD:
			// ホールド数: 「________　___H」
			return GetText(TextId.PENNANT_TITLE_HOLD_COUNT_WC);
		case (int)Zentenix.Event.TitleInfoType.WINRATE:
			// 勝率: 「________　3割0分0厘」
			return GameScoreUtility.FixWinRate(score);
		}

		return resultScore;
	}
}
}
