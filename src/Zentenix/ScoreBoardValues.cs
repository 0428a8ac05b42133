/*
 * Runs a baseball results scoreboard. SetViewData is called once for each batting side with a
 * ScoreBoardTeamInfo. It fills that side's names, records, pitcher lines, home-run and relay text,
 * and links each inning cell's tween so that finishing one cell shows its digest and then reveals
 * the next cell. ShowScores starts that chain. The last home cell, or an EndMark, fires
 * StartResultEffect, which colors the run totals and plays a win, lose, draw or victory effect;
 * SetMoveLabelObjects then starts the scrolling records, releases the input guard and raises
 * onPlayEndScoreboard. Inning-detail data is fetched on demand for each battle type, cached per
 * game id and decoded by GetGameSceneData, and DigestDataCreate and PotentialDataCreate read the
 * same data. State passes between these steps through fields: the chosen layout bp, per-side
 * indexes and totals, the winner and loser ids, and text wildcards that are set just before each
 * GetText call.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Result;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// Component that holds every scoreboard widget reference as serialized fields. The nested
	/// serializable classes group those references by batting side, by inning-count layout or by
	/// header panel.
	/// </summary>
	public class ScoreBoardValues : MonoBehaviourExtends
	{
		//※ 0 は視聴側、 1 がホーム側 の表記揺れが数箇所あります。
		[System.Serializable]
		public class TargetValues
		{
			/// <summary>
			/// Widgets for one batting side. firstTargetValues takes the first-batting (visitor)
			/// data and secondTargetValues the second-batting (home) data, chosen in SetViewData by
			/// BattingType.
			/// </summary>
			public PropertyReference TotalResult;
			public PropertyReference OwnerName;
			public PropertyReference TeamName;
			public UISprite Logo;
			/// <summary>
			/// NonSerialized, so Unity neither saves nor assigns this field from the scene; it
			/// stays null unless code sets it.
			/// </summary>
			[System.NonSerialized]
			public UITexture TeamLogoTexture;
			public UILabel RankingLabel;
			public UISprite RankingSprite;
			public BattingType battingType;
			/// <summary>
			/// Filled from TextParameter20, 21 and 68, which hold the season totals; TotalResult
			/// uses the same wildcards after they are overwritten with this game's win, lose and
			/// draw values.
			/// </summary>
			public PropertyReference TotalCompetition;
			public PropertyReference WinningPitcherData;
			public PropertyReference SavePitcherData;
			public PropertyReference LosePitcherData;
			/// <summary>
			/// SetViewData adds one record-request EventDelegate to this button's onClick, picked
			/// by the parent worker's battle type.
			/// </summary>
			public UIButton FirstLastResultButton;
			public UILabel HomerunPlayer;
			public UISprite HomerunTeamLogo;
			public GameObject HomerunOwnColor;
			public UILabel PitcherRelay;
			public UISprite RelayTeamLogo;
			public GameObject RelayOwnColor;
			/// <summary>
			/// PotentialDataCreate shows this only when the side's count of players whose potential
			/// actuated is above zero, and writes that count into PotentialCountLabel.
			/// </summary>
			public GameObject PotentialIconObject;
			public UILabel PotentialCountLabel;
		}

		[System.Serializable]
		public class CommonTargetValues
		{
			/// <summary>
			/// Widgets shared by both sides: spectators, income, game id, scrolling record rows and
			/// the inning-detail popup.
			/// </summary>
			public PropertyReference Spectator;
			public PropertyReference Income;
			public GameObject IncomeCaption;
			public GameObject GameIdObject;
			public PropertyReference GameId;
			/// <summary>
			/// Each entry needs a UIPanel, and its first child needs a UILabel and TweenPosition
			/// components. SetMoveLabelObjects scrolls that label only when it is wider than the
			/// panel.
			/// </summary>
			public List<GameObject> MoveRecordValues;
			/// <summary>
			/// Inning-detail popup. initializeScoreButtons sets its browse callback, and
			/// GetGameSceneData rewires its browse and close buttons.
			/// </summary>
			public InningDetailsValues InningDetails;
		}

		[System.Serializable]
		public class ScoreboardBasePattern
		{
			/// <summary>
			/// One of four layouts, picked by inning count in SetScoreViewData and stored in bp;
			/// every later score update goes through the chosen one.
			/// </summary>
			public GameObject ParentObject;
			// 周数表示部
			public PropertyReference Season;
			public PropertyReference Pennant;
			public PropertyReference GameCount;
			// ファームのスコア部分
			public ScoreValues FirstScoreValues;
			/// <summary>
			/// FirstScoreValues is the visitor row and SecondScoreValues the home row.
			/// SetScoreViewData swaps the local names so that the row being written is always the
			/// one for the side passed in.
			/// </summary>
			public ScoreValues SecondScoreValues;
			// スコア部分オブジェクト
			public GameObject ScoresParent;

			// スコアクリック用のボタン
			public List<UIButton> scoreButtons;
		}

		[System.Serializable]
		public class ScoreValues
		{
			/// <summary>
			/// One cell per inning. SetScoreViewData indexes this list with bi.scores, so it needs
			/// at least as many cells as that list, and each cell needs both a UITweener and a
			/// TweenAlpha.
			/// </summary>
			public List<PropertyReference> Scores;
			/// <summary>
			/// Shown in place of a cell whose score is -1. Its tween then calls StartResultEffect.
			/// </summary>
			public GameObject EndMark;
			/// <summary>
			/// Running total that starts at "0" and is raised one inning per UpdateAllHitsAndError
			/// call.
			/// </summary>
			public UILabel RunsScore;
			public UILabel RunsAgainst;
			/// <summary>
			/// AllHits and RunsAgainst are read back with int.Parse on each update, so their text
			/// has to stay a plain integer.
			/// </summary>
			public UILabel AllHits;
			public GameObject ResultMessageWin;
			/// <summary>
			/// Must carry a UILabel; it is shown with the streak count only from three straight
			/// wins upward.
			/// </summary>
			public GameObject WinSuccessiveCount;
			public GameObject WinSuccessiveLabel;
			public GameObject ResultMessageLose;
			public GameObject ResultMessageDraw;
			/// <summary>
			/// Holds the final run total at once, while RunsScore counts up to it inning by inning.
			/// </summary>
			public PropertyReference ResultScore;
			// 目に掛かっている大文字ラベル
			public UILabel TopicLabel;
			// チームロゴ
			public UISprite TeamLogo;
			[System.NonSerialized]
			public UITexture TeamLogoTexture;
			/// <summary>
			/// Highlight that is switched on only for the user's own side; other rows have it
			/// switched off in SetScoreViewData.
			/// </summary>
			public PropertyReference TeamLogoHighlight;
		}

		[System.Serializable]
		public class TeamInformationObjects
		{
			/// <summary>
			/// Header panel filled by CreateTeamInfo. UpColor, DownColor and NormalColor tint rank
			/// labels according to CreateRanking's up, down or unchanged result.
			/// </summary>
			public UILabel AudienceLabel;
			public GameObject AudienceObject;
			public Color UpColor;
			public Color DownColor;
			public Color NormalColor;
			/// <summary>
			/// Filled by SetTeamInfo with the game's result already removed from the season totals.
			/// </summary>
			public TeamInformationValue VisitorTeamValue;
			public TeamInformationValue HomeTeamValue;
		}

		[System.Serializable]
		public class TeamInformationValue
		{
			public UILabel TeamNameLabel;
			public UILabel OwnerNameLabel;
			public UISprite TeamLogo;
			public GameObject RankingObject;
			public UILabel RankingLabel;
			public UISprite RankSprite;
			public UILabel ResultLabel;
		}


		/// <summary>
		/// The per-side pitcher fields on these targets are used only when all three class-level
		/// pitcher references below are unassigned.
		/// </summary>
		public TargetValues firstTargetValues; // チーム情報やイニング別スコアを埋め込む先
		public TargetValues secondTargetValues;

		// 勝、敗、セーブ投手ブロック
		public PropertyReference WinningPitcherData;
		public UISprite WinningTeamLogo;
		/// <summary>
		/// The win, save and lose own-color markers are switched on only when that pitcher's team
		/// is the user's team.
		/// </summary>
		public GameObject WinningOwnColor;
		public PropertyReference SavePitcherData;
		public UISprite SaveTeamLogo;
		public GameObject SaveOwnColor;
		public PropertyReference LosePitcherData;
		public UISprite LoseTeamLogo;
		public GameObject LoseOwnColor;

		public CommonTargetValues commonTargetValues;
		public TeamInformationObjects TeamInfoObjects;

		// イニング表示数別スコアボードパターン
		public ScoreboardBasePattern scoreboardPatternOne;   // 9イニング
		public ScoreboardBasePattern scoreboardPatternTwo;	 // 10イニング
		public ScoreboardBasePattern scoreboardPatternThree; // 11イニング
		public ScoreboardBasePattern scoreboardPatternFour;  // 12イニング
		public UIButton FirstRecordButton;
		public UIButton SecondRecordButton;

		/// <summary>
		/// StartResultEffect gives winColor to the higher run total and nomalColor to the other
		/// one; on a tie both get nomalColor.
		/// </summary>
		public Color winColor;
		public Color nomalColor;

		/// <summary>
		/// Prefab tweens used as defaults when a record label has no TweenPosition in the matching
		/// group.
		/// </summary>
		public TweenPosition onceTweenPositionPrefab;
		public TweenPosition loopTweenPositionPrefab;
		public TweenPosition moveLabelParent;
		/// <summary>
		/// Seconds of scroll per pixel. A label 405 wide gets a one-shot target x of -400 and a
		/// duration of 400 × 0.036 = 14.4 s.
		/// </summary>
		public float moveLabelSpeed = 0.036f;

		/// <summary>
		/// Raised as the last step of SetMoveLabelObjects, after effects, record scrolling and the
		/// input-guard release.
		/// </summary>
		public event System.EventHandler onPlayEndScoreboard;

		public ResultIncomeConfirmPanel IncomePanel;
		public UIButton IncomePanelButton;

		// 得点エフェクト
		public GameObject EffectWin;
		public GameObject EffectVictory;
		public GameObject EffectLose;
		public GameObject EffectDraw;
		public GameObject MedalCaptionObject;
		public UILabel MedalCount;
		public UILabel MedalDetail;

		/// <summary>
		/// For each object, the tweens whose tweenGroup equals the current layout's cell count are
		/// played by SetSlideObject and jumped to their end by the skip button.
		/// </summary>
		public List<GameObject> SlideObjects;
		/// <summary>
		/// Tweens in tweenGroup 15 under these objects are restarted by SetShiftObject.
		/// </summary>
		public List<GameObject> ShiftObjects;

		public List<UIWidget> WinTeamLogoList;
		public List<UIWidget> LoseTeamlogoList;
		public List<UIWidget> VisitorTeamLogoList;
		public List<UIWidget> HomeTeamLogoList;

		/// <summary>
		/// Indexed by digest inning minus one, so each list needs an entry for the highest inning
		/// that has a digest.
		/// </summary>
		public List<GameObject> VisitorScoreEffects;
		public List<GameObject> HomeScoreEffects;

		/// <summary>
		/// Raised to depth 1000000 while the cells animate; StartResultEffect puts back the depth
		/// saved in Start.
		/// </summary>
		public UIPanel SkipButtonObject;
		public UIButton SkipButton;

		public UILabel DigestVisitorLabel;
		public UILabel DigestHomeLabel;

		//allStarsシーン用
		public EventDelegate OnGameBrowseSelected = null;
		/// <summary>
		/// When set, result messages and the result effect need ScoreBoardWorker.NextScore, and
		/// SetMoveLabelObjects does not call the scene workers' EndScoreBoard.
		/// </summary>
		public bool GameSceneFlag = false;
		public int LeagueRank;
		public bool InterLeague;
		/// <summary>
		/// Name of the last clicked score button; OpenInningScene looks it up in
		/// InningDetailsValues.ButtonNameDict to get the inning and the side.
		/// </summary>
		private string InningButtonName = string.Empty;
		/// <summary>
		/// Scene responses keyed by game id. SetViewData replaces it with the caller's dictionary
		/// instance, so responses that the handlers add later also appear in the caller's
		/// dictionary.
		/// </summary>
		private Dictionary<long , GetBaseballSceneInfo.Response> GameSceneacheDictionary = new Dictionary<long, GetBaseballSceneInfo.Response>();
		/// <summary>
		/// While true, the GvG response handler and GetGameSceneData replace the received scene
		/// bytes with the resource at DebugInningDetailFilePath whenever Resources.Load finds it.
		/// </summary>
		private readonly bool DebugInningDetailFromFile = true;
		private readonly string DebugInningDetailFilePath = "TestData/scene_data-130";
		// on/offの切り替えで使用
		private Zentenix.Define.CommonDefine.GameBattleType battleType;

		// 表示計算用
		private readonly float scoreDelay = 0.075f;
		/// <summary>
		/// Each score-cell tween gets scoreDelay as its delay and scoreDuration as its duration;
		/// SetSlideObject also uses scoreDelay to time the slides.
		/// </summary>
		private readonly float scoreDuration = 0.01f;
		/// <summary>
		/// Pause after each digest line once a half has shown its first line, and the extra delay
		/// per digest entry added to the slide tweens.
		/// </summary>
		private readonly float digestWait = 0.5f;

		/// <summary>
		/// Digest entries for top and bottom halves, filled by DigestDataCreate. Each entry's
		/// inning is 1-based, like the inning that FinishInning receives.
		/// </summary>
		private List<ScoreBoardInningDetailUtility.DigestData> TopDigestDataList = new List<ScoreBoardInningDetailUtility.DigestData>();
		private List<ScoreBoardInningDetailUtility.DigestData> BottomDigestDataList = new List<ScoreBoardInningDetailUtility.DigestData>();

		/// <summary>
		/// Running run totals, set to zero in SetScoreViewData and raised by the
		/// UpdateAllHitsAndError methods.
		/// </summary>
		private int runsScoreFirst;
		private int runsScoreSecond;

		/// <summary>
		/// The first wait of each half starts at 0.25 s. After that half shows a digest line, its
		/// wait becomes digestWait, and nothing in this class sets it back.
		/// </summary>
		private float firstDigestWait = 0.25f;
		private float secondDigestWait = 0.25f;

		/// <summary>
		/// Index of the next inning to add in UpdateAllHitsAndErrorFirst or Second;
		/// SetScoreViewData resets it to zero.
		/// </summary>
		private int inningIndexFirst;
		private int inningIndexSecond;

		/// <summary>
		/// These lists are the same objects as bi.scores, bi.inningHits and bi.inningErrors from
		/// SetViewData, not copies.
		/// </summary>
		private List<int> inningScoreFirst;
		private List<int> inningScoreSecond;

		private List<InningInfo> inningHitsFirst;
		private List<InningInfo> inningErrorsFirst;

		private List<InningInfo> inningHitsSecond;
		private List<InningInfo> inningErrorsSecond;

		/// <summary>
		/// Layout chosen by SetScoreViewData. It stays null until then, and the
		/// UpdateAllHitsAndError methods return at once while it is null.
		/// </summary>
		private ScoreBoardValues.ScoreboardBasePattern bp;

		private int homeScore;
		/// <summary>
		/// Final totals taken from bi.runsScore for each side; StartResultEffect and the goodbye
		/// check compare them.
		/// </summary>
		private int visitorScore;
		/// <summary>
		/// Index of the home side's last inning, set by ShowScores as inningScoreSecond.Count - 1.
		/// </summary>
		private int totalInning;

		private ScoreBoardTeamInfo currentInfo;
		private BaseballSceneData sceneData;
		private GetBaseballSceneInfo.Response baseballSceneInfoResponce = null;

		//データの保存用
		public bool UserGame;	//良くわからんフラグ　ユーザーゲーム？
		/// <summary>
		/// Set from the side whose message is Win or Lose; a draw sets both to 0. SetResultEffect
		/// and CreateTeamInfo read them.
		/// </summary>
		private long WinTeamId;	//試合結果用
		private long LoseTeamId;	//試合結果用
		private int WinTeamLogoId;
		private int LoseTeamLogoId;
		/// <summary>
		/// CreateTeamInfo sets all four; SetViewData also sets the two ids. showInningDetailWindow
		/// and the scene requests use them to pick the offense and defense sides.
		/// </summary>
		private long HomeTeamId;	//イニング情報用
		private long VisitorTeamId;	//イニング情報用
		private int HomeTeamLogo;	//イニング情報用
		private int VisitorTeamLogo;	//イニング情報用
		/// <summary>
		/// Skip-panel depth saved in Start and restored in StartResultEffect; SetMoveLabelObjects
		/// then sets it to 0.
		/// </summary>
		private int originalDepth;
		public int VisitorMagicNumber;//マジックナンバー用
		public int HomeMagicNumber;//マジックナンバー用
		/// <summary>
		/// Topic code from GetScoreboardInfo. A value of 1 with EffectVictory assigned plays the
		/// victory effect; 0 and 5 show no topic label; other keys of GameTopicDictionary pick the
		/// topic text.
		/// </summary>
		public int GameInformation;
		/// <summary>
		/// Set by CreateTeamInfo when any score entry has a negative num1 or num2. It makes the
		/// visitor's last cell reveal the home EndMark instead of the home cell.
		/// </summary>
		public bool goodbye;	// グッドバイ表示

		/// <summary>
		/// Set by SetMoveLabelObjects; PointAnimation waits for it before counting up the income.
		/// </summary>
		private bool digestFinish;
		/// <summary>
		/// Set by the skip button. It stops SetResultEffect from playing the win, lose or draw
		/// effect.
		/// </summary>
		private bool SkipUsed;

		/// <summary>
		/// Parsed from the home side's commonData.point and counted up by VisibleGetPoint.
		/// </summary>
		private int gameIncome;	// メダル獲得量
		/// <summary>
		/// Total digest entries for the game; SetSlideObject adds digestWait for each one.
		/// </summary>
		private int DigestCount;	// ダイジェスト演出

	    private bool exciteFlag;

		/// <summary>
		/// ResultEffects are every tween under the chosen effect and are all replayed.
		/// ReturnEffects are the effect root's own tweens, and the last of them signals that the
		/// effect is done.
		/// </summary>
		private UITweener[] ResultEffects;
		private UITweener[] ReturnEffects;

		private bool EventFlag;

		/// <summary>
		/// Raised by OpenInningScene just before the parent worker opens the inning scene.
		/// </summary>
		public AppUIEventHandler onOpenInningScene;

		public AppUIEventHandler onClickAdvice;


		private UIButton gameIdButton;
		private UILabel gameIdLabel;

		private UIButton adviceButton;
		private GameObject adviceIcon;

		/// <summary>
		/// Finds the optional game-id and advice buttons by child name and binds their click
		/// handlers. A missing child leaves the field null, and each later use checks for null.
		/// </summary>
		private void Awake()
		{
			base.Awake();
			GameObject gameIdObj = UnityExtention.FindChild(gameObject , "Button_GameID" , true);
			if(gameIdObj != null) {
				gameIdButton = gameIdObj.GetComponent<UIButton>();
				EventDelegate.Add(gameIdButton.onClick, OnClickGameIdButton);

				GameObject gameIdLabelObj = UnityExtention.FindChild(gameIdObj , "Label_Number" , true);
				if(gameIdLabelObj != null) {
					gameIdLabel = gameIdLabelObj.GetComponent<UILabel>();
					if(gameIdLabel != null) {
						gameIdLabel.text = string.Empty;
					}
				}
			}

			GameObject adviceObj = UnityExtention.FindChild(gameObject, "Button_Advice", true);
			if(adviceObj != null) {
				adviceButton = adviceObj.GetComponent<UIButton>();
				EventDelegate.Add(adviceButton.onClick, OnClickAdviceButton);
				adviceIcon = UnityExtention.FindChild(adviceObj, "Icon", true);
			}

		}

		/// <summary>
		/// Binds the skip button only when both the button and its panel are set, and saves the
		/// panel depth so StartResultEffect can restore it after SetScoreViewData raises it.
		/// </summary>
		private void Start()
		{
			if (SkipButton != null && SkipButtonObject != null)
			{
				EventDelegate.Add(SkipButton.onClick, OnClickSkipButton);
				if (SkipButtonObject != null)
				{
					originalDepth = SkipButtonObject.depth;
				}
			}

			// Digest labels start blank; CoFinishInning writes into them as each inning finishes.
			if (DigestHomeLabel != null)
			{
				DigestHomeLabel.text = string.Empty;
			}
			if (DigestVisitorLabel != null)
			{
				DigestVisitorLabel.text = string.Empty;
			}

		}

		/// <summary>
		/// Plays sound id 0 when a SeHandler exists; the score buttons and inning-scene opening
		/// play the same id.
		/// </summary>
		public void PlayClickSound()
		{
			if(SeHandler.Instance != null) 
			{
				//全体のボタン共通で再生しています
				SeHandler.Instance.Play(0);
			}
		}

		#region views
		/// <summary>
		/// Fills the class-level win, save and lose pitcher lines. Each line comes from setting
		/// TextParameter16 to 19 (name, wins, losses, saves) and then reading
		/// PENNANT_SCOREBOARD_PLAYERINFO_WC, so those wildcards must be set right before each
		/// GetText call. A draw clears the stored winner and loser and returns with all three lines
		/// empty. It runs once per side, so the second call rewrites the lines from the first.
		/// </summary>
		private void SetViewDataNew(ScoreBoardTeamInfo bi, bool isDreamMatchNpb)
		{
			//投手部分の設定
			this.WinningPitcherData.Set(string.Empty);
			this.LosePitcherData.Set(string.Empty);
			this.SavePitcherData.Set(string.Empty);

			// The medal caption is built only for the team in ApplicationModel.teamInfo.
			// Localization components on both labels are turned off before the formatted counts
			// are written into them.
			if (bi.teamId == MonoBehaviourSingleton <ApplicationModel>.Instance.teamInfo.teamId && MedalCaptionObject != null)
			{
				if (MedalCount.GetComponent<UILocalizeCustom>() != null)
				{
					MedalCount.GetComponent<UILocalizeCustom>().enabled = false;
				}
				if (MedalDetail.GetComponent<UILocalizeCustom>() != null)
				{
					MedalDetail.GetComponent<UILocalizeCustom>().enabled = false;
				}
				MedalCount.text = GetText(TextId.PENNANT_MEDAL_GET_COUNT_ALL,
					new Dictionary<TextWildCard, string>{ { TextWildCard.All_Medal_Count,(bi.pennantMedalNum + bi.platinumMedalNum).ToString() } });
				MedalDetail.text = GetText(TextId.PENNANT_MEDAL_GET_COUNT_DETAILS,
					new Dictionary<TextWildCard, string> { { TextWildCard.Preliminary_Medal_Count, bi.pennantMedalNum.ToString() },
						{ TextWildCard.Final_Medal_Count, bi.platinumMedalNum.ToString() } });

				// Shown only when the combined count is above zero and a ResultSceneWorker exists;
				// for example, 2 pennant medals and 1 platinum medal give a total of 3 and show
				// the caption.
				NGUITools.SetActive(MedalCaptionObject, bi.pennantMedalNum + bi.platinumMedalNum > 0 && SceneManager.FindWorker<ResultSceneWorker>() != null);
			}

			// Records this side as winner or loser, so after both sides' calls WinTeamId and
			// LoseTeamId are both known.
			if (bi.message == GameResultMessageType.Win)
			{
				WinTeamId = bi.teamId;
				WinTeamLogoId = bi.logo;
			}
			else if (bi.message == GameResultMessageType.Lose)
			{
				LoseTeamId = bi.teamId;
				LoseTeamLogoId = bi.logo;
			}
			else if (bi.message == GameResultMessageType.Draw)
			{
				WinTeamId = 0;
				LoseTeamId = 0;
				WinTeamLogoId = 0;
				LoseTeamLogoId = 0;
				return;
			}

			//投手情報設定
			SetWildCard(TextWildCard.TextParameter16 , bi.commonData.winPitcherName);
			SetWildCard(TextWildCard.TextParameter17 , bi.commonData.winPitcherWin.ToString());
			SetWildCard(TextWildCard.TextParameter18 , bi.commonData.winPitcherLose.ToString());
			SetWildCard(TextWildCard.TextParameter19 , bi.commonData.winPitcherSave.ToString());
			WinningPitcherData.Set(GetText(TextId.PENNANT_SCOREBOARD_PLAYERINFO_WC));

			// A save line is written only when a save pitcher name is present; otherwise the save
			// logo is hidden.
			if (bi.commonData.savePitcherName != string.Empty)
			{
				SetWildCard(TextWildCard.TextParameter16 , bi.commonData.savePitcherName);
				SetWildCard(TextWildCard.TextParameter17 , bi.commonData.savePitcherWin.ToString());
				SetWildCard(TextWildCard.TextParameter18 , bi.commonData.savePitcherLose.ToString());
				SetWildCard(TextWildCard.TextParameter19 , bi.commonData.savePitcherSave.ToString());
				SavePitcherData.Set(GetText(TextId.PENNANT_SCOREBOARD_PLAYERINFO_WC));

				if(WinTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId){
					NGUITools.SetActive(this.SaveOwnColor , true);
				}

				// The save logo uses the winning team's id and logo because the save pitcher is on
				// the winning side.
				if (WinTeamId != 0 && SaveTeamLogo != null)
				{
					NGUITools.SetActive(SaveTeamLogo.gameObject , true);
					CreateNPCTeamLogo(SaveTeamLogo , WinTeamId , WinTeamLogoId, isDreamMatchNpb);
				}
				else if (SaveTeamLogo != null)
				{
					NGUITools.SetActive(SaveTeamLogo.gameObject , false);
				}
			}
			else if (SaveTeamLogo != null)
			{
				NGUITools.SetActive(SaveTeamLogo.gameObject , false);
			}

			SetWildCard(TextWildCard.TextParameter16 , bi.commonData.losePitcherName);
			SetWildCard(TextWildCard.TextParameter17 , bi.commonData.losePitcherWin.ToString());
			SetWildCard(TextWildCard.TextParameter18 , bi.commonData.losePitcherLose.ToString());
			SetWildCard(TextWildCard.TextParameter19 , bi.commonData.losePitcherSave.ToString());
			LosePitcherData.Set(GetText(TextId.PENNANT_SCOREBOARD_PLAYERINFO_WC));

		}

		/// <summary>
		/// Entry point, called once with each side's data. First batting fills firstTargetValues
		/// and VisitorTeamId; second batting fills secondTargetValues, HomeTeamId, spectators and
		/// income; any other BattingType returns after the shared setup. Next, the chosen target
		/// gets name, owner, record, logo, rank and owner link. SetScoreViewData then builds and
		/// links the inning cells, and OnGameBrowseSelected is bound if it is still null.
		/// </summary>
		public void SetViewData(ScoreBoardTeamInfo bi , long teamId , Dictionary<long , GetBaseballSceneInfo.Response> dictionary , int teamRank , Zentenix.Define.CommonDefine.GameBattleType battleType)
		{
			// Uses the caller's dictionary as the scene cache, so responses fetched here are
			// shared with the caller.
			GameSceneacheDictionary = dictionary;
			// ローカルコピー
			currentInfo = bi;


			// GameID付加
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)	NGUITools.SetActive(commonTargetValues.GameIdObject, false);
			else	commonTargetValues.GameId.Set(string.Empty);

			if(gameIdButton != null) {
				gameIdButton.gameObject.SetActive(!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial);
			}
			if(gameIdLabel != null && !MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				gameIdLabel.text = bi.gameId.ToString();
			}

			this.battleType = battleType;

			// The income button is disabled for matchType 0 or the tutorial, and hidden for
			// tournament and GvG battles.
			if (bi.commonData.matchType == 0 || MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)	IncomePanelButton.isEnabled = false;
			if (battleType == CommonDefine.GameBattleType.TOURNAMENT || battleType == CommonDefine.GameBattleType.EVENT_GVG) NGUITools.SetActive(IncomePanelButton.gameObject, false);
			TargetValues target;
			bool enableNpcData = false;

			bool isDreamMatchNpb = false;
			// The parent ScoreBoardWorker supplies the battle type. Without it the record buttons
			// get no handlers and isDreamMatchNpb stays false.
			ScoreBoardWorker sbw = GetComponentInParent<ScoreBoardWorker>();
			if (sbw != null)
			{
				// True only in an EXCITE dream match where this side is flagged as NPC (NpcVisitor
				// for first batting, NpcHome for second). It makes CreateNPCTeamLogo use NPB
				// sprites.
				isDreamMatchNpb = sbw.BattleType == CommonDefine.GameBattleType.EXCITE && sbw.isDreamMatch && 
					((bi.battingType == BattingType.First && ScoreBoardWorker.NpcVisitor) ||
					(bi.battingType == BattingType.Second && ScoreBoardWorker.NpcHome));
			}
			if (bi.battingType == BattingType.First)
			{
				this.VisitorTeamId = bi.teamId;

				target = firstTargetValues;

				// The season totals go into TextParameter20, 21 and 68 for TotalCompetition; the
				// same wildcards are overwritten with this game's values before TotalResult is set
				// below.
				SetWildCard(TextWildCard.TextParameter20 , bi.totalWin);
				SetWildCard(TextWildCard.TextParameter21 , bi.totalLose);
				SetWildCard(TextWildCard.TextParameter68 , bi.totalDraw);
				firstTargetValues.TotalCompetition.Set(GetText(TextId.PENNANT_SCOREBOARD_CONPETITION_WC));

				// The per-side pitcher fields are used only when all three class-level pitcher
				// references are unassigned; otherwise SetViewDataNew fills the class-level block.
				if (this.WinningPitcherData == null && this.LosePitcherData == null && this.SavePitcherData == null)
				{
					//勝負投手の初期化
					firstTargetValues.WinningPitcherData.Set(string.Empty);
					firstTargetValues.LosePitcherData.Set(string.Empty);
					firstTargetValues.SavePitcherData.Set(string.Empty);

					// 投手成績判定
					if (bi.message == GameResultMessageType.Win)
					{
						firstTargetValues.LosePitcherData.Set(string.Empty);

						SetWildCard(TextWildCard.TextParameter16 , bi.commonData.winPitcherName);
						SetWildCard(TextWildCard.TextParameter17 , bi.commonData.winPitcherWin.ToString());
						SetWildCard(TextWildCard.TextParameter18 , bi.commonData.winPitcherLose.ToString());
						SetWildCard(TextWildCard.TextParameter19 , bi.commonData.winPitcherSave.ToString());
						firstTargetValues.WinningPitcherData.Set(GetText(TextId.PENNANT_SCOREBOARD_PLAYERINFO_WC));

						if (bi.commonData.savePitcherName != string.Empty)
						{
							SetWildCard(TextWildCard.TextParameter16 , bi.commonData.savePitcherName);
							SetWildCard(TextWildCard.TextParameter17 , bi.commonData.savePitcherWin.ToString());
							SetWildCard(TextWildCard.TextParameter18 , bi.commonData.savePitcherLose.ToString());
							SetWildCard(TextWildCard.TextParameter19 , bi.commonData.savePitcherSave.ToString());
							firstTargetValues.SavePitcherData.Set(GetText(TextId.PENNANT_SCOREBOARD_PLAYERINFO_WC));
						}
					}
					else if (bi.message == GameResultMessageType.Lose)
					{
						firstTargetValues.WinningPitcherData.Set(string.Empty);

						SetWildCard(TextWildCard.TextParameter16 , bi.commonData.losePitcherName);
						SetWildCard(TextWildCard.TextParameter17 , bi.commonData.losePitcherWin.ToString());
						SetWildCard(TextWildCard.TextParameter18 , bi.commonData.losePitcherLose.ToString());
						SetWildCard(TextWildCard.TextParameter19 , bi.commonData.losePitcherSave.ToString());
						firstTargetValues.LosePitcherData.Set(GetText(TextId.PENNANT_SCOREBOARD_PLAYERINFO_WC));
					}
					else if (bi.message == GameResultMessageType.Draw)
					{
						firstTargetValues.WinningPitcherData.Set(string.Empty);
						firstTargetValues.LosePitcherData.Set(string.Empty);
					}
				}else{
					SetViewDataNew(bi, isDreamMatchNpb);
				}

				// Home-run text is written first, then the logo and own-color markers beside it.
				SetHomeRunPlayersName(bi.homerunPlayers , firstTargetValues.HomerunPlayer);

				if (firstTargetValues.HomerunTeamLogo != null)
				{
					CreateNPCTeamLogo(firstTargetValues.HomerunTeamLogo , bi.teamId , bi.logo, isDreamMatchNpb);
				}

				// Relay names are joined with the COMM_ARROW_RIGHT text between them, so pitchers
				// A, B and C give A, arrow, B, arrow, C.
				firstTargetValues.PitcherRelay.text = string.Empty;
				for (var i = 0; i < bi.pitcherRelays.Count; i++)
				{
					if (i != 0)
						firstTargetValues.PitcherRelay.text += GetText(TextId.COMM_ARROW_RIGHT);

					firstTargetValues.PitcherRelay.text += bi.pitcherRelays[i].name;
				}

				// The own-color markers are turned on only for the user's team.
				if (bi.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId)
				{
					NGUITools.SetActive(firstTargetValues.HomerunOwnColor , true);
					NGUITools.SetActive(firstTargetValues.RelayOwnColor , true);
				}

				if (firstTargetValues.RelayTeamLogo != null)
				{
					CreateNPCTeamLogo(firstTargetValues.RelayTeamLogo , bi.teamId , bi.logo, isDreamMatchNpb);
				}

				// Kept for UpdateAllHitsAndErrorFirst, which reads one inning from these lists per
				// call.
				inningHitsFirst = bi.inningHits;
				inningErrorsFirst = bi.inningErrors;
				inningScoreFirst = bi.scores;

				if (sbw != null)
				{
					// One delegate is built for each record request, each carrying this side as
					// its parameter. The battle type decides which one is added: EXCITE uses the
					// dream-match or excite record, TOURNAMENT and EVENT_GVG have their own, and
					// any other type uses first/last results.
					EventDelegate ed = new EventDelegate(sbw , "RequestGetFirstLastResults");
					ed.parameters[0].value = BattingType.First;

					EventDelegate ed2 = new EventDelegate(sbw , "RequestGetExciteMatchRecord");
					ed2.parameters[0].value = BattingType.First;

					EventDelegate ed3 = new EventDelegate(sbw , "RequestGetDreamMatchRecord");
					ed3.parameters[0].value = BattingType.First;

					EventDelegate ed4 = new EventDelegate (sbw, "RequestGetTournamentRecord");
					ed4.parameters [0].value = BattingType.First;

					EventDelegate ed5 = new EventDelegate(sbw , "RequestGetGvgGameRecord");
					ed5.parameters[0].value = BattingType.First;

					if(sbw.BattleType == CommonDefine.GameBattleType.EXCITE){
						if (sbw.isDreamMatch) {
							firstTargetValues.FirstLastResultButton.onClick.Add(ed3); 
						} else {
							firstTargetValues.FirstLastResultButton.onClick.Add(ed2);
						}
					} else if (sbw.BattleType == CommonDefine.GameBattleType.TOURNAMENT) {						
						firstTargetValues.FirstLastResultButton.onClick.Add(ed4);
					} else if (sbw.BattleType == CommonDefine.GameBattleType.EVENT_GVG) {						
						firstTargetValues.FirstLastResultButton.onClick.Add(ed5);
					} else {
						firstTargetValues.FirstLastResultButton.onClick.Add(ed);
					}

					// EXCITE and EVENT_GVG hide the game id; exciteFlag is also passed to the
					// income panel.
					exciteFlag = sbw.BattleType == CommonDefine.GameBattleType.EXCITE || sbw.BattleType == CommonDefine.GameBattleType.EVENT_GVG;
					if(exciteFlag){
						NGUITools.SetActive(commonTargetValues.GameIdObject, false);
					}
					if(gameIdButton != null) {
						gameIdButton.gameObject.SetActive(!exciteFlag);
					}
				}

				// A static NPC flag for the visitor. When set, the owner link below is cleared
				// instead of set.
				enableNpcData = ScoreBoardWorker.NpcVisitor;
			}
			else if (bi.battingType == BattingType.Second)
			{
				target = secondTargetValues;

				this.HomeTeamId = bi.teamId;

				SetWildCard(TextWildCard.TextParameter20 , bi.totalWin);
				SetWildCard(TextWildCard.TextParameter21 , bi.totalLose);
				SetWildCard(TextWildCard.TextParameter68 , bi.totalDraw);
				secondTargetValues.TotalCompetition.Set(GetText(TextId.PENNANT_SCOREBOARD_CONPETITION_WC));
				SetWildCard(TextWildCard.TextParameter68 , bi.totalDraw);

				if (this.WinningPitcherData == null && this.LosePitcherData == null && this.SavePitcherData == null)
				{
					//勝負投手の初期化
					secondTargetValues.WinningPitcherData.Set(string.Empty);
					secondTargetValues.LosePitcherData.Set(string.Empty);
					secondTargetValues.SavePitcherData.Set(string.Empty);

					// 投手成績判定
					if (bi.message == GameResultMessageType.Win)
					{
						secondTargetValues.LosePitcherData.Set(string.Empty);

						SetWildCard(TextWildCard.TextParameter16 , bi.commonData.winPitcherName);
						SetWildCard(TextWildCard.TextParameter17 , bi.commonData.winPitcherWin.ToString());
						SetWildCard(TextWildCard.TextParameter18 , bi.commonData.winPitcherLose.ToString());
						SetWildCard(TextWildCard.TextParameter19 , bi.commonData.winPitcherSave.ToString());
						secondTargetValues.WinningPitcherData.Set(GetText(TextId.PENNANT_SCOREBOARD_PLAYERINFO_WC));

						if (bi.commonData.savePitcherName != string.Empty)
						{
							SetWildCard(TextWildCard.TextParameter16 , bi.commonData.savePitcherName);
							SetWildCard(TextWildCard.TextParameter17 , bi.commonData.savePitcherWin.ToString());
							SetWildCard(TextWildCard.TextParameter18 , bi.commonData.savePitcherLose.ToString());
							SetWildCard(TextWildCard.TextParameter19 , bi.commonData.savePitcherSave.ToString());
							secondTargetValues.SavePitcherData.Set(GetText(TextId.PENNANT_SCOREBOARD_PLAYERINFO_WC));
						}
					}
					else if (bi.message == GameResultMessageType.Lose)
					{
						secondTargetValues.WinningPitcherData.Set(string.Empty);

						SetWildCard(TextWildCard.TextParameter16 , bi.commonData.losePitcherName);
						SetWildCard(TextWildCard.TextParameter17 , bi.commonData.losePitcherWin.ToString());
						SetWildCard(TextWildCard.TextParameter18 , bi.commonData.losePitcherLose.ToString());
						SetWildCard(TextWildCard.TextParameter19 , bi.commonData.losePitcherSave.ToString());
						secondTargetValues.LosePitcherData.Set(GetText(TextId.PENNANT_SCOREBOARD_PLAYERINFO_WC));
					}
					else if (bi.message == GameResultMessageType.Draw)
					{
						secondTargetValues.WinningPitcherData.Set(string.Empty);
						secondTargetValues.LosePitcherData.Set(string.Empty);
					}
				}else{
					SetViewDataNew(bi, isDreamMatchNpb);
				}

				SetHomeRunPlayersName(bi.homerunPlayers , secondTargetValues.HomerunPlayer);

				if (secondTargetValues.HomerunTeamLogo != null)
				{
					CreateNPCTeamLogo(secondTargetValues.HomerunTeamLogo , bi.teamId , bi.logo, isDreamMatchNpb);
				}

				secondTargetValues.PitcherRelay.text = string.Empty;
				for (var i = 0; i < bi.pitcherRelays.Count; i++)
				{
					if (i != 0)
						secondTargetValues.PitcherRelay.text += GetText(TextId.COMM_ARROW_RIGHT);

					secondTargetValues.PitcherRelay.text += bi.pitcherRelays[i].name;
				}

				if (bi.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId)
				{
					NGUITools.SetActive(secondTargetValues.HomerunOwnColor , true);
					NGUITools.SetActive(secondTargetValues.RelayOwnColor , true);
				}

				if (secondTargetValues.RelayTeamLogo != null)
				{
					CreateNPCTeamLogo(secondTargetValues.RelayTeamLogo , bi.teamId , bi.logo, isDreamMatchNpb);
				}

				// Spectators and income come only from the second side's data.
				SetWildCard(TextWildCard.TextParameter25 , bi.commonData.spectator.ToString());
				commonTargetValues.Spectator.Set(GetText(TextId.PENNANT_SPECTOR_WC));

				SetWildCard(TextWildCard.TextParameter24 , bi.commonData.point.ToString());
				
				// commonData.point must be an integer string, because int.Parse throws on anything
				// else.
				this.gameIncome = int.Parse(bi.commonData.point);

				inningHitsSecond = bi.inningHits;
				inningErrorsSecond = bi.inningErrors;
				inningScoreSecond = bi.scores;

				if (sbw != null)
				{
					// 対戦で上位Tが見えなくなるためヘッダ列も消す
					GameObject topInning = UnityExtention.FindChild(gameObject, "Header_1", true);
					// The Header_1 row is hidden only for EVENT_GVG battles.
					if(topInning != null) 
						NGUITools.SetActive(topInning, !(sbw.BattleType == CommonDefine.GameBattleType.EVENT_GVG));

					EventDelegate ed = new EventDelegate(sbw , "RequestGetFirstLastResults");
					ed.parameters[0].value = BattingType.Second;

					EventDelegate ed2 = new EventDelegate(sbw , "RequestGetExciteMatchRecord");
					ed2.parameters[0].value = BattingType.Second;

					EventDelegate ed3 = new EventDelegate(sbw , "RequestGetDreamMatchRecord");
					ed3.parameters[0].value = BattingType.Second;

					EventDelegate ed4 = new EventDelegate (sbw, "RequestGetTournamentRecord");
					ed4.parameters [0].value = BattingType.Second;

					EventDelegate ed5 = new EventDelegate (sbw, "RequestGetGvgGameRecord");
					ed5.parameters [0].value = BattingType.Second;

					if(sbw.BattleType == CommonDefine.GameBattleType.EXCITE){
						if (sbw.isDreamMatch) {
							secondTargetValues.FirstLastResultButton.onClick.Add(ed3);
						} else {
							secondTargetValues.FirstLastResultButton.onClick.Add(ed2);
						}
					} else if(sbw.BattleType == CommonDefine.GameBattleType.TOURNAMENT) {						
						secondTargetValues.FirstLastResultButton.onClick.Add(ed4);
					} else if(sbw.BattleType == CommonDefine.GameBattleType.EVENT_GVG) {						
						secondTargetValues.FirstLastResultButton.onClick.Add(ed5);
					} else {
						secondTargetValues.FirstLastResultButton.onClick.Add(ed);
					}
				}

				enableNpcData = ScoreBoardWorker.NpcHome;
			}
			else
			{
				return;
			}

			// This game's win, lose and draw values replace the season totals in the same three
			// wildcards before TotalResult is read.
			SetWildCard(TextWildCard.TextParameter20 , bi.win.ToString());
			SetWildCard(TextWildCard.TextParameter21 , bi.lose.ToString());
			SetWildCard(TextWildCard.TextParameter68 , bi.draw.ToString());
			target.TotalResult.Set(GetText(TextId.PENNANT_SCOREBOARD_CONPETITION_WC));
			target.TeamName.Set(bi.teamName);
			target.OwnerName.Set(bi.ownerName);
			// NPCチームの場合はロゴをNPCからひいてくる
			bool isNpc = CreateNPCTeamLogo(target.Logo , bi.teamId , bi.logo, isDreamMatchNpb);			
			// The owner link is attached only when the logo did not come from an NPC source, the
			// side is not flagged as NPC, and this is not the tutorial; tournaments pass
			// tournamentId, other types 0. Otherwise it is cleared, so a reused widget loses any
			// earlier link.
			if(isNpc == false && enableNpcData == false && !MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				ScoreBoardWorker sb = GetComponentInParent<ScoreBoardWorker>();
				if(sb != null && sb.BattleType == CommonDefine.GameBattleType.TOURNAMENT) {
					UITeamName.SetShiftOwnerInformation( target.TeamName.target.gameObject, bi.teamName, bi.teamId, false, ScoreBoardWorker.tournamentId );
				} else {
					UITeamName.SetShiftOwnerInformation( target.TeamName.target.gameObject, bi.teamName, bi.teamId, false, 0 );
				}
			} else {
				UITeamName.ClearShiftOwnerInformation( target.TeamName.target.gameObject );
			}
			// A rank above zero is drawn by CreateRanking; zero or less hides both label and
			// sprite, so RankingSprite must be set whenever RankingLabel is.
			if (target.RankingLabel != null)
			{
				if (teamRank > 0)
				{
					CreateRanking(target.RankingLabel , target.RankingSprite , teamRank);
				}
				else
				{
					NGUITools.SetActive(target.RankingLabel.gameObject , false);
					NGUITools.SetActive(target.RankingSprite.gameObject , false);
				}
			}

			switch (bi.message)
			{
				case GameResultMessageType.Win:
					break;
				case GameResultMessageType.Lose:
					break;
				case GameResultMessageType.Draw:
					break;
			}

			// Score cells and result widgets are set only after the side's header data, because
			// SetScoreViewData reads ids stored above.
			this.SetScoreViewData(bi , teamId, isDreamMatchNpb);
			if (this.OnGameBrowseSelected == null)
			{
				PennantSceneWorker pWorker = SceneManager.FindWorker<PennantSceneWorker>();
				ResultSceneWorker rWorker = SceneManager.FindWorker<ResultSceneWorker>();
				if (pWorker != null)
				{
					this.OnGameBrowseSelected = new EventDelegate(pWorker , "OnGameBrowseSelected");
				}
				else if (rWorker != null)
				{
					this.OnGameBrowseSelected = new EventDelegate(rWorker , "OnGameBrowseSelected");
				}
				else
				{
					return;
				}
			}
		}

		/// <summary>
		/// Picks the layout, fills the header texts and links this side's cells into a tween chain.
		/// Each cell's onFinished gets a FinishInning delegate carrying the side, the 1-based
		/// inning and the next cell to reveal: visitor cell i reveals home cell i, and home cell i
		/// reveals visitor cell i+1, so the board fills top, bottom, top, bottom. It then resets
		/// counters, shows result messages, logos and topics, and binds the score buttons. The
		/// input guard taken here is released in SetMoveLabelObjects.
		/// </summary>
		private void SetScoreViewData(ScoreBoardTeamInfo bi , long teamId, bool isDreamMatchNpb)
		{
			WindowManager.InputGuard(true);
			{
				//スコアボードの生成
				int inningCount = bi.scores.Count;
				// Counts 9 to 12 pick patterns One to Four; any other count, such as 8 innings,
				// falls back to patternOne.
				switch (inningCount)
				{
					//イニング数が９個の場合
					case 9:
						this.bp = this.scoreboardPatternOne;
						break;
					//イニング数が10個の場合
					case 10:
						this.bp = this.scoreboardPatternTwo;
						break;
					//イニング数が11個の場合
					case 11:
						this.bp = this.scoreboardPatternThree;
						break;
					//イニング数が12個の場合
					case 12:
						this.bp = this.scoreboardPatternFour;
						break;
					default:
						this.bp = this.scoreboardPatternOne;
						break;
				}
			}

			// Puts the skip panel above everything while the cells animate.
			if (SkipButtonObject != null)
				SkipButtonObject.depth = 1000000;

			// The game-number line is shown only when gameNum is non-empty.
			SetWildCard(TextWildCard.TextParameter0 , bi.commonData.gameNum);
			bp.GameCount.Set(GetText(TextId.PENNANT_GAME_NUMBER_WC));
			if (bi.commonData.gameNum != null && bi.commonData.gameNum != "")
			{
				NGUITools.SetActive(this.bp.GameCount.target.gameObject , true);
			}
			else
			{
				NGUITools.SetActive(this.bp.GameCount.target.gameObject , false);
			}

			// An empty season hides the season line and the game-count line, even when gameNum was
			// set.
			if (bi.commonData.season != string.Empty)
			{
				SetWildCard(TextWildCard.TextParameter14 , bi.commonData.season);
				bp.Season.Set(GetText(TextId.PENNANT_SEASON_NUMBER_WC));
			}
			else
			{
				NGUITools.SetActive(this.bp.Season.target.gameObject , false);
				NGUITools.SetActive(this.bp.GameCount.target.gameObject , false);
			}

			if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				bp.Pennant.Set(GetText(TextId.TUTORIAL_FIRST_GAME_TITLE));
			} else {
				bp.Pennant.Set(bi.commonData.pennantDay);
			}


			// Both are replaced below, because SetViewData reaches this method only for First or
			// Second batting.
			ScoreBoardValues.ScoreValues firstScoreValues = new ScoreBoardValues.ScoreValues();
			ScoreBoardValues.ScoreValues secondScoreValues = new ScoreBoardValues.ScoreValues();

			bool isFirstBtn = true;
			if (bi.battingType == BattingType.First)
			{	//貰ったデータが一戦目のチームだった場合
				// For the visitor its own row is bp.FirstScoreValues; for the home side the rows
				// swap. Either way firstScoreValues is this side's row and secondScoreValues the
				// opponent's.
				firstScoreValues = this.bp.FirstScoreValues;
				secondScoreValues = this.bp.SecondScoreValues;
				// ローカルにスコア情報を保存
				this.visitorScore = bi.runsScore;
				isFirstBtn = true;
			}
			else if (bi.battingType == BattingType.Second)
			{   //データが二戦目のチームだった場合
				firstScoreValues = this.bp.SecondScoreValues;
				secondScoreValues = this.bp.FirstScoreValues;
				// ローカルにスコア情報を保存
				this.homeScore = bi.runsScore;
				isFirstBtn = false;
			}
			// 型が違うので回す。ちなみに参照型宣言なので、ループ中に発生する変更は破壊的。
			for (int i = 0; i < bi.scores.Count; i++)
			{
				// Removes any StartResultEffect delegate left from an earlier setup, then rewinds
				// the cell and sets its delay and duration.
				firstScoreValues.Scores[ i ].target.gameObject.GetComponent<UITweener>().onFinished.RemoveAll((EventDelegate e) => e.methodName == "StartResultEffect");
				firstScoreValues.Scores[i].target.gameObject.GetComponent<UITweener>().ResetToBeginning();
				firstScoreValues.Scores[ i ].target.gameObject.GetComponent<UITweener>().delay = scoreDelay;
				firstScoreValues.Scores[ i ].target.gameObject.GetComponent<UITweener>().duration = scoreDuration;
				TweenAlpha nextTween = null;
				// 1-based inning number, matching DigestData.inning in CoFinishInning.
				int inning = i + 1;
				if(isFirstBtn)
				{
					// In a goodbye game the visitor's last cell reveals the home EndMark, which
					// gets the same timing as a cell.
					if(goodbye && i == bi.scores.Count - 1)
					{
						// グッドバイ表示処理
						nextTween = secondScoreValues.EndMark.GetComponent<TweenAlpha>();
						nextTween.ResetToBeginning();
						nextTween.delay = scoreDelay;
						nextTween.duration = scoreDuration;
					} else {
						nextTween = secondScoreValues.Scores[i].target.gameObject.GetComponent<TweenAlpha>();
					}
				}
				else
				{
					// A home cell reveals the next visitor cell. The last home cell has no next
					// tween, so the chain stops there.
					if( i < bi.scores.Count - 1 )
						nextTween = secondScoreValues.Scores[i+1].target.gameObject.GetComponent<TweenAlpha>();
				}
				// FinishInning is called by name with positional parameters (top, inning,
				// nextTween), so its signature must stay in that order.
				EventDelegate ev = new EventDelegate(this, "FinishInning");
				ev.parameters[0].value = isFirstBtn;
				ev.parameters[1].value = inning;
				ev.parameters[2].value = nextTween;
				firstScoreValues.Scores[i].target.gameObject.GetComponent<UITweener>().onFinished.Add(ev); 
    
				// The last home cell also starts the result effect after its FinishInning.
				if(i == bi.scores.Count - 1 && bi.battingType == BattingType.Second)
				{
					EventDelegate endEv = new EventDelegate(this, "StartResultEffect");
					firstScoreValues.Scores[i].target.gameObject.GetComponent<UITweener>().onFinished.Add(endEv);
				}
				// A score of -1 hides the cell and shows EndMark, whose tween then starts the
				// result effect. The cell's onFinished list is cleared, which also drops the
				// FinishInning delegate just added; for example, nine home entries ending in -1
				// end the chain at the ninth EndMark.
				if(bi.scores[i] == -1)
				{
					if(firstScoreValues.EndMark != null)
					{
						//数値の変わりにエンドマークを表示
						NGUITools.SetActive(firstScoreValues.Scores[i].target.gameObject, false);
						NGUITools.SetActive(firstScoreValues.EndMark, true);
						EventDelegate endEv2 = new EventDelegate(this, "StartResultEffect");
						firstScoreValues.EndMark.GetComponent<UITweener>().onFinished.Add(endEv2);
						
						firstScoreValues.Scores[i].target.gameObject.GetComponent<UITweener>().onFinished.Clear();
					}
				}
				else
				{
					//表示を戻す処理
					NGUITools.SetActive(firstScoreValues.Scores[i].target.gameObject, true);
					//表示を戻す処理
					if (firstScoreValues.EndMark != null)
					{
						NGUITools.SetActive(firstScoreValues.EndMark, false);
					}
					// Playable innings show their score and hide EndMark, so a reused layout drops
					// any EndMark from an earlier game.
					firstScoreValues.Scores[i].Set(bi.scores[i].ToString());    
				}
			}

			// チームロゴのセット
			firstScoreValues.TeamLogo.spriteName = " ";
			this.CreateNPCTeamLogo(firstScoreValues.TeamLogo , bi.teamId , bi.logo, isDreamMatchNpb);
			// ResultScore shows the final total at once, while RunsScore counts up from 0.
			firstScoreValues.ResultScore.Set(bi.runsScore.ToString());
			firstScoreValues.RunsScore.text = "0";
			// Both sides' counters reset on each call. This is harmless because counting starts
			// only when ShowScores runs after both calls.
			this.runsScoreFirst = 0;
			this.runsScoreSecond = 0;
			this.inningIndexFirst = 0;
			this.inningIndexSecond = 0;
			firstScoreValues.AllHits.text = "0";
			firstScoreValues.RunsAgainst.text = "0";
			NGUITools.SetActive(firstScoreValues.ResultMessageWin , false);
			NGUITools.SetActive(firstScoreValues.ResultMessageLose , false);
			NGUITools.SetActive(firstScoreValues.ResultMessageDraw , false);

			// Result messages and logos are set unless GameSceneFlag is set without
			// ScoreBoardWorker.NextScore.
			if (!this.GameSceneFlag || ScoreBoardWorker.NextScore)
			{
				switch (bi.message)
				{
					case GameResultMessageType.Win:
						if (bi.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId)
						{
							NGUITools.SetActive(this.WinningOwnColor , true);
							firstScoreValues.ResultMessageWin.SetActive(true);
						}

						// Streaks of three or more show the count; for example, 3 shows "3" and 2
						// hides both streak widgets.
						if (bi.successive >= 3)
						{
							firstScoreValues.WinSuccessiveCount.SetActive(true);
							NGUITools.SetActive(firstScoreValues.WinSuccessiveLabel , true);
							firstScoreValues.WinSuccessiveCount.GetComponent<UILabel>().text = bi.successive.ToString();
						}
						else
						{
							firstScoreValues.WinSuccessiveCount.SetActive(false);
							NGUITools.SetActive(firstScoreValues.WinSuccessiveLabel , false);
						}

						this.WinTeamId = bi.teamId;
						this.WinTeamLogoId = bi.logo;
						if (this.WinTeamId != 0 && this.WinningTeamLogo != null)
						{
							NGUITools.SetActive(this.WinningTeamLogo.gameObject , true);

							//テレビ局名とか登録されているので該当箇所から取得
							this.CreateNPCTeamLogo(this.WinningTeamLogo , this.WinTeamId , this.WinTeamLogoId, isDreamMatchNpb);
						}
						else if (this.WinningTeamLogo != null)
						{
							NGUITools.SetActive(this.WinningTeamLogo.gameObject , false);
						}
						break;

					case GameResultMessageType.Lose:
						if (bi.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId)
						{
							NGUITools.SetActive(this.LoseOwnColor , true);
							NGUITools.SetActive(firstScoreValues.ResultMessageLose , true);
						}

						this.LoseTeamId = bi.teamId;
						this.LoseTeamLogoId = bi.logo;
						// The loser logo is shown when LoseTeamId is non-zero, or in the tutorial.
						if (this.LoseTeamId != 0 || MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
						{
							if( this.LoseTeamLogo != null)
							{
								NGUITools.SetActive(this.LoseTeamLogo.gameObject , true);

								//テレビ局名とか登録されているので該当箇所から取得
								this.CreateNPCTeamLogo(this.LoseTeamLogo , this.LoseTeamId , this.LoseTeamLogoId, isDreamMatchNpb);
							}
						}
						else if (this.LoseTeamLogo != null)
						{
							NGUITools.SetActive(this.LoseTeamLogo.gameObject , false);
						}
						break;

					case GameResultMessageType.Draw:
						if (bi.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId)
						{
							NGUITools.SetActive(firstScoreValues.ResultMessageDraw , true);
						}

						this.WinTeamId = 0;
						this.LoseTeamId = 0;
						this.WinTeamLogoId = 0;
						this.LoseTeamLogoId = 0;

						// On a draw the win, lose and save logos are hidden only when all three
						// references are set.
						if (this.WinningTeamLogo != null && this.LoseTeamLogo != null && this.SaveTeamLogo != null)
						{
							NGUITools.SetActive(this.WinningTeamLogo.gameObject , false);
							NGUITools.SetActive(this.LoseTeamLogo.gameObject , false);
							NGUITools.SetActive(this.SaveTeamLogo.gameObject , false);
						}
						break;
				}
			}

			// UserGameだけホームランランキング、連勝を表示する
			if (!UserGame)
			{
				//チーム名アニメーション停止
				NGUITools.SetActive(bp.FirstScoreValues.TeamLogoHighlight.target.gameObject , false);
				NGUITools.SetActive(bp.SecondScoreValues.TeamLogoHighlight.target.gameObject , false);
				if (bp.FirstScoreValues.TopicLabel != null)
					NGUITools.SetActive(bp.FirstScoreValues.TopicLabel.gameObject , false);
				if (bp.SecondScoreValues.TopicLabel != null)
					NGUITools.SetActive(bp.SecondScoreValues.TopicLabel.gameObject , false);
			}

			if (bi.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId)
			{
				this.UserGame = true;

				if (bi.battingType == BattingType.First)
				{
					NGUITools.SetActive(bp.FirstScoreValues.TeamLogoHighlight.target.gameObject , true);
					NGUITools.SetActive(bp.SecondScoreValues.TeamLogoHighlight.target.gameObject , false);
				}
				else if (bi.battingType == BattingType.Second)
				{
					NGUITools.SetActive(bp.FirstScoreValues.TeamLogoHighlight.target.gameObject , false);
					NGUITools.SetActive(bp.SecondScoreValues.TeamLogoHighlight.target.gameObject , true);
				}


				SetWildCard(TextWildCard.TextParameter15 , bi.successive.ToString());

				// A topic is shown only for codes other than 0 and 5 that are keys of
				// GameTopicDictionary, and only on the user's side. Code 4 with a magic number of
				// 0 shows nothing. TextParameter164 carries that side's magic number into the
				// text.
				if (GameInformation != 0 && GameInformation != 5 && GameTopicDictionary.ContainsKey(GameInformation))
				{
					if (bp.FirstScoreValues.TopicLabel != null && bi.battingType == BattingType.First)
					{
						if (VisitorMagicNumber == 0 && GameInformation == 4)
						{
						}
						else
						{
							NGUITools.SetActive(bp.FirstScoreValues.TopicLabel.gameObject , true);
							SetWildCard(TextWildCard.TextParameter164 , VisitorMagicNumber.ToString());
							bp.FirstScoreValues.TopicLabel.text = GetText(GameTopicDictionary[GameInformation]);
						}
                    }
					else if (bp.SecondScoreValues.TopicLabel != null && bi.battingType == BattingType.Second)
					{
						if (HomeMagicNumber == 0 && GameInformation == 4)
						{}
						else
						{
							NGUITools.SetActive(bp.SecondScoreValues.TopicLabel.gameObject , true);
							SetWildCard(TextWildCard.TextParameter164 , HomeMagicNumber.ToString());
							bp.SecondScoreValues.TopicLabel.text = GetText(GameTopicDictionary[GameInformation]);
						}
					}
				}
				else
				{
					// The second row's TopicLabel is used without a null check here, so it must be
					// set whenever the first one is.
					if (bp.FirstScoreValues.TopicLabel != null)
					{
						NGUITools.SetActive(bp.FirstScoreValues.TopicLabel.gameObject , false);
						NGUITools.SetActive(bp.SecondScoreValues.TopicLabel.gameObject , false);
					}
				}
			}

			//メダルとチームロゴのアニメーションを消す
			var uiTweenerList = base.gameObject.GetComponentsInChildren<UITweener>();
			// Only tweens in tweenGroup 5 are rewound; all other tweens keep their state.
			foreach (var bi2 in uiTweenerList)
			{
				if (bi2.tweenGroup != 5)
				{
					continue;
				}
				bi2.ResetToBeginning();
			}

			// Adds click handlers to the layout's buttons on each call and sets sceneData to null,
			// so the next detail or digest request fetches data for this game.
			initializeScoreButtons(bp.scoreButtons);
		}

		/// <summary>
		/// Reached from the last home cell's tween or from an EndMark tween. It disables skip and
		/// restores the panel depth, then colors the run totals from the final scores; for example,
		/// visitor 3 and home 5 give the home total winColor. Finally it starts SetResultEffect.
		/// </summary>
		private void StartResultEffect()
		{
			if (SkipButtonObject != null)
			{
				SkipButton.isEnabled = false;
				SkipButtonObject.depth = originalDepth;
			}

			if (this.visitorScore > this.homeScore)
			{
				this.bp.FirstScoreValues.RunsScore.color = winColor;
				this.bp.SecondScoreValues.RunsScore.color = nomalColor;
			}
			else if (this.visitorScore < this.homeScore)
			{
				this.bp.FirstScoreValues.RunsScore.color = nomalColor;
				this.bp.SecondScoreValues.RunsScore.color = winColor;
			}
			else
			{
				this.bp.FirstScoreValues.RunsScore.color = nomalColor;
				this.bp.SecondScoreValues.RunsScore.color = nomalColor;
			}

			StartCoroutine(SetResultEffect());
		}

		/// <summary>
		/// Plays one full result effect, waits for it, then calls SetMoveLabelObjects; every branch
		/// ends in that call. The victory effect plays whenever GameInformation is 1 and
		/// EffectVictory is set, even after a skip or with CutEffect set. Any other effect needs
		/// CutEffect off, UserGame set, all three effects assigned, no skip, and either no
		/// GameSceneFlag or NextScore.
		/// </summary>
		private IEnumerator SetResultEffect()
		{
			// 優勝決定の場合
			bool isVictory = false;
			if( GameInformation == 1 ) {
				if ( this.EffectVictory != null ) {
					isVictory = true;
				}
			}

			if ( (!ScoreBoardWorker.CutEffect && UserGame && this.EffectWin != null && this.EffectLose != null && this.EffectDraw != null
				&& ( ( GameSceneFlag && ScoreBoardWorker.NextScore ) || !GameSceneFlag) && !SkipUsed ) ||
				isVictory )
			{
				// Cleared so that a second StartResultEffect call, which needs UserGame, does not
				// replay the effect.
				UserGame = false;

				// Sound id passed to SeHandler, one per effect.
				int id = 0;
				UITweener[] MedalEffects = null;
				if (isVictory)
				{
					// The victory effect has no medal tweens, so MedalEffects stays null for it.
					ResultEffects = EffectVictory.GetComponentsInChildren<UITweener>();
					ReturnEffects = EffectVictory.GetComponents<UITweener>(); 
					id = 156;
				}
				else if (WinTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId)
				{
					ResultEffects = this.EffectWin.GetComponentsInChildren<UITweener>();
					// Win, lose and draw also replay the medal caption's tweens, so
					// MedalCaptionObject must be assigned for these branches.
					MedalEffects = this.MedalCaptionObject.GetComponentsInChildren<UITweener>(); 
					ReturnEffects = this.EffectWin.GetComponents<UITweener>(); 
					id = 118;
				}
				else if (LoseTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId)
				{
					ResultEffects = this.EffectLose.GetComponentsInChildren<UITweener>();
					MedalEffects = this.MedalCaptionObject.GetComponentsInChildren<UITweener>(); 
					ReturnEffects = this.EffectLose.GetComponents<UITweener>(); 
					id = 120;
				}
				else if (WinTeamId == 0 && LoseTeamId == 0)
				{
					ResultEffects = this.EffectDraw.GetComponentsInChildren<UITweener>();
					MedalEffects = this.MedalCaptionObject.GetComponentsInChildren<UITweener>(); 
					ReturnEffects = this.EffectDraw.GetComponents<UITweener>(); 
					id = 119;
				}
				else
				{
					// The user took part in neither side of a decided game, so no effect plays.
					// The board still goes on to the scrolling records.
					SetMoveLabelObjects();
					yield break;
				}

				// Only the last root tween gets the handler that sets isFinish; the wait loop
				// below ends when that handler runs.
				int count = 0;
				bool isFinish = false;
				foreach (var tween in this.ReturnEffects)
				{
					count++;
					if (count == this.ReturnEffects.Count())
					{
						EventDelegate.Add(tween.onFinished, () => 
						{
							isFinish = true;
						});
					}
				}

				if (SeHandler.Instance != null)
				{
					SeHandler.Instance.Play(id);
				}

				foreach (var tween in this.ResultEffects)
				{
					tween.ResetToBeginning();
					tween.PlayForward();
				}

				// IsNullOrEmpty covers the victory branch, where MedalEffects stays null.
				if (!MedalEffects.IsNullOrEmpty())
				{
					foreach (var tween in MedalEffects)
					{
						tween.ResetToBeginning();
						tween.PlayForward();
					}
				}

				// Waits one frame at a time until the last root tween finishes.
				while (!isFinish)
				{
					yield return null;
				}
			}
			else
			{
				SetMoveLabelObjects();
				// CutEffect is reset so the next board plays its effects again.
				ScoreBoardWorker.CutEffect = false;
				yield break;
			}
			SetMoveLabelObjects();
		}

		/// <summary>
		/// Final step of the board. It marks digests finished, sets up scrolling for record labels
		/// wider than their panel, plays record-button and shift tweens, and tells the result and
		/// excite scene workers the board ended unless GameSceneFlag is set. It also releases the
		/// input guard, replays the score effect of each digest inning, plays the fanfare when the
		/// user's team won, and raises onPlayEndScoreboard.
		/// </summary>
		private void SetMoveLabelObjects()
		{
			this.digestFinish = true;

			List<EventDelegate> onFinished = new List<EventDelegate>();

			// ムーブレコードのエフェクトをリセット
			foreach (GameObject moveObject in commonTargetValues.MoveRecordValues)
			{
				// Every record tween is rewound and disabled first, so labels that fit their panel
				// stay still.
				var tweeners = moveObject.transform.GetChild(0).GetComponents<TweenPosition>();
				foreach (var tween in tweeners)
				{
					tween.ResetToBeginning();
					tween.enabled = false;
				}
			}

			foreach (GameObject moveObject in commonTargetValues.MoveRecordValues)
			{
				Transform child = moveObject.transform.GetChild(0);
				UILabel label = child.GetComponent<UILabel>();
				// The label goes back to the origin before its width is checked against the panel.
				child.localPosition = new Vector3(0f, 0f);

				// Only labels wider than their panel get the scroll tweens below.
				if (moveObject.GetComponent<UIPanel>().width < label.width)
				{
					TweenPosition[] tps = label.GetComponents<TweenPosition>();
					// Prefab tweens are the defaults when the label has no tween in the matching
					// group.
					TweenPosition loopTp = loopTweenPositionPrefab.GetComponent<TweenPosition>();
					TweenPosition onceTp = onceTweenPositionPrefab.GetComponent<TweenPosition>();
					foreach (TweenPosition tp in tps)
					{
						if (tp.tweenGroup == ScoreBoardDefine.Recordmove)
						{
							onceTp = tp;
							// For a label 305 wide the one-shot scroll runs from 0 to x -300 over
							// 300 × 0.036 = 10.8 s after a 4 s delay.
							onceTp.to = new Vector3((label.GetComponent<UILabel>().width - 5) * -1, 0);
							onceTp.from = new Vector3(0, 0);
							onceTp.duration = onceTp.to.x * moveLabelSpeed * -1;
							onceTp.delay = 4f;
						}
						else if (tp.tweenGroup == ScoreBoardDefine.ResetRecordmove)
						{
							loopTp = tp;
							loopTp.from = new Vector3(ScoreBoardDefine.ResetPositionX, 0);
							// The loop runs from ResetPositionX to the same end over twice the
							// one-shot duration, for example 21.6 s. It reads onceTp as set so
							// far, so the Recordmove tween must come before the ResetRecordmove
							// one on the label for this to use the label's width.
							loopTp.duration = onceTp.duration * 2;
							loopTp.to = new Vector3((label.GetComponent<UILabel>().width - 5) * -1, 0);
							loopTp.delay = 0;
						}
					}
					// The parameter is built by hand with obj set to the tween, because
					// PlayAnimation takes that TweenPosition.
					EventDelegate onOnceTweenFinishedEvent = new EventDelegate(this, "PlayAnimation");
					EventDelegate.Parameter onceParaams = new EventDelegate.Parameter();
					onceParaams.obj = onceTp;
					onOnceTweenFinishedEvent.parameters[0] = onceParaams;
					onFinished.Add(onOnceTweenFinishedEvent);

					EventDelegate onLoopTweenFinishedEvent = new EventDelegate(this, "PlayAnimation");
					EventDelegate.Parameter loopParaams = new EventDelegate.Parameter();
					loopParaams.obj = loopTp;
					onLoopTweenFinishedEvent.parameters[0] = loopParaams;
					List<EventDelegate> loopAnimationFinishedEvent = new List<EventDelegate>();
					loopAnimationFinishedEvent.Add(onLoopTweenFinishedEvent);
					// When the one-shot scroll finishes it starts the loop tween. The loop tween's
					// own onFinished list is left as it was.
					onceTp.onFinished = loopAnimationFinishedEvent;
				}
			}
			// Replaces the parent tween's onFinished list, so when that tween finishes each wide
			// label's one-shot scroll starts.
			this.moveLabelParent.onFinished = onFinished;

			UITweener[] uiTweenerList = base.gameObject.GetComponentsInChildren<UITweener>();
			foreach (UITweener ut in uiTweenerList)
			{
				// Only tweens in the Recordbutton group are played.
				if (ut.tweenGroup != ScoreBoardDefine.Recordbutton)
				{
					continue;
				}
				ut.PlayForward();
			}

			// シフトオブジェクトが有るときだけ処理
			this.SetShiftObject();

			if (!GameSceneFlag)
			{
				ResultSceneWorker.EndScoreBoard();
				ExciteMatchSceneWorker.EndScoreBoard();
			}

			// Releases the input guard taken in SetScoreViewData.
			WindowManager.InputGuard(false);

			originalDepth = 0;

			if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				// The score effect of each inning that has a digest is replayed; digest innings
				// index the effect lists as inning minus one.
				foreach(var data in this.TopDigestDataList)
				{
					this.VisitorScoreEffects[data.inning - 1].GetComponent<TweenAlpha>().StopAndReset();
					this.VisitorScoreEffects[data.inning - 1].GetComponent<TweenAlpha>().PlayForward();
				}
				foreach(var data in this.BottomDigestDataList)
				{
					this.HomeScoreEffects[data.inning - 1].GetComponent<TweenAlpha>().StopAndReset();
					this.HomeScoreEffects[data.inning - 1].GetComponent<TweenAlpha>().PlayForward();
				}
			}
			else
			{
				// The tutorial posts its end-of-game cue instead of replaying score effects.
				PostCueNR(new GameResultCue(Cue.Category.UI, GameResultCue.Id.EndTutorialGame));
			}

			if (WinTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId && SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(SeIdInfo.SEID_GAMEOVER_FANFARE);
			}

			if (onPlayEndScoreboard != null)
			{
				onPlayEndScoreboard(this, new EventArgs());
			}
		}

		/// <summary>
		/// Restarts the tweenGroup 15 tweens under each shift object; a null list does nothing.
		/// </summary>
		private void SetShiftObject()
		{
			if (this.ShiftObjects == null)
			{
				return;
			}

			foreach (GameObject shiftObject in this.ShiftObjects)
			{
				var recordEmphasisObject = Array.FindAll(shiftObject.GetComponentsInChildren<UITweener>() , x => x.tweenGroup == 15).ToList();

				foreach (var tw in recordEmphasisObject)
				{
					tw.ResetToBeginning();
					tw.PlayForward();
				}
			}
		}

		/// <summary>
		/// Called from outside to slide objects in after the cells. The delay is scoreDelay ×
		/// ShadowWaitEndPosition − 0.5 plus digestWait per digest entry, so four digest entries add
		/// 4 × 0.5 = 2 s.
		/// </summary>
		public void SetSlideObject()
		{
			if (this.SlideObjects == null)
			{
				return;
			}

			foreach (GameObject slideObject in this.SlideObjects)
			{
				// Picks the tweens whose group equals the current layout's cell count; for
				// example, a 10-inning layout plays group 10.
				var slideTween = Array.FindAll(slideObject.GetComponents<UITweener>() , x => x.tweenGroup == this.bp.FirstScoreValues.Scores.Count);

				if (slideTween.IsNullOrEmpty())
				{
					continue;
				}
				foreach (var tw in slideTween)
				{
					tw.delay = (this.scoreDelay * ScoreBoardDefine.ShadowWaitEndPosition) - 0.5f + this.digestWait * this.DigestCount;
					tw.ResetToBeginning();
					tw.PlayForward();
				}
			}
		}

		/// <summary>
		/// Adds one visitor inning per call: its runs to the running total, and its hits and errors
		/// to the parsed label values. It returns without change when bp is unset or every inning
		/// has been added, so inningHitsFirst and inningErrorsFirst need an entry for each score.
		/// </summary>
		public void UpdateAllHitsAndErrorFirst()
		{
			if(bp == null)
			{
				return;
			}

			if(inningIndexFirst >= inningScoreFirst.Count) return;

			this.runsScoreFirst += inningScoreFirst[inningIndexFirst];
			this.bp.FirstScoreValues.RunsScore.text = this.runsScoreFirst.ToString();
			// For example, AllHits "3" plus an inning with 2 hits becomes "5".
			this.bp.FirstScoreValues.AllHits.text = ( int.Parse(this.bp.FirstScoreValues.AllHits.text) + this.inningHitsFirst[inningIndexFirst].val ).ToString();
			this.bp.FirstScoreValues.RunsAgainst.text = ( int.Parse(this.bp.FirstScoreValues.RunsAgainst.text) + this.inningErrorsFirst[inningIndexFirst].val ).ToString();

			this.inningIndexFirst++;
		}

		/// <summary>
		/// Home-side counterpart of UpdateAllHitsAndErrorFirst. A -1 inning adds no runs, but its
		/// hits and errors are still added and the index still advances.
		/// </summary>
		public void UpdateAllHitsAndErrorSecond()
		{
			if(bp == null)
			{
				return;
			}

			if(inningIndexSecond >= inningScoreSecond.Count) return;

			if(inningScoreSecond[inningIndexSecond] != -1)
			{
				this.runsScoreSecond += inningScoreSecond[inningIndexSecond];
				this.bp.SecondScoreValues.RunsScore.text = this.runsScoreSecond.ToString();
			}

			// グッドバイの値の確認
			if(this.visitorScore < this.homeScore && this.homeScore == this.runsScoreSecond)
			{
				// 最終イニング(延長限界対策)
				if(this.bp.SecondScoreValues.Scores.Count - 1 == this.inningIndexSecond && this.inningIndexSecond == this.totalInning)
				{
					// For example, visitor 3 and home 4 with totalInning 8 on a nine-cell layout:
					// on the call at index 8, a ninth-inning score of 2 turns the cell text into
					// PENNANT_MARK_GOODBYE_WC with TextParameter228 set to "2". totalInning comes
					// from ShowScores, which must run first.
					if(this.inningScoreSecond[this.totalInning] > 0)
					{
						// その回の値が入ってる場合はサヨナラ
						PropertyReference label = this.bp.SecondScoreValues.Scores[this.totalInning];
						string s = label.Get() as string;
						label.Set( GetText(TextId.PENNANT_MARK_GOODBYE_WC, new Dictionary<TextWildCard, string>{
							{ TextWildCard.TextParameter228, s }
						}));
					}
				}
			}
			this.bp.SecondScoreValues.AllHits.text = ( int.Parse(this.bp.SecondScoreValues.AllHits.text) + this.inningHitsSecond[inningIndexSecond].val).ToString();
			this.bp.SecondScoreValues.RunsAgainst.text = ( int.Parse(this.bp.SecondScoreValues.RunsAgainst.text) + this.inningErrorsSecond[inningIndexSecond].val).ToString();

			this.inningIndexSecond++;
		}

		/// <summary>
		/// Target of the scroll EventDelegates built in SetMoveLabelObjects; plays the given tween
		/// forward.
		/// </summary>
		public void PlayAnimation(TweenPosition tp)
		{
			tp.Play(true);
		}

		// スペシャルイベントによる、得点状況が確定していないときの取得点表示３兄弟
		public void InvisibleGetPoint()
		{
			commonTargetValues.Income.Set(string.Empty);
			NGUITools.SetActive(commonTargetValues.IncomeCaption, false);
		}
		public void InvisibleAudience()
		{
			commonTargetValues.Spectator.Set(string.Empty);
		}
		/// <summary>
		/// The tutorial hides the income; otherwise PointAnimation counts up to gameIncome.
		/// </summary>
		public void VisibleGetPoint()
		{
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				NGUITools.SetActive(commonTargetValues.IncomeCaption, false);
				commonTargetValues.Income.Set(string.Empty);
			}
			else
			{
				StartCoroutine(this.PointAnimation(this.gameIncome));
			}
		}
		public void VisibleAudience()
		{
			commonTargetValues.Spectator.Set(GetText(TextId.PENNANT_SPECTOR_WC));
		}
		private void ChangeVisibleGetPoint(string txt)
		{
			commonTargetValues.Spectator.Set( commonTargetValues.Spectator.Get() + txt );
		}

		/// <summary>
		/// Zero shows "0" at once. Any other amount waits for digestFinish, then tweens from 0 to
		/// point over one second, writing the truncated value each frame, and finally writes the
		/// exact value; for example, 500 climbs from 0 and ends on 500.
		/// </summary>
		private IEnumerator PointAnimation(int point)
		{
			if (point == 0)
			{
				commonTargetValues.Income.Set(point.ToString());
				yield break;
			}

			while (!this.digestFinish)
			{
				yield return null;
			}

			var tv = TweenValue.Begin(commonTargetValues.Income.target.gameObject, 0, point, 1);
			while (tv.value < point)
			{
				commonTargetValues.Income.Set((int)tv.value);
				yield return null;
			}
			commonTargetValues.Income.Set(point);
		}

		/// <summary>
		/// Sets totalInning from the home list, so SetViewData must have run for the home side
		/// first. It then plays only the first child of ScoresParent, which is the first cell of
		/// the chain; the later cells are revealed by FinishInning.
		/// </summary>
		public void ShowScores()
		{
			this.totalInning = inningScoreSecond.Count - 1;

			foreach(Transform t in bp.ScoresParent.transform)
			{
				TweenAlpha ta = t.gameObject.GetComponent<TweenAlpha>();
				ta.ResetToBeginning();
				ta.Play(true);
				break;
			}
		}

		/// <summary>
		/// Called by name from each cell's tween. It plays sound 108 and hands the digest waits to
		/// a coroutine, so the tween callback returns at once.
		/// </summary>
		private void FinishInning(bool top = true, int inning = 0, TweenAlpha nextTween = null)
		{
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(108);
			}

			StartCoroutine(CoFinishInning(top, inning, nextTween));
		}

		/// <summary>
		/// Shows each digest line for this half-inning in the side's label, lighting that inning's
		/// score effect outside the tutorial, then plays nextTween to carry the chain on. The first
		/// line waits firstDigestWait or secondDigestWait (0.25 s until that half has shown a
		/// line), or digestWait when the inning has more than one line; later lines wait 0.5 s. An
		/// inning without digests plays nextTween at once.
		/// </summary>
		private IEnumerator CoFinishInning(bool top = true, int inning = 0, TweenAlpha nextTween = null)
		{
			float wait = firstDigestWait;
			
			// The list is copied and then filtered to this inning, for example the two top-half
			// lines of inning 3.
			List<ScoreBoardInningDetailUtility.DigestData> currentList = new List<ScoreBoardInningDetailUtility.DigestData>(TopDigestDataList).FindAll(x => x.inning == inning);

			if(top == false)
			{
				currentList = new List<ScoreBoardInningDetailUtility.DigestData>(BottomDigestDataList).FindAll(x => x.inning == inning);
			}

			UILabel currentLabel = DigestVisitorLabel;
			List<GameObject> currentEffects = VisitorScoreEffects;
			// The text id and label follow the side, so top-half digests go to the visitor label
			// and bottom-half digests to the home label.
			string id = TextId.PENNANT_DIGEST_VISITOR;

			if(!top)
			{
				currentLabel = DigestHomeLabel;
				currentEffects = HomeScoreEffects;
				id = TextId.PENNANT_DIGEST_HOME;
				wait = secondDigestWait;
			}

			int count = 0;
			if (currentList.Count > 1)
			{
				wait = digestWait;
			}

			foreach(var data in currentList)
			{
				if(!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
				{
					NGUITools.SetActive(currentEffects[data.inning - 1], true);
				}
				SetWildCard(TextWildCard.TextParameter163, data.digestText);
				currentLabel.text = GetText(id);
				count++;
				yield return new WaitForSeconds(wait);
				
				if(top)
				{
					firstDigestWait = digestWait;
				}
				else
				{
					secondDigestWait = digestWait;
				}
				wait = digestWait;
			}

			// nextTween is null after the last home cell, so the chain ends here.
			if(nextTween != null)
			{
				nextTween.Play (true);
			}
		}
		#endregion

		#region Tutorial関連
		/// <summary>
		/// Loads the tutorial scene data and disables the record buttons and patternOne's score
		/// buttons. initializeScoreButtons later sets sceneData to null, and SetSceneData reloads
		/// the tutorial data when it is needed.
		/// </summary>
		public void SetTutorialMode()
		{
			sceneData = UIBaseballHelper.tutorialSceneData;
			firstTargetValues.FirstLastResultButton.isEnabled = false;
			secondTargetValues.FirstLastResultButton.isEnabled = false;
			foreach(UIButton ub in scoreboardPatternOne.scoreButtons)
			{
				ub.isEnabled = false;
			}
		}
		#endregion

		#region スコアボード各回詳細表示
		/// <summary>
		/// Binds every score button in the layout to onScoreButtonClick and hooks the detail
		/// popup's browse callback to gameBrowseSelectedHandler.
		/// </summary>
		private void initializeScoreButtons(List<UIButton> scoreButtons)
		{
			foreach (UIButton ub in scoreButtons)
			{
				EventDelegate.Add(ub.onClick, onScoreButtonClick);
			}
			commonTargetValues.InningDetails.OnGameBrowseCallback = gameBrowseSelectedHandler;
			sceneData = null;
		}

		/// <summary>
		/// Plays the click sound and stores the pressed button's name for OpenInningScene before
		/// showing the detail.
		/// </summary>
		private void onScoreButtonClick()
		{
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(0);
			}
			
			InningButtonName = UIButton.current.name;
			StartCoroutine(showInningDetailWindow(UIButton.current.name));
			
		}
	
		/// <summary>
		/// Returns at once in stub mode. Otherwise it loads scene data if needed and picks offense
		/// and defense by button name: a name that contains "Visitor" after its first character is
		/// the visitor's batting half. The popup opens only when the scene data has inning data.
		/// </summary>
		private IEnumerator showInningDetailWindow(string buttonName)
		{
			if (UIBaseballHelper.IsStub) {
				yield break;
			}
			if (sceneData == null)
			{
				yield return StartCoroutine(SetSceneData(ScoreBoardWorker.OpenGameId));
			}

			long offenseTeamId = buttonName.IndexOf("Visitor") > 0 ? this.VisitorTeamId : this.HomeTeamId;
			// Team logos come from CreateTeamInfo, which is the only place they are set.
			int offenseTeamLogo = buttonName.IndexOf("Visitor") > 0 ? this.VisitorTeamLogo : this.HomeTeamLogo;
			long defenseTeamId = buttonName.IndexOf("Visitor") > 0 ? this.HomeTeamId : this.VisitorTeamId;
			int defenseTeamLogo = buttonName.IndexOf("Visitor") > 0 ? this.HomeTeamLogo : this.VisitorTeamLogo;
			bool isDreamMatch = false;
			bool isDreamMatchNpbOffence = false;
			bool isDreamMatchNpbDefence = false;

			ScoreBoardWorker sbw = GetComponentInParent<ScoreBoardWorker>();
			if (sbw != null)
			{
				isDreamMatch = sbw.BattleType == CommonDefine.GameBattleType.EXCITE && sbw.isDreamMatch;
				// In a dream match, the NPC flag of the batting side and of the fielding side tell
				// the popup which sides use NPB logos.
				isDreamMatchNpbOffence = isDreamMatch && (buttonName.IndexOf("Visitor") > 0 ? ScoreBoardWorker.NpcVisitor : ScoreBoardWorker.NpcHome);
				isDreamMatchNpbDefence = isDreamMatch && (buttonName.IndexOf("Visitor") > 0 ? ScoreBoardWorker.NpcHome : ScoreBoardWorker.NpcVisitor);
			}

			if (sceneData != null && !sceneData.inningData.IsNullOrEmpty<BaseballSceneInningData>())
			{
				yield return StartCoroutine(commonTargetValues.InningDetails.ShowDetail(sceneData, buttonName, offenseTeamId, offenseTeamLogo, defenseTeamId, defenseTeamLogo, isDreamMatch, isDreamMatchNpbOffence, isDreamMatchNpbDefence));
			}
		}

		/// <summary>
		/// Returns at once in stub mode and loads the fixed data in the tutorial. Otherwise it runs
		/// the request coroutine that matches the parent worker's battle type; the worker has to
		/// exist, because its BattleType is read without a null check.
		/// </summary>
		IEnumerator SetSceneData(long gameId)
		{
			if (UIBaseballHelper.IsStub) {
				yield break;
			}
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				sceneData = UIBaseballHelper.tutorialSceneData;
				yield break;
			}
			if(sceneData == null)
			{
				ScoreBoardWorker sb = GetComponentInParent<ScoreBoardWorker>();
				if (sb.BattleType == CommonDefine.GameBattleType.EXCITE){
					if (sb.isDreamMatch)
					{
						yield return StartCoroutine(RequestGetDreamMatchBaseballSceneInfo(gameId, sb.DreamMatchEventId));
					} else {
						yield return StartCoroutine(RequestGetExciteMatchBaseballSceneInfo(gameId));
					}
				}
				else if (sb.BattleType == CommonDefine.GameBattleType.TOURNAMENT)
				{
					yield return StartCoroutine(RequestGetTournamentBaseballSceneInfo(ScoreBoardWorker.tournamentId, gameId));
				} else if(sb.BattleType == CommonDefine.GameBattleType.EVENT_GVG) {
					yield return StartCoroutine(RequestGetGvgGameBaseballSceneInfo(gameId));
				} else {
					yield return StartCoroutine(RequestGetBaseballSceneInfo(gameId));
				}
			}
				
			// sceneData may still be null here when the fetch failed. Callers check it after this
			// coroutine completes.
		}

		/// <summary>
		/// Public coroutine that splits the game's digest entries into top and bottom halves and
		/// stores their count. Without scene data or inning data the lists keep their earlier
		/// contents, empty at first, so CoFinishInning shows no lines. It ends by blanking the
		/// visitor label and setting the home label to a single space.
		/// </summary>
		public IEnumerator DigestDataCreate()
		{
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				yield break;
			}

			if (!UIBaseballHelper.IsStub)
			{
				if(sceneData == null)
				{
					yield return StartCoroutine(SetSceneData(ScoreBoardWorker.OpenGameId));
				}
				if (sceneData == null || sceneData.inningData.IsNullOrEmpty<BaseballSceneInningData>())
				{
					if (DigestHomeLabel != null)
					{
						DigestVisitorLabel.text = string.Empty;
						DigestHomeLabel.text = " ";
					}
					yield break;
				}

				// ダイジェスト
				ScoreBoardInningDetailUtility util = new ScoreBoardInningDetailUtility();
				List<ScoreBoardInningDetailUtility.DigestData> digestDataList = null;
				if(sceneData != null && sceneData.inningData != null)
				{
					digestDataList = util.getInningDetailDigestStringFromBaseballSceneData(sceneData);
				}
				if(digestDataList != null)
				{
					this.DigestCount = digestDataList.Count;
					this.TopDigestDataList = digestDataList.FindAll(x =>  x.inningSide == ConstBaseballCommon.InningSide.Top);
					this.BottomDigestDataList = digestDataList.FindAll(x => x.inningSide == ConstBaseballCommon.InningSide.Bottom);
				}
			}

			if (DigestHomeLabel != null)
			{
				DigestVisitorLabel.text = string.Empty;
				DigestHomeLabel.text = " ";
			}
		}

		/// <summary>
		/// Shows each side's potential icon and count from the scene data, and hides both icons in
		/// the tutorial or when scene data or inning data is missing.
		/// </summary>
		public IEnumerator PotentialDataCreate()
		{
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				NGUITools.SetActive(firstTargetValues.PotentialIconObject, false);
				NGUITools.SetActive(secondTargetValues.PotentialIconObject, false);
				yield break;
			}

			if (!UIBaseballHelper.IsStub)
			{
				if(sceneData == null)
				{
					yield return StartCoroutine(SetSceneData(ScoreBoardWorker.OpenGameId));
				}
				if (sceneData == null || sceneData.inningData.IsNullOrEmpty<BaseballSceneInningData>())
				{
					NGUITools.SetActive(this.firstTargetValues.PotentialIconObject, false);
					NGUITools.SetActive(this.secondTargetValues.PotentialIconObject, false);
					yield break;
				}

				// Both counts stay zero without inning data, which hides the icons.
				int bootHomePotentialCount = 0;
				int bootVisitorPotentialCount = 0;
				if(sceneData != null && sceneData.inningData != null)
				{
					bootHomePotentialCount = sceneData.getPotentialActuatedPlayerNum(ConstBaseballCommon.TeamSide.Home);
					bootVisitorPotentialCount = sceneData.getPotentialActuatedPlayerNum(ConstBaseballCommon.TeamSide.Visitor);
				}
		
				// ポテンシャル
				NGUITools.SetActive(this.firstTargetValues.PotentialIconObject, bootVisitorPotentialCount > 0);

				if (this.firstTargetValues.PotentialCountLabel.GetComponent<UILocalizeCustom>() != null)
				{
					this.firstTargetValues.PotentialCountLabel.GetComponent<UILocalizeCustom>().enabled = false;
				}
				this.firstTargetValues.PotentialCountLabel.text = bootVisitorPotentialCount.ToString();
						
				NGUITools.SetActive(this.secondTargetValues.PotentialIconObject, bootHomePotentialCount > 0);
					
				if (this.secondTargetValues.PotentialCountLabel.GetComponent<UILocalizeCustom>() != null)
				{
					this.secondTargetValues.PotentialCountLabel.GetComponent<UILocalizeCustom>().enabled = false;
				}
				this.secondTargetValues.PotentialCountLabel.text = bootHomePotentialCount.ToString();
			}
		}

		/// <summary>
		/// Target of the detail popup's browse callback; runs OnGameBrowseSelected when one is
		/// bound.
		/// </summary>
		private void gameBrowseSelectedHandler()
		{
			if (OnGameBrowseSelected != null)
			{
				OnGameBrowseSelected.Execute();
			}
		}

		/// <summary>
		/// Fetch for normal battles. The request's teamId is the user's team when the user played
		/// either side, otherwise the home team. A cached response goes through the same handler
		/// without a network call. Original-player ids above zero are then collected and
		/// GetOriginalPlayerInfo is awaited; each roster is cut to 20 and decoded by
		/// GetGameSceneData.
		/// </summary>
		private IEnumerator RequestGetBaseballSceneInfo(long gameId)
		{
			GetBaseballSceneInfo service = new GetBaseballSceneInfo();
			service.request.gameId = gameId;

			if (this.HomeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId || this.VisitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId)
			{
				service.request.teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId;
			}
			else
			{
				service.request.teamId = this.HomeTeamId;
			}

			service.onReceiveResponse += OnRequestGetBaseballSceneInfoResponse;
			if(GameSceneacheDictionary.ContainsKey(gameId))
			{
				service.responseObject = GameSceneacheDictionary[gameId];
				service.ReceiveResponse();
				// 送信しない
			}
			else
			{
				yield return ProtocolManager.Request(service);
			}

			// The response handler stores its result in baseballSceneInfoResponce; a null value
			// ends the fetch with sceneData unchanged.
			GetBaseballSceneInfo.Response response = baseballSceneInfoResponce;
			if (response == null)
			{
				yield break;
			}

			//リストのアップ
			var list = new List<long>();

			var homelist = response.homePlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
			var visitorList = response.visitorPlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
			List<long> teamIdList = new List<long>();
			// The team-id list runs parallel to the player list; 3 home ids and 2 visitor ids give
			// three HomeTeamId entries and then two VisitorTeamId entries, matching the order in
			// list.
			for(int i = 0; i < homelist.Count; i++) teamIdList.Add (HomeTeamId);
			for(int i = 0; i < visitorList.Count; i++) teamIdList.Add (VisitorTeamId);
			

			list.AddRange(homelist);
			list.AddRange(visitorList);
	
			if (!list.IsNullOrEmpty())
			{
				bool isFinish = false;
				ProtocolCommon.GetOriginalPlayerInfo(list, teamIdList, res =>
				{
					isFinish = true;
				});

				// Waits frame by frame until the original-player callback has run.
				while (!isFinish)
				{
					yield return null;
				}
			}

			// Rosters longer than 20 are cut; 23 players lose entries 20 to 22 through
			// RemoveRange(20, 3).
			int limit = 20;
			if (response.homePlayerList.Count > limit)
			{
				response.homePlayerList.RemoveRange(limit , response.homePlayerList.Count - limit);
			}
			if (response.visitorPlayerList.Count > limit)
			{
				response.visitorPlayerList.RemoveRange(limit , response.visitorPlayerList.Count - limit);
			}

			this.sceneData = GetGameSceneData(response);
		}

		/// <summary>
		/// Fetch for excite matches. A cached response goes through the normal-battle handler, and
		/// a cached excite binary replaces the response's scene bytes with a fresh copy.
		/// </summary>
		private IEnumerator RequestGetExciteMatchBaseballSceneInfo(long gameId)
		{
			GetExciteMatchSceneData service = new GetExciteMatchSceneData();
			service.request.gameId = gameId;

			service.onReceiveResponse += OnRequestGetExciteMatchSceneDataResponse;
			if(GameSceneacheDictionary.ContainsKey(gameId))
			{
				GetBaseballSceneInfo sceneService = new GetBaseballSceneInfo();
				sceneService.request.gameId = gameId;
				sceneService.responseObject = GameSceneacheDictionary[gameId];
				OnRequestGetBaseballSceneInfoResponse(sceneService);
			}
			else
			{
				yield return ProtocolManager.Request(service);
			}

			GetBaseballSceneInfo.Response response = baseballSceneInfoResponce;
			if (response == null)
			{
				yield break;
			}

			//リストのアップ
			var list = new List<long>();
			var homelist = response.homePlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
			var visitorList = response.visitorPlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
			List<long> teamIdList = new List<long>();

			if (ScoreBoardWorker.cacheCollection.ExciteSceneBinary.ContainsKey(gameId))
			{
				// The copy keeps the cached array apart from the response's own array.
				response.sceneData = new byte[ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId].Length];
				System.Array.Copy(ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId], response.sceneData, ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId].Length );
			}

			for(int i = 0; i < homelist.Count; i++)				
				teamIdList.Add(HomeTeamId);
			for(int i = 0; i < visitorList.Count; i++)				
				teamIdList.Add(VisitorTeamId);

			list.AddRange(homelist);
			list.AddRange(visitorList);

			if (!list.IsNullOrEmpty())
			{
				bool isFinish = false;
				ProtocolCommon.GetOriginalPlayerInfo(list , teamIdList, res =>
				{
					isFinish = true;
				});

				while (!isFinish)
				{
					yield return null;
				}
			}
			this.sceneData = GetGameSceneData(response);
		}

		/// <summary>
		/// Fetch for dream matches. Only one roster is sent for original-player info: the home
		/// players when HomeTeamId matches ApplicationModel.teamInfo, otherwise the visitor
		/// players.
		/// </summary>
		private IEnumerator RequestGetDreamMatchBaseballSceneInfo(long gameId, int eventId ){
			GetExciteMatchSeriesSceneData service = new GetExciteMatchSeriesSceneData();
			service.request.gameId = gameId;
			service.request.eventId = eventId;

			service.onReceiveResponse += OnRequestGetDreamMatchSceneDataResponse;
			if(GameSceneacheDictionary.ContainsKey(gameId))
			{
				GetBaseballSceneInfo sceneService = new GetBaseballSceneInfo();
				sceneService.request.gameId = gameId;
				sceneService.responseObject = GameSceneacheDictionary[gameId];
				OnRequestGetBaseballSceneInfoResponse(sceneService);
			}
			else
			{
				yield return ProtocolManager.Request(service);
			}

			GetBaseballSceneInfo.Response response = baseballSceneInfoResponce;
			if (response == null)
			{
				yield break;
			}

			//リストのアップ
			var list = new List<long>();
			var homelist = response.homePlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
			var visitorList = response.visitorPlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
			List<long> teamIdList = new List<long>();
			// キャッシュ世代
			if (ScoreBoardWorker.cacheCollection.ExciteSceneBinary.ContainsKey(gameId))
			{
				response.sceneData = new byte[ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId].Length];
				System.Array.Copy(ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId], response.sceneData, ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId].Length );
			}
			
			if (this.HomeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
			{
				for(int i = 0; i < homelist.Count; i++)				
					teamIdList.Add(HomeTeamId);
				list.AddRange(homelist);
			}
			else
			{
				for(int i = 0; i < visitorList.Count; i++)				
					teamIdList.Add(VisitorTeamId);
				list.AddRange(visitorList);
			}

			if (!list.IsNullOrEmpty())
			{
				bool isFinish = false;
				ProtocolCommon.GetOriginalPlayerInfo(list , teamIdList, res =>
				                                     {
					isFinish = true;
				});

				while (!isFinish)
				{
					yield return null;
				}
			}

			this.sceneData = GetGameSceneData(response);
		}

		/// <summary>
		/// Fetch for tournaments, which sends tournamentId with the game id; a cached response goes
		/// through the normal-battle handler.
		/// </summary>
		private IEnumerator RequestGetTournamentBaseballSceneInfo(int tournamentId , long gameId)
		{
			GetTournamentSceneData service = new GetTournamentSceneData();
			service.request.tournamentId = tournamentId;
			service.request.gameId = gameId;

			service.onReceiveResponse += OnRequestGetTournamentSceneDataResponse;
			if(GameSceneacheDictionary.ContainsKey(gameId))
			{
				GetBaseballSceneInfo sceneService = new GetBaseballSceneInfo();
				sceneService.request.gameId = gameId;
				sceneService.responseObject = GameSceneacheDictionary[gameId];
				OnRequestGetBaseballSceneInfoResponse(sceneService);
			}
			else
			{
				yield return ProtocolManager.Request(service);
			}

			GetBaseballSceneInfo.Response response = baseballSceneInfoResponce;
			if (response == null)
			{
				yield break;
			}

			//リストのアップ
			var list = new List<long>();
			var homelist = response.homePlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
			var visitorList = response.visitorPlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
			List<long> teamIdList = new List<long>();
			for(int i = 0; i < homelist.Count; i++)	teamIdList.Add(HomeTeamId);
			for(int i = 0; i < visitorList.Count; i++) teamIdList.Add(VisitorTeamId);

			list.AddRange(homelist);
			list.AddRange(visitorList);

			if (!list.IsNullOrEmpty())
			{
				bool isFinish = false;
				ProtocolCommon.GetOriginalPlayerInfo(list , teamIdList, res =>
				{
					isFinish = true;
				});

				while (!isFinish)
				{
					yield return null;
				}
			}

			this.sceneData = GetGameSceneData(response);
		}

		/// <summary>
		/// Fetch for GvG games. It uses its own response cache and handler, and a cached GvG binary
		/// is assigned as it is, so the response and the cache share the same array.
		/// </summary>
		private IEnumerator RequestGetGvgGameBaseballSceneInfo(long gameId)
		{
			GetGvgGameSceneData service = new GetGvgGameSceneData();
			service.request.gameId = gameId;
			service.onReceiveResponse += OnRequestGetGvgGameSceneDataResponse;
			if(ScoreBoardWorker.cacheCollection.GvgSceneDataCache.ContainsKey(gameId))
			{
				GetGvgGameSceneData sceneService = new GetGvgGameSceneData();
				sceneService.request.gameId = gameId;
				sceneService.responseObject = ScoreBoardWorker.cacheCollection.GvgSceneDataCache[gameId];
				OnRequestGetGvgGameSceneDataResponse(sceneService);
			}
			else
			{
				yield return ProtocolManager.Request(service);
			}

			GetBaseballSceneInfo.Response response = baseballSceneInfoResponce;
			if (response == null)
			{
				yield break;
			}

			//リストのアップ
			var list = new List<long>();
			var homelist = response.homePlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
			var visitorList = response.visitorPlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
			List<long> teamIdList = new List<long>();

			byte[] sceneDataCache = null;
			if(ScoreBoardWorker.cacheCollection.GvgSceneBinary.TryGetValue(gameId, out sceneDataCache)) {
				response.sceneData = sceneDataCache;
			}

			for(int i = 0; i < homelist.Count; i++) teamIdList.Add(HomeTeamId);
			for(int i = 0; i < visitorList.Count; i++) teamIdList.Add(VisitorTeamId);

			list.AddRange(homelist);
			list.AddRange(visitorList);

			if (!list.IsNullOrEmpty())
			{
				bool isFinish = false;
				ProtocolCommon.GetOriginalPlayerInfo(list , teamIdList, res =>
				{
					isFinish = true;
				});
				
				while (!isFinish)
				{
					yield return null;
				}
			}
			this.sceneData = GetGameSceneData(response);
		}

		/// <summary>
		/// Opens the inning scene only when the last clicked button name is in ButtonNameDict. The
		/// two-entry array from that lookup is cast to inning and team side, onOpenInningScene is
		/// raised, and the parent worker shows the scene.
		/// </summary>
		private void OpenInningScene(GetBaseballSceneInfo.Response response)
		{
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(0);
			}

			if (InningDetailsValues.ButtonNameDict.ContainsKey(InningButtonName))
			{
				//終了コードが飛んでこない問題
				PostCue(new GameResultCue(Cue.Category.UI, GameResultCue.Id.OpenInningScene));
				int[] drstPass = InningDetailsValues.ButtonNameDict[InningButtonName];
				UIBaseballHelper.Inning data = new UIBaseballHelper.Inning()
				{
					inning = (ConstBaseballCommon.Inning)drstPass[0],
					teamSide = (ConstBaseballCommon.TeamSide)drstPass[1],
				};

				ScoreBoardWorker sb = GetComponentInParent<ScoreBoardWorker>();
				if(onOpenInningScene != null) onOpenInningScene(this, null);
				sb.ViewInningScene(response, data);

			}
		}
		#endregion

		#region レスポンス関連
		/// <summary>
		/// Normal-battle handler. Status 1603 with a PennantSceneWorker present reports an unknown
		/// game and returns without storing, so baseballSceneInfoResponce keeps its previous value;
		/// without that worker the response is stored. The cache key is
		/// ScoreBoardWorker.OpenGameId, not the id in the request.
		/// </summary>
		private void OnRequestGetBaseballSceneInfoResponse(ProtocolServiceBase service)
		{
			var response = service.responseObject as GetBaseballSceneInfo.Response;
			if (response.status == 1603)
			{
				PennantSceneWorker worker = SceneManager.FindWorker<PennantSceneWorker>();
				if (worker != null)
				{
					worker.OnReceivedUnknownGame();
					return;
				}
			}
			if(!GameSceneacheDictionary.ContainsKey(ScoreBoardWorker.OpenGameId))
			{
				GameSceneacheDictionary.Add(ScoreBoardWorker.OpenGameId, response);
			}
		
			this.baseballSceneInfoResponce = response;
		}

		/// <summary>
		/// Converts the excite response into the common response shape, caches it under OpenGameId
		/// if absent, and stores it.
		/// </summary>
		private void OnRequestGetExciteMatchSceneDataResponse(ProtocolServiceBase service)
		{
			var response = ExciteMatchSceneWorker.ConvertSceneData(service.responseObject as GetExciteMatchSceneData.Response);
			if(!GameSceneacheDictionary.ContainsKey(ScoreBoardWorker.OpenGameId))
			{
				GameSceneacheDictionary.Add(ScoreBoardWorker.OpenGameId, response);
			}

			this.baseballSceneInfoResponce = response;
		}

		/// <summary>
		/// Each original player gets a list of ten zero pitch varieties before being registered.
		/// The series response is then copied field by field into an excite response so the shared
		/// conversion can be used.
		/// </summary>
		private void OnRequestGetDreamMatchSceneDataResponse(ProtocolServiceBase service)
		{
			var response = service.responseObject as GetExciteMatchSeriesSceneData.Response;
			foreach(var player in response.originalPlayerList){
				player.pitchesVarieties = Enumerable.Repeat(0, 10).ToList();
				MonoBehaviourSingleton<ApplicationModel>.Instance.SetOriginalPlayerInfo(player);
			}
			GetExciteMatchSceneData.Response res = new GetExciteMatchSceneData.Response(){
				status = response.status, stadiumLevel = response.stadiumLevel, spectator = response.spectator, firstTeam = response.firstTeam, secondTeam = response.secondTeam,
				sceneData = response.sceneData, homeOwnerLevel = response.homeOwnerLevel, visitorUniform = response.visitorUniform,
				homeUniform = response.homeUniform, visitorNpb = response.visitorNpb, homeNpb = response.homeNpb
			};
			var convertRes = ExciteMatchSceneWorker.ConvertSceneData(res);
			if(!GameSceneacheDictionary.ContainsKey(ScoreBoardWorker.OpenGameId))
			{
				GameSceneacheDictionary.Add(ScoreBoardWorker.OpenGameId, convertRes);
			}
			this.baseballSceneInfoResponce = convertRes;
		}

		/// <summary>
		/// Tournament handler; the conversion runs before the status is checked.
		/// </summary>
		private void OnRequestGetTournamentSceneDataResponse(ProtocolServiceBase service)
		{
			var response = TournamentSceneWorker.ConvertSceneData(service.responseObject as GetTournamentSceneData.Response);

			// Status 2707 shows a server error and ends the tournament. Only status 0 is cached
			// and stored. Any other status clears the stored response, so no earlier game is shown.
			if (response.status == 2707)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				var worker = SceneManager.FindWorker<TournamentSceneWorker>();
				if(worker != null) {
					worker.TerminateTournament();
				}
				return;
			}
			else if(response.status == 0)
			{
				if(!GameSceneacheDictionary.ContainsKey(ScoreBoardWorker.OpenGameId))
				{
					GameSceneacheDictionary.Add(ScoreBoardWorker.OpenGameId, response);
				}
				this.baseballSceneInfoResponce = response;
			}
			else
			{
				this.baseballSceneInfoResponce = null;
			}
		}

		/// <summary>
		/// GvG handler. It converts with OpenGameId, may swap in the debug file's bytes, ignores
		/// any exception while loading that file, and then caches and stores the response.
		/// </summary>
		private void OnRequestGetGvgGameSceneDataResponse(ProtocolServiceBase service)
		{
			var response = EventAllStarsSceneManager.ConvertSceneData(service.responseObject as GetGvgGameSceneData.Response, ScoreBoardWorker.OpenGameId);
			try{
				if(DebugInningDetailFromFile) {
					var file = Resources.Load (DebugInningDetailFilePath) as TextAsset;
					if(file != null) {
						response.sceneData = file.bytes;
					}
				}
			}catch(System.Exception){
			}
			if(!GameSceneacheDictionary.ContainsKey(ScoreBoardWorker.OpenGameId))
			{
				GameSceneacheDictionary.Add(ScoreBoardWorker.OpenGameId, response);
			}
			this.baseballSceneInfoResponce = response;
		}

		/// <summary>
		/// Builds team data for both rosters, rewires the detail popup's buttons, then decodes the
		/// scene bytes. Empty bytes or a failed Deserialize return an empty BaseballSceneData. On
		/// success the bytes, after the optional debug-file swap, are loaded again by
		/// LoadFromBinary with the original team data, and that result is returned; an exception
		/// there returns null.
		/// </summary>
		private BaseballSceneData GetGameSceneData(GetBaseballSceneInfo.Response response)
		{
			if(UIBaseballHelper.IsStub)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.Show("各回詳細処理を搭載していない\nバージョンです");
				return null;
			}
			// 視聴チームの各回要員データ作成
			BaseballSceneTeamData visitorTeamData = UIBaseballHelper.GetTeamData(response.visitorPlayerList, ConstBaseballCommon.TeamSide.Visitor);
			visitorTeamData.setTeamName(response.visitorTeamName);
			// ホームチームの各回要員データ作成
			BaseballSceneTeamData homeTeamData = UIBaseballHelper.GetTeamData(response.homePlayerList, ConstBaseballCommon.TeamSide.Home);
			homeTeamData.setTeamName(response.homeTeamName);

			// Cleared first so the browse button carries at most one OpenInningScene delegate,
			// bound to this response.
			commonTargetValues.InningDetails.ui.btnGameBrowse.onClick.Clear();
			var ed = new EventDelegate(this , "OpenInningScene");
			ed.parameters[0].value = response;
			
			// When IsPermitted is true, the browse and normal close buttons are shown; otherwise
			// only the close-permit button is shown and browsing has no handler.
			if (UIBaseballHelper.IsPermitted())
			{
				NGUITools.SetActive(commonTargetValues.InningDetails.ui.btnGameBrowse.gameObject , true);
				NGUITools.SetActive(commonTargetValues.InningDetails.ui.btnClose.gameObject , true);
				NGUITools.SetActive(commonTargetValues.InningDetails.ui.btnClosePermit.gameObject , false);
				commonTargetValues.InningDetails.ui.btnGameBrowse.onClick.Add(ed);
			}
			else
			{
				NGUITools.SetActive(commonTargetValues.InningDetails.ui.btnGameBrowse.gameObject , false);
				NGUITools.SetActive(commonTargetValues.InningDetails.ui.btnClose.gameObject , false);
				NGUITools.SetActive(commonTargetValues.InningDetails.ui.btnClosePermit.gameObject , true);
				commonTargetValues.InningDetails.ui.btnGameBrowse.onClick.Clear();
			}
			if (response.sceneData == null || response.sceneData.Length <= 0)
			{
				return new BaseballSceneData();
			}
			BaseballSceneData sceneData = new BaseballSceneData();
			// Deserialize works on deep copies, which leaves homeTeamData and visitorTeamData as
			// they were for LoadFromBinary below.
			BaseballSceneTeamData homeTD = (BaseballSceneTeamData)DeepCopyUtils.DeepCopy (homeTeamData);
			BaseballSceneTeamData visitorTD = (BaseballSceneTeamData)DeepCopyUtils.DeepCopy (visitorTeamData);
			BaseballSceneDataSerializer.ErrorType errorType = sceneData.Deserialize(response.sceneData, ScoreBoardWorker.OpenGameId, response.staduimType, visitorTD, homeTD );
            if(errorType != BaseballSceneDataSerializer.ErrorType.Success){
                return new BaseballSceneData();
            }

			BaseballSceneData sceneData2 = null;
			try{
				if(DebugInningDetailFromFile) {
					var file = Resources.Load (DebugInningDetailFilePath) as TextAsset;
					if(file != null) {
					response.sceneData = file.bytes;
					}
				}
				sceneData2 = BaseballSceneDataUtility.LoadFromBinary (response.sceneData, ScoreBoardWorker.OpenGameId, response.staduimType, visitorTeamData , homeTeamData);
			}catch(System.Exception){

			}
			return sceneData2;
		}
		#endregion
		/// <summary>
		/// Stores rank, topic code, magic numbers, team ids and logos, and the goodbye flag from
		/// GetScoreboardInfo, then fills the header panel. Totals are reduced by this game's result
		/// using WinTeamId from SetViewData: the winner loses one win, the loser one loss, and any
		/// other WinTeamId takes one draw from each side. For example, home totals of 10-5-1 after
		/// a home win show 9-5-1. It returns before the header work when AudienceObject is unset.
		/// </summary>
		public void CreateTeamInfo(GetScoreboardInfo.Response response)
		{
			this.LeagueRank = response.gameRank;

			this.GameInformation = response.gameInformation;
			this.VisitorMagicNumber = response.visitorMagicNumber;
			this.HomeMagicNumber = response.homeTeamMagicNumber;

			this.VisitorTeamId = response.visitorTeamId;
			this.VisitorTeamLogo = response.visitorLogo;
			this.HomeTeamId = response.homeTeamId;
			this.HomeTeamLogo = response.homeLogo;

			// Any score entry with a negative value marks a goodbye game.
			this.goodbye = response.scores.FindAll(x => x.num2 < 0 || x.num1 < 0).Count > 0 ? true : false;
	
			if (this.TeamInfoObjects.AudienceObject == null)
			{
				return;
			}

			List<int> visitorTotalNumber = new List<int>{ 0, 0, 0 };
			List<int> homeTotalNumber = new List<int> { 0, 0, 0 };

			if (this.WinTeamId == VisitorTeamId)
			{
				visitorTotalNumber [0] = 1;
				homeTotalNumber[1] = 1;
			}
			else if (this.WinTeamId == HomeTeamId)
			{
				homeTotalNumber[0] = 1;
				visitorTotalNumber[1] = 1;
			}
			else
			{
				homeTotalNumber[2] = 1;
				visitorTotalNumber[2] = 1;
			}


			ScoreBoardWorker sb = GetComponentInParent<ScoreBoardWorker>();
			bool enableHomeNpcData = false;
			bool enableVisitorNpcData = false;
			if (sb != null)
			{
				// NPB logos apply only in an EXCITE dream match whose side is flagged as NPC.
				enableHomeNpcData = sb.BattleType == CommonDefine.GameBattleType.EXCITE && sb.isDreamMatch && ScoreBoardWorker.NpcHome;
				enableVisitorNpcData = sb.BattleType == CommonDefine.GameBattleType.EXCITE && sb.isDreamMatch && ScoreBoardWorker.NpcVisitor;
			}

			//ホーム
			if (this.TeamInfoObjects.HomeTeamValue.ResultLabel != null)
			{
				this.SetTeamInfo(this.TeamInfoObjects.HomeTeamValue , response.homeTeamId , response.homeLogo , response.homeOwnerName , 
					response.homeTeamName , response.homeTeamRank , response.homeTotalWin - homeTotalNumber[0] , response.homeTotalLose - homeTotalNumber[1] , response.homeTotalDraw - homeTotalNumber[2], enableHomeNpcData);
			}

			//ビジター
			if (this.TeamInfoObjects.VisitorTeamValue.ResultLabel != null)
			{
				this.SetTeamInfo(this.TeamInfoObjects.VisitorTeamValue , response.visitorTeamId , response.visitorLogo , response.visitorOwnerName , 
					response.visitorTeamName , response.visitorTeamRank , response.visitorTotalWin - visitorTotalNumber[0] , response.visitorTotalLose - visitorTotalNumber[1] , response.visitorTotalDraw - visitorTotalNumber[2], enableVisitorNpcData);
			}

			//観戦者
			SetWildCard(TextWildCard.TextParameter25 , response.spectator.ToString());
			// The spectator count fills the label, and the audience object is shown only for
			// counts above zero.
			this.TeamInfoObjects.AudienceLabel.text = GetText(TextId.PENNANT_SPECTOR_WC);

			if (response.spectator <= 0)
			{
				NGUITools.SetActive(this.TeamInfoObjects.AudienceObject, false);
			}
			else
			{
				NGUITools.SetActive(this.TeamInfoObjects.AudienceObject, true);
			}
		}

		/// <summary>
		/// Writes one header side. Negative counts become 0, all-zero counts hide the result label,
		/// and a rank of 0 or more is drawn (0 as a hyphen) while a negative rank hides the
		/// ranking. EXCITE battles hide the ranking object. A parent ScoreBoardWorker is required
		/// here.
		/// </summary>
		private void SetTeamInfo(TeamInformationValue value , long teamId , int teamLogo , string ownerName , string teamName , int rank , int win , int lose , int draw, bool isDreamMatchNpb)
		{
			value.OwnerNameLabel.text = ownerName;
			value.TeamNameLabel.text = teamName;
			ScoreBoardWorker sb = GetComponentInParent<ScoreBoardWorker>();
			if (sb.BattleType == CommonDefine.GameBattleType.EXCITE){
				NGUITools.SetActive(value.RankingObject, false);
			}
			this.CreateNPCTeamLogo(value.TeamLogo , teamId , teamLogo, isDreamMatchNpb);

			if (win < 0)
			{
				win = 0;
			}
			if (lose < 0)
			{
				lose = 0;
			}
			if (draw < 0)
			{
				draw = 0;
			}
			SetWildCard(TextWildCard.TextParameter68 , draw.ToString());
			SetWildCard(TextWildCard.TextParameter21 , lose.ToString());
			SetWildCard(TextWildCard.TextParameter20 , win.ToString());
			//ドリームマッチの場合引き分けも勝敗表示
			if (draw + lose + win == 0)
			{
				NGUITools.SetActive(value.ResultLabel.gameObject , false);
			}
			else
			{
				value.ResultLabel.text = GetText(TextId.PENNANT_SCOREBOARD_CONPETITION_WC);
			}

			if (rank >= 0)
			{
				this.CreateRanking(value.RankingLabel , value.RankSprite , rank);
			}
			else
			{
				NGUITools.SetActive(value.RankingObject , false);
			}
		}

		/// <summary>
		/// Rank 0 shows the hyphen text. CheckRankUpDown's 1 and -1 pick UpColor and DownColor, and
		/// other results NormalColor. InterLeague forces NormalColor, and the sprite copies the
		/// label's final color.
		/// </summary>
		private void CreateRanking(UILabel label , UISprite sprite , int rank)
		{
			label.text = rank == 0 ? GetText(TextId.COMM_HYPHEN) : rank.ToString();

			switch (GameScoreUtility.CheckRankUpDown((CommonDefine.League)this.LeagueRank , rank))
			{
				//シーズン順位アップ
				case 1:
					label.color = this.TeamInfoObjects.UpColor;
					break;
				//シーズン順位ダウン
				case -1:
					label.color = this.TeamInfoObjects.DownColor;
					break;
				default:
					label.color = this.TeamInfoObjects.NormalColor;
					break;
			}

			if (this.InterLeague)
			{
				label.color = this.TeamInfoObjects.NormalColor;
			}

			sprite.color = label.color;
		}

		//エキサイトマッチでNPCのチーム名バグを直す
		private bool CreateNPCTeamLogo(UISprite Logo , long teamId , int teamLogo = -1, bool isDreamMatchNpb = false)
		{
			Logo.spriteName = " ";

			//テレビ局名とか登録されているので該当箇所から取得
			bool result = false;

			if (MonoBehaviourSingleton<TeamLogoManager>.IsExist)
			{
				if (isDreamMatchNpb)
				{
					Logo.spriteName = TeamLogoManager.GetNpbSmallSpriteName((TeamNo) teamLogo);
					return true;
				}

				ScoreBoardWorker sb = GetComponentInParent<ScoreBoardWorker>();
				bool isDream = false;
				if (sb != null)
				{
					isDream = sb.isDreamMatch && sb.BattleType == CommonDefine.GameBattleType.EXCITE;
				}
				if (teamId < 0 && !isDream)
				{
					var temp = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchNpcTeamSpecList((int) (teamId * -1));
					if(temp == null) {
						temp = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchNpcTeamSpecList(teamLogo);
					}

					if (temp != null && NPBTeamMatchPanel.NPBTeamSpriteDictionary.ContainsKey(temp.PetmarkId))
					{
						Logo.spriteName = NPBTeamMatchPanel.NPBTeamSpriteDictionary[temp.PetmarkId];
						result = true;
					}
					else
					{
						MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(Logo , teamLogo, false, null);
						result = true;
					}
				}
				else
				{
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(Logo , teamLogo, false, null);
					result = false;
				}
			}

			return result;
		}

		#region スコアボード各回詳細表示 IN GAME
		/// <summary>
		/// Maps GameInformation codes to topic text ids. The check in SetScoreViewData skips code
		/// 5, so that entry is never shown as a topic label there.
		/// </summary>
		private Dictionary<int, string> GameTopicDictionary = new Dictionary<int, string>{
			{ 1, TextId.PENNANT_WINNING_DECIDE },
			{ 2, TextId.PENNANT_PERFECT_GAME },
			{ 3, TextId.PENNANT_NOHIT_NORUN_RECORD },
			{ 4, TextId.PENNANT_MAGIC_NUMBER },
			{ 5, TextId.PENNANT_SUCCESSIVE },
			{ 6, TextId.PENNANT_HOMERUN_RECORD },
			{ 7, TextId.PENNANT_POINT_RECORD },
			{ 8, TextId.PENNANT_STEAL_RECORD },
			{ 9, TextId.PENNANT_HIT_RECORD },
			{ 10, TextId.PENNANT_WINNING_RECORD },
			{ 11, TextId.PENNANT_STRIKE_RECORD },
			{ 12, TextId.PENNANT_SAVE_RECORD },
			{ 13, TextId.PENNANT_HOLDPOINT_RECORD },
		};

		/// <summary>
		/// Binds the in-game handler, which opens cached scene data directly instead of fetching
		/// it.
		/// </summary>
		private void initializeScoreButtonsInGameScene(List<UIButton> scoreButtons)
		{
			foreach (UIButton ub in scoreButtons)
			{
				EventDelegate.Add(ub.onClick, OnScoreButtonInGameScene);
			}
		}

		/// <summary>
		/// Opens the inning scene only when BaseballSceneCache holds OpenGameId, passing that
		/// cached response. The root camera is turned on, and turned off again after the parent
		/// worker ends the current board.
		/// </summary>
		private void OnScoreButtonInGameScene()
		{
			//試合中にスコアボードは開かないので動的にGmeObjectが削除される可能性がある
			if(!ScoreBoardWorker.cacheCollection.BaseballSceneCache.ContainsKey(ScoreBoardWorker.OpenGameId)) return;

			InningButtonName = UIButton.current.name;

			//各回はコルーチンではないため、無理矢理同期で書く
			OpenInningScene(ScoreBoardWorker.cacheCollection.BaseballSceneCache[ScoreBoardWorker.OpenGameId]);
			//各回詳細開いたときにカメラが閉じるのをとりあえず・・・
			WindowManager.SetActiveRootCamera(true);
			ScoreBoardWorker sb = GetComponentInParent<ScoreBoardWorker>();
			if(sb != null){
				sb.EndScoreBoardCurrent();
				WindowManager.SetActiveRootCamera(false);
			}
		}

		#endregion

		/// <summary>
		/// Opens the income panel with the side data stored last by SetViewData and the excite
		/// flag.
		/// </summary>
		public void OnClickIncomePanel()
		{
			PlayClickSound();
			IncomePanel.IncomeValueSetOpen(currentInfo, exciteFlag);
		}

		/// <summary>
		/// Writes one entry per home run, separated by two spaces. A val of 1 to 4 picks the
		/// PENNANT_SORO, TWO, THREE or FULL home-run text for TextParameter22; any other val leaves
		/// that wildcard as it was. NORMAL and TOURNAMENT battles add hrp.total through
		/// TextParameter230 and use the pennant text, and other types use the excite text.
		/// </summary>
		private void SetHomeRunPlayersName(List<ScoreBoardTeamInfo.HomerunPlayer> players, UILabel messArea)
		{
			messArea.text = string.Empty;
			int count = 0;
			foreach (ScoreBoardTeamInfo.HomerunPlayer hrp in players)
			{
				SetWildCard(TextWildCard.TextParameter16 , hrp.name);
				SetWildCard(TextWildCard.TextParameter23 , hrp.inningNo.ToString());
				switch (hrp.val)
				{
					case 1:
						SetWildCard(TextWildCard.TextParameter22 , GetText(TextId.PENNANT_SORO_HOMERUN));
						break;
					case 2:
						SetWildCard(TextWildCard.TextParameter22 , GetText(TextId.PENNANT_TWO_HOMERUN));
						break;
					case 3:
						SetWildCard(TextWildCard.TextParameter22 , GetText(TextId.PENNANT_THREE_HOMERUN));
						break;
					case 4:
						SetWildCard(TextWildCard.TextParameter22 , GetText(TextId.PENNANT_FULL_HOMERUN));
						break;
				}
				if (count != 0)
				{
					messArea.text += "  ";
				}
				if(battleType == CommonDefine.GameBattleType.NORMAL || battleType == CommonDefine.GameBattleType.TOURNAMENT){
					SetWildCard(TextWildCard.TextParameter230, hrp.total.ToString ());
					messArea.text += GetText(TextId.PENNANT_SCOREBOARD_HOMERUNINFO_WC);
				}else{
					messArea.text += GetText(TextId.EXCITE_SCOREBOARD_HOMERUNINFO);
				}

				count++;
			}
		}

		#region GameId

		/// <summary>
		/// Copies the shown game id to the clipboard and confirms with a one-button dialog; does
		/// nothing when the label was not found.
		/// </summary>
		private void OnClickGameIdButton()
		{
			if(gameIdLabel != null) {
				MonoBehaviourSingleton<ApplicationCore>.Instance.Clipboard.SetClipboard(gameIdLabel.text);
				string title = GetText(TextId.COMM_CONFIRM);
				string txt = GetText(TextId.PENNANT_GAME_NUMBER_COPIED);
				string buttonCommand = GetText(TextId.COMM_OK);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, txt, buttonCommand ,null, false, false);
			}
		}

		#endregion
        /// <summary>
        /// Raises onClickAdvice when a listener is attached.
        /// </summary>
        private void OnClickAdviceButton() {
            if(onClickAdvice != null) {
                onClickAdvice(this, null);
            }
        }

        /// <summary>
        /// Shows or hides the advice button; HideAdviceButton does the same with the flag inverted.
        /// </summary>
        public void SetAdviceButtonState(bool enable) {
            if(adviceButton != null) {
                adviceButton.gameObject.SetActive(enable);
            }
        }

        /// <summary>
        /// Sets whether the advice button can be pressed and shows or hides its icon to match.
        /// </summary>
        public void EnableAdviceButton(bool enable) {
            if(adviceButton != null) {
                adviceButton.isEnabled = enable;
            }
            if(adviceIcon != null) {
                adviceIcon.SetActive(enable);
            }
        }

        public void HideAdviceButton(bool hide) {
            if(adviceButton != null) {
                adviceButton.gameObject.SetActive(!hide);
            }
        }

		/// <summary>
		/// Marks the skip as used, then jumps every cell under ScoresParent to its end state. Each
		/// cell's onFinished delegates run at once and are cleared, so the FinishInning coroutines
		/// and StartResultEffect start together instead of in sequence. This layout's slide tweens
		/// jump to their end, and the skip button's handlers are removed. SkipUsed then keeps
		/// SetResultEffect from playing the win, lose or draw effect.
		/// </summary>
		private void OnClickSkipButton()
		{
			this.SkipUsed = true;
			SkipButton.isEnabled = false;
			foreach(Transform t in bp.ScoresParent.transform)
			{
				TweenAlpha ta = t.gameObject.GetComponent<TweenAlpha>();
				ta.ResetToEnding();
				if( ta.onFinished != null )
				{
					foreach(var func in ta.onFinished )
					{
						func.Execute();
					}
					ta.onFinished.Clear();
				}
			}

			foreach (GameObject slideObject in this.SlideObjects)
			{
				var slideTween = Array.FindAll(slideObject.GetComponents<UITweener>() , x => x.tweenGroup == this.bp.FirstScoreValues.Scores.Count);

				if (slideTween.IsNullOrEmpty())
				{
					continue;
				}
				foreach (var tw in slideTween)
				{
					tw.ResetToEnding();
				}
			}

			if ( SkipButtonObject!=null )
				SkipButton.onClick.Clear();
		}
	}
}
