/*
 * Partial scene worker for the pennant screens. It holds the scene's UI references and selection
 * state, and it is a cue receiver for GameResultCue and PennantCue. Most of the logic sits in
 * property setters that rebuild the UI whenever a value is assigned. Setting BackType picks the
 * back-button animation panels and then sets DateShowType. DateShowType clears the score cache
 * when it changes and toggles the header controls and the game-id button. Setting DrumDataType
 * fills the two drumroll columns from pennantTeamList, teamInfo and the selected season, so those
 * must already be loaded before it is assigned.
 */
namespace Zentenix
{
	using System.Collections.Generic;
	using System;
	using System.Linq;
	using UnityEngine;

	public partial class PennantSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<GameResultCue>,ICueReceiver<PennantCue>
	{
		private const int BLANK = -1;

		public ScoreBoardCollection scoreBoardCollection;
		public HeaderCollection headerCollection;
		public DrumrollWindowCollection drumrollWindowCollection;
		public UIDrumrollWindow drumWindow;
		public UIDrumrollWindow drumWindowSingle;
		public DebugButtonCollection debugButtonCollection;
		public ScheduleWindowCollection scheduleWindowCollection;
		public RankingWindowCollection rankingWindowCollection;
		private DataList dataList = new DataList();
		public MatchResult matchResult;
		public MovementRanking movementRanking;
		public TeamScore teamScore;
		public PlayerScore playerScore;
		public ExcellentScore excellentScore;
		public MvpScore mvpScore;
		public GameObject UnknownAlartWindow;
		public UIButton UnknownReturnButton;
		public UIButton ClimaxScheduleButton;
		public UIButton GameIdScoreBoardButton;
		public GameObject GameIdPanel;
		public UIInput GameIdInputArea;
		public MenuObjectCollection menuObjectCollection;
		public MenuToggleCollection menuToggleCollection;
		public List<UIButton> D_League_UnUsed = new List<UIButton>();
		public GameObject backgroundWindow;
		public GameObject GameListPrefab;
		public UIScrollView ScrollViewNew;
		public GameObject InterLeagueResultItem;
		public UnknownGameCollection UnknownCollection;
		public GameObject gameResultListPrefab;
		public GameObject PlayTweenPrefab;
		public GameObject PennantUIroot;
		public GameObject PennantScene;
		public GameObject MenuButton;
		public UIButton MenuCoverButton;
		public Color Gray;
		public Color White;
		public GameObject ScoreBoardPrefab;
		public GameObject ScoreBoardParent;
		public UIPlayTween PanelGameBrowseOpenTween;

		private	bool			scoreBoardOpened			= false;
		private	bool			gameResultListItemSelected	= false;
		private	bool			isFirstToggle				= true;
		/// <summary>
		/// Number of seasons offered in the season drum in Date mode, counting down from
		/// teamInfo.pennantCnt. The list stops early once it reaches startedSeason.
		/// </summary>
		private	int				recordSeasonNum				= 3;
		private	List< GameResultList > gameResultList;
		/// <summary>
		/// Set by the DrumDataType setter. For Team it holds selectedLeagueId. For Date it holds
		/// the season id the left drum ends up on after being aimed at the header season.
		/// </summary>
		public	long			drumrollLeftCenterId;
		public	long			drumrollRightCenterId;
		private	long			selectedTeamId;
		private	long			selectedLeagueId;
		private	int				selectedDay;
		private	int				selectedSeason;
		private	int				currentGameType;
		private	int				gameSeriesId;
		private	int				startedSeason;
		private	string			selectedLeagueName;
		private	string			selectedTeamName;
		private	float			scrollWindowY;
		private	Vector2			scrollWindowOffset;
		private	Dictionary<long, int>			teamLogoList = new Dictionary< long, int >();
		private	ClimaxTournamentInfo			climaxTournamentInfo;
		private	ChampionSeriesInfo				championSeriesInfo;
		private	TestMatchInfo					testMatchInfo;
		/// <summary>
		/// Cleared by the DateShowType setter whenever the display type actually changes, so cached
		/// scores never outlive the view they were loaded for.
		/// </summary>
		private	GameScoreCache					cacheCollection = new GameScoreCache();
		private	List<TeamRankDataList>			teamRankDataList;
		private	List< GameObject >				gameResultListObjects;
		private	List<PennantTeamList>			pennantTeamList;
		private	Zentenix.ProtocolService.Param.TeamInfo teamInfo;
		private bool isStartPennantScene = false;
		private Pennant.DrumrollDataType drumDataType;
		private Pennant.BackButtonType backButtonType;
		private Pennant.CurrentDateShowType dateShowType;
		public	Pennant.CurrentRankShowType rankShowType;
		
		private Define.UnifiedUrl.Id currentId = Define.UnifiedUrl.Id.NONE;

		private List< GameObject > GameLists = new List<GameObject>();

		private Pennant.PennantSceneType pennantSceneType = Pennant.PennantSceneType.None;
		private int selectedInfoType = 0;
		private int selectedInfoSplit = 0;
		private Cue.CallBackTable< PennantCue > callBackTable;
		private Cue.CallBackTable< GameResultCue > grCallBackTable;

		private ScoreBoardWorker ScoreBoard;//ペナントシーン中のスコアボード
		private ScoreBoardWorker GameSceneScoreBoard;//ゲームシーン中のスコアボード

		private bool inputedGameIdEnabled = false;
		private long	cachedGameId      = 0;
		private PennantGameIdInputWindow.Argument cachedInputParams = null;
		//スコアボードを閉じて戻る際はtrueにする
		private	bool            NoRequestGameScene = false;
		
		private ProtocolService.GetBaseballSceneSummary.Response cachedSummaryResponse       = null;
		private ProtocolService.GetScoreboardInfo.Response       cachedScoreboardInfo         = null;
		private long homeTeamId;
		private long visitorTeamId;

		/// <summary>
		/// Maps league class numbers 1 to 6 to their label text ids, from class D at 1 up to class
		/// SS at 6.
		/// </summary>
		private static System.Collections.Generic.Dictionary<int, string> LeagueRankDictionary = new System.Collections.Generic.Dictionary<int, string>()
		{
			{ 1, TextId.PENNANT_CLASS_D }
			,{ 2, TextId.PENNANT_CLASS_C }
			,{ 3, TextId.PENNANT_CLASS_B }
			,{ 4, TextId.PENNANT_CLASS_A }
			,{ 5, TextId.PENNANT_CLASS_S }
			,{ 6, TextId.PENNANT_CLASS_SS }
		};

		/// <summary>
		/// These lists and ScoreBoardReceiver are static, so their contents are shared by every
		/// instance and persist across scene loads.
		/// </summary>
		public static List< long > OwnLeagueList = new List<long>();
		public static List< long > AgainstLeagueList = new List<long>();

		public static ScoreBoardWorker.ScoreBoardReceiver ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver();

		private long ownLeagueId;
		private int  ownLeagueNameId;

		private int excellentPlayerGameCount = 0;

		private TopBarSceneWorker topbarScene;
		private PennantGameIdInputWindow gameIdInputWindow;

		/// <summary>
		/// Backing field for D_League_Mode. Because it is static, the flag outlives any single
		/// worker instance.
		/// </summary>
		private static bool begginerMode = false;
		/// <summary>
		/// The setter always stores the flag. It then looks up the live PennantSceneWorker through
		/// SceneManager. If one exists, every button in D_League_UnUsed is disabled while the mode
		/// is on, and each button's child label is colored Gray, or White when the mode is off.
		/// With no worker found, only the flag changes.
		/// </summary>
		public static bool D_League_Mode
		{
			get
			{
				return begginerMode;
			}
			set
			{
				begginerMode = value;
				var worker = SceneManager.FindWorker<PennantSceneWorker>();
				
				if(worker != null)
				{
					foreach(var btn in worker.D_League_UnUsed)
					{
						btn.isEnabled = !begginerMode;
						
						var btnLabel = btn.GetComponentInChildren<UILabel>();
						
						if(btnLabel != null)
						{
							// Labels are recolored by hand alongside isEnabled, using the Gray and
							// White colors set on the worker.
							if(begginerMode)
							{
								btnLabel.color = worker.Gray;
							}
							else
							{
								btnLabel.color = worker.White;
							}
						}
					}
				}
			}
		}

		
		#region フラグ系
		private	bool blank = false;
		/// <summary>
		/// Repeated assignments of the same value are ignored. Only a change to true calls
		/// ShiftBlankMode; a change to false does nothing further here.
		/// </summary>
		private bool Blank_Mode
		{
			get { return blank; }
			set
			{
				if( blank == value ) return;
				
				blank = value; 
				
				if( blank )
				{
					ShiftBlankMode();
				} else {
				}
			}
		}
		
		private	bool gameblank	= false;
		/// <summary>
		/// The menu button and the NoGameCaption are updated on every assignment, even when the
		/// value is unchanged. Only a real change runs the branches below.
		/// </summary>
		private bool Game_Blank_Mode
		{
			get { return gameblank; }
			set
			{
				MenuButton.GetComponent<UIButton>().isEnabled = !value;
				NGUITools.SetActive( scheduleWindowCollection.NoGameCaption, value );
				
				if( gameblank == value ) return;
				
				gameblank = value; 
				
				if( gameblank )
				{
					// Entering game-blank mode hands the rest of the switch to ShiftGameBlankMode.
					ShiftGameBlankMode();
				} else {
					// Leaving game-blank mode overrides the enable done above by also respecting
					// Blank_Mode. For example, value false with Blank_Mode true leaves the menu
					// button disabled.
					MenuButton.GetComponent<UIButton>().isEnabled = !Blank_Mode;
					NGUITools.SetActive( scheduleWindowCollection.NoGameCaption, false );
				}
			}
		}
		
		/// <summary>
		/// Assigning a data type rebuilds both drum columns, titles and captions, then aims the
		/// drums at the values shown in the header. The left drum's settle callback is re-hooked on
		/// every assignment.
		/// </summary>
		private Zentenix.Pennant.DrumrollDataType DrumDataType
		{
			get
			{
				return this.drumDataType;
			}
			set
			{				
				this.drumDataType = value;
				var elements = new List< DrumrollElementInfo >();
				
				// The switch reads the property getter, which already returns the value just
				// stored.
				switch( DrumDataType )
				{
					case Zentenix.Pennant.DrumrollDataType.Team:
						
						drumWindow.SetActiveDrum( UIDrumrollWindow.Pos2nd, true );
						drumWindow.GrayMaskActive = false; 
						
						// The team column is locked and grayed for the Climax tournament views
						// inside Schedule, and for every listed result or ranking scene. In those
						// cases only the league can be chosen.
						if( ( DateShowType == Zentenix.Pennant.CurrentDateShowType.CTGameList || DateShowType == Zentenix.Pennant.CurrentDateShowType.CTournament ) && PSceneType == Zentenix.Pennant.PennantSceneType.Schedule
							|| this.PSceneType == Zentenix.Pennant.PennantSceneType.Ranking
						    || this.PSceneType == Zentenix.Pennant.PennantSceneType.RankMovement
						    || this.PSceneType == Zentenix.Pennant.PennantSceneType.MatchResult
						    || this.PSceneType == Zentenix.Pennant.PennantSceneType.TeamResult
						    || this.PSceneType == Zentenix.Pennant.PennantSceneType.ExcellentResult
						    || this.PSceneType == Zentenix.Pennant.PennantSceneType.MvpResult )
						{
							drumWindow.SetActiveDrum( UIDrumrollWindow.Pos2nd, false );
							drumWindow.GrayMaskActive = true;
						}
						else
						{
							drumWindow.SetActiveDrum( UIDrumrollWindow.Pos2nd, true );
							drumWindow.GrayMaskActive = false;
						}

						// With a team list, the left column gets one entry per distinct leagueId,
						// in first-seen order. Each label comes from the first team with that id.
						// For example, teams in leagues 5, 5 and 7 give two entries, 5 and 7.
						if( pennantTeamList.Count != 0 )
						{
							var allLeagueId = new List<long>();
							foreach( var team in pennantTeamList ) {
								allLeagueId.Add( team.leagueId );
							}
							var resultLeagueIdList = allLeagueId.Distinct().ToArray();
							
							for( int i = 0; i < resultLeagueIdList.Length; i++ )
							{
								var info = new DrumrollElementInfo( 0, string.Empty );
								info.id = resultLeagueIdList[i];
								info.label = pennantTeamList.Find(a => a.leagueId == resultLeagueIdList[i]).leagueName;
								elements.Add( info );
							}
							
							drumWindow.SetDrumrollList( 
							                           elements,
							                           0,
							                           UIDrumrollWindow.Pos1st );
							
							elements.Clear();
							
							// The team column holds only the teams whose leagueId equals
							// selectedLeagueId, in list order. If no team matches, the column is
							// filled with an empty list.
							var temp = selectedLeagueId;
							foreach( var team in pennantTeamList )
							{
								if( temp == team.leagueId )
								{
									var info = new DrumrollElementInfo( 0, string.Empty );
									info.label = team.teamName;
									info.id = team.teamId;
									elements.Add( info );
									
								}
							}

							drumWindow.SetDrumrollList( 
							                           elements,
							                           0,
							                           UIDrumrollWindow.Pos2nd );
							
							elements.Clear();
						}
						else
						{
							// With no team list, the league column gets a single placeholder entry
							// with id 0 and a blank label. The team column shows only the player's
							// own team, taken from ApplicationModel.
							var info = new DrumrollElementInfo( 0, string.Empty );
							info.id = 0;
							info.label = @" ";
							elements.Add( info );
							
							drumWindow.SetDrumrollList( 
							                           elements,
							                           0,
							                           UIDrumrollWindow.Pos1st );
							
							elements.Clear();
							
							var teamInfoData = new DrumrollElementInfo( 0, string.Empty );
							teamInfoData.label = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName;
							teamInfoData.id = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
							elements.Add( teamInfoData );
							
							drumWindow.SetDrumrollList( 
							                           elements,
							                           0,
							                           UIDrumrollWindow.Pos2nd );
							
							elements.Clear();
						}
						
						drumWindow.SetTitle( GetText( TextId.PENNANT_CHANGE_TEAM ) );
						drumWindow.SetCaption( GetText( TextId.COMM_LEAGUE ), UIDrumrollWindow.Pos1st );
						drumWindow.SetCaption( GetText( TextId.COMM_TEAM ), UIDrumrollWindow.Pos2nd );

						// In Blank_Mode a team can be browsed but not confirmed.
						if (Blank_Mode)
						{
							drumrollWindowCollection.decideButton.isEnabled = false;
						}
						else
						{
							drumrollWindowCollection.decideButton.isEnabled = true;
						}
						break;
						
					case Zentenix.Pennant.DrumrollDataType.Date:

						drumrollWindowCollection.decideButton.isEnabled = true;
						drumWindow.SetActiveDrum( UIDrumrollWindow.Pos2nd, true );
						drumWindow.GrayMaskActive = false;
						// Counts down from the current season. For example, pennantCnt 10 with
						// recordSeasonNum 3 gives 10, 9 and 8. If startedSeason is 9, the loop
						// stops after 9 and gives only 10 and 9.
						for(int i = teamInfo.pennantCnt ; i > teamInfo.pennantCnt - recordSeasonNum ; i--)
						{
							elements.Add( new DrumrollElementInfo( i, CreateSeasonName(i) ) );
							
							if(i == startedSeason)
							{
								break;
							}
						}

						switch(this.PSceneType)
						{
							case Zentenix.Pennant.PennantSceneType.Schedule:
								break;
							case Zentenix.Pennant.PennantSceneType.Ranking:
							case Zentenix.Pennant.PennantSceneType.MatchResult:
								break;
							case Zentenix.Pennant.PennantSceneType.RankMovement:
								// Seasons for which CheckBegginerSeason returns true are removed
								// from the rank-movement season list.
								elements.RemoveAll(e => MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(e.id) );
								break;
							case Zentenix.Pennant.PennantSceneType.TeamResult:
								break;
							case Zentenix.Pennant.PennantSceneType.PlayerResult:
								break;
							case Zentenix.Pennant.PennantSceneType.ExcellentResult:
								// The excellent and MVP views have no day choice, so the day drum
								// is locked and grayed.
								drumWindow.SetActiveDrum( UIDrumrollWindow.Pos2nd, false );
								drumWindow.GrayMaskActive = true;
								elements.RemoveAll(e => MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(e.id) );
								break;
							case Zentenix.Pennant.PennantSceneType.MvpResult:
								drumWindow.SetActiveDrum( UIDrumrollWindow.Pos2nd, false );
								drumWindow.GrayMaskActive = true;
								elements.RemoveAll(e => MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(e.id) );
								// On day 1 of a season, the current season is removed from the MVP
								// list as well.
								if(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 1)
								{
									elements.RemoveAll(e => e.id == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt );
								}
								break;
						}
						
						drumWindow.SetDrumrollList( 
	                           elements,
	                           0,
	                           UIDrumrollWindow.Pos1st );
						
						elements.Clear();
						
						// For a season that CheckBegginerSeason flags, the day column is a fixed
						// list of seven entries with ids 1 to 7. The wildcard must be set before
						// GetText on each pass so each label carries its own day number.
						if( MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason) )
						{
							for(int i = 1 ; i <= 7 ; i++)
							{
								this.SetWildCard(TextWildCard.PENNANT_DAY,i.ToString());
								
								elements.Add( new DrumrollElementInfo(i,GetText(TextId.PENNANT_DAY_COUNT_WC)));
							}
							
							drumWindow.SetDrumrollList( 
							                           elements,
							                           0,
							                           UIDrumrollWindow.Pos2nd );
						}
						else
						{
							// For other seasons, DrumrollRightListChange fills the day column for
							// the current scene type and season.
							DrumrollRightListChange(this.PSceneType,selectedSeason);
						}

						drumWindow.SetTitle( GetText( TextId.PENNANT_CHANGE_DAY ) );
						drumWindow.SetCaption( GetText( TextId.PENNANT_SEASON ), UIDrumrollWindow.Pos1st );
						drumWindow.SetCaption( GetText( TextId.PENNANT_DAY ), UIDrumrollWindow.Pos2nd );

						break;
						
					case Zentenix.Pennant.DrumrollDataType.Category:
						
						drumrollWindowCollection.decideButton.isEnabled = true;
						drumWindow.SetActiveDrum( UIDrumrollWindow.Pos2nd, true );
						drumWindow.GrayMaskActive = false;
						
						break;
						
					case Zentenix.Pennant.DrumrollDataType.Sort:
						
						drumrollWindowCollection.decideButton.isEnabled = true;
						
						break;
						
					case Zentenix.Pennant.DrumrollDataType.Split:
						
						drumrollWindowCollection.decideButton.isEnabled = true;
						break;
				}

				// After filling, the drums are aimed at the ids stored on the header labels'
				// UIElementID components.
				if(DrumDataType == Pennant.DrumrollDataType.Team)
				{
					this.drumrollLeftCenterId = selectedLeagueId;

					if(pennantTeamList.Count != 0)
					{
						// A NullReferenceException while reading the header ids is swallowed, and
						// the drums then keep their default position.
						try {
							this.drumWindow.SetTarget( int.Parse( headerCollection.leagueNameLabel.GetComponent<UIElementID>().ID ), UIDrumrollWindow.Pos1st );
							this.drumWindow.SetTarget( int.Parse( headerCollection.teamNameLabel.GetComponent<UIElementID>().ID ), UIDrumrollWindow.Pos2nd );
						} catch(NullReferenceException) {
						}
					}

				}
				else if(DrumDataType == Pennant.DrumrollDataType.Date)
				{
					// The left drum is aimed at the header season first. drumrollLeftCenterId is
					// then read back from the drum, so it reflects the entry that was actually
					// found.
					this.drumWindow.SetTarget( int.Parse( headerCollection.seasonLabel.GetComponent<UIElementID>().ID ), UIDrumrollWindow.Pos1st );
					this.drumrollLeftCenterId = this.drumWindow.GetSelectedID( UIDrumrollWindow.Pos1st );

					switch(this.PSceneType)
					{
					// Schedule aims the day drum by the element id, while the ranking and result
					// scenes aim it by the label text. Other scenes leave the day drum at its
					// default position.
					case Zentenix.Pennant.PennantSceneType.Schedule:
						this.drumWindow.SetTarget( int.Parse(headerCollection.pennantLabel.GetComponent<UIElementID>().ID),UIDrumrollWindow.Pos2nd);
						break;
					case Zentenix.Pennant.PennantSceneType.Ranking:
					case Zentenix.Pennant.PennantSceneType.TeamResult:
					case Zentenix.Pennant.PennantSceneType.PlayerResult:
						this.drumWindow.SetTarget( headerCollection.pennantLabel.GetComponent<UILabel>().text,UIDrumrollWindow.Pos2nd);
						break;
					}

				    // When the day drum settles, OnChangeEnableDrumrollDecideButton runs.
				    this.drumWindow.GetCenterOnChild( UIDrumrollWindow.Pos2nd ).onFinished = OnChangeEnableDrumrollDecideButton;
				}
							                      
				// Assigned rather than added, so each assignment replaces the previous handler.
				// Settling the left drum triggers OnShowDrumrollRightList.
				drumWindow.GetCenterOnChild( UIDrumrollWindow.Pos1st ).onFinished = OnShowDrumrollRightList;
			}
		}
		
		/// <summary>
		/// Storing a back type chooses the pair of panels used by the back-button animation. It
		/// then moves DateShowType to the matching view, which in turn clears the cache and updates
		/// the header. NormalDate changes nothing beyond the stored value.
		/// </summary>
		private Zentenix.Pennant.BackButtonType BackType
		{
			get { return backButtonType; }
			set
			{
				backButtonType = value;
				
				switch( value )
				{
				case Zentenix.Pennant.BackButtonType.NormalRace:
					SetBackButtonAnimationType( scoreBoardCollection.ParentPanel, scheduleWindowCollection.pennantSchedule );
					DateShowType = Zentenix.Pennant.CurrentDateShowType.NormalRace;
					break;
					
				case Zentenix.Pennant.BackButtonType.NormalDate:
					//Nothing
					break;
					
				case Zentenix.Pennant.BackButtonType.CTournament:
					SetBackButtonAnimationType( scheduleWindowCollection.CTResult, scheduleWindowCollection.CTTournament );
					// A tournament back type keeps CTGameList if that is the current view, so
					// returning from a game list is not turned into the bracket view.
					if( DateShowType != Zentenix.Pennant.CurrentDateShowType.CTGameList )
					{
						DateShowType = Zentenix.Pennant.CurrentDateShowType.CTournament;
					}
					break;
					
				case Zentenix.Pennant.BackButtonType.CTDate:
					SetBackButtonAnimationType( scoreBoardCollection.ParentPanel, scheduleWindowCollection.CTSchedule );
					DateShowType = Zentenix.Pennant.CurrentDateShowType.CTDate;
					break;
					
				case Zentenix.Pennant.BackButtonType.CTGameList:
					SetBackButtonAnimationType( scoreBoardCollection.ParentPanel, scheduleWindowCollection.CTResult );
					DateShowType = Zentenix.Pennant.CurrentDateShowType.CTGameList;
					break;
					
				case Zentenix.Pennant.BackButtonType.ChampionSeries:
					SetBackButtonAnimationType( scoreBoardCollection.ParentPanel, scheduleWindowCollection.championSeries );
					DateShowType = Zentenix.Pennant.CurrentDateShowType.ChampionSeries;
					break;

				case Zentenix.Pennant.BackButtonType.FriendlyMatchList:
					SetBackButtonAnimationType( scoreBoardCollection.ParentPanel, scheduleWindowCollection.testMatchSchedule );
					DateShowType = Zentenix.Pennant.CurrentDateShowType.FriendlyMatchList;
					break;
				}
			}
		}
		
		/// <summary>
		/// The cache is cleared only on an actual change. The header and buttons are updated on
		/// every assignment.
		/// </summary>
		private Zentenix.Pennant.CurrentDateShowType DateShowType
		{
			get { return dateShowType; }
			set
			{
				if(dateShowType != value)
				{
					//cacheをクリアする
					cacheCollection.ClearCache();
				}
				dateShowType = value;

				// Climax date, Climax game list and Champion Series views disable team changing
				// and show the league gray window.
				if( value == Zentenix.Pennant.CurrentDateShowType.CTDate ||  value == Zentenix.Pennant.CurrentDateShowType.CTGameList || value == Zentenix.Pennant.CurrentDateShowType.ChampionSeries )
				{
					headerCollection.teamChangeButton.isEnabled = false;
					headerCollection.headerLeagueGrayWindow.SetActive( true );
					NGUITools.SetActive( this.GameIdScoreBoardButton.gameObject, false);
				}
				else
				{
					headerCollection.teamChangeButton.isEnabled = true;
					headerCollection.headerLeagueGrayWindow.SetActive( false );
				}
				
				// This decides the final visibility of the game-id button and overrides the hide
				// above. The button shows only when preview matches are active and the view is
				// NormalRace.
				if(MonoBehaviourSingleton<SystemSetting>.Instance.isPreviewMatchActive)
				{
					NGUITools.SetActive( this.GameIdScoreBoardButton.gameObject, (value == Zentenix.Pennant.CurrentDateShowType.NormalRace) ? true : false );
				}
				else
				{
					NGUITools.SetActive( this.GameIdScoreBoardButton.gameObject, false);
				}
				
				switch( value )
				{
				case Zentenix.Pennant.CurrentDateShowType.NormalRace:
					headerCollection.headerTeamGrayWindow.SetActive( false );
					SetScoreBoardButtonAnimationType( scheduleWindowCollection.pennantSchedule );
					break;
					
				// CTournament grays the team header but keeps the current score board button
				// animation. The default case leaves both untouched.
				case Zentenix.Pennant.CurrentDateShowType.CTournament:
					headerCollection.headerTeamGrayWindow.SetActive( true );
					break;
					
				case Zentenix.Pennant.CurrentDateShowType.CTDate:
					SetScoreBoardButtonAnimationType( scheduleWindowCollection.CTSchedule );
					headerCollection.headerTeamGrayWindow.SetActive( true );
					break;
					
				case Zentenix.Pennant.CurrentDateShowType.CTGameList:
					SetScoreBoardButtonAnimationType( scheduleWindowCollection.CTResult );
					headerCollection.headerTeamGrayWindow.SetActive( true );
					break;
					
				case Zentenix.Pennant.CurrentDateShowType.ChampionSeries:
					headerCollection.headerTeamGrayWindow.SetActive( true );
					SetScoreBoardButtonAnimationType( scheduleWindowCollection.championSeries );
					break;

				case Zentenix.Pennant.CurrentDateShowType.FriendlyMatchList:
					headerCollection.headerTeamGrayWindow.SetActive( false );
					SetScoreBoardButtonAnimationType( scheduleWindowCollection.testMatchSchedule );
					break;
					
				default:
					break;
				}			

				// Every view other than NormalRace clears both the pennant rank and the
				// inter-league rank displays.
				if(value != Zentenix.Pennant.CurrentDateShowType.NormalRace)
				{
					this.UnknownCollection.PennantRank.DeleteRanking();
					this.UnknownCollection.InterLeagueRank.DeleteRanking();
				}
			}
		}
		#endregion
	}
}
