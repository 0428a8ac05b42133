/*
 * Shows a team standings table: a header strip of category columns, one row per team sorted by
 * rank, and a score panel whose rows line up with the team rows. Start builds one header per
 * category and clears leftover children. SetData then rebuilds every row from a team list.
 * SetDefaultCategory and SetCustomCategory fill the shared categorys list (column index to
 * category) and bind each header button to SetDrumRoll. A header click opens a drumroll picker;
 * DecideDrumRoll posts the chosen column and category as a cue, and SetCategory applies such a
 * change to one column of every row and saves the layout.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using Zentenix.Define;


namespace Zentenix
{
	public class TeamRankingValue : UIElement
	{
		/// <summary>
		/// Each value doubles as an integer id: the drumroll list is built in enum order, and
		/// picker ids are cast back to this enum, so the member order must match the order of
		/// entries in the drumroll.
		/// </summary>
		[Serializable]
		public enum RankingDataCategory
		{
			Win,
			Lose,
			Draw,
			WinRate,
			Behind,
			GainPoint,
			LostPoint,
			Homerun,
			Steal,
			Batting,
			Guard,
			Recent10,
			Continue,
			HomeResult,
			VisiterResult,
			ExtensionResult,
			OneBehindResult,
			
			/// <summary>
			/// Sentinel holding the number of real categories; Start creates this many header
			/// columns and SettingLabels is given it as the label count.
			/// </summary>
			Count
		}
		
		public GameObject teamRankDataListPrefab;	// チーム別ランキングの1行分の設定
		public GameObject rankListView;
		public GameObject InformationLabel;

		public List<TeamRankDataListValue> rankDataList;
		public List<UILabel> CategoryLabels;
		public List<UIButton> CategoryButtons;
		/// <summary>
		/// Picker text ids keyed by category; SetDrumRoll reads them by casting 0..Count-1 to the
		/// enum, so every member before Count needs an entry here.
		/// </summary>
		private Dictionary<RankingDataCategory, string> categoryName = new Dictionary<RankingDataCategory, string>(){
			{RankingDataCategory.Win,TextId.PENNANT_WIN_COUNT},
			{RankingDataCategory.Lose,TextId.PENNANT_LOSE_COUNT},
			{RankingDataCategory.Draw,TextId.PENNANT_DRAW_COUNT},
			{RankingDataCategory.WinRate,TextId.PENNANT_WIN_RATE},
			{RankingDataCategory.Behind,TextId.PENNANT_GAME_BEHIND},
			{RankingDataCategory.GainPoint,TextId.PENNANT_GET_POINT},
			{RankingDataCategory.LostPoint,TextId.PENNANT_LOST_POINT},
			{RankingDataCategory.Homerun,TextId.PENNANT_HOMERUN},
			{RankingDataCategory.Steal,TextId.PENNANT_STEAL_BASE},
			{RankingDataCategory.Batting,TextId.PENNANT_BATTING_RATE},
			{RankingDataCategory.Guard,TextId.PENNANT_DEFENSE_RATE},
			{RankingDataCategory.Recent10,TextId.PENNANT_RECENT_TEN_RECORD},
			{RankingDataCategory.Continue,TextId.PENNANT_SERIES_RECORD},
			{RankingDataCategory.HomeResult,TextId.PENNANT_HOME_RECORD},
			{RankingDataCategory.VisiterResult,TextId.PENNANT_VISITOR_RECORD},
			{RankingDataCategory.ExtensionResult,TextId.PENNANT_EXTENSION_RECORD},
			{RankingDataCategory.OneBehindResult,TextId.PENNANT_ONE_BEHIND_RECORD},
		};
		/// <summary>
		/// Header label text ids; some categories share an id with categoryName and others use a
		/// separate header id.
		/// </summary>
		private Dictionary<RankingDataCategory, string> categoryDisplay = new Dictionary<RankingDataCategory, string>(){
			{RankingDataCategory.Win,TextId.PENNANT_WIN_BEELINE},
			{RankingDataCategory.Lose,TextId.PENNANT_LOSE_BEELINE},
			{RankingDataCategory.Draw,TextId.PENNANT_DRAW_BEELINE},
			{RankingDataCategory.WinRate,TextId.PENNANT_WIN_RATE},
			{RankingDataCategory.Behind,TextId.PENNANT_BEHIND_BEELINE},
			{RankingDataCategory.GainPoint,TextId.PENNANT_GET_POINT},
			{RankingDataCategory.LostPoint,TextId.PENNANT_LOST_POINT},
			{RankingDataCategory.Homerun,TextId.PENNANT_HOMERUN},
			{RankingDataCategory.Steal,TextId.PENNANT_STEAL_BASE},
			{RankingDataCategory.Batting,TextId.PENNANT_BATTING_RATE},
			{RankingDataCategory.Guard,TextId.PENNANT_DEFENSE_RATE},
			{RankingDataCategory.Recent10,TextId.PENNANT_RECENT_BEELINE},
			{RankingDataCategory.Continue,TextId.PENNANT_SERIES_BEELINE},
			{RankingDataCategory.HomeResult,TextId.PENNANT_HOME_BEELINE},
			{RankingDataCategory.VisiterResult,TextId.PENNANT_VISITOR_BEELINE},
			{RankingDataCategory.ExtensionResult,TextId.PENNANT_EXTENSION_BEELINE},
			{RankingDataCategory.OneBehindResult,TextId.PENNANT_ONE_BEHIND_BEELINE},
		};
		public GameObject CategoryParent;
		public GameObject CategoryPrefab;
		public GameObject ScoreParent;
		public GameObject ScorePrefab;
		public UIDrumrollWindow DrumrollCategory;
		public UIButton DecideButton;
		public UIButton CancelButton;
		public UIToggle RankingToggle;
		public UIToggle MatchToggle;
		public UIToggle MovementToggle;
		
		public UIButton DefaultButton;
		
		public List<UIButton> ModeButton = new List<UIButton>();
		public List<GameObject> ModeObject = new List<GameObject>();
		
		/// <summary>
		/// Column layout used when no layout is saved or when a reset is forced; column n shows
		/// DefaultCategory[n], so it must have at least as many entries as CategoryLabels.
		/// </summary>
		private List<RankingDataCategory> DefaultCategory = new List<RankingDataCategory>(){ 
			RankingDataCategory.Win,
			RankingDataCategory.Lose,
			RankingDataCategory.Draw,
			RankingDataCategory.WinRate,
			RankingDataCategory.Behind,
			RankingDataCategory.GainPoint,
			RankingDataCategory.LostPoint,
			RankingDataCategory.Homerun,
			RankingDataCategory.Steal,
			RankingDataCategory.Batting,
			RankingDataCategory.Guard,
			RankingDataCategory.Recent10,
			RankingDataCategory.Continue,
			RankingDataCategory.HomeResult,
			RankingDataCategory.VisiterResult,
			RankingDataCategory.ExtensionResult,
			RankingDataCategory.OneBehindResult,
		};
		/// <summary>
		/// Built at runtime by SetDefaultCategory or SetCustomCategory; column n of every row shows
		/// categorys[n].
		/// </summary>
		[System.NonSerialized]
		public List<RankingDataCategory> categorys;
		/// <summary>
		/// Header column whose button opened the picker; DecideDrumRoll reads it.
		/// </summary>
		private int selectedNumber;
		
		/// <summary>
		/// Row objects made by the last SetData; the next SetData destroys them first.
		/// </summary>
		public List<GameObject> teamRankDataObjects = new List<GameObject>();
		
		private void Start()
		{
			//!< 選択不可
			{
				// A mode button click turns the input guard on, and the guard is lifted when a
				// mode object's In-group tween finishes, so input is blocked for the transition;
				// each ModeObject must carry such a tween or the Find result is null.
				if( !ModeButton.IsNullOrEmpty() )
				{
					foreach( var item in ModeButton )
					{
						EventDelegate.Add(item.onClick ,() => {
							WindowManager.InputGuard(true);
						});
					}
				}
				
				if( !ModeObject.IsNullOrEmpty() )
				{
					foreach( var item in ModeObject )
					{
						var tweener = Array.Find( item.GetComponents<UITweener>(), x => x.tweenGroup == (int)Zentenix.Define.CommonDefine.TweenKind.In);
						EventDelegate.Add( tweener.onFinished ,() => {
							WindowManager.InputGuard(false);
						});
					}
				}
			}
			
			if( CategoryParent != null )
			{
				CategoryParent.DestroyChildren();
			}
			
			// Headers are laid left to right by collider width: with width 120, header 3 sits at x
			// = 360, keeping the prefab's y.
			for (int i = 0; i < (int)RankingDataCategory.Count; ++i)
			{
				var category = NGUITools.AddChild(CategoryParent, CategoryPrefab);
				var x = category.GetComponent<BoxCollider>().size.x * i;
				category.transform.localPosition = new Vector3(x, category.transform.localPosition.y);
				CategoryLabels.Add( category.GetComponentInChildren<UILabel>() );
				CategoryButtons.Add( category.GetComponent<UIButton>() );
			}
			
			// Linked scrolling is stopped before the panel is rebuilt, and SetData restarts it
			// once the rows exist.
			if( ScoreParent != null )
			{
				ScoreParent.DestroyChildren();
				foreach( var item in ScoreParent.GetComponents<UILinkScroll>() )
				{
					item.StopLink();
				}
			}
			
			this.rankListView.DestroyChildren();
		}
		
		/// <summary>
		/// Drops the prefab references once the element is destroyed.
		/// </summary>
		public override void OnDestroy() {
		    base.OnDestroy();
		    teamRankDataListPrefab = null;
		    ScorePrefab = null;
		    CategoryPrefab = null;
		}
		
		public void SetData( List<TeamRankDataList> tl, int leagueTeamCount, int gameSeries, bool isBeginner, bool first = true, bool now = true)
		{
			// The caller's list is sorted in place. The In fade on this object is replayed only
			// when first is true, and now is passed on to the rank border lookup.
			AllowInput = true;
			
			DefaultButton.isEnabled = false;
			// Rows, score rows and scrollbars from the previous call are removed or hidden, so
			// repeated calls do not stack rows.
			foreach( var item in this.teamRankDataObjects )
			{
				NGUITools.Destroy(item);
			}
			
			if( ScoreParent != null )
			{
				ScoreParent.DestroyChildren();
				foreach( var item in ScoreParent.GetComponents<UILinkScroll>() )
				{
					item.StopLink();
				}
				
				NGUITools.SetActive(ScoreParent.GetComponent<UIScrollView>().verticalScrollBar.gameObject, false);
				NGUITools.SetActive(ScoreParent.GetComponent<UIScrollView>().horizontalScrollBar.gameObject, false);
			}
			
			this.rankDataList.Clear();
			this.teamRankDataObjects.Clear();
			
			// Without force this loads the saved column layout when there is one, so categorys is
			// set before the rows read it.
			SetDefaultCategory();
			
			tl.Sort(CompareByTeamRank);

			// 投/打/走少数以下切り捨て
			List<double> playerDefenceRatio = tl.Select<TeamRankDataList, double>(n => n.defence).ToList();
			GameScoreUtility.FixParameterDigit( playerDefenceRatio, 3 );
			
			List<double> playerWinRatio = tl.Select<TeamRankDataList, double>(n => n.winRate).ToList();
			GameScoreUtility.FixParameterDigit( playerWinRatio, 4 );
			
			List<double> playerBattingRatio = tl.Select<TeamRankDataList, double>(n => n.batting).ToList();
			GameScoreUtility.FixParameterDigit( playerBattingRatio, 4 );

			Vector2 viewSize = rankListView.GetComponent<UIPanel>().GetViewSize();
			float rankDataListPrefabSizeY = this.teamRankDataListPrefab.GetComponent<BoxCollider>().size.y;
			int showRankDataListCount = (int)(viewSize.y / rankDataListPrefabSizeY);

			// Serves as the row index in the loop and ends as the row count, which later decides
			// whether the empty message shows.
			int evenNumberForAnimation = 0;
			if( 0 < tl.Count )
			{
				// 順位変動表示max値取得
				int maxClimbRank = 0;
				int maxFallRank = 0;
				
				// Highlight borders are fetched only for non-beginner, gameSeries 0 data, using
				// the first (top ranked) team's league. Otherwise both stay 0, and the teamRank !=
				// 0 checks below then flag no team.
				if( !isBeginner && gameSeries == 0 )
				{
					GameScoreUtility.RankUpDownBorder((CommonDefine.League)tl[ 0 ].leagueRank, out maxClimbRank, out maxFallRank, true, now);
				}
				
				InformationLabel.SetActive(false);
				
				foreach( var elem in tl )
				{
					int index = evenNumberForAnimation;
					
					GameObject rankDataListObj = NGUITools.AddChild(rankListView, teamRankDataListPrefab);
					
					// 投/打/走少数以下切り捨て
					elem.defence = playerDefenceRatio[ evenNumberForAnimation ];
					elem.winRate = playerWinRatio[ evenNumberForAnimation ];
					elem.batting = playerBattingRatio[ evenNumberForAnimation ];
					
					// Row i sits at y = -rowHeight * i: with height 80, row 2 is at -160. The
					// score row uses the same offset so the two panels stay aligned.
					var position = new Vector3(0f, -rankDataListPrefabSizeY * index);
					
					var rankDataList = rankDataListObj.GetComponent<TeamRankDataListValue>();
					
					// A score row is made only when the team row has no score labels yet;
					// AbsorbLabels hands that row's labels to the team row.
					if( rankDataList.Scores.IsNullOrEmpty() || rankDataList.Scores[0] == null )
					{
						var scoreObj = NGUITools.AddChild(ScoreParent, ScorePrefab);
						
						var teamScoreValue = scoreObj.GetComponent<TeamScoreScoreValue>();
						
						if( teamScoreValue != null )
						{
							rankDataList.AbsorbLabels(teamScoreValue.ScoreLabels);
							teamScoreValue.SettingLabels( (int)RankingDataCategory.Count, elem.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId,
							                              elem.teamRank != 0 && elem.teamRank == maxClimbRank, elem.teamRank != 0 && elem.teamRank == maxFallRank );
							teamScoreValue.transform.localPosition = position;
						}
					}
					
					// Row content is filled from the sorted element, the current column layout and
					// the climb and fall highlight flags.
					rankDataList.SetData(elem, gameSeries, isBeginner, categorys,
	                             			elem.teamRank != 0 && elem.teamRank == maxClimbRank, elem.teamRank != 0 && elem.teamRank == maxFallRank );
					
					this.teamRankDataObjects.Add( rankDataListObj );
					this.rankDataList.Add( rankDataListObj.GetComponent<TeamRankDataListValue>() );
					// The prefab's own position and alpha tweens are removed; the list animation
					// is set up after the loop by SetGameListTweenAnimation.
					var tweenOut = rankDataListObj.GetComponent<TweenPosition>();
					var tweenAlpha = rankDataListObj.GetComponent<TweenAlpha>();
					
					GameObject.Destroy( tweenOut );
					GameObject.Destroy( tweenAlpha );
					
					rankDataListObj.transform.localPosition = position;
					
					evenNumberForAnimation++;
				}
				
				// Reset to default stays enabled only while there are rows to show.
				DefaultButton.isEnabled = true;
			}
			else
			{
				DefaultButton.isEnabled = false;
				InformationLabel.SetActive(true);
			}
			
			var rankListViewScript = rankListView.GetComponent<UIScrollView>();
			rankListViewScript.ResetPosition();
			
			// Scrollbars come back and links restart only after all rows exist; with zero rows the
			// bars are hidden again and the empty message shows.
			if( ScoreParent != null && CategoryParent != null )
			{
				ScoreParent.GetComponent<UIScrollView>().UpdateScrollbars();
				ScoreParent.GetComponent<UIScrollView>().ResetPosition();
				CategoryParent.GetComponent<UIScrollView>().ResetPosition();
				
				foreach( var item in ScoreParent.GetComponents<UILinkScroll>() )
				{
					item.StartLink();
				}

				NGUITools.SetActive(ScoreParent.GetComponent<UIScrollView>().verticalScrollBar.gameObject, true);
				NGUITools.SetActive(ScoreParent.GetComponent<UIScrollView>().horizontalScrollBar.gameObject, true);
				
				if (evenNumberForAnimation <= 0)
				{
					NGUITools.SetActive(InformationLabel, true);
					NGUITools.SetActive(ScoreParent.GetComponent<UIScrollView>().verticalScrollBar.gameObject, false);
					NGUITools.SetActive(ScoreParent.GetComponent<UIScrollView>().horizontalScrollBar.gameObject, false);
				}
			}
			
			GameListSetAnimation.SetGameListTweenAnimation( rankListView, teamRankDataObjects, teamRankDataListPrefab, Zentenix.Pennant.SetGameListAnimationType.StandardGameList );

			// Restarts this object's In-group fade so the whole view fades in on the first fill.
			if (first)
			{
				var tweenAlphas = gameObject.GetComponents<TweenAlpha>();
				
				var tweenAlpha = Array.Find(tweenAlphas, t => t.tweenGroup == (int)CommonDefine.TweenKind.In );
				tweenAlpha.ResetToBeginning();
				tweenAlpha.PlayForward();
			}
		}
		
		/// <summary>並び順を変更する</summary>
		public void SetCategory(List<TeamRankDataList> list, RankingDataCategory category, int num)
		{
			// The list is re-sorted by rank so list[i] lines up with rankDataList[i], which
			// SetData built from the same sort. Only column num is refreshed in each row, and the
			// list needs at least as many entries as there are rows. The whole layout is saved
			// afterwards.
			categorys[num] = category;
			CategoryLabels[num].text = GetText(categoryDisplay[category]);
			
			list.Sort(CompareByTeamRank);
			
			int number = 0;
			foreach( var item in rankDataList )
			{
				item.UpdateData( list[ number ], categorys[ num ], num );
				number++;
			}
			MonoBehaviourSingleton<PrefsManager>.Instance.SetTeamRankDataCustom(categorys);
		}
		
		/// <summary>
		/// With force false and a saved layout, this hands off to SetCustomCategory. Otherwise it
		/// applies DefaultCategory to the labels, rebinds the buttons and saves the defaults, so
		/// later non-forced calls take the saved path.
		/// </summary>
		public void SetDefaultCategory(bool force = false)
		{
			var customCategorys = MonoBehaviourSingleton<PrefsManager>.Instance.GetTeamRankDataCustom();
			if( !force && !customCategorys.IsNullOrEmpty() )
			{
				SetCustomCategory();
				return;
			}
			
			if( this.categorys == null )
			{
				this.categorys = new List<RankingDataCategory>();
			}
			else
			{
				this.categorys.Clear();
			}
			
			if( CategoryLabels.Count > 0 )
			{
				int n = 0;
				foreach( var item in CategoryLabels )
				{
					CategoryLabels[n].text = GetText(categoryDisplay[DefaultCategory[n]]);
					n++;
				}
			}
			
			
			if( CategoryButtons.Count > 0 )
			{
				int n = 0;
				foreach( var item in CategoryButtons )
				{
					// Clearing first keeps repeated calls from stacking handlers. Each button then
					// calls SetDrumRoll by name with its own column index.
					item.onClick.Clear();
					var eventDelegate = new EventDelegate(this, "SetDrumRoll");
					eventDelegate.parameters[0].value = n;
					item.onClick.Add(eventDelegate);
					n++;
				}
			}
			
			this.categorys = new List<RankingDataCategory>(DefaultCategory);
			MonoBehaviourSingleton<PrefsManager>.Instance.SetTeamRankDataCustom(DefaultCategory);
		}
		
		/// <summary>
		/// Applies the saved layout to labels and buttons; the saved list must have at least as
		/// many entries as CategoryLabels, since label n reads categorys[n].
		/// </summary>
		public void SetCustomCategory()
		{
			var customCategorys = MonoBehaviourSingleton<PrefsManager>.Instance.GetTeamRankDataCustom();
			
			this.categorys = new List<RankingDataCategory>(customCategorys);

			if( CategoryLabels.Count > 0 )
			{
				int n = 0;
				foreach( var item in CategoryLabels )
				{
					CategoryLabels[n].text = GetText(categoryDisplay[this.categorys[n]]);
					
					n++;
				}
			}
			
			
			if( CategoryButtons.Count > 0 )
			{
				int n = 0;
				foreach( var item in CategoryButtons )
				{
					item.onClick.Clear();
					var eventDelegate = new EventDelegate(this, "SetDrumRoll");
					eventDelegate.parameters[0].value = n;
					item.onClick.Add(eventDelegate);
					n++;
				}
			}
		}
		
		/// <summary>
		/// Orders teams by ascending teamRank, e.g. rank 1 before rank 3 because 1 - 3 is negative.
		/// </summary>
		private static int CompareByTeamRank(TeamRankDataList a, TeamRankDataList b)
		{
			return a.teamRank - b.teamRank;
		}
		
		/// <summary>ドラムロールの選択音</summary>
		private void SetDrumRoll( int number )
		{
			// 「ちょぼ」の音を鳴らす.
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(Zentenix.Define.Sound.SeCommon.Cho);
			}
			
			// Kept for DecideDrumRoll, which posts it as the column to change.
			selectedNumber = number;

			var list = new List<string>();
			// Options are listed in enum order, so option index equals category value; the initial
			// pick is the column's current category cast to int.
			for( int n = 0; n < categoryName.Count; n++ )
			{
				list.Add( GetText( categoryName[(RankingDataCategory)n] ) );
			}

			var opendrumroll = new PennantCue(Cue.Category.UI, PennantCue.Id.OpenDrumRoll);
			PostCue(opendrumroll.With(Zentenix.Pennant.DrumrollDataType.Category));
			
			DrumrollCategory.SetTitle( GetText(TextId.PENNANT_CHANGE_APPEAR_OBJECT) );
			DrumrollCategory.SetCaption( GetText(TextId.PENNANT_APPEAR_OBJECT), 0 );
			DrumrollCategory.SetDrumrollList( list, (int)categorys[ number ], UIDrumrollWindow.Pos1st, 0 );
			
			// Decide and cancel handlers are added on each open and removed by DecideDrumRoll or
			// CancelDrumRoll, which find them by method name.
			EventDelegate.Add( DecideButton.onClick, DecideDrumRoll );
			EventDelegate.Add( CancelButton.onClick, CancelDrumRoll );
			
			var tween = DrumrollCategory.GetComponents<UITweener>();
			
			// Plays only the picker's Open-group tweens from the start.
			foreach( var t in tween )
			{
				if( t.tweenGroup == (int)CommonDefine.TweenKind.Open )
				{
					t.ResetToBeginning();
					t.PlayForward();
				}
			}
		}
		
		/// <summary>
		/// The chosen element id is a category value, since the options were listed in enum order.
		/// It is sent with the column index in a ChangeRankingCategory cue.
		/// </summary>
		private void DecideDrumRoll()
		{
			var receiver = new PennantSceneWorker.CategoryReceiver();
			receiver.number = selectedNumber;
			receiver.category = (int)DrumrollCategory.GetSelectedElement( UIDrumrollWindow.Pos1st ).id;
			var categoryChange = new PennantCue(Cue.Category.UI, PennantCue.Id.ChangeRankingCategory);
			PostCue(categoryChange.With(receiver));
			
			// Clears the handlers added in SetDrumRoll so they do not fire on the next open; this
			// expects SetDrumRoll to have run first.
			DecideButton.onClick.Find(b => b.methodName == "DecideDrumRoll").Clear();
			CancelButton.onClick.Find(b => b.methodName == "CancelDrumRoll").Clear();
		}
		
		/// <summary>
		/// Removes the picker handlers without posting a cue, so the column keeps its category.
		/// </summary>
		private void CancelDrumRoll()
		{
			DecideButton.onClick.Find(b => b.methodName == "DecideDrumRoll").Clear();
			CancelButton.onClick.Find(b => b.methodName == "CancelDrumRoll").Clear();
		}
	}
}
