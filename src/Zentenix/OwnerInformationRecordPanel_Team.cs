/*
 * Shows a team's records split by league, with a combined tab that merges every league. Setup
 * reads one record per league into dicRecord and builds the combined record. Counters are added
 * together, and best marks are picked with GetBetterTeamRecord. It then shows that combined tab.
 * SetDisp writes the chosen tab's record into labels found by name under the total, single-game,
 * fielder-season and pitcher-season panels. Enable and Disable add and remove the OnChange handler
 * on the five tab toggles, and OnChange calls SetDisp for whichever toggle was just switched on.
 */
using Zentenix.ProtocolService.Param;
using System.Collections.Generic;
using Zentenix.Define;
using System;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Start must run before Setup, because dicRecord is only created in Start.
	/// </summary>
	public class OwnerInformationRecordPanel_Team : UIElement
	{
		/// <summary>
		/// Serialized so the tab toggles and the four record panels can be assigned in the
		/// Inspector. Every method below reads these without null checks.
		/// </summary>
		[Serializable]
		public class WidgetCollection
		{
			public UnityEngine.GameObject toggleAll = null;
			public UnityEngine.GameObject toggleSS = null;
			public UnityEngine.GameObject toggleS = null;
			public UnityEngine.GameObject toggleA = null;
			public UnityEngine.GameObject toggleB = null;
			public UnityEngine.GameObject panelRecordTotal = null;
			public UnityEngine.GameObject panelRecordGame = null;
			public UnityEngine.GameObject panelRecordSeasonFielder = null;
			public UnityEngine.GameObject panelRecordSeasonPitcher = null;
		};

		/// <summary>
		/// Released in OnDestroy, so nothing here may be called after the panel is destroyed.
		/// </summary>
		public WidgetCollection widgets;

		/// <summary>
		/// Keyed by tab. The ALL entry is a merged copy, and the league entries are the records
		/// passed to Setup.
		/// </summary>
		Dictionary<TabIndex, BaseBallTeamGameRecord> dicRecord;		//	リーグごとのチーム戦績
		/// <summary>
		/// Compared in SetDisp to skip redrawing a tab that is already shown. None means nothing
		/// has been shown yet.
		/// </summary>
		TabIndex						selectTab;					//	選択されているタブ

		/// <summary>
		/// ALL through B match the five toggles. None is the starting value of selectTab.
		/// </summary>
		enum TabIndex
		{
			Node = -1,
			ALL = 0,
			SS = 1,
			S = 2,
			A = 3,
			B = 4,
			None,
		}
		//--------------------------------------
		/// <summary> 初期化 </summary>
		void Start()
		{
			Basic.AllowInput = true;

			// selectTab starts as None so the first SetDisp(ALL) from Setup is not skipped as a
			// repeat.
			dicRecord = new Dictionary<TabIndex, BaseBallTeamGameRecord>();
			selectTab = TabIndex.None;
		}

		/// <summary> 終了処理 </summary>
		public override void OnDestroy()
		{
			widgets = null;

			base.OnDestroy();
		}

		//--------------------------------------
		//	有効化
		public void Enable()
		{
			// The slide-in sound plays only once some tab has been shown, so an Enable before any
			// data is shown stays silent.
			if (selectTab != TabIndex.None)
			{
				SeHandler.Play(SystemSeID.WindowSlideIn);
			}

			// Each toggle's onChange gets the same handler. OnChange tells them apart through
			// UIToggle.current.
			EventDelegate.Add(widgets.toggleAll.GetComponent<UIToggle>().onChange, OnChange);
			EventDelegate.Add(widgets.toggleSS.GetComponent<UIToggle>().onChange, OnChange);
			EventDelegate.Add(widgets.toggleS.GetComponent<UIToggle>().onChange, OnChange);
			EventDelegate.Add(widgets.toggleA.GetComponent<UIToggle>().onChange, OnChange);
			EventDelegate.Add(widgets.toggleB.GetComponent<UIToggle>().onChange, OnChange);

			SetDisp(selectTab);
		}
		//	無効化
		public void Disable()
		{
			// Removes the handlers Enable added, so a disabled panel does not react to tab
			// changes.
			EventDelegate.Remove(widgets.toggleAll.GetComponent<UIToggle>().onChange, OnChange);
			EventDelegate.Remove(widgets.toggleSS.GetComponent<UIToggle>().onChange, OnChange);
			EventDelegate.Remove(widgets.toggleS.GetComponent<UIToggle>().onChange, OnChange);
			EventDelegate.Remove(widgets.toggleA.GetComponent<UIToggle>().onChange, OnChange);
			EventDelegate.Remove(widgets.toggleB.GetComponent<UIToggle>().onChange, OnChange);
		}

		//--------------------------------------
		//	データの作成
		public void Setup(List<BaseBallTeamGameRecord> records)
		{
			// Marks whether summaryData already holds a copy of a league record. It also decides
			// whether an ALL entry is added.
			bool first = false;
			var summaryData = new BaseBallTeamGameRecord();

			// Only the ALL tab starts usable. A league tab is switched on only when a record for
			// that league turns up in the loop.
			TabEnable(widgets.toggleAll, true);
			TabEnable(widgets.toggleSS, false);
			TabEnable(widgets.toggleS, false);
			TabEnable(widgets.toggleA, false);
			TabEnable(widgets.toggleB, false);

			foreach (var record in records)
			{
				// Stays None for a league rank outside SS, S, A and B. Such a record is skipped,
				// gets no tab and is not counted in ALL.
				var tabIndex = TabIndex.None;

				//	上位リーグから追加
				switch ((CommonDefine.League)record.leagueRank)
				{
					case CommonDefine.League.SS:
						tabIndex = TabIndex.SS;
						TabEnable(widgets.toggleSS, true);
						break;
					case CommonDefine.League.S:
						tabIndex = TabIndex.S;
						TabEnable(widgets.toggleS, true);
						break;
					case CommonDefine.League.A:
						tabIndex = TabIndex.A;
						TabEnable(widgets.toggleA, true);
						break;
					case CommonDefine.League.B:
						tabIndex = TabIndex.B;
						TabEnable(widgets.toggleB, true);
						break;
				}
				if (tabIndex == TabIndex.None)
				{
					continue;
				}

				// Dictionary.Add throws on a repeated key, so records may hold at most one entry
				// per league.
				dicRecord.Add(tabIndex, record);

				// The first league record is deep-copied because later records are added into
				// summaryData. A plain reference would also change the record stored under that
				// league's tab. Each later record adds its counters: pennants 2 in SS and 3 in A
				// give ALL a total of 5. Its best marks are compared field by field.
				if (!first)
				{
					//	はじめはコピー
					summaryData = (BaseBallTeamGameRecord)DeepCopyUtils.DeepCopy(record);

					first = true;
				}
				else
				{
					//	総合の設定
					summaryData.pennantWinNum += record.pennantWinNum;
					summaryData.awardNum += record.awardNum;
					summaryData.tripleThreeNum += record.tripleThreeNum;
					summaryData.cycleHitNum += record.cycleHitNum;
					summaryData.tripleCrownNum += record.tripleCrownNum;
					summaryData.noHitterNum += record.noHitterNum;
					summaryData.perfectGameNum += record.perfectGameNum;

					//	最大値を取得する（チーム戦績）
					summaryData.gameMaxScore = GetBetterTeamRecord(summaryData.gameMaxScore, record.gameMaxScore, true);
					summaryData.gameMostHit = GetBetterTeamRecord(summaryData.gameMostHit, record.gameMostHit, true);
					summaryData.gameMaxHR = GetBetterTeamRecord(summaryData.gameMaxHR, record.gameMaxHR, true);
					summaryData.gameMaxStolen = GetBetterTeamRecord(summaryData.gameMaxStolen, record.gameMaxStolen, true);
					summaryData.gameMaxSacrifice = GetBetterTeamRecord(summaryData.gameMaxSacrifice, record.gameMaxSacrifice, true);
					summaryData.gameMaxStrikeOut = GetBetterTeamRecord(summaryData.gameMaxStrikeOut, record.gameMaxStrikeOut, true);
					// Fewest pitches is a "smaller is better" record, so is_large is false here.
					// With 90 in one league and 85 in another, ALL keeps 85.
					summaryData.gameMinPitch = GetBetterTeamRecord(summaryData.gameMinPitch, record.gameMinPitch, false);

					//	ピッチャーの最大値（シーズン戦績）
					summaryData.seasonPitcherMaxWin = GetBetterTeamRecord(summaryData.seasonPitcherMaxWin, record.seasonPitcherMaxWin, true);
					summaryData.seasonPitcherMaxCompleteGame = GetBetterTeamRecord(summaryData.seasonPitcherMaxCompleteGame, record.seasonPitcherMaxCompleteGame, true);
					summaryData.seasonPitcherMaxCompleteBlockade = GetBetterTeamRecord(summaryData.seasonPitcherMaxCompleteBlockade, record.seasonPitcherMaxCompleteBlockade, true);
					// ERA also keeps the lower value. Batting average and the other season marks
					// keep the higher one.
					summaryData.seasonPitcherBestEarnedRunAverage = GetBetterTeamRecord(summaryData.seasonPitcherBestEarnedRunAverage, record.seasonPitcherBestEarnedRunAverage, false);
					summaryData.seasonPitcherMaxStrikeout = GetBetterTeamRecord(summaryData.seasonPitcherMaxStrikeout, record.seasonPitcherMaxStrikeout, true);
					summaryData.seasonPitcherMaxHold = GetBetterTeamRecord(summaryData.seasonPitcherMaxHold, record.seasonPitcherMaxHold, true);
					summaryData.seasonPitcherMaxSave = GetBetterTeamRecord(summaryData.seasonPitcherMaxSave, record.seasonPitcherMaxSave, true);
					//	野手の最大値（シーズン戦績）
					summaryData.seasonBatterBestBattingAverage = GetBetterTeamRecord(summaryData.seasonBatterBestBattingAverage, record.seasonBatterBestBattingAverage, true);
					summaryData.seasonBatterMaxHit = GetBetterTeamRecord(summaryData.seasonBatterMaxHit, record.seasonBatterMaxHit, true);
					summaryData.seasonBatterMaxRbi = GetBetterTeamRecord(summaryData.seasonBatterMaxRbi, record.seasonBatterMaxRbi, true);
					summaryData.seasonBatterMaxHR = GetBetterTeamRecord(summaryData.seasonBatterMaxHR, record.seasonBatterMaxHR, true);
					summaryData.seasonBatterMaxStolen = GetBetterTeamRecord(summaryData.seasonBatterMaxStolen, record.seasonBatterMaxStolen, true);
					summaryData.seasonBatterMaxScore = GetBetterTeamRecord(summaryData.seasonBatterMaxScore, record.seasonBatterMaxScore, true);
				}
			}

			//	総合データの追加
			if (first)
			{
				// With no usable league record, ALL gets no entry. The SetDisp(ALL) that follows
				// then leaves the labels as they were.
				dicRecord.Add(TabIndex.ALL, summaryData);
			}

			//	総合情報のタブを選択しておく
			SetDisp(TabIndex.ALL);
		}
		//--------------------------------------
		//	表示設定
		void SetDisp(TabIndex tab_index)
		{
			// A repeat call for the shown tab returns at once, so reselecting a tab does not
			// rebuild its labels.
			if (selectTab == tab_index)
			{
				return;
			}
			// selectTab is set before the data check. A tab with no record is still marked as
			// selected, and its labels keep their previous text.
			selectTab = tab_index;

			var record = new BaseBallTeamGameRecord();
			if (!dicRecord.ContainsKey(tab_index))
			{
				return;
			}
			record = dicRecord[tab_index];

			//	--------------------------------------
			var summary = UnityExtention.FindChild(widgets.panelRecordTotal, "Label_Championship").GetComponent<UILabel>();
			// Each of these counters is shown with the same OWNER_RECORD_NUM template, with the
			// value placed in the NUM wildcard.
			var awards = UnityExtention.FindChild(widgets.panelRecordTotal, "Label_Personal_Title").GetComponent<UILabel>();
			var tripleThree = UnityExtention.FindChild(widgets.panelRecordTotal, "Label_Triple3").GetComponent<UILabel>();
			var cycle = UnityExtention.FindChild(widgets.panelRecordTotal, "Label_Cycle_Hit").GetComponent<UILabel>();
			var tripleCrown = UnityExtention.FindChild(widgets.panelRecordTotal, "Label_ Triple_Crown").GetComponent<UILabel>();
			var noHit = UnityExtention.FindChild(widgets.panelRecordTotal, "Label_ No_Hit_No_Run").GetComponent<UILabel>();
			var perfect = UnityExtention.FindChild(widgets.panelRecordTotal, "Label_ Perfect").GetComponent<UILabel>();

			// A label not found as a UILabel is skipped, so the other counters are still filled.
			if (summary != null)
			{
				summary.text = GetText(TextId.OWNER_RECORD_NUM, new Dictionary<TextWildCard, string>
				 {
					{ TextWildCard.NUM, record.pennantWinNum.ToString() } 
				});
			}
			if (awards != null)
			{
				awards.text = GetText(TextId.OWNER_RECORD_NUM, new Dictionary<TextWildCard, string>
				 {
					{ TextWildCard.NUM, record.awardNum.ToString() } 
				});
			}
			if (tripleThree != null)
			{
				tripleThree.text = GetText(TextId.OWNER_RECORD_NUM, new Dictionary<TextWildCard, string>
				 {
					{ TextWildCard.NUM, record.tripleThreeNum.ToString() } 
				});
			}
			if (cycle != null)
			{
				cycle.text = GetText(TextId.OWNER_RECORD_NUM, new Dictionary<TextWildCard, string>
				 {
					{ TextWildCard.NUM, record.cycleHitNum.ToString() } 
				});
			}
			if (tripleCrown != null)
			{
				tripleCrown.text = GetText(TextId.OWNER_RECORD_NUM, new Dictionary<TextWildCard, string>
				 {
					{ TextWildCard.NUM, record.tripleCrownNum.ToString() } 
				});
			}
			if (noHit != null)
			{
				noHit.text = GetText(TextId.OWNER_RECORD_NUM, new Dictionary<TextWildCard, string>
				 {
					{ TextWildCard.NUM, record.noHitterNum.ToString() } 
				});
			}
			if (perfect != null)
			{
				perfect.text = GetText(TextId.OWNER_RECORD_NUM, new Dictionary<TextWildCard, string>
				 {
					{ TextWildCard.NUM, record.perfectGameNum.ToString() } 
				});
			}

			//	単試合記録
			//	得点
			SetGameRecordLabel(TextId.OWNER_RECORD_SCORE, TextWildCard.COUNT, "Label_Most_Score", record.gameMaxScore.value, record.gameMaxScore.season);
			//	安打
			SetGameRecordLabel(TextId.OWNER_RECORD_HIT, TextWildCard.HIT, "Label_Most_Hit", record.gameMostHit.value, record.gameMostHit.season);
			//	ホームラン
			SetGameRecordLabel(TextId.OWNER_RECORD_HOMERUN, TextWildCard.HOMERUN, "Label_Most_Homerun", record.gameMaxHR.value, record.gameMaxHR.season);
			//	盗塁
			SetGameRecordLabel(TextId.OWNER_RECORD_STEAL, TextWildCard.STEAL, "Label_Most_Steal", record.gameMaxStolen.value, record.gameMaxStolen.season);
			//	犠打犠飛
			SetGameRecordLabel(TextId.OWNER_RECORD_HOMERUN, TextWildCard.HOMERUN, "Label_Most_Sacrifice", record.gameMaxSacrifice.value, record.gameMaxSacrifice.season);
			//	奪三振
			SetGameRecordLabel(TextId.OWNER_RECORD_STRIKEOUT, TextWildCard.STRIKEOUT, "Label_Most_Strike_Out", record.gameMaxStrikeOut.value, record.gameMaxStrikeOut.season);
			//	最小投球数
			SetGameRecordLabel(TextId.OWNER_RECORD_BALL, TextWildCard.BALL, "Label_Lowest_Pitching_Number", record.gameMinPitch.value, record.gameMinPitch.season);

			//	シーズン記録
			//	野手
			//	最高打率
			SetSeasonRecordLabel(widgets.panelRecordSeasonFielder, null, TextWildCard.NONE, "Label_Best_Average", GameScoreUtility.FixBatting(record.seasonBatterBestBattingAverage.value), record.seasonBatterBestBattingAverage.season);
			//	安打
			SetSeasonRecordLabel(widgets.panelRecordSeasonFielder, TextId.OWNER_RECORD_HIT, TextWildCard.HIT, "Label_Most_Hit", record.seasonBatterMaxHit.value.ToString(), record.seasonBatterMaxHit.season);
			//	打点
			SetSeasonRecordLabel(widgets.panelRecordSeasonFielder, TextId.OWNER_RECORD_SCORE, TextWildCard.COUNT, "Label_Most_RBI", record.seasonBatterMaxRbi.value.ToString(), record.seasonBatterMaxRbi.season);
			//	ホームラン
			SetSeasonRecordLabel(widgets.panelRecordSeasonFielder, TextId.OWNER_RECORD_HOMERUN, TextWildCard.HOMERUN, "Label_Most_Homerun", record.seasonBatterMaxHR.value.ToString(), record.seasonBatterMaxHR.season);
			//	盗塁
			SetSeasonRecordLabel(widgets.panelRecordSeasonFielder, TextId.OWNER_RECORD_STEAL, TextWildCard.STEAL, "Label_Most_Steal", record.seasonBatterMaxStolen.value.ToString(), record.seasonBatterMaxStolen.season);
			//	得点
			SetSeasonRecordLabel(widgets.panelRecordSeasonFielder, TextId.OWNER_RECORD_SCORE, TextWildCard.COUNT, "Label_Most_Score", record.seasonBatterMaxScore.value.ToString(), record.seasonBatterMaxScore.season);

			//	ピッチャー
			//	勝利
			SetSeasonRecordLabel(widgets.panelRecordSeasonPitcher, TextId.OWNER_RECORD_WIN, TextWildCard.WIN, "Label_Most_Win", record.seasonPitcherMaxWin.value.ToString(), record.seasonPitcherMaxWin.season);
			//	完投
			SetSeasonRecordLabel(widgets.panelRecordSeasonPitcher, TextId.OWNER_RECORD_NUM, TextWildCard.NUM, "Label_Most_Complete_Game ", record.seasonPitcherMaxCompleteGame.value.ToString(), record.seasonPitcherMaxCompleteGame.season);
			//	完封
			SetSeasonRecordLabel(widgets.panelRecordSeasonPitcher, TextId.OWNER_RECORD_NUM, TextWildCard.NUM, "Label_Most_Shut_Out", record.seasonPitcherMaxCompleteBlockade.value.ToString(), record.seasonPitcherMaxCompleteBlockade.season);
			//	防御率
			SetSeasonRecordLabel(widgets.panelRecordSeasonPitcher, null, TextWildCard.NONE, "Label_Best_ERA", GameScoreUtility.FixPitcherDefense(record.seasonPitcherBestEarnedRunAverage.value, true), record.seasonPitcherBestEarnedRunAverage.season);
			//	奪三振
			SetSeasonRecordLabel(widgets.panelRecordSeasonPitcher, TextId.OWNER_RECORD_STRIKEOUT, TextWildCard.STRIKEOUT, "Label_Most_Strike_Out", record.seasonPitcherMaxStrikeout.value.ToString(), record.seasonPitcherMaxStrikeout.season);
			//	ホールド
			SetSeasonRecordLabel(widgets.panelRecordSeasonPitcher, TextId.OWNER_RECORD_HOLD, TextWildCard.HOLD, "Label_Most_Hold", record.seasonPitcherMaxHold.value.ToString(), record.seasonPitcherMaxHold.season);
			//	セーブ
			SetSeasonRecordLabel(widgets.panelRecordSeasonPitcher, TextId.OWNER_RECORD_SAVE, TextWildCard.SAVE, "Label_Most_Save", record.seasonPitcherMaxSave.value.ToString(), record.seasonPitcherMaxSave.season);
		}
		//--------------------------------------
		//	単試合記録ラベルにテキストを設定する
		void SetGameRecordLabel(string text_id, TextWildCard wild_card, string label_name, double value, int season)
		{
			// Looks up the label only under the single-game panel. Names such as Label_Most_Hit
			// also appear under the season panels, so the panel decides which one is filled.
			var label = UnityExtention.FindChild(widgets.panelRecordGame, label_name).GetComponent<UILabel>();
			if (label == null)
			{
				return;
			}

			// The value is a double and goes through ToString before it is put into the template's
			// wildcard.
			label.text = GetText(text_id, new Dictionary<TextWildCard, string>
				 {
					{ wild_card, value.ToString() } 
				});

			//	更新年設定
			var labelSeason = UnityExtention.FindChild(label.gameObject, "Label_Season").GetComponent<UILabel>();
			// The season label is a child of the value label. If the value label is missing, the
			// season is not shown either.
			if (labelSeason == null)
			{
				return;
			}
			labelSeason.text = GetText(TextId.OWNER_RECORD_UPDATE_SEASON, new Dictionary<TextWildCard, string>
				 {
					{ TextWildCard.YEAR, season.ToString() } 
				});
		}
		//	シーズン記録ラベルにテキストを設定する
		void SetSeasonRecordLabel(GameObject go, string text_id, TextWildCard wild_card, string label_name, string value_string, int season)
		{
			// go chooses between the fielder and pitcher season panels. Label_Most_Strike_Out, for
			// example, also exists in the single-game panel.
			var label = UnityExtention.FindChild(go, label_name).GetComponent<UILabel>();
			if (label == null)
			{
				return;
			}

			// A null text_id means value_string is already formatted, as for batting average and
			// ERA, and it is written as it stands.
			if (text_id != null)
			{
				label.text = GetText(text_id, new Dictionary<TextWildCard, string>
				 {
					{ wild_card, value_string } 
				});
			}
			else
			{
				label.text = value_string;
			}

			//	更新年設定
			var labelSeason = UnityExtention.FindChild(label.gameObject, "Label_Season").GetComponent<UILabel>();
			if (labelSeason == null)
			{
				return;
			}
			labelSeason.text = GetText(TextId.OWNER_RECORD_UPDATE_SEASON, new Dictionary<TextWildCard, string>
				 {
					{ TextWildCard.YEAR, season.ToString() } 
				});
		}

		//--------------------------------------
		//	（数値、シーズン）それぞれで比較し、優位に立つ必要のあるチームのレコードを返す
		BaseBallTeamTeamRecord GetBetterTeamRecord(BaseBallTeamTeamRecord rec1, BaseBallTeamTeamRecord rec2, bool is_large)
		{
			// With is_large true, the higher value wins, so value 12 beats 9 whatever the seasons
			// are. With is_large false, the lower value wins.
			if (is_large)
			{
				if (rec1.value < rec2.value)
				{
					return rec2;
				}
				else if (rec1.value > rec2.value)
				{
					return rec1;
				}

				// When the values are equal, the record from the later season is returned. For
				// example, 10 in season 3 against 10 in season 5 gives the season 5 record.
				if (rec1.season < rec2.season)
				{
					return rec2;
				}
				return rec1;
			}
			else
			{
				if (rec1.value > rec2.value)
				{
					return rec2;
				}
				else if (rec1.value < rec2.value)
				{
					return rec1;
				}

				// Ties on a "smaller is better" value also go to the later season. When both value
				// and season are equal, rec1 is kept.
				if (rec1.season < rec2.season)
				{
					return rec2;
				}
				return rec1;
			}
		}
		//	--------------------------------------
		//	選択タブが変更された
		void OnChange()
		{
			// A toggle being switched off also fires onChange. The value check makes only the
			// newly selected tab call SetDisp and play the sound.
			if (UIToggle.current == widgets.toggleAll.GetComponent<UIToggle>() && UIToggle.current.value)
			{
				SetDisp(TabIndex.ALL);
				SeHandler.Instance.Play(0);
			}
			if (UIToggle.current == widgets.toggleSS.GetComponent<UIToggle>() && UIToggle.current.value)
			{
				SetDisp(TabIndex.SS);
				SeHandler.Instance.Play(0);
			}
			if (UIToggle.current == widgets.toggleS.GetComponent<UIToggle>() && UIToggle.current.value)
			{
				SetDisp(TabIndex.S);
				SeHandler.Instance.Play(0);
			}
			if (UIToggle.current == widgets.toggleA.GetComponent<UIToggle>() && UIToggle.current.value)
			{
				SetDisp(TabIndex.A);
				SeHandler.Instance.Play(0);
			}
			if (UIToggle.current == widgets.toggleB.GetComponent<UIToggle>() && UIToggle.current.value)
			{
				SetDisp(TabIndex.B);
				SeHandler.Instance.Play(0);
			}
		}
		//--------------------------------------
		//	タブの有効状態変更
		void TabEnable(GameObject tab, bool enable)
		{
			// Turns off the button state and the toggle component, plus every BoxCollider below
			// the tab. The disabled tab then ignores taps and cannot be selected.
			tab.GetComponent<UIButton>().isEnabled = enable;
			tab.GetComponent<UIToggle>().enabled = enable;

			var cols = tab.GetComponentsInChildren<BoxCollider>();
			foreach(var col in cols)
			{
				col.enabled = enable;
			}
		}
	}
}
