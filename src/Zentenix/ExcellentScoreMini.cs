/*
 * Fills one compact ranking card. SetValue sets the category label and icon from the score type
 * and number, then writes up to MiniCount players into the card's rows through
 * PlayerRecord.SetValue. ExcellentScore creates one card per category and wires BigScoreButton
 * itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Pennant;

namespace Zentenix
{
	/// <summary>
	/// 優秀選手スモール表示クラス
	/// </summary>
	public class ExcellentScoreMini : MonoBehaviourExtends
	{
		/// <summary>
		///  表題前のアイコン
		/// </summary> 
		/// <value>The name of the title icon.</value>
		public UISprite TitleIcon;  
		/// <summary> 
		/// カテゴリー名ラベル 
		/// </summary>
		/// <value>The title label.</value>
		public UILabel CategoryLabel;
		/// <summary>
		/// 個人記録リスト
		/// </summary>
		public List<PlayerRecord> playerRecordList;
		/// <summary>
		/// 確定ボタン
		/// </summary>
		public UIButton BigScoreButton;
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
		/// 個人記録構成クラス
		/// </summary>
		[Serializable]
		public class PlayerRecord
		{
			/// <summary>
			/// レコードボタンオブジェクト
			/// </summary>
			public GameObject RecordObject;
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
			public GameObject teamLogoPlace;
			/// <summary>
			/// 自分のチーム色
			/// </summary>
			public GameObject UserColor;
			/// <summary>
			/// チームロゴ
			/// </summary>
			UITexture teamLogoTexture;

			/// <summary>
			/// Destroys any previous logo texture before TeamLogoManager creates a new one, so
			/// refilling the row does not stack logos.
			/// </summary>
			public void SetValue(ExcellentScore.RecordString record)
			{
				if (teamLogoTexture != null && teamLogoTexture.gameObject != null)
				{
					DestroyObject(teamLogoTexture.gameObject);
				}

				rankLabel.text = record.rank;
				nameLabel.text = record.name;
				recordLabel.text = record.record;
				teamLabel.text = record.team;
				UITeamName.SetShiftOwnerInformation(teamLabel.gameObject, record.team, record.teamId, false, 0);
				teamLogoTexture = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(teamLogoPlace.GetComponent<UIWidget>(), record.teamLogo );

				// The highlight is toggled both ways, so a row shown for another team loses it.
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
		/// 記録リストにデータオブジェクトを格納する
		/// </summary>
		/// <param name="recordList">個人記録リスト</param>
		/// <param name="type">スコアの種類</param>
		/// <param name="score">スコアの列</param>
		public void SetValue(List<ExcellentScore.RecordString> recordList, PlayerScoreType type = 0, int score = 0)
		{
			// score must be one of the 0–5 keys of the chosen table, or the lookup throws. Other
			// types leave the category label unchanged.
			switch (type)
			{
				case PlayerScoreType.Fielder:
					CategoryLabel.text = GetText(BatterScoreNameDictionary[score]);
					break;
				case PlayerScoreType.Pitcher:
					CategoryLabel.text = GetText(PitcherScoreNameDictionary[score]);
					break;
			}
			// (int)type must be 0 or 1, the only keys of TitleSpriteName.
			TitleIcon.spriteName = TitleSpriteName[(int)type];

			// playerRecordList needs at least MiniCount (3) entries. Rows without a record are
			// hidden, while filled rows are written but not set active here.
			for (int i = 0; i < ExcellentScore.MiniCount; i++)
			{
				if (i >= recordList.Count)
				{
					NGUITools.SetActive(playerRecordList[i].RecordObject, false);
				}
				else
				{
					playerRecordList[i].SetValue(recordList[i]);
				}
			}
		}
	}
}
