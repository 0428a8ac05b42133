/*
 * Fills the expanded ranking view. SetValue picks the title and explanation text from the score
 * type and number. It then fills up to BigCount row objects through PlayerRecordBig.SetValue and
 * hides the rest. Each filled row's name label gets a double-click handler that posts an
 * OpenBigCard cue with that player's ids and logo. The explanation line appears only for listed
 * scores with a positive game count, and batter counts are scaled by explanationNumber.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Pennant;

namespace Zentenix
{
	/// <summary>
	/// 優秀選手ビッグ表示クラス
	/// </summary>
	public class ExcellentScoreBig : MonoBehaviourExtends
	{
		/// <summary>
		/// ScrollView
		/// </summary>
		public UIScrollView ScrollView;
		/// <summary>
		///  表題前のアイコン
		/// </summary> 
		/// <value>The name of the title icon.</value>
		public UISprite TitleIcon;  
		/// <summary> 
		/// 表題 
		/// </summary>
		/// <value>The title label.</value>
		public UILabel TitleLabel;
		/// <summary>
		/// 説明文ラベル
		/// </summary>
		public UILabel CaptionLabel;
		/// <summary>
		/// 戻るボタン
		/// </summary>
		public UIButton ReturnButton;
		/// <summary>
		/// 表示中のスコア番号
		/// </summary>
		public int ScoreNumber;
		/// <summary>
		/// 項目スプライト名一覧
		/// </summary>
		private Dictionary<int, string> TitleSpriteName = new Dictionary<int, string>() { { 0, "UIParts_icon_title_batter"},
																						  { 1, "UIParts_icon_title_pitcher"},
																						};
		/// <summary>
		/// 打者用項目名一覧
		/// </summary>
		private Dictionary<int, string> BatterScoreNameDictionary = new Dictionary<int, string>() { { 0, TextId.PENNANT_BATTING_RATE},
																									{ 1, TextId.PENNANT_HOMERUN },
																									{ 2, TextId.PENNANT_RBI     },
																									{ 3, TextId.PENNANT_STEAL_BASE },
																									{ 4, TextId.PENNANT_HIT      },
																									{ 5, TextId.PENNANT_RUNNING_RATE}
																									};
		/// <summary>
		/// 投手用項目名一覧
		/// </summary>
		private Dictionary<int, string> PitcherScoreNameDictionary = new Dictionary<int, string>() { { 0, TextId.PENNANT_DEFENSE_RATE  },
																									{ 1, TextId.PENNANT_WINNING_COUNT },
																									{ 2, TextId.PENNANT_STROKE_OUT },
																									{ 3, TextId.PENNANT_SAVE },
																									{ 4, TextId.PENNANT_HOLDPOINT_BEELINE },
																									{ 5, TextId.PENNANT_WIN_RATE        }
																									};
		/// <summary>
		/// スコア説明がでる項目（打者ベース）
		/// </summary>
		private List<int> explanationBatterScore = new List<int>{0, 5};
		/// <summary>
		/// 説明文がでる項目（投手ベース)
		/// </summary>
		private List<int> explanationPiotcherScore = new List<int>{0, 5};
		/// <summary>
		/// スコア説明が出るときの打者の掛け算数値。
		/// 打者は、前タイトル時のシンプルルールによる足切り基準の関係で、gameCountの3倍以上打席数がある選手の得点が表示される。（周知済）
		/// </summary>
		private const float explanationNumber = 3.1f;

		/// <summary>
		/// 個人記録構成リスト
		/// </summary>
		public List<PlayerRecordBig> playerList = new List<PlayerRecordBig>();
		/// <summary>
		/// ビッグに表示するリストオブジェクト
		/// </summary>
		public List<GameObject> PlayerListObject;

		/// <summary>
		/// 個人記録構成クラス
		/// </summary>
		[Serializable]
		public class PlayerRecordBig
		{
			/// <summary>
			/// 順位ラベル
			/// </summary>
			public UILabel rankLabel;
			/// <summary>
			/// 名前ラベル
			/// </summary>
			public UILabel nameLabel;
			/// <summary>
			/// 記録ラベル
			/// </summary>
			public UILabel recordLabel;
			/// <summary>
			/// チーム名ラベル
			/// </summary>
			public UILabel teamLabel;
			/// <summary>
			/// チームロゴ合成スプライト
			/// </summary>
			public GameObject TeamLogoPlace;
			/// <summary>
			/// 自分のチーム色
			/// </summary>
			public GameObject UserColor;
			/// <summary>
			/// チームロゴ
			/// </summary>
			UITexture teamLogoTexture;

			/// <summary>
			/// Destroys the row's previous logo texture before creating a new one through
			/// TeamLogoManager, so refilling a row does not stack logos. The team label is also
			/// passed to UITeamName together with the team id.
			/// </summary>
			public void SetValue(ExcellentScore.RecordString record)
			{
				if (teamLogoTexture != null
				    && teamLogoTexture.gameObject != null)
				{
					DestroyObject(teamLogoTexture.gameObject);
				}

				rankLabel.text = record.rank;
				nameLabel.text = record.name;
				recordLabel.text = record.record;
				teamLabel.text = record.team;
				UITeamName.SetShiftOwnerInformation(teamLabel.gameObject, record.team, record.teamId, false, 0);
				teamLogoTexture = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(TeamLogoPlace.GetComponent<UIWidget>(), record.teamLogo );

				// The highlight is toggled both ways, so a row reused for another team does not
				// keep an old highlight.
				if (record.mine)
				{
					NGUITools.SetActive(UserColor, true);
				}
				else
				{
					NGUITools.SetActive(UserColor, false);
				}
			}
		}

		void Start()
		{
		}

		void Update()
		{
		}

		/// <summary>
		/// リストにデータオブジェクトを格納する
		/// </summary>
		/// <param name="recordList">個人記録リスト</param>
		/// <param name="type">スコアの種類</param>
		/// <param name="score">スコアの列</param>
		public void SetValue(List<ExcellentScore.RecordString> recordList, int gameCount, int season, PlayerScoreType type = 0, int score = 0)
		{
			string titleName = string.Empty;
			List<int> explanationList = new List<int>();
			string fieldCountStr = string.Empty;
			// score must be one of the 0–5 keys of the chosen name table, or the lookup throws. A
			// type other than Fielder or Pitcher leaves the title and explanation text empty.
			switch (type)
			{
				case PlayerScoreType.Fielder:
					titleName = GetText(BatterScoreNameDictionary[score]);
					explanationList = explanationBatterScore;
					fieldCountStr = GetText(TextId.PENNANT_BOX_COUNT);
					break;
				case PlayerScoreType.Pitcher:
					titleName = GetText(PitcherScoreNameDictionary[score]);
					explanationList = explanationPiotcherScore;
					fieldCountStr = GetText(TextId.PENNANT_PITCHING_INNING_COUNT_RANKING);
					break;
			}

			// Both child paths must exist under this object; the label is found first, then its
			// parent container.
			Transform explanationTransform = transform.FindChild("Explanation/Label_Condition");
			UILabel explanationLabel = explanationTransform.GetComponent<UILabel>();
			explanationTransform = transform.FindChild("Explanation");
			if (explanationLabel.GetComponent<UILocalizeCustom>() != null)
			{
				// The localization component is disabled so it does not replace the text set
				// below.
				explanationLabel.GetComponent<UILocalizeCustom>().enabled = false;
			}
			// The explanation is shown only for scores 0 and 5 with a positive game count. A
			// gameCount of 0, the value before SetExplanation runs, hides it.
			if (!explanationList.Contains(score) || gameCount <= 0)
			{
				NGUITools.SetActive(explanationTransform.gameObject, false);
				explanationLabel.text = string.Empty;
			}
			else
			{
				NGUITools.SetActive(explanationTransform.gameObject, true);
				// Batters use gameCount × 3.1, truncated, so 10 games give 31 and 143 games give
				// 443. Pitchers use the game count as it is.
				int gameCounting = (type == PlayerScoreType.Fielder) ? (int)(gameCount * explanationNumber) : gameCount;
				explanationLabel.text = GetText(TextId.PENNANT_EXCELLENT_PLAYER_RANKING_DETAIL_PROVISION_MSG, new Dictionary<TextWildCard, string>()
																				{
																					{TextWildCard.Season, season.ToString()},
																					{TextWildCard.FieldCountType, fieldCountStr},
																					{TextWildCard.NumOfGames, gameCounting.ToString()},
																				}
																			);
			}

			//　すくロールバーを隠す
			NGUITools.SetActive(ScrollView.verticalScrollBar.gameObject, false);

			ScoreNumber = score;
			TitleLabel.text = titleName;
			// The caption joins the title, a space, the top text and the row count, so 20 rows end
			// it with "20".
			CaptionLabel.text = titleName + " " + GetText(TextId.PENNANT_TOP) + recordList.Count;
			// (int)type must be 0 or 1, the only keys of TitleSpriteName.
			TitleIcon.spriteName = TitleSpriteName[(int)type];
			// PlayerListObject and playerList must each hold at least BigCount (20) entries. Rows
			// past the record count are hidden.
			for (int i = 0; i < ExcellentScore.BigCount; i++)
			{
				if ( i >= recordList.Count )
				{
					NGUITools.SetActive( PlayerListObject[i], false );
				}
				else
				{
					NGUITools.SetActive( PlayerListObject[i], true );
					playerList[i].SetValue( recordList[i] );

					// ダブルタップでOpenBigCardのキュー撃つ
					EventDelegate oneHitEvent = new EventDelegate( this, "PostCueNR" );
					var openCardCue = new PennantCue( Cue.Category.UI, PennantCue.Id.OpenBigCard );
					var param = new PennantCue.OpenBigCardParam
					{
						playerId     = recordList[i].playerId,
						teamId       = recordList[i].teamId,
						teamLogoId   = recordList[i].teamLogo,
					};
					oneHitEvent.parameters[0].value = openCardCue.With( param );
					UIEventTrigger uiTrigger = playerList[i].nameLabel.gameObject.GetComponent<UIEventTrigger>();
					uiTrigger.onDoubleClick.Clear();
					uiTrigger.onDoubleClick.Add( oneHitEvent );
				}
			}
			// The scrollbar stayed hidden while the rows changed. The bounds are now recalculated
			// and the view is scrolled back to the start before the scrollbar is shown.
			ScrollView.UpdateScrollbars();
			ScrollView.ResetPosition();
			NGUITools.SetActive(ScrollView.verticalScrollBar.gameObject, true);
		}
	}
}
