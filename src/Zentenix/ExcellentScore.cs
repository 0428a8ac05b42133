/*
 * Builds an excellent-player ranking screen. SetData takes one ExcellentPlayerList per score
 * category and creates one mini card per category under ExcellentScoreParent through SetMiniList.
 * Each card's button reaches OpenBigWindow, which posts a cue asking for the expanded view.
 * SetOpenBigWindow fills that view with up to BigCount players through SetBigList, using the logos
 * cached by the last SetData call. CloseBigWindow rebuilds the mini cards from the cached
 * DisplayDataList, DisplayLogoList and displaySeason. SetExplanation should run before the big
 * view is filled, because SetBigList forwards m_gameCount and m_season for its condition text.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Pennant;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// 優秀選手ランキング
	/// </summary>
	public class ExcellentScore : MonoBehaviourExtends
	{	
		/// <summary>
		/// ミニサイズ数のカウント
		/// </summary>
		public const int MiniCount = 3;
		/// <summary>
		/// ビッグサイズ数のカウント
		/// </summary>
		public const int BigCount  = 20;

		/// <summary>
		/// ミニプレハブ
		/// </summary>
		public GameObject ExcellentScorePrefab;
		/// <summary>
		/// ミニ親
		/// </summary>
		public GameObject ExcellentScoreParent;

		/// <summary>
		/// Start and every empty-data path disable this button; SetData enables it only for data in
		/// an eligible season.
		/// </summary>
		public UIButton MvpPlayerButton;

		public GameObject MenuButton;
		public GameObject BigScorePanel; 

		private enum OrderLabel
		{
			Rank = 0,
			Name,
			Record,
			Team,
		}
		/// <summary>
		/// データなしキャプション
		/// </summary>
		public GameObject NoPlayerCaption;
		/// <summary>
		/// BIG表示時のデータなしキャプション
		/// </summary>
		public GameObject NoPlayerCaptionBig;

		public UIToggle BatterToggle;
		public UIToggle PitcherToggle;

		/// <summary>
		/// 個人記録構成クラス
		/// </summary>
		public class RecordString
		{
			public string rank;
			public string name;
			public string record;
			public string team;
			public long teamId;
			public int teamLogo;
			public long playerId;
			public bool mine;
		}

		public List<ExcellentScoreMini> miniList;
		public ExcellentScoreBig bigList;
		/// <summary>
		/// True while the big view is shown. SetOpenBigWindow sets it and CloseBigWindow clears it,
		/// and SetData reads it to decide whether to ask for the big view again after a rebuild.
		/// </summary>
		[NonSerialized]
		public bool OpenBig = false;
		[NonSerialized]
		public int selectedNumber;
		/// <summary>
		/// シーズンカウント
		/// </summary>
		int m_season;
		/// <summary>
		/// ゲームカウント
		/// </summary>
		int m_gameCount;
		/// <summary>
		/// ビッグ表示スコア種別
		/// </summary>
		public PlayerScoreType infoType;

		/// <summary>
		/// 表示可能数
		/// </summary>
		int VisibleCount = 0;
		/// <summary>
		/// Season last passed to SetData, kept so CloseBigWindow can rebuild with the same season
		/// check for the MVP button.
		/// </summary>
		int displaySeason = 0;
		/// <summary>
		/// Keyed by score number, so only scores 0 and 5 have their results passed through
		/// FixParameterDigit with this digit count. Score 5's count is also handed to
		/// FixPennantScore when fielder records are formatted.
		/// </summary>
		private Dictionary<int, int> FielderScoreDigitDictionary = new Dictionary<int, int>() { { 0, 4 }, { 5, 4 }, };
		/// <summary>
		/// Pitcher counterpart of the fielder table; it feeds only FixParameterDigit, since pitcher
		/// score 5 is formatted with FixWinRate.
		/// </summary>
		private Dictionary<int, int> PitcherScoreDigitDictionary = new Dictionary<int, int>() { { 0, 3 }, { 5, 4 }, };
		//見た目の桁数を取得するため
		private List<ExcellentPlayerList> DisplayDataList = new List<ExcellentPlayerList> ();
		/// <summary>
		/// Copy of the team-to-logo map from the last non-empty SetData. SetOpenBigWindow reads
		/// logos from here, so the big view depends on SetData having run first.
		/// </summary>
		private Dictionary<long, int> DisplayLogoList = new Dictionary<long, int>();

		/// <summary>
		/// Hides both no-data captions and wires the big view's return button to CloseBigWindow by
		/// method name. It also clears any cards left under the parent and keeps the MVP button off
		/// until SetData decides.
		/// </summary>
		void Start()
		{
			NGUITools.SetActive(NoPlayerCaption, false);
			NGUITools.SetActive(NoPlayerCaptionBig, false);
			EventDelegate closeEvent = new EventDelegate(this, "CloseBigWindow");
			bigList.ReturnButton.onClick.Add(closeEvent);
			ExcellentScoreParent.DestroyChildren();         
			MvpPlayerButton.isEnabled = false;
		}

		void Update()
		{
		}

		/// <summary>
		/// OnDestroyイベント
		/// </summary>
		void OnDestroy()
		{
			ExcellentScorePrefab = null;
		}
    
		/// <summary>
		/// リストセットを行う
		/// </summary>
		/// <param name="list">ExcellentPlayerList</param>
		/// <param name="type">スコアの種類</param>
		/// <param name="logoList">チームのロゴリスト</param>
		public void SetData(List<ExcellentPlayerList> list, PlayerScoreType type, Dictionary<long, int> logoList, int scoreNumber = -1, int selectedSeason = -1)
		{
			// Stored before any early return, so CloseBigWindow reuses the latest season even
			// after empty data.
			displaySeason = selectedSeason;
			NGUITools.SetActive( NoPlayerCaption, false );
			NGUITools.SetActive( NoPlayerCaptionBig, false );

			// Selects the matching toggle and posts a cue that points the help button at the
			// batter or pitcher page; any type other than Fielder takes the pitcher branch.
			if ( type == PlayerScoreType.Fielder )
			{
				BatterToggle.value = true;

				PostCueNR( new PennantCue( Cue.Category.UI, PennantCue.Id.ChangeHelpButton )
					.With( UnifiedUrl.Id.MVP_SCORE_BATTER_WEB ) );
			}
			else
			{
				PitcherToggle.value = true;

				PostCueNR( new PennantCue( Cue.Category.UI, PennantCue.Id.ChangeHelpButton )
					.With( UnifiedUrl.Id.MVP_SCORE_PITCHER_WEB ) );
			}
			// Because && binds tighter than ||, the button is off when the selected season equals
			// the current pennant count on pennant day 1, or when the season is a beginner season.
			// For example, pennantCnt 4, day 1 and selectedSeason 4 disable it.
			if(selectedSeason == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt && MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 1
				|| MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason) ) 
			{
				MvpPlayerButton.isEnabled = false;
			}
			else
			{
				MvpPlayerButton.isEnabled = true;
			}

			infoType = type;
			//　すくロールバーを隠す
			NGUITools.SetActive(ExcellentScoreParent.GetComponent<UIScrollView>().verticalScrollBar.gameObject, false);
			//　データが無かった場合終了
			if ( ( list == null ) || ( list.Count <= 0 ) )
			{
				// Empty data clears the cards, forces the MVP button off and shows the caption.
				// The cached display data is cleared too, so a later CloseBigWindow rebuilds into
				// this same empty state.
				ExcellentScoreParent.DestroyChildren();
				MvpPlayerButton.isEnabled = false;
				NGUITools.SetActive(NoPlayerCaption, true);
				// With the big view open, the cue is still posted so the big view can be
				// refreshed; scoreNumber may be -1 here.
				if (OpenBig)
				{
					OpenBigWindow(scoreNumber);
				}
				DisplayDataList.Clear();
				DisplayLogoList.Clear();
				return;
			}

			// Counts the rows that fit in the panel, truncated. A 600-high panel with 180-high
			// cards gives 3, and only cards whose index is below that get the slide-in tween.
			VisibleCount = (int)(ExcellentScoreParent.GetComponent<UIPanel>().height / ExcellentScorePrefab.GetComponent<UISprite>().height);
			//　リストに要素がある場合はクリア
			if ( ( miniList != null ) || ( miniList.Count != 0 ) )
			{
				miniList.Clear();
			}

			// These are shallow copies: the containers are new but the ExcellentPlayerList objects
			// are shared. SetMiniList's sorting and result rewriting therefore also show up in the
			// cached data.
			DisplayDataList = new List<ExcellentPlayerList>(list);
			DisplayLogoList = new Dictionary<long, int>(logoList);

			// A category's position in list becomes its score number, so the list order must
			// follow the 0–5 keys of the name tables in ExcellentScoreMini and ExcellentScoreBig.
			int count = 0;
			// ペナントロビー上に表示しているオブジェクトを削除
			ExcellentScoreParent.DestroyChildren();
			miniList.Clear();
			foreach (ExcellentPlayerList playerList in list)
			{
				SetMiniList(playerList, count, logoList);
				count++;
			}

			// Scrollbars are recalculated once all cards exist, and the view is scrolled back to
			// the start before the hidden scrollbar is shown again.
			ExcellentScoreParent.GetComponent<UIScrollView>().UpdateScrollbars();
			ExcellentScoreParent.GetComponent<UIScrollView>().ResetPosition();
			NGUITools.SetActive(ExcellentScoreParent.GetComponent<UIScrollView>().verticalScrollBar.gameObject, true);


			//　Big表示中だった場合は再度表示する
			if (OpenBig)
			{
				// CloseBigWindow passes -1 with OpenBig already false. A negative number while the
				// big view is open leaves that view as it is.
				if (scoreNumber < 0)
				{
					return;
				}

				OpenBigWindow(scoreNumber);
			}
		}

		/// <summary>
		/// リスト要素を作成
		/// </summary>
		private void SetMiniList(ExcellentPlayerList list, int scoreNumber, Dictionary<long, int> logoList)
		{
			// Cards are children of the scroll content, placed by scoreNumber times the collider
			// height rather than by a grid.
			GameObject item = NGUITools.AddChild(ExcellentScoreParent, ExcellentScorePrefab);

			TweenPosition tp = item.GetComponent<TweenPosition>();

			int sizeY = (int)item.GetComponent<BoxCollider>().size.y;

			//　見た目の数を超えた場合、アニメーション削除
			if (scoreNumber < VisibleCount)
			{
				// Each visible card slides in from just below the visible area to its slot,
				// staggered by 0.1 s per card. With VisibleCount 3, sizeY 180 and scoreNumber 2,
				// it moves from y -720 to -360 and gets 0.2 added to the prefab's delay. The alpha
				// tween takes the same delay.
				tp.from = new Vector3(0, sizeY * - (VisibleCount + 1));
				tp.to = new Vector3(0, sizeY * - scoreNumber);
				tp.delay += scoreNumber / 10f;
				TweenAlpha ta = item.GetComponent<TweenAlpha>();
				ta.delay = tp.delay;
			}
			else
			{
				// Cards beyond the visible count skip the animation and are placed directly at
				// their slot.
				Destroy(tp);
				item.transform.localPosition = new Vector3(0, sizeY * - scoreNumber);
			}

			// オブジェクトにスコア情報をセットしたスクリプトを取得する
			ExcellentScoreMini esm = item.GetComponent<ExcellentScoreMini>();

			//念のためRankの並び替え
			list.playerList.Sort(
				(a, b) => 
				{
					// Sorts by ascending rank, in place, on the player list shared with the cached
					// data; the difference is cast to int for the comparer.
					return (int)(a.rank- b.rank);
				});

			List<ExcellentScore.RecordString> typeScore = new List<ExcellentScore.RecordString>();
			// The results are copied into plain doubles for the digit fix-up, and the loop below
			// writes the copy back into the player entries.
			List<double> resultList = new List<double>(list.playerList.Select(x => x.result).ToList());
			if (infoType == PlayerScoreType.Fielder && FielderScoreDigitDictionary.ContainsKey(scoreNumber))
			{
				GameScoreUtility.FixParameterDigit(resultList, FielderScoreDigitDictionary[scoreNumber]);
			}
			else if (infoType == PlayerScoreType.Pitcher && PitcherScoreDigitDictionary.ContainsKey(scoreNumber))
			{
				GameScoreUtility.FixParameterDigit(resultList, PitcherScoreDigitDictionary[scoreNumber]);
			}

			// Writes each value back by position and stops at whichever list is shorter.
			int count = 0;
			foreach (ExcellentPlayerInfo info in list.playerList)
			{
				if (count >= resultList.Count) break;
				info.result = resultList[count];
				count++;
			}

			foreach (ExcellentPlayerInfo player in list.playerList)
			{
				ExcellentScore.RecordString rs = new ExcellentScore.RecordString();
				// Marks rows of the user's own team so that row shows its highlight object.
				if (player.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
				{
					rs.mine = true;
				}
				rs.rank = player.rank.ToString();
				PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(player.playerCardId, player.originalPlayerId);
				rs.name = spec.FullName;
				// Scores 0 and 5 have dedicated formatters for each type; every other score uses
				// the double's ToString.
				if (infoType == PlayerScoreType.Fielder)
				{
					if (scoreNumber == 0)
					{
						rs.record = GameScoreUtility.FixBatting(player.result);
					}
					else if (scoreNumber == 5)
					{
						rs.record = GameScoreUtility.FixPennantScore(player.result, FielderScoreDigitDictionary[5], false, true, true);
					}
					else
					{
						rs.record = player.result.ToString();
					}
				}
				else if (infoType == PlayerScoreType.Pitcher)
				{
					if (scoreNumber == 0)
					{
						rs.record = GameScoreUtility.FixPitcherDefense(player.result, false);
					}
					else if (scoreNumber == 5)
					{
						rs.record = GameScoreUtility.FixWinRate(player.result);
					}
					else
					{
						rs.record = player.result.ToString();
					}
				}
				rs.team = player.teamName;
				// The indexer throws KeyNotFoundException if a listed team has no logo entry,
				// whereas SetBigList checks for the key first.
				rs.teamLogo = logoList[player.teamId];
				rs.teamId = player.teamId;
				typeScore.Add(rs);
				// Only the first MiniCount (3) players after sorting go on the card.
				if (typeScore.Count == ExcellentScore.MiniCount)
				{
					break;
				}
			}
			// 確認ボタンのイベントをクリアし
			if (esm.BigScoreButton.onClick != null && esm.BigScoreButton.onClick.Count > 0)
			{
				esm.BigScoreButton.onClick.Clear();
			}
			// スコアのタイプをセットする
			esm.SetValue(typeScore, infoType, scoreNumber);
			// OpenBigWindow is private but is reached by name through EventDelegate, with this
			// card's score number bound as its single parameter.
			EventDelegate openEvent = new EventDelegate(this, "OpenBigWindow");
			openEvent.parameters[0].value = scoreNumber;
			esm.BigScoreButton.onClick.Add(openEvent);
			miniList.Add(esm);
		}

		/// <summary>
		/// BIG表示を閉じる
		/// </summary>
		public void CloseBigWindow()
		{
			if(SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(SeHandler.EmSe.SYS_CU1_M);
			}

			// OpenBig is cleared before the rebuild, and -1 is passed as the score number, so
			// SetData does not ask for the big view again.
			OpenBig = false;
			ExcellentScoreParent.GetComponent<UIScrollView>().ResetPosition();
			int season = displaySeason;
			SetData( DisplayDataList, infoType, DisplayLogoList, -1, season );
		}

		/// <summary>
		/// BIG表示を開く
		/// </summary>
		private void OpenBigWindow(int scoreNumber)
		{
			// Does not fill the big view itself. It only posts the OpenMvpScoreBig cue carrying
			// the score number, and the filling is done in SetOpenBigWindow.
			PostCueNR( new PennantCue( Cue.Category.UI, PennantCue.Id.OpenMvpScoreBig )
				.With( scoreNumber ) );
		}

		/// <summary>
		/// Big表示をセットする
		/// </summary>
		/// <param name="list">ExcellentPlayerList</param>
		/// <param name="scoreNumber">スコアの番号</param>
		public void SetOpenBigWindow(ExcellentPlayerList list, int scoreNumber)
		{
			// An empty ranking hides every big row and switches to the big no-data caption while
			// OpenBig stays unchanged. The cached data is cleared, so closing afterwards shows the
			// empty mini state.
			if ( list == null || list.playerList.IsNullOrEmpty() )
			{
				foreach ( GameObject obj in bigList.PlayerListObject )
				{
					NGUITools.SetActive( obj, false );
				}
				MvpPlayerButton.isEnabled = false;
				DisplayDataList.Clear();
				DisplayLogoList.Clear();
				NGUITools.SetActive(bigList.ScrollView.verticalScrollBar.gameObject, false);
				NGUITools.SetActive( NoPlayerCaption, false );
				NGUITools.SetActive( NoPlayerCaptionBig, true );
				return;
			}
			OpenBig = true;
			selectedNumber = scoreNumber;
			// Tweens are rewound before playing forward, so the open animation restarts on every
			// call.
			NGUIExtensions.ResetToBeginning(BigScorePanel);
			UIPlayTween[] comps = BigScorePanel.GetComponents<UIPlayTween>();
			foreach (UIPlayTween comp in comps)
			{
				comp.Play(true);
			}
			// Logos come from DisplayLogoList cached by SetData, not from the caller.
			SetBigList(list, scoreNumber, DisplayLogoList);
		}
    
		/// <summary>
		/// ビッグリスト要素を作成
		/// </summary>
		/// <param name="list">ExcellentPlayerList</param>
		/// <param name="scoreNumber">スコアの番号</param>
		/// <param name="logoList">ロゴリスト</param>
		private void SetBigList(ExcellentPlayerList list, int scoreNumber, Dictionary<long, int> logoList)
		{
			List<RecordString> listString = new List<RecordString>();
			if (infoType == PlayerScoreType.Fielder && FielderScoreDigitDictionary.ContainsKey(scoreNumber))
			{
				GameScoreUtility.FixParameterDigit(list.playerList.Select(x => x.result).ToList(), FielderScoreDigitDictionary[scoreNumber]);
			}
			else if (infoType == PlayerScoreType.Pitcher && PitcherScoreDigitDictionary.ContainsKey(scoreNumber))
			{
				GameScoreUtility.FixParameterDigit(list.playerList.Select(x => x.result).ToList(), PitcherScoreDigitDictionary[scoreNumber]);
			}
			foreach (ExcellentPlayerInfo player in list.playerList)
			{
				RecordString rs = new RecordString();
				if (player.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
				{
					rs.mine = true;
				}
				// A team missing from the logo map ends the method without calling
				// bigList.SetValue, so the big view keeps whatever it showed before.
				if (!logoList.ContainsKey(player.teamId))
				{
					return;
				}
				rs.teamLogo = logoList[player.teamId];
				rs.playerId = player.playerId;
				rs.rank = player.rank.ToString();
				rs.teamId = player.teamId;
				
				PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(player.playerCardId, player.originalPlayerId);
				rs.name = spec.FullName;
				if (infoType == PlayerScoreType.Fielder)
				{
					if (scoreNumber == 0)
					{
						rs.record = GameScoreUtility.FixBatting(player.result);
					}
					else if (scoreNumber == 5)
					{
						rs.record = GameScoreUtility.FixPennantScore(player.result, FielderScoreDigitDictionary[5], false, true, true);
					}
					else
					{
						rs.record = player.result.ToString();
					}
				}
				else if (infoType == PlayerScoreType.Pitcher)
				{
					if (scoreNumber == 0)
					{
						rs.record = GameScoreUtility.FixPitcherDefense(player.result, false);
					}
					else if (scoreNumber == 5)
					{
						rs.record = GameScoreUtility.FixWinRate(player.result);
					}
					else
					{
						rs.record = player.result.ToString();
					}
				}
				rs.team = player.teamName;
				listString.Add(rs);
				// Caps the rows at BigCount (20), the number of row slots ExcellentScoreBig fills.
				if (listString.Count == ExcellentScore.BigCount)
				{
					break;
				}
			}
			// gameCount and season come from the last SetExplanation call. While gameCount is
			// still 0, the big view hides its explanation.
			bigList.SetValue(listString, m_gameCount, m_season, infoType, scoreNumber);
		}

		/// <summary>
		///説明表記の為に、該当シーズンのGameCountを設定する
		/// </summary>
		/// <param name="gameCount">試合数</param>
		/// <param name="season">シーズン</param>
		public void SetExplanation(int gameCount, int season)
		{
			m_gameCount = gameCount;
			m_season = season;
		}
	}
}
