/*
 * Drives the pitcher training panel: it shows the catcher and pitcher mini cards, the battery-fit
 * bars and the high score, then runs a timed glove-touch mini game and plays the result and bonus
 * events. Training cues arrive through OnReceivedCue and are sent to handlers that store the room
 * data, redraw the panel and cards, or start coroutines. CoCountDownStart runs PitcherGame, which
 * calls TouchGroveCheck once per cursor. OnClickTouch ends each timing loop through the shared
 * time, touchState and clickNum fields. Results are either scored here in free play or posted out
 * as a cue. The result coroutines then play secretary events and reset the resultUpdate flag.
 */
using UnityEngine;
using static Zentenix.Cue;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Zentenix;
using Zentenix.ProtocolService.Param;
using _Param = Zentenix.ProtocolService.Param;

namespace Zentenix {

/// <summary>
/// Handles TrainingCue messages once Start has registered it on the Training cue stream. OnDestroy
/// unregisters it.
/// </summary>
public class TrainingPitcherPanel : UIElement, ICueReceiver<TrainingCue>
{

	/// <summary>
	/// Start fills SpecialStart, SpecialStartLabel and SpecialStartDisable from child paths,
	/// replacing any values set in the inspector.
	/// </summary>
	[System.Serializable]
	public class ButtonGroup
	{
		public UIButton Close;
		public UIButton Start;
		public UILabel StartLabel;
		public UILabel SpecialStartLabel;
		public UIButton SpecialStart;
		public GameObject SpecialStartDisable;
	}
	public ButtonGroup Buttons;

	[System.Serializable]
	public class GameTypeButton
	{
		public UIButton PeButton;
		public UIButton ExButton;
		public UIToggle PennantToggle;
	}
	public GameTypeButton TypeButton;

	[System.Serializable]
	public class ScoreWidget
	{
		public GameObject Evaluation;
		public UISprite RankIcon;
		public UILabel ScoreLabel;
	}
	public ScoreWidget Score;

	[System.Serializable]
	public class PrefabGroup {
		public GameObject MiniCard;
		public GameObject EmptyCard;
	}
	public PrefabGroup Prefabs;

	[System.Serializable]
	public class BatteryFitItem {
		public UILabel NameLabel;
		public UIProgressBar Bar;
		public UIProgressBar EffectBar;
	}
	public List<BatteryFitItem> BatteryFitItemList;

	/// <summary>
	/// Results, ResultIcons and Cursols are indexed by throw number, so they need at least as many
	/// entries as Cursols. MissTouchs is indexed by a random value from 0 to 8, so it needs at
	/// least nine entries.
	/// </summary>
	[System.Serializable]
	public class GameWidget
	{
		public GameObject[] Results;
		public UISprite[] ResultIcons;
		public GameObject[] Cursols;
		public GameObject[] MissTouchs;
		public UILabel ballSpeed;

		public TweenPosition GrovePosition;
		public GameObject Grove;
		public UISprite BallSprite;
		public UILabel frame;
	}

	public GameWidget Game;
	public GameObject CatcherCardPlace;
	public List<GameObject> CardPlaces = new List<GameObject>();
	public GameObject simpleEventPlayer;
	public GameObject prefabArea;
	public GameObject SPPrefabArea;

	/// <summary>
	/// The order matches the integer in PitchingTrainingScoreSpec.TrainingResult that
	/// TouchGroveCheck casts: 0 is Failed, 1 is Nice and 2 is Great.
	/// </summary>
	public enum ResultType {
		Failed,
		Nice,
		Great,
	}
	
	/// <summary>
	/// These values index GameTweenButton. Their order differs from ResultType, so TouchGroveCheck
	/// maps each result to its tween button by name rather than by number.
	/// </summary>
	public enum GameId {
		Nice,
		Grete,
		Failed,
		Close,
		Appear,
		Start,
	}

	public UIButton[] GameTweenButton;
	public UIPlayTween ResultTween;
	public UIPlayTween MissTween;
	public UILabel CautionLabel;

	/// <summary>
	/// Built on the first cue received, not in Start.
	/// </summary>
	private CallBackTable<TrainingCue> callBackTable = null;

	/// <summary>
	/// Set only by the first OpenTrainingSetting cue. PanelSet, FillMiniCard and the start button
	/// all read it without a null check, so that cue must come before the others.
	/// </summary>
	private TrainingInfo Training;
	private UIPlayTween AppearTween;

	private TrainingTopPanel mainPanel;

	/// <summary>
	/// Set true by ResultTween.onFinished, which Start hooks up. TouchGroveCheck waits on it before
	/// the next throw.
	/// </summary>
	private bool animationFinish = false;

	/// <summary>
	/// Seconds since the glove became touchable. TouchGroveCheck advances it, and OnClickTouch can
	/// jump it to clickCheckTime to end the wait at once.
	/// </summary>
	private float time = 0.0f;

	/// <summary>
	/// True only while TouchGroveCheck is timing a throw. OnClickTouch ignores taps while it is
	/// false, and clearing it ends the timing loop.
	/// </summary>
	private bool touchState = false;

	/// <summary>
	/// Number parsed from a "ClickBG_N" button name when the tap misses the glove. 0 means no miss
	/// was recorded.
	/// </summary>
	private int clickNum = 0;

	/// <summary>
	/// Longest wait per throw. At 60 frames per second it gives (int)(1.02 * 60) = 61 frames.
	/// </summary>
	private float clickCheckTime = 1.02f;

	/// <summary>
	/// One entry per throw. It is cleared at the start of each countdown and posted as-is when the
	/// run is not free play.
	/// </summary>
	private List<_Param.PitcherTrainingResult> resultList = new List<_Param.PitcherTrainingResult>();

	private TweenPosition GroveMovePosition;
	private TweenPosition GroveEffect;

	private readonly RankSelector<int, int> rankTextIdSelector = new RankSelector<int, int>() {
		{    0, 20042 },
		{   56, 20041 },
		{  166, 20040 },
		{  221, 20039 },
		{  550, 20038 },
	};

	/// <summary>
	/// Maps a result score to the sound effect played before the result event.
	/// </summary>
	private readonly RankSelector<int, int> rankSESelector = new RankSelector<int, int>() {
		{    0, 139 },
		{   56, 140 },
		{  166, 141 },
		{  221, 142 },
		{  550, 143 },
	};

	private readonly RankSelector<int, int> positionSelector = new RankSelector<int, int>() {
		{ 0, 1 },
		{ 6, 2 },
		{ 9, 3 },
		{ 10, 4 },
	};

	/// <summary>
	/// Sprite name for each result icon shown under the throw's result slot.
	/// </summary>
	private readonly Dictionary<ResultType, string> resultIconName = new Dictionary<ResultType, string>() {
		{ ResultType.Failed, "UIParts_text_result_failed" },
		{ ResultType.Nice, "UIParts_text_result_nice" },
		{ ResultType.Great, "UIParts_text_result_great" },
	};

	/// <summary>
	/// Color for the battery-fit effect bar. UpdateBatteryFit picks it from the effect value by
	/// comparing it with GreatScore and NiceScore.
	/// </summary>
	private readonly Dictionary<ResultType, Color32> parameterColor = new Dictionary<ResultType, Color32>() {
		{ ResultType.Failed, new Color32(0x3d, 0x6F, 0xff, 255) },
		{ ResultType.Nice,   new Color32(0xff, 0xb2, 0x3F, 255) },
		{ ResultType.Great,  new Color32(0xfb, 0x2a, 0x2a, 255) },
	};


	/// <summary>
	/// 秘書式典コード
	/// ボーナスセリフのイベント番号
	/// </summary>
	private const int SecretaryBonusSerif = 20044;

	/// <summary>
	/// Effect values at or above GreatScore show the Great color. Values from NiceScore up to
	/// GreatScore show the Nice color, and lower ones the Failed color.
	/// </summary>
	private const int GreatScore = 25;
	private const int NiceScore = 15;

	public int FramNum = 0;

	void Start()
	{
		// Builds a fallback parent for special-training event players when none is assigned in the
		// inspector.
		if (SPPrefabArea == null) {
			SPPrefabArea = NGUITools.AddChild(gameObject);
			SPPrefabArea.transform.localPosition = new Vector3(0,-548,0);
		}
		GameObject go;
		if ((go = UnityExtention.FindChildPath(gameObject, "Pitcher_Order/Label")) != null) {
			CautionLabel = go.GetComponent<UILabel>();
			if (CautionLabel != null) {
				CautionLabel.NoLocalize();
			}
		}

		mainPanel = FindElement<TrainingTopPanel>();
		FramNum = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPitchingTrainingMaxFrameNum(ApplicationCore.isMobile);
		pitchingScoreList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPitchingTrainingScoreSpecList(ApplicationCore.isMobile);

		// The glove carries several TweenPosition components. The one in group 1 moves it toward
		// the target, and the one in group 2 is the effect tween. First throws if either group is
		// missing.
		var Positions = Game.Grove.GetComponents<TweenPosition>();
		GroveMovePosition = Positions.First(a => a.tweenGroup == 1);
		GroveEffect = Positions.First(a => a.tweenGroup == 2);
		AppearTween = GameTweenButton[(int)GameId.Appear].GetComponent<UIPlayTween>();
		AddCueReceiver(Cue.Stream.Training, this);

		// SpecialStart has to be resolved here, before its onClick is hooked below, or the handler
		// would attach to the inspector value.
		if ((go = UnityExtention.FindChildPath(gameObject, "Pitcher_Order/Button_Start_Special")) != null) {
			Buttons.SpecialStart = go.GetComponent<UIButtonCustom>();
		}
		if ((go = UnityExtention.FindChildPath(gameObject, "Pitcher_Order/Button_Start_Special/Label_Count")) != null) {
			Buttons.SpecialStartLabel = go.GetComponent<UILabel>();
		}
		Buttons.SpecialStartDisable = UnityExtention.FindChildPath(gameObject, "Pitcher_Order/Button_Special_Disable");

        EventDelegate.Add(TypeButton.PeButton.onClick, OnClickTypeButtons);
		EventDelegate.Add(TypeButton.ExButton.onClick, OnClickTypeButtons);
		EventDelegate.Add(Buttons.SpecialStart.onClick, OnClickTrainingStartButton);
        
		EventDelegate.Add(Buttons.Start.onClick, OnClickTrainingStartButton);
		EventDelegate.Add(ResultTween.onFinished, () => animationFinish = true);
		// The close button only resets the help target and plays a click. Closing the panel itself
		// is left to the tweens on the button.
		EventDelegate.Add(Buttons.Close.onClick, () => {
			if (mainPanel.topBarWorker != null) {
				mainPanel.topBarWorker.HelpButton.SetSceneId(Zentenix.Define.UnifiedUrl.Id.Unknown);
			}
			SeHandler.Instance.Play(SeType.Click);
		});
	}

	public override void OnDestroy()
	{
		RemoveCueReceiver(this);

		Prefabs.EmptyCard = null;
		Prefabs.MiniCard = null;
		simpleEventPlayer = null;

		base.OnDestroy();
	}

	void Update()
	{
	}

	public void OnReceivedCue(TrainingCue cue)
	{

		// Maps each handled cue id to its method. Other ids go to CallBackTable.Execute unchanged.
		if (callBackTable == null) {
			callBackTable = new CallBackTable<TrainingCue>() {
				{ TrainingCue.Id.OpenTrainingSetting, OnReceivedCue_OpenTrainingSetting },
				{ TrainingCue.Id.PitcherTrainingPanelOpen, OnReceivedCue_PanelOpen },
				{ TrainingCue.Id.PitcherTrainingStart, TrainingCue_PitcherTrainingStart },
				{ TrainingCue.Id.PitcherTrainingResultEvent, OnReceivedCue_PitcherTrainingResultEvent },
				{ TrainingCue.Id.PitcherSpecialTrainingResult, OnReceivedCue_PitcherSpecialTrainingResult },
			};
		}
		callBackTable.Execute(cue);
	}
    
	private void OnReceivedCue_OpenTrainingSetting(TrainingCue cue) {
		if (Training == null) {
			Training = (TrainingInfo)cue.parameter;
		}
	}

	private Training.GameType type;
    
	private Training.TrainingType trainingType;

    private bool freePlay = false;

    private bool miniGame = false;

	private void OnReceivedCue_PanelOpen(TrainingCue cue) {
		
		// Expects an object[] whose first element is the game type and whose second is the
		// training type, both boxed as int.
		object[] param = (object[])cue.parameter;
		type = (Zentenix.Training.GameType)(int)param[0];
		trainingType = (Zentenix.Training.TrainingType)(int)param[1];

		freePlay = TrainingSceneWorker.FreePlay;
		// Only Pennant sets the toggle here. Excite relies on the toggle's current state.
		if (type == Zentenix.Training.GameType.Pennant) {
			TypeButton.PennantToggle.value = true;
		}

		// PanelSet must run before FillMiniCard so that the score and buttons reflect the room
		// data. Passing true lets FillMiniCard open the first-time window for Pennant.
		PanelSet();
		FillMiniCard(true);

		if (mainPanel.topBarWorker != null) {
			mainPanel.topBarWorker.HelpButton.SetSceneId(Zentenix.Define.UnifiedUrl.Id.SinglePitching);
		}

	}

	private bool debugFlag = false;
    
    private void TrainingCue_PitcherTrainingStart(TrainingCue cue) {
        StartCoroutine(CoCountDownStart());
    }

	private bool resultUpdate = false;
    
	private Dictionary<int, PitchingTrainingScoreSpec> pitchingScoreList;
    
	private ProtocolService.StartSpecialPitcherTraining.Response m_StartSpecialPitcherTrainingResponse;

	private void OnReceivedCue_PitcherTrainingResultEvent(TrainingCue cue) {
		// Raising resultUpdate first makes FillMiniCard treat this as a redraw, so the intro
		// window does not reopen. The result coroutine clears the flag through TrainingModeEnd.
		resultUpdate = true;
		PanelSet();
		FillMiniCard(false);
		StartCoroutine(CoPitcherTrainingResultEvent((ProtocolService.RegisterPitcherTrainingResult.Response)cue.parameter));
	}
    private void OnReceivedCue_PitcherSpecialTrainingResult(TrainingCue cue) {

	    // Kept in a field because the secretary window invokes the callback later. If no
	    // TrainingSceneWorker is found, nothing in the callback runs.
	    m_StartSpecialPitcherTrainingResponse = (ProtocolService.StartSpecialPitcherTraining.Response)cue.parameter;

	    var trainingSceneWorker = SceneManager.FindWorker<TrainingSceneWorker>();

	    if (trainingSceneWorker != null) {
		    trainingSceneWorker.OpenSpecialTrainingSecretaryWindow(()=>{

			    resultUpdate = true;
			    PanelSet();
			    FillMiniCard(false);
			    StartCoroutine(CoPitcherSpecialTrainingResultEvent(m_StartSpecialPitcherTrainingResponse));
		    });
	    }
    }
    private IEnumerator CoPitcherTrainingResultEvent(ProtocolService.RegisterPitcherTrainingResult.Response result)
	{
		// The score event finishes before the bonus event, and only the first item id is shown as
		// a bonus.
		yield return StartCoroutine(CoTrainingResultEvent(result.score, false));

		if (result.itemIds.Count > 0) {
			yield return StartCoroutine(CoTrainingPresentEvent(result.itemIds[0], false));
		}
		TrainingModeEnd();
	}
    private IEnumerator CoPitcherSpecialTrainingResultEvent(ProtocolService.StartSpecialPitcherTraining.Response result)
    {
	    // Input is blocked for 0.3 s before the events start.
	    WindowManager.InputGuard(true);
	    yield return new WaitForSeconds(0.3f);
	    WindowManager.InputGuard(false);


	    // スコアを発声させる
	    yield return StartCoroutine(CoTrainingResultEvent(result.score, true));

	    // アイテムプレゼント演出
	    if (result.itemIds.Count > 0) {
		    yield return StartCoroutine(CoTrainingPresentEvent(result.itemIds[0], true));
	    }

	    // Unlike the normal path, this does not call TrainingModeEnd, so the close tweens and
	    // effect-bar refresh are skipped.
	    resultUpdate = false;
    }
    void OnClickTypeButtons() {
        SeHandler.Instance.Play(SeType.Change);

		// Pennant is assumed unless the button that fired was ExButton. Clicking the type already
		// selected does nothing.
		Training.GameType type =  Zentenix.Training.GameType.Pennant;
		if(UIButton.current == TypeButton.ExButton) {
			type = Zentenix.Training.GameType.Excite;
		}
		if(type == this.type) {
			return;
		}
        
		this.type = type;
		FillMiniCard(false);
    }


    /// <summary>
    /// パネル周りの再セット
    /// </summary>
    private void PanelSet()
    {
			// The high score shown comes from the special training whenever it has run at least
			// once. Otherwise the bullpen high score is used when it is above 0. With neither, the
			// rank icon is hidden but the label still shows the bullpen value.
			if(this.Training.roomInfo.specialTrainingPitcher.execNum > 0) {
				var highScore = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialPitchingTrainingHighScore();

				Score.Evaluation.SetActive(true);
				Score.RankIcon.gameObject.SetActive(true);
				var trainingResultScoreSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingPitcherResultScoreSpec(highScore);

				Score.RankIcon.spriteName = trainingResultScoreSpec.Image;
				SetWildCard(TextWildCard.TCN_SCORE, highScore.ToString());
				Score.ScoreLabel.text = GetText(TextId.TRAINING_HIGHSCORE_WC);

            } else if ( this.Training.roomInfo.bullpen.highscore > 0) {

				Score.Evaluation.SetActive(true);
				Score.RankIcon.gameObject.SetActive(true);
				var trainingResultScoreSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingPitcherResultScoreSpec(this.Training.roomInfo.bullpen.highscore);


				Score.RankIcon.spriteName = trainingResultScoreSpec.Image;
				SetWildCard(TextWildCard.TCN_SCORE, this.Training.roomInfo.bullpen.highscore.ToString());
				Score.ScoreLabel.text = GetText(TextId.TRAINING_HIGHSCORE_WC);

			} else {
				Score.Evaluation.SetActive(false);
				Score.RankIcon.gameObject.SetActive(false);
				SetWildCard(TextWildCard.TCN_SCORE, this.Training.roomInfo.bullpen.highscore.ToString());
				Score.ScoreLabel.text = GetText(TextId.TRAINING_HIGHSCORE_WC);
			}


		if (CautionLabel != null) {
			if (trainingType == Zentenix.Training.TrainingType.SPECIAL_PITCHER) {
				CautionLabel.text = GetText(TextId.TRAINING_SPECIAL_TRAINING_AUTO_GREAT);
			} else {
				CautionLabel.text = GetText(TextId.TRAINING_TRAINING_ALERT_INTERRUPTION);
			}
		}

        var level = this.Training.roomInfo.level;
        var trainingFieldSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingFieldSpec(level);
        
        // The remaining bullpen count is written into the wildcard whose enum value is 168, next
        // to the maximum count. For example, 5 available with 3 used gives 2.
        var bullpenStartIndex = 168;
        Dictionary<TextWildCard, string> dic;
		var remainBullpen = trainingFieldSpec.BullpenAvailableNum - this.Training.roomInfo.bullpen.useNum;
		SetWildCard((TextWildCard)bullpenStartIndex, remainBullpen.ToString()); 
		SetWildCard(TextWildCard.TCN_BULLPEN_NUM_MAX, trainingFieldSpec.BullpenAvailableNum.ToString());
		Buttons.StartLabel.text = GetText(TextId.TRAINING_PITCHER_START2_WC); // 投球開始
        // When no special runs are left, both start buttons are hidden and the disabled marker is
        // shown, whatever the training type.
        if (this.Training.roomInfo.specialTrainingPitcher.execMaxNum - this.Training.roomInfo.specialTrainingPitcher.execNum <= 0) {
	        // 残り回数が０なのでボタンを消す
	        Buttons.Start.gameObject.SetActive(false);
	        Buttons.SpecialStart.gameObject.SetActive(false);
	        Buttons.SpecialStartDisable.SetActive(true);
	        
        } else if (trainingType == Zentenix.Training.TrainingType.SPECIAL_PITCHER) {
	        dic = new Dictionary<TextWildCard, string> {
		        { TextWildCard.TCN_BALL, this.Training.roomInfo.specialTrainingPitcher.execCost.ToString() },  // 必要球数
	             };
	        Buttons.SpecialStartLabel.text = GetText(TextId.TRAINING_SPECIAL_FIELDER_WC_NEED_BALL_NUM, dic);
	        Buttons.SpecialStartLabel.NoLocalize();
	        
	        Buttons.Start.gameObject.SetActive(false);
	        Buttons.SpecialStart.gameObject.SetActive(true);
	        Buttons.SpecialStartDisable.SetActive(false);

        } else {
	        Buttons.Start.gameObject.SetActive(true);
	        Buttons.SpecialStart.gameObject.SetActive(false);
	        Buttons.SpecialStartDisable.SetActive(false);

	        // In free play the start button stays enabled even after the bullpen limit is reached.
	        // Otherwise, for example, 5 available and 5 used disables it.
	        if (freePlay) {
		        Buttons.Start.isEnabled = true;
	        } else  if (this.Training.roomInfo.bullpen.useNum >= trainingFieldSpec.BullpenAvailableNum) {
		        Buttons.Start.isEnabled = false;
	        } else { Buttons.Start.isEnabled = true; }
        }
    }

	/// <summary>
	/// ミニゲーム構成用の終了演出
	/// </summary>
	private void TrainingModeEnd() {
		// Plays every close tween on the Close button's object.
		UIPlayTween[] tween = GameTweenButton[(int)GameId.Close].GetComponents<UIPlayTween>();
		foreach(UIPlayTween T in tween) {
			T.Play(true);
		}
		// Turning each effect bar off and on again restarts it, whether or not UpdateBatteryFit
		// had hidden it.
		foreach(BatteryFitItem item in BatteryFitItemList) {
            item.EffectBar.gameObject.SetActive(false);
            item.EffectBar.gameObject.SetActive(true);
        }
		resultUpdate = false;
	}


	/// <summary>
	/// カードの置き換え
	/// </summary>
	private void FillMiniCard(bool first) {

		// During a result redraw the intro window is suppressed, whatever the caller passed.
		if (resultUpdate) {
			first = false;
		}

		List<PlayerInfo> fieldPlayers;
		if (type == Zentenix.Training.GameType.Pennant) {
			fieldPlayers = Training.fieldPlayersPennant;
		} else {
			fieldPlayers = Training.fieldPlayersExcite;
		}
		// With no field players loaded for this game type, this requests the first-team members by
		// cue and returns without drawing anything.
		if(fieldPlayers == null) {
			PostCue(new TrainingCue(Cue.Category.UI,TrainingCue.Id.GetFirstTeamMember).With(new TrainingCue.GetFirstTeamParam(){gameType=type, trainingType=trainingType}));
			return;
		}
		PlayerInfo info;
		var teamInfo = Training.GetTypeTeamInfo(type);
		// The catcher card comes from the starting catcher's slot. The eleven pitcher cards come
		// from team slots 14 to 24, drawn into CardPlaces 0 to 10.
		var CatcherIndex = teamInfo.GetStartingFielderIndex(Zentenix.Define.Player.FielderPositionPattern.Catcher);
		TeamOrganizationInfo.IdSet idSet = teamInfo.Player[CatcherIndex];

		// A playerId of 0 marks an empty slot and gets the EmptyCard prefab with no player info.
		if (idSet.playerId != 0) {
			info = teamInfo.GetPlayerInfoTable(idSet);
			replaceMiniCard(CatcherCardPlace, info, first, Prefabs.MiniCard);
		} else {
			info = null;
			replaceMiniCard(CatcherCardPlace, info, first, Prefabs.EmptyCard);
		}

		for (int i = 0; i < 11; ++i) {
			idSet = teamInfo.Player[14 + i];
			if (idSet.playerId != 0) {
				info = teamInfo.GetPlayerInfoTable(idSet);
				replaceMiniCard(CardPlaces[i], info, first, Prefabs.MiniCard);
			} else {
				info = null;
				replaceMiniCard(CardPlaces[i], info, first, Prefabs.EmptyCard);
			}
		}
        UpdateBatteryFit();

		// バッテリー相性UIが画面内に表示されるまで時差が生じるため、最初のお知らせを遅らせる
		if (first && type == Zentenix.Training.GameType.Pennant) {
			StartCoroutine(WindowOpen());
		}
	}

	/// <summary>
	/// WindowOpen
	/// </summary>
	IEnumerator WindowOpen()
	{
		yield return new WaitForSeconds(0.2f);

		SeHandler.Instance.Play(SeType.Window);
		Open();

		if (FirstDescriptionHelper.FirstDescriptionCheck(Zentenix.Define.CommonDefine.SecretaryDescription.MINI_GAME_PITCHER_19)) {
			FirstDescriptionHelper.FirstDescriptionStart(Zentenix.Define.CommonDefine.SecretaryDescription.MINI_GAME_PITCHER_19, () => {
				// callback Action （特になし）
			});
		}
	}



	/// <summary>
	/// Swaps whatever card sits under cardPlace for a new instance of the prefab. It returns the
	/// drawer, or null when info is null. Unity's Destroy takes effect at the end of the frame, so
	/// the old child still exists during the rest of this call.
	/// </summary>
	private MiniCardDrawer replaceMiniCard(GameObject cardPlace, PlayerInfo info, bool draggable, GameObject prefab) {
		//ミニカードの入れ替え処理
		foreach (Transform childTransform in cardPlace.transform) {
			Destroy(childTransform.gameObject);
		}
        
		//ミニカードをこの下に作る
		GameObject goMiniCard = AddChild(cardPlace, prefab);
		goMiniCard.SetActive(true);
		//選手情報が無い場合
		if (info == null) {
			return null;
		} else {
			//選手情報を渡す
			MiniCardDrawer miniDrawer = goMiniCard.GetComponent<MiniCardDrawer>();
			miniDrawer.SetPlayerInfo(info);
			// The clone is renamed after the card id and player name, for example "MiniCard :
			// [123]Name".
			goMiniCard.name = goMiniCard.name.Replace("(Clone)", string.Format(" : [{0}]{1}", info.cardId, miniDrawer.Param.Name));
			miniDrawer.OnDoubleClickAction = ((GameObject target) => {

				// Double-clicking a card opens its big-card view, except while the mini game is
				// running.
				if (miniGame) {
					return;
				}

				PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.PlayerBigCardInfo).With(info));
			});
			return miniDrawer;
		}
	}

	private IEnumerator CoCountDownStart()
	{
		// The miniGame flag blocks card double-clicks until PitcherGame returns.
		miniGame = true;

		time = 0.0f;
		animationFinish = false;

		resultList.Clear();

		//開始前の初期化処理
		foreach (UISprite sprite in Game.ResultIcons) {
			sprite.color = new Color(255,255,255,0);
		}
		Game.ballSpeed.text = string.Empty;
		Game.frame.gameObject.SetActive(false);
		Game.Grove.GetComponent<UISprite>().color = new Color(255, 255, 255, 0);
		foreach(GameObject cursor in Game.Cursols) {
			cursor.SetActive(false);
		}

		if (StartTweens == null) {
			StartTweens = Buttons.Start.GetComponents<UIPlayTween>();
		}
		foreach (UIPlayTween tw in StartTweens) {
			tw.Play(true);
		}
		yield return new WaitForSeconds(0.2f);
		int count = 0;
		if (CoutDownTweens == null) {
			CoutDownTweens = GameTweenButton[(int)GameId.Start].GetComponent<UIPlayTween>();
		}
		// Each child of the countdown target holds one TweenAlpha. EventDelegate.Set replaces the
		// onFinished handlers, so a later run does not count twice.
		CoutDownTweens.ResetToBeginning(CoutDownTweens.tweenTarget, CoutDownTweens.tweenGroup);
		int alphaTweenCount = CoutDownTweens.tweenTarget.transform.childCount;
		for (int i = 0; i < alphaTweenCount; i++) {
			TweenAlpha targetAlphas = CoutDownTweens.tweenTarget.transform.GetChild(i).GetComponent<TweenAlpha>();
			EventDelegate.Set(targetAlphas.onFinished, () => {
				count++;
			});
		}
		CoutDownTweens.Play(true);
		// The count is polled once a second, with a voice cue each time. For 4 digits, counts 0 to
		// 2 play Voice20172 and count 3 plays Voice20173.
		while (count < alphaTweenCount) {
			if (count == alphaTweenCount - 1) {
				SeHandler.Instance.Play(SeType.Voice20173);
			}
			else {
				SeHandler.Instance.Play(SeType.Voice20172);
			}
			yield return new WaitForSeconds(1.0f);
		}

		yield return new WaitForSeconds(0.3f);
		// Plays appear group 3 and then group 2 from the same UIPlayTween by changing tweenGroup
		// between calls.
		AppearTween.tweenGroup = 3;
		AppearTween.Play(true);
		AppearTween.tweenGroup = 2;
		AppearTween.Play(true);

		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(PitcherGame());
		miniGame = false;
	}

	private UIPlayTween[] StartTweens;
	private UIPlayTween CoutDownTweens;

	private IEnumerator PitcherGame()
	{
		int i = 0;
		// Runs one throw per cursor and shows only the current one. debugFlag holds the loop
		// before each throw.
		while (i < Game.Cursols.Count()) {
			//whileで待機
			while (debugFlag) {
				yield return null;
			}
			int cou =0;
			foreach (GameObject cursor in Game.Cursols) {
				cursor.SetActive(false);
				if(cou == i) {
					cursor.SetActive(true);
				}
				cou++;
			}
			yield return StartCoroutine(TouchGroveCheck(i));


			Game.BallSprite.color = new Color(255,255,255,0);

			// After the last throw the loop exits at once, skipping the reappear tween and the
			// random pause.
			if (i == Game.Cursols.Count() -1) {
				break;
			}
			//ここから次の演出へ
			AppearTween.tweenGroup = 2;
			AppearTween.Play(true);

			yield return new WaitForSeconds(0.1f);
			Game.Grove.transform.localPosition = new Vector3(0, -533, 0);

			// Integer Random.Range excludes its upper bound, so this yields 2 to 12 tenths, a
			// pause of 0.2 to 1.2 s.
			float rndTime = UnityEngine.Random.Range(2, 13)/10f;
			yield return new WaitForSeconds(rndTime);


			i++;
		}
		GroveEffect.enabled = false;
		// Free play totals the scores here from each throw's frame count and posts the result with
		// no bonus items. Otherwise the raw results are posted for registration.
		if (freePlay) {
			var scoreNum = 0;
			foreach (_Param.PitcherTrainingResult r in resultList) {
				scoreNum += GetPitchingTrainingScoreSpec(r.frameNum).Score;
			}

			var result = new ProtocolService.RegisterPitcherTrainingResult.Response
			{
				score = scoreNum,
				itemIds = new List<int>()
			};
			PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.PitcherTrainingResultEvent).With(result));
		}
		else {
			PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.PitcherTrainingRegist).With(resultList));
		}
	}


	

	private IEnumerator TouchGroveCheck(int num)
	{
		clickNum = 0;
		Game.ballSpeed.text = string.Empty;
		foreach (GameObject obj in Game.MissTouchs) {
			obj.SetActive(true);
		}
		// Picks one of the nine miss-touch spots as the glove target. The glove tween starts 30
		// units to its right.
		int posId =UnityEngine.Random.Range(0, 9);
		GameObject MissTouch = Game.MissTouchs[posId];
		Game.GrovePosition.to = new Vector3(MissTouch.transform.localPosition.x , MissTouch.transform.localPosition.y, 0);
		Game.GrovePosition.from = new Vector3(MissTouch.transform.localPosition.x + 30, MissTouch.transform.localPosition.y, 0);
		GroveMovePosition.to = new Vector3(MissTouch.transform.localPosition.x, MissTouch.transform.localPosition.y, 0);
		GroveEffect.enabled = false;

		AppearTween.tweenGroup = 1;
		AppearTween.Play(true);

		SeHandler.Instance.Play(SeType.Move02);
		yield return new WaitForSeconds(0.02f);

		touchState = true;
		time = 0;
		// Waits until clickCheckTime passes or OnClickTouch clears touchState, whichever comes
		// first.
		while (true) {
			time += Time.deltaTime;
			if (time >= clickCheckTime) {
				break;
			}
			if (!touchState) { break; }
			yield return null;
		}
		// Converts elapsed seconds to 60 fps frames. For example, a touch after 0.5 s gives 30,
		// and no touch gives at least 61.
		int framNum = (int)(time * 60);
		var spec = GetPitchingTrainingScoreSpec(framNum);
        
		ResultType type = (ResultType)spec.TrainingResult;

		UIPlayTween[] tween;
		if (type == ResultType.Great) {
			tween = GameTweenButton[(int)GameId.Grete].GetComponents<UIPlayTween>();
			SeHandler.Instance.Play(SeType.Voice20128);
		} else if (type == ResultType.Nice) {
			tween = GameTweenButton[(int)GameId.Nice].GetComponents<UIPlayTween>();
			SeHandler.Instance.Play(SeType.Voice20127);
		} else {
			tween = GameTweenButton[(int)GameId.Failed].GetComponents<UIPlayTween>();
			SeHandler.Instance.Play(SeType.Voice20126);
		}
		resultList.Add(new PitcherTrainingResult(){
			position = positionSelector.Rank(num),
			index = GetIndex(num),
			frameNum = framNum,
		});


		// On a missed tap, or when the spec gives a ball speed, all miss markers are hidden. A
		// missed tap then re-shows only the one tapped, so "ClickBG_3" shows MissTouchs[2].
		if (clickNum > 0 || spec.BallSpeed > 0) {
			foreach (GameObject obj in Game.MissTouchs) {
				obj.SetActive(false);
			}
			if (clickNum > 0) {
				Game.MissTouchs[clickNum - 1].SetActive(true);
			}
		}
		Game.ResultIcons[num].spriteName = resultIconName[type];
		ResultTween.tweenTarget = Game.Results[num];

		// The ball speed and frame labels fill in only when the last tween of the chosen result
		// finishes.
		EventDelegate.Add(tween[tween.Length - 1].onFinished, () => {
			Game.ballSpeed.text = spec.BallSpeed.ToString();
			Game.frame.text = spec.FrameNum.ToString();
		});
        

		animationFinish = false;
		foreach(UIPlayTween T in tween) {
			T.Play(true);
		}
		ResultTween.Play(true);
		MissTween.Play(true);
		// animationFinish is cleared just before the tweens start, so only this run's ResultTween
		// completion ends the wait.
		while (!animationFinish) {
			yield return null;
		}
	}

	/// <summary>
	/// Ranks 3 and 4 map to 0, rank 1 to num + 1, and any other rank to num - 5.
	/// </summary>
	public int GetIndex(int num) {
		
		int pos = positionSelector.Rank(num);
		switch (pos) {
		case 3:
		case 4:
			return 0;
		case 1:
			return num + 1;
		default:
			return num - 5;
		}
	}

	

	public void OnClickTouch()
	{
		//変数にフラグを入れて　該当したらフレーム入れてあげる
		if (!touchState) {
			return;
		}
		//グロープ外を掴んだらそこのナンバー
		if (UIButton.current.name != "ClickGrove") {
			clickNum = int.Parse(UIButton.current.name.Replace("ClickBG_", string.Empty));
			time = clickCheckTime;
		}
		//その場でフラグを戻してカウント止める
		touchState = false;
	}
	/// <summary>
	/// テーブルから完全一致のフレーム数を参照しStageSpecを返す
	/// 一致しない場合は大きい配列のレートを返します
	/// </summary>
	public PitchingTrainingScoreSpec GetPitchingTrainingScoreSpec(int num) {
		PitchingTrainingScoreSpec spec = null;

		if (this.pitchingScoreList.TryGetValue(num, out spec))
		{
			return spec;
		}

		// A failed TryGetValue leaves spec null, so the fallback is the entry keyed by the table's
		// Count minus one. If that key is missing too, the indexer throws.
		if (spec == null)
		{
			spec = this.pitchingScoreList[this.pitchingScoreList.Count - 1];
		}

		return spec;
	}


	/// <summary>
	/// バッテリー相性更新
	/// </summary>
	private void UpdateBatteryFit() {
		// For each bar k, the base bar shows the fit value minus the effect value, and the effect
		// bar shows the full value. For example, fit 60 with effect 20 gives a base bar of 40
		// (0.6) and an effect bar of 60 (about 0.733), in the Nice color.
		int CardIndex = 0;
		int perData = 0;

		TeamOrganizationInfo TeamData = Training.GetTypeTeamInfo(type);
		List<int> calParam = TeamData.CalculateBatteryFitAll();

		foreach (BatteryFitItem item in BatteryFitItemList) {
			int param = Training.GetPitcherEffectInfos(CardIndex);

			TeamOrganizationInfo.IdSet idSet = TeamData.Player[14 + CardIndex];
			if (idSet.playerId != 0) {
				PlayerInfo playerInfo = TeamData.GetPlayerInfoTable(idSet);
				PlayerSpec playerSpec = playerInfo.GetPlayerSpec();

				item.NameLabel.text = playerSpec.LastNameShort;
				perData = calParam[CardIndex];
				// A negative param means this slot has no effect to show, so the effect bar is
				// hidden and the base bar keeps the full value.
				if(param >= 0) {perData -= param;}
				UpdateBatteryFit(item.Bar, perData);
				item.Bar.foregroundWidget.color = TeamOrganizationInfo.GetBatteryFitValueToColor(calParam[CardIndex]);
			} else {
				item.NameLabel.text = string.Empty;
				// Empty slots use -50, the bottom of the bar range, so they show as an empty bar.
				perData = -50;
				UpdateBatteryFit(item.Bar, -50);
				item.Bar.foregroundWidget.color = TeamOrganizationInfo.GetBatteryFitValueToColor(-50);
			}

			if(param >= 0) {
				perData += param;
				UISprite effect = item.EffectBar.gameObject.GetComponent<UISprite>();
				effect.depth = 7;
				UpdateBatteryFit(item.EffectBar,perData);
				item.Bar.foregroundWidget.color = TeamOrganizationInfo.GetBatteryFitValueToColor(perData);

				if (param >= GreatScore) {
					effect.color = parameterColor[ResultType.Great];
				} else if (param >= NiceScore) {
						effect.color = parameterColor[ResultType.Nice];
				} else {
					// Effects below NiceScore get depth 10 instead of 7, which changes their draw
					// order relative to the base bar.
					effect.depth = 10;
					effect.color = parameterColor[ResultType.Failed];
				}
				item.EffectBar.gameObject.SetActive(true);
			} else {
				item.EffectBar.gameObject.SetActive(false);
			}
			CardIndex++;
			perData = 0;
        }

	}
	/// <summary>
	/// Maps a fit value from -50 to 100 onto a 0 to 1 bar value and returns what was assigned. For
	/// example, -50 gives 0, 25 gives 0.5 and 100 gives 1.
	/// </summary>
	public static float UpdateBatteryFit(UIProgressBar bar, int point) {
		return bar.value = (point - -50f) / 150f;
	}


	void OnClickTrainingStartButton()
	{
		SeHandler.Instance.Play(SeType.Decide);

		// Special training first asks for confirmation. Once the player chooses Use, a bullpen
		// already used shows the retry caution, and otherwise a start request is posted.
		if (trainingType == Zentenix.Training.TrainingType.SPECIAL_PITCHER) {
			var trainingSceneWorker = SceneManager.FindWorker<TrainingSceneWorker>();

			if (trainingSceneWorker != null) {
				trainingSceneWorker.OpenSpecialTrainingConfirmWindow(this.Training.roomInfo.specialTrainingPitcher, closeStatus => {
					if (closeStatus == SpecialTrainingConfirmWindow.CloseStatus.Use) {
						// 特訓リスタートやテキスト変更処理

						// ブルペンの特訓開始点呼実行回数が0より大きい
						// つまりリスタート中である
						if (this.Training.roomInfo.bullpen.useNum > 0) {
							PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingCautionPanelOpen).With(
								new TrainingCue.ErrorPanel {
									trainingType = Zentenix.Training.TrainingType.SPECIAL_PITCHER,
									errorType = TrainingCue.ErrorType.Retry
								}
							));
						}
						else {
							PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingStartRequest).With(Zentenix.Training.TrainingType.SPECIAL_PITCHER));
						}
					}
				});
			}
		}
		else {
			// Free play skips every server request and starts the countdown straight away.
			if (freePlay) {
				StartCoroutine(CoCountDownStart());
			} else {
                // A normal run is blocked with a caution if special training has already run.
                // Otherwise a bullpen already used shows the retry caution. With neither, a start
                // request is posted.
                if(this.Training.roomInfo.specialTrainingPitcher.execNum > 0) {
					PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingCautionPanelOpen).With(
						new TrainingCue.ErrorPanel {
							trainingType = Zentenix.Training.TrainingType.PITCHER,
							errorType = TrainingCue.ErrorType.SpecialExecuted
						}
					));
				// ブルペンの特訓開始点呼実行回数が0より大きい
				// つまりリスタート中である
				} else if (this.Training.roomInfo.bullpen.useNum > 0) {
					PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingCautionPanelOpen).With(
						new TrainingCue.ErrorPanel {
							trainingType = Zentenix.Training.TrainingType.PITCHER,
							errorType = TrainingCue.ErrorType.Retry
						}
					));
				} else {
					PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingStartRequest).With(Zentenix.Training.TrainingType.PITCHER));
				}
			}
		}
	}

	private IEnumerator CoTrainingResultEvent(int score, bool isSpecial)
	{
		// The event panel gets the score, the pitcher type and the rank image for that score.
		var receiver = new EventPanelTrainingResult.Receiver {
			score = score,
			type = (int)SimpleEventPlayer.TrainingType.Pitcher,
		};
		var scoreSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingPitcherResultScoreSpec(score);
		receiver.spriteName = scoreSpec.Image;

		GameObject go;
		// Special events go under SPPrefabArea, and normal ones under prefabArea.
		if (isSpecial) {
			go = AddChild(SPPrefabArea, simpleEventPlayer);
		} else {
			go = AddChild(prefabArea, simpleEventPlayer);
		}
		var eventPlayer = go.GetComponent<SimpleEventPlayer>();
		eventPlayer.SetImageId(20033);
		eventPlayer.SetEventTitle(GetText(TextId.TRAINING_RESULT));

		if (isSpecial) {
			// Special results always use the special secretary lines. Normal results use the lines
			// named by the score spec's EventId. Both play the score-ranked sound first.
			var serifs = TextSecretaryTable.GetSerifSet(TrainingSceneWorker.SecretearySerifIdSpecialPitcherTraining);
			SeHandler.Instance.Play(rankSESelector.Rank(score));
			yield return eventPlayer.Play(serifs,receiver);
			
		} else {
			var serifs = TextSecretaryTable.GetSerifSet(scoreSpec.EventId);
			SeHandler.Instance.Play(rankSESelector.Rank(score));
			yield return eventPlayer.Play(serifs, receiver);
		}
	}

	private IEnumerator CoTrainingPresentEvent(int itemId, bool isSpecial)
	{
		GameObject go;
		if (isSpecial) {
			go = AddChild(SPPrefabArea, simpleEventPlayer);
		} else {
			go = AddChild(prefabArea, simpleEventPlayer);
		}
		var eventPlayer = go.GetComponent<SimpleEventPlayer>();
		eventPlayer.SetImageId(20043);
		if (isSpecial) {
			eventPlayer.SetEventTitle(GetText(TextId.TRAINING_SPECIAL_PITCHER_BONUS));
		} else {
			eventPlayer.SetEventTitle(GetText(TextId.TRAINING_PITCHER_BONUS));
		}

		var itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(itemId);
		// The item name and a count of "1" are set as wildcards before the secretary lines play,
		// so the bonus text can show them.
		SetWildCard(TextWildCard.SCTN_ITEM, itemSpec.Name);
		SetWildCard(TextWildCard.TCN_NUM_GET_02, "1");

		if (isSpecial) {
			var serifs = TextSecretaryTable.GetSerifSet(TrainingSceneWorker.SecretearySerifIdSpecialPitcherTrainingBonus);
			SeHandler.Instance.Play(SeType.Voice20112);
			yield return eventPlayer.Play(serifs);
		} else {
			var serifs = TextSecretaryTable.GetSerifSet(SecretaryBonusSerif);
			SeHandler.Instance.Play(SeType.Voice20112);
			yield return eventPlayer.Play(serifs);
		}
	}
}

}
