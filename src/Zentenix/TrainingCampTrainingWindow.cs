/*
 * Runs one training-camp roulette round of three shots. Open stores the parameters it is given and
 * sends a play request. On success, Setup paints the wheel pockets, balls and result panels from
 * the server's training results. The first training press turns the looping spin into a one-shot
 * spin that ends at the stop angle, and each press launches one ball tween. Each landing plays
 * that ball's result and flash tweens, and after three results the End and exp-up buttons turn on.
 * The end window's result then leads through the bonus-time and reward windows, and finally to
 * another play or a close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Constructed with its scene GameObject and wired once in InitializeUI. Each round then
	/// re-runs Open and Setup against the same fields, so per-round state must be reset in Setup
	/// rather than in the constructor.
	/// </summary>
	public class TrainingCampTrainingWindow : AppUIWindow {

		#region CONSTANT
		private const int NeedTrainerPoint = 1;
		/// <summary>
		/// Angle between neighbouring pockets; 12 pockets of 30 degrees make one full 360-degree
		/// turn of the wheel.
		/// </summary>
		private const int RoulletPocketDegree = 30;
		/// <summary>
		/// createRoullet draws rotateIndex in 0..11 from this and paints Roulette_1..Roulette_12.
		/// The target-pocket wrap there uses the literal 12, which equals this value.
		/// </summary>
		private const int RoulletPocketNum = 12;
		/// <summary>
		/// Base stop angle for pocket 0, equal to -360 - 30. createRoullet subtracts 30 more for
		/// each rotateIndex step.
		/// </summary>
		private const int RoulletRotateDegree = -390;
		/// <summary>
		/// Shots per round. It caps OnClickTrainingButton and gates the End and exp-up buttons in
		/// OnTrainingResultTweenFinished. Setup builds one tween per server result, so the result
		/// list must hold at least this many entries for the indexing in OnClickTrainingButton.
		/// </summary>
		private const int TrainingNum = 3;
		#endregion

		#region PROTOCOL PARAMETER
		/// <summary>
		/// The latest play response. Setup, the exp-up cost checks and the end-window trainer count
		/// all read it, and OnReceiveResponse replaces it on every play.
		/// </summary>
		private Zentenix.ProtocolService.PlayTrainingCampRoullet.Response m_playTrainingCampRoullet;
		/// <summary>
		/// Result handed back by the training end window in OnCloseTrainingEnd. It decides whether
		/// the bonus-time and reward windows open, and it is passed to both.
		/// </summary>
		private Zentenix.ProtocolService.GetTrainingCampResult.Response m_getTrainingCampResult;
		#endregion

		#region BUTTONS
		private AppUIButton m_endButton;
		private AppUIButton m_expUpButton;
		private AppUIButton m_trainingButton;
		private AppUIButton m_checkButton;
		#endregion

		#region DYNAMIC OBJECTS
		private AppUILabel m_labelBonusRestTime;
		private UIMarquee m_marqueeBonusRateTelop1;
		#endregion

		#region TWEEN SETTING
		/// <summary>
		/// Animation-control buttons that trigger the roulette's loop and stop animations by
		/// OnClick. Dispose releases these two.
		/// </summary>
		private AppUIButton m_roulletRotateTween;
		private AppUIButton m_roulletStopTween;
		/// <summary>
		/// The initial values hold only if no Loop-style TweenRotation is found on the roulette;
		/// otherwise InitializeUI overwrites both with the authored duration and end angle.
		/// </summary>
		private float m_roulletRotateDulation = 1.0f;
		private float m_roulletRotateValue = -360.0f;
		/// <summary>
		/// Intro animation started from OnOpen via OnCloseTrainingStart and skipped on each
		/// training press.
		/// </summary>
		private AppUIButton m_startTween;
		private AppUIButton m_expupTween;

		/// <summary>
		/// The spinning tween. OnClickTrainingButton and OnOpen switch its style, duration and
		/// target back and forth between rounds.
		/// </summary>
		private TweenRotation m_tweenRotationRoulletRotate;
		/// <summary>
		/// The tween that settles the wheel. createRoullet sets its target angle, and
		/// OnRoulletRotateFinished adjusts the angle and sets its duration.
		/// </summary>
		private TweenRotation m_tweenRotationStopRotate;
		/// <summary>
		/// One entry per ball, in result order. Setup clears and refills it, OnClickTrainingButton
		/// indexes it by m_trainingCount, and OnTrainingTweenFinished searches it for the sender.
		/// </summary>
		private List<TrainingTweens> m_trainingTweenList;

		/// <summary>
		/// Groups the three animations of one shot: the ball flight, the result panel, and the
		/// flash over the pocket area the ball lands on. m_flashTween can be null, and its user
		/// checks for that.
		/// </summary>
		public class TrainingTweens
		{
			public AppUIButton m_ballTween;
			public AppUIButton m_resultTween;
			public AppUIButton m_flashTween;
		}
		#endregion

		#region PARAMETER
		/// <summary>
		/// Shown in the bonus marquee, replaced by OnCloseBonusTime, and passed back into Open
		/// whenever another play starts.
		/// </summary>
		private double m_bonusTimeRate;
		/// <summary>
		/// Sent to the server as trainerType. The value 1 selects the pitcher sprite set in Setup
		/// and createRoullet.
		/// </summary>
		private int m_trainingType;
		private int m_trainingCount;			//トレーニング回数
		private int m_needTsukutama;			//レッスンに必要なツクタマ
		private int m_haveTicket;			//トレーニング招待券所持数
		private int m_needTicket;			//トレーニング招待券必要枚数
		/// <summary>
		/// Counts ball landings in finish order to pick the landing sound. Reset in Setup.
		/// </summary>
		private int m_trainingBallTweenEndCount;
		/// <summary>
		/// Counts finished result tweens. Reset in Setup, and at TrainingNum it enables End and
		/// exp-up.
		/// </summary>
		private int m_trainingTweenEndCount;
		private int m_trainerNum;			//利用するトレーナー数
		private int m_useAllTrainer;		//全員のレッスン（経験値）
		private int m_useTrainerType;		//トレナー利用方法
		private int m_needSC;				//トレーナー必要SC数

		private float m_bonusTimeRestTime;
		/// <summary>
		/// Set from the end window's result in OnCloseTrainingEnd. It decides whether the close
		/// chain ends in OneMorePlay or Close.
		/// </summary>
		private bool m_isOneMorePlay;
		private bool m_isBonusTime;
		private TimeSpan m_bonusRestTimeSpan;
		/// <summary>
		/// Component added in InitializeUI. Its finish callback is OnBonusRestTimeZero, and Update
		/// polls its remaining span every frame.
		/// </summary>
		private CountDownTimer m_countDownTimer;
		/// <summary>
		/// Cached balance copied from pointInfo.vm after each play, exp-up, invitation or shop
		/// purchase. It is compared against m_needTsukutama and the response's needTsukuroTamaNum
		/// costs.
		/// </summary>
		private int m_TsukuroTamaNum;

		#endregion

		#region ROULLET SPRITE SETTING

		//pocket
		public enum Pocket {
			/// <summary>
			/// Values 0..2 are positions in m_targetPocketList, which map to the three consecutive
			/// target pockets starting at rotateIndex. createTrainingTween casts IndexOf results to
			/// this enum to pick an angle list and a flash area.
			/// </summary>
			Right = 0,
			Center,
			Left
		}

		/// <summary>
		/// Visuals for one parameter: the icon sprite and colour for a wheel pocket, and the text
		/// sprite plus colour for the result panels.
		/// </summary>
		public class PocketSprite
		{
			public string sprite_name;
			public Color32 color;
			public string param_sprite_name;

			public PocketSprite(string _name, Color32 _color, string _param_sprite_name){
				sprite_name = _name;
				color = _color;
				param_sprite_name = _param_sprite_name;
			}
		}

		/// <summary>
		/// Keyed by the server's parameterType, 0..5. Every random pocket value from createRoullet
		/// is also in 0..5, so each lookup there finds a key.
		/// </summary>
		private Dictionary<int, PocketSprite> m_dicFielderPocketSprite = new Dictionary<int, PocketSprite> () {
			{ 0, new PocketSprite("UIParts_icon_parameter_1", new Color32(79, 122, 213, 255), "UIParts_text_parameter_1") },		//meet
			{ 1, new PocketSprite("UIParts_icon_parameter_2", new Color32(15, 68, 157, 255), "UIParts_text_parameter_2") },		//power
			{ 2, new PocketSprite("UIParts_icon_parameter_3", new Color32(175, 218, 28, 255), "UIParts_text_parameter_3") },	//run
			{ 3, new PocketSprite("UIParts_icon_parameter_4", new Color32(64, 191, 227, 255), "UIParts_text_parameter_4") },	//throw
			{ 4, new PocketSprite("UIParts_icon_parameter_5", new Color32(66, 144, 118, 255), "UIParts_text_parameter_5") },	//field
			{ 5, new PocketSprite("UIParts_icon_parameter_11", new Color32(148, 91, 179, 255), "UIParts_text_parameter_11") }	//condition
		};

		/// <summary>
		/// Keys are written out of order (3 before 2), but lookups go by key, so the order in the
		/// initializer has no effect.
		/// </summary>
		private Dictionary<int, PocketSprite> m_dicPitcherPocketSprite = new Dictionary<int, PocketSprite> () {
			{ 0, new PocketSprite("UIParts_icon_parameter_6", new Color32(229, 200, 4, 255), "UIParts_text_parameter_6") },		//power
			{ 1, new PocketSprite("UIParts_icon_parameter_7", new Color32(227, 80, 5, 255), "UIParts_text_parameter_7") },		//stamina
			{ 3, new PocketSprite("UIParts_icon_parameter_8", new Color32(239, 156, 22, 255), "UIParts_text_parameter_8") },	//kire
			{ 2, new PocketSprite("UIParts_icon_parameter_9", new Color32(244, 102, 158, 255), "UIParts_text_parameter_9") },	//control
			{ 4, new PocketSprite("UIParts_icon_parameter_10", new Color32(156, 108, 55, 255), "UIParts_text_parameter_10") },	//mental
			{ 5, new PocketSprite("UIParts_icon_parameter_11", new Color32(148, 91, 179, 255), "UIParts_text_parameter_11") }	//condition
		};

		/// <summary>
		/// Ball end angles per target pocket, one per ball at index animIndex-1. Example: the
		/// second ball landing in the Right pocket turns to -25 degrees, and the third ball in
		/// Center turns to 8.
		/// </summary>
		private Dictionary<Pocket, List<float>> m_dicPocketDegree = new Dictionary<Pocket, List<float>> () {
			{ Pocket.Right, new List<float>(){ -34, -25, -17 }},
			{ Pocket.Center, new List<float>(){ 0, -8, 8 }},
			{ Pocket.Left, new List<float>(){ 34, 25, 17 }}
		};


		/// <summary>
		/// Holds each result's parameterType, or -1 for a repeated one, after shuffling. Position i
		/// is the parameter painted into target pocket rotateIndex+i.
		/// </summary>
		private List<int> m_targetPocketList;
		#endregion

		public TrainingCampTrainingWindow( AppUIControl parent, GameObject go ) : base(parent, go, AppUIWindow.Type.None) {
			InitializeUI();
		}

		/// <summary>
		/// Looks up buttons, tweens, labels and the marquee by scene path and subscribes their
		/// handlers. It runs once from the constructor, so handlers added here are not duplicated
		/// across rounds.
		/// </summary>
		public void InitializeUI()
		{
			//Button
			m_endButton = GetButton("Panel_Training/Right_Parts/Button_End");
			if (m_endButton != null)
			{
				m_endButton.onClick += OnClickEndButton;
				m_endButton.SetType(AppUIButton.Type.Close);
			}

			m_expUpButton = GetButton("Panel_Training/Right_Parts/Exp_Double/Button_Double");
			if (m_expUpButton != null)
			{
				m_expUpButton.onClick += OnClickExpUpButton;
			}

			m_trainingButton = GetButton("Panel_Training/Left_Parts/Button_Training");
			if(m_trainingButton != null)
			{
				m_trainingButton.onClick += OnClickTrainingButton;
				m_trainingButton.SetType(AppUIButton.Type.None);
				// setEnableTrainingButton dereferences m_trainingButton, so it is called only
				// inside this null check.
				setEnableTrainingButton(true);
			}

			m_checkButton = GetButton("Panel_Training/Right_Parts/Button_Check");
			if(m_checkButton != null)
			{
				m_checkButton.onClick += OnClickCheckButton;
				// The toggle shows unchecked while the protein confirmation is on.
				m_checkButton.SetToggleState(!MonoBehaviourSingleton<PrefsManager>.Instance.TrainingCampProteinConfirm);
				m_checkButton.SetType(AppUIButton.Type.Ok);
			}

			// Routes a click anywhere on the window to the same handler as the training button.
			onClickWindow += OnClickTrainingButton;

			//Tween
			m_roulletRotateTween = GetAnimationControlButton("Button_Roulette_Roop");
			m_roulletStopTween = GetAnimationControlButton("Button_Roulette");

			m_startTween = GetAnimationControlButton("Button_Start");
			if (m_startTween != null)
			{
				m_startTween.onPlayAnimationFinished += OnStartTweenFinished;
			}

			m_expupTween = GetAnimationControlButton("Button_Training_Effect");
			if (m_expupTween != null)
			{
				m_expupTween.onPlayAnimationFinished += OnExpUpTweenFinished;
			}

			//Label
			m_labelBonusRestTime = GetLabel("Panel_Training/Panel_Bonus_Count/Panel/Time/Label_Time");

			GameObject go;
			GameObject marqueeRoot;

			marqueeRoot = GetGameObjectFromPath("Panel_Training/Panel_Bonus_Count/ScrollView");
			if (marqueeRoot != null) 
			{
				// The marquee component is added at runtime onto the ScrollView object; Setup
				// later fills and starts it.
				m_marqueeBonusRateTelop1 = marqueeRoot.AddComponent<UIMarquee>();
				
				// この処理はマーキー初期化前に行うこと
				go = UnityExtention.FindChild(marqueeRoot, "Label_Explanation", true);
				if (go != null) 
				{
					// Initialize receives the scroll panel and the label that will scroll; both
					// come from the marquee root found above.
					m_marqueeBonusRateTelop1.Initialize (marqueeRoot.GetComponent<UIPanel>(), go.GetComponent<UILabel>());
				}

				// 非表示にする
				go = UnityExtention.FindChild(marqueeRoot, "Label_Explanation2", true);
				if (go != null) 
				{
					go.SetActive(false);
				}
			}

			GameObject objRoullet = UnityExtention.FindChildPath(PanelRoot, "Panel_Roulette/Roulette");
			// The stop tween is the Once-style TweenRotation and the loop tween is the Loop-style
			// one. Their durations and angles drive all the spin maths.
			TweenRotation[] trs = objRoullet.GetComponents<TweenRotation>();
			if(trs != null)
			{
				foreach(TweenRotation tr in trs)
				{
					if(tr.style == UITweener.Style.Once)
					{
						m_tweenRotationStopRotate = tr;
					}
					if(tr.style == UITweener.Style.Loop)
					{
						m_tweenRotationRoulletRotate = tr;
						EventDelegate.Add(m_tweenRotationRoulletRotate.onFinished, OnRoulletRotateFinished);
						// The authored loop duration and angle are saved because the first
						// training press overwrites them, and OnOpen restores them for the next
						// play.
						m_roulletRotateDulation = m_tweenRotationRoulletRotate.duration;
						m_roulletRotateValue = m_tweenRotationRoulletRotate.to.z;
					}
				}
			}

			//other
			m_countDownTimer = gameObject.AddComponent<CountDownTimer>();
			m_countDownTimer.SetFinishCallback(OnBonusRestTimeZero);
			m_trainingTweenList = new List<TrainingTweens>();
			m_targetPocketList = new List<int> ();

			// OnOpen runs every time the window opens, restarting the spin and intro.
			onOpen += OnOpen;
		}

		/// <summary>
		/// Releases the two roulette animation buttons and clears their fields before base
		/// disposal. No other button is disposed here.
		/// </summary>
		public override void Dispose()
		{
			if(m_roulletStopTween != null)
			{
				m_roulletStopTween.Dispose();
				m_roulletStopTween = null;
			}

			if(m_roulletRotateTween != null)
			{
				m_roulletRotateTween.Dispose();
				m_roulletRotateTween = null;
			}

			base.Dispose();
		}

		/// <summary>
		/// Used for the first play and again by OneMorePlay and the invitation response to start
		/// the next round. The window is shown only later, by the parameterless Open in
		/// OnReceiveResponse.
		/// </summary>
		public override void Open(System.Object args)
		{
			// args must be an object[9] in this exact order with these boxed types, or the
			// unboxing casts throw.
			object[] arrayParam = (object[])args;
			m_trainingType = (int)arrayParam[0];
			m_bonusTimeRate = (double)arrayParam[1];
			m_needTsukutama = (int)arrayParam[2];
			m_haveTicket = (int)arrayParam[3];
			m_needTicket = (int)arrayParam[4];
			m_trainerNum = (int)arrayParam[5];
			m_useAllTrainer = (int)arrayParam[6];
			m_useTrainerType = (int)arrayParam[7];
			m_needSC = (int)arrayParam[8];

			// Only the training type and the all-trainer flag go into the request. The other
			// arguments stay on this window for cost checks and later replays.
			Zentenix.ProtocolService.PlayTrainingCampRoullet api = new Zentenix.ProtocolService.PlayTrainingCampRoullet();
			api.request.trainerType = m_trainingType;
			api.request.useAllTrainer = m_useAllTrainer;

			api.onReceiveResponse += OnReceiveResponse;
			ProtocolManager.Request(api);
		}

		void OnReceiveResponse(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			// The as-cast gives null for any other response type; the status read below assumes
			// the expected type.
			m_playTrainingCampRoullet = res.responseObject as Zentenix.ProtocolService.PlayTrainingCampRoullet.Response;

			//OK
			if ( m_playTrainingCampRoullet.status == 0 )
			{
				// Schedules the trainer-recovery notification from the response's total appearance
				// time and the event end time. A failed play resets the same notification key
				// instead.
				MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set(
					LocalNotificationHelper.NotifyKey.Trainer,
					m_playTrainingCampRoullet.trainerTotalAppearanceTime,
					MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampEndTime,
					GetText(TextId.OPTION_NOTICE_TRAINER_RECOVERY));

				Setup();
				// Open is called only after a successful response and Setup, so the window never
				// shows stale results.
				Open ();
			}
			else 
			{
				MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Reset(LocalNotificationHelper.NotifyKey.Trainer);

				// Status 3302 means the event has ended. The top window is told, and this window
				// closes with false instead of showing a server error.
				if(m_playTrainingCampRoullet.status == 3302)
				{	//トレーニングイベントが終了していた場合

					TrainingCampSceneManager scene = (TrainingCampSceneManager)ParentScene;
					if(scene != null)
					{
						TrainingCampTopWindow win = (TrainingCampTopWindow)scene.GetWindow(TrainingCampSceneManager.WindowType.Top);
						if(win != null)
						{
							win.FinishedEventWindow(true);
						}
					}
					// Close(false) here differs from the Close(true) used after a server error.
					Close (false);

				}else{	//その他共通エラー

					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(m_playTrainingCampRoullet.status);
					Close (true);
				}
			}
		}

		/// <summary>
		/// Fills the whole round from m_playTrainingCampRoullet. createRoullet must run before
		/// createTrainingTween because the ball angles read the shuffled m_targetPocketList. The
		/// counters and button states at the end reset the round for OnClickTrainingButton.
		/// </summary>
		private void Setup()
		{
			//Label
			AppUILabel label;
			label = GetLabel("Panel_Training/Right_Parts/Protein/Label_Count");
			if(label != null)
			{
				label.Text = GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT, new Dictionary<TextWildCard, string>(){
					{ TextWildCard.CommonItemCount, m_playTrainingCampRoullet.protainNum.ToString() },
				}, false);
			}

			label = GetLabel("Panel_Training/Right_Parts/Exp_Double/Label_Caption");
			if(label != null)
			{
				label.Text = GetText(TextId.EVENT_TRAINING_TRAINING_EXP_EXTEND, new Dictionary<TextWildCard, string>(){
					{ TextWildCard.EventTrainingNumber, m_playTrainingCampRoullet.expUpRate.ToString() },
				}, false);
			}

			//Top部分
			bool isPitcher = (m_trainingType == 1);
			// pocketSprite must match the dictionary createRoullet picks, or the result colours
			// would disagree with the wheel. Both use m_trainingType == 1 for pitcher.
			var pocketSprite = m_dicFielderPocketSprite;
			if(isPitcher){
				pocketSprite = m_dicPitcherPocketSprite;
				createRoullet(isPitcher, 0, 5, m_playTrainingCampRoullet.trainingResultList);
			}else{
				createRoullet(isPitcher, 0, 5, m_playTrainingCampRoullet.trainingResultList);
			}

			// The left-side row of balls, Ball_1 upward in result order. createBall returns early
			// for any index with no matching object.
			int ballIndex = 1;
			foreach(var p in m_playTrainingCampRoullet.trainingResultList){
				// Only a positive remaining bonus time selects the bonus-time exp label.
				createBall(p, (m_playTrainingCampRoullet.bonusTimeRemaingSec > 0), "Left_Parts/Ball/Ball_"+ballIndex);
				ballIndex++;
			}

			ballIndex = 1;
			m_trainingTweenList.Clear();
			foreach (var p in m_playTrainingCampRoullet.trainingResultList) {
				// pocketSprite[p.parameterType] throws KeyNotFoundException unless the
				// parameterType is one of the keys 0..5.
				createTrainingTween(p, pocketSprite[p.parameterType], ballIndex, (m_playTrainingCampRoullet.bonusTimeRemaingSec > 0));
				ballIndex++;
			}

			// Tweens are reset in reverse order before any play, so each ball starts from its
			// initial pose.
			for (int i = m_trainingTweenList.Count - 1; i >= 0; i--) {
				m_trainingTweenList[i].m_ballTween.ResetAnimation(AnimationOrTween.Trigger.OnClick);
			}

			// ボーナスタイム
			m_isBonusTime = true;
			if( m_isBonusTime ) 
			{
				// bonusTimeRemaingSec is in seconds. Example: 125 becomes 00:02:05, which is
				// passed to the timer as a string.
				m_bonusRestTimeSpan = new TimeSpan(0, 0, m_playTrainingCampRoullet.bonusTimeRemaingSec);

				// A zero remaining time gives 00:00:00. Update then finds no positive span and
				// hides the bonus panel.
				if(m_countDownTimer != null)
				{
					string timeSpanStr = m_bonusRestTimeSpan.ToString();
					m_countDownTimer.SetEndTime(timeSpanStr, false, true, true);
				}
				setActiveBonusTimeObject(true);
			} else {
				setActiveBonusTimeObject(false);
			}

			if (m_marqueeBonusRateTelop1 != null) 
			{
				// The rate is formatted with double.ToString, so 1.5 shows as 1.5 and 2.0 shows as
				// 2.
				string restBonusTimeMessage = GetText(TextId.EVENT_TRAINING_TOP_BONUS_TEXT, new Dictionary<TextWildCard, string>(){
					{ TextWildCard.EventTrainingNumber, m_bonusTimeRate.ToString() },
				}, false);

				m_marqueeBonusRateTelop1.SetTextAdjustSpace(restBonusTimeMessage, true, true);
				m_marqueeBonusRateTelop1.Speed = 0.2f;
				m_marqueeBonusRateTelop1.StartMarquee();
			}

			// End and exp-up stay off until all three result tweens finish, while the training
			// button comes back on for the new round.
			m_endButton.Enabled = false;
			m_expUpButton.Enabled = false;
			setEnableTrainingButton(true);

			m_trainingCount = 0;
			m_trainingTweenEndCount = 0;
			m_trainingBallTweenEndCount = 0;
			// The cached balance restarts from the play response, so the exp-up checks use the
			// server's value for this round.
			m_TsukuroTamaNum = m_playTrainingCampRoullet.pointInfo.vm;
			MonoBehaviourSingleton<CueManager>.Instance.Post(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(m_playTrainingCampRoullet.pointInfo));

			// Cleared so an earlier round's choice cannot trigger OneMorePlay before the end
			// window reports again.
			m_isOneMorePlay = false;
		}

		/// <summary>
		/// Picks a random start pocket, puts the result parameters into the three consecutive
		/// target pockets and random parameters into the rest, paints all 12 pockets, and aims the
		/// stop tween at the start pocket. Example: results [2,4,2] give [2,4,-1], which may
		/// shuffle to [-1,2,4]; with rotateIndex 5, pocket 5 gets a random parameter, pocket 6
		/// shows 2, and pocket 7 shows 4.
		/// </summary>
		private void createRoullet(bool isPitcher, int paramIndexMin, int paramIndexMax, List<Zentenix.ProtocolService.Param.TrainingCampTrainingResult> resultList)
		{
			//Roulletポケットの色、アイコン
			Dictionary<int, PocketSprite> pocketSprite = m_dicFielderPocketSprite;
			if(isPitcher)
			{
				pocketSprite = m_dicPitcherPocketSprite;
			}
			// Int Random.Range excludes the maximum, so rotateIndex is 0..11.
			int rotateIndex = UnityEngine.Random.Range(0, RoulletPocketNum);
			// The three target pockets are consecutive modulo 12. Example: rotateIndex 11 gives
			// pockets 11, 0 and 1.
			List<int> targetPocketIndexList = new List<int>{ rotateIndex, (rotateIndex+1)%12, ((rotateIndex+2)%12) };

			m_targetPocketList.Clear ();
			foreach(var r in resultList)
			{
				// IndexOf looks only at entries added so far. Example: three results of parameter
				// 3 give [3,-1,-1], because -1 never equals a parameterType.
				if(m_targetPocketList.IndexOf(r.parameterType) < 0)
					m_targetPocketList.Add(r.parameterType);
				else
					m_targetPocketList.Add(-1);		//パラメータが重複しているので、表示なしパラメータとしてセット
			}
			// The shuffle only changes which result sits in which target pocket; the ball angles
			// read the list order back through IndexOf, so the shuffle must run before
			// createTrainingTween.
			m_targetPocketList.Shuffle ();

			List<int> paramList = new List<int>();
			for(int i = 0; i < RoulletPocketNum ; i++)
			{
				// p_ind is 0..2 for the three target pockets and -1 for every other pocket.
				int p_ind = targetPocketIndexList.IndexOf(i);
				// A -1 slot gets a random parameter like a non-target pocket, so the duplicate
				// result shows no pocket of its own.
				if (p_ind >= 0 && m_targetPocketList[p_ind] >= 0) {
					int p_id = m_targetPocketList [p_ind];

					paramList.Add(p_id);
				} else {
					// Random.Range with int arguments excludes the upper bound, hence the +1. With
					// 0 and 5 every value 0..5 can come out, and all of them are keys in both
					// sprite dictionaries.
					int param = UnityEngine.Random.Range(paramIndexMin, paramIndexMax+1);
					paramList.Add(param);
				}
			}


			//set
			GameObject objRoullet = UnityExtention.FindChildPath(PanelRoot, "Panel_Roulette/Roulette");
			if(objRoullet !=null){

				//all roullet pocket color
				for(int i = 0; i < paramList.Count; i++)
				{
					// Every paramList value is either a result parameterType or a random 0..5, and
					// it must be a key of the chosen sprite dictionary.
					PocketSprite sprite = pocketSprite[paramList[i]];

					// Pocket children are named from 1, hence i+1.
					GameObject pocket = UnityExtention.FindChildPath(objRoullet, "Roulette_" + (i+1) + "/BG");
					if(pocket != null) {
						UISprite us = pocket.GetComponent<UISprite>();
						if(us != null) {
							us.color = sprite.color;
						}
					}

					GameObject pocketIcon = UnityExtention.FindChildPath(objRoullet, "Roulette_" + (i+1) + "/Parameter_Icon");
					if(pocketIcon != null) {
						UISprite us = pocketIcon.GetComponent<UISprite>();
						if(us != null) {
							us.spriteName = sprite.sprite_name;
						}
					}
				}

				if(m_tweenRotationStopRotate != null)
				{
					// The stop angle carries pocket rotateIndex to the fixed landing spot.
					// Example: rotateIndex 3 gives -390 - 3*30 = -480 degrees.
					m_tweenRotationStopRotate.to = new Vector3(0f,0f, (float)(RoulletRotateDegree - rotateIndex*RoulletPocketDegree));
				}
			}

			// Both roulette animations are reset to their start so the new round's stop angle and
			// loop begin from the initial pose.
			m_roulletStopTween.ResetAnimation(AnimationOrTween.Trigger.OnClick);
			m_roulletRotateTween.ResetAnimation(AnimationOrTween.Trigger.OnClick);
		}

		/// <summary>
		/// Shows a ball's exp on the normal or bonus-time label and picks the gold sprite when rare
		/// is positive. Setup calls it for the left-row balls, and createTrainingTween calls it for
		/// the flying ball of the same result.
		/// </summary>
		private void createBall(Zentenix.ProtocolService.Param.TrainingCampTrainingResult trainingResult, bool bonus_time, string path)
		{
			//Ball
			GameObject ballObj = UnityExtention.FindChildPath(PanelRoot, path);
			if(ballObj == null){
				return;
			}

			AppUILabel label;
			AppUILabel bonus_time_label;
			// Both labels are dereferenced without null checks, so any ball that has an object
			// must also have both label children.
			label = GetLabel ("Panel_Training/" + path + "/Label_Exp_Normal");
			bonus_time_label = GetLabel ("Panel_Training/" + path + "/Label_Exp_Bonus_Time");
			if(bonus_time) 
			{
				label.gameObject.SetActive(false);
				bonus_time_label.gameObject.SetActive(true);
				bonus_time_label.Text = trainingResult.exp.ToString();

			}else{
				label.gameObject.SetActive(true);
				bonus_time_label.gameObject.SetActive(false);
				label.Text = trainingResult.exp.ToString();
			}

			UISprite spr = ballObj.GetComponent<UISprite>();
			if(trainingResult.rare > 0)
				spr.spriteName = "UIParts_icon_ball_gold";
			else
				spr.spriteName = "UIParts_icon_ball_normal";
		}

		/// <summary>
		/// Builds one TrainingTweens for ball animIndex (1..3): the ball tween with its landing
		/// angle, the two result panels filled from the result, and the flash tween for its pocket
		/// area. The entry is appended, so its list index is animIndex-1.
		/// </summary>
		private void createTrainingTween(Zentenix.ProtocolService.Param.TrainingCampTrainingResult trainingResult, PocketSprite pocketSprite, int animIndex, bool bonus_time)
		{
			TrainingTweens trainingTweens = new TrainingTweens();

			// Ball tween objects are named Button_Training_1..3, matching animIndex.
			trainingTweens.m_ballTween = GetAnimationControlButton("Button_Training_" + animIndex);
			if(trainingTweens.m_ballTween != null)
			{
				// Removing the handler before adding it keeps one subscription when Setup runs
				// again for another play.
				trainingTweens.m_ballTween.onPlayAnimationFinished -= OnTrainingTweenFinished;
				trainingTweens.m_ballTween.onPlayAnimationFinished += OnTrainingTweenFinished;

				createBall(trainingResult, bonus_time, "Training_Event/Ball_" + animIndex + "/Ball");

				GameObject objBall = UnityExtention.FindChildPath(PanelRoot, "Training_Event/Ball_" + animIndex);
				if(objBall != null) {
					TweenRotation tr = objBall.GetComponent<TweenRotation>();
					if(tr != null)
					{
						// The ball angle comes from the pocket slot that matches this result's
						// parameter. A duplicate parameter finds its first slot, and the -1 entry
						// is never looked up.
						int ballPocketIndex = m_targetPocketList.IndexOf(trainingResult.parameterType);
						if(ballPocketIndex >= 0){
							// animIndex is 1-based, while the angle lists are indexed 0..2 for
							// balls 1..3.
							float degree = m_dicPocketDegree[(Pocket)ballPocketIndex][animIndex - 1];
							tr.to = new Vector3(0f, 0f, degree);
						}else{
							//パラメータが重複しているため
						}
					}
				}
			}

			// Result tween objects are named Button_Training_Result_1..3.
			trainingTweens.m_resultTween = GetAnimationControlButton("Button_Training_Result_" + animIndex);
			if(trainingTweens != null)
			{
				trainingTweens.m_resultTween.onPlayAnimationFinished -= OnTrainingResultTweenFinished;
				trainingTweens.m_resultTween.onPlayAnimationFinished += OnTrainingResultTweenFinished;

				GameObject targetObj;
				string path;

				//トレーニング結果（共通）
				path = "Panel_Training/Training_Event/Result_Event_" + (animIndex) + "/Result_Exp_" + animIndex + "/";
				targetObj = GetGameObjectFromPath(path + "Exp/Text_Parameter");
				if(targetObj != null) {
					UISprite us = targetObj.GetComponent<UISprite>();
					if(us != null) {
						us.spriteName = pocketSprite.param_sprite_name;
					}
				}

				targetObj = GetGameObjectFromPath(path + "Exp/BG");
				if(targetObj != null) {
					UISprite us = targetObj.GetComponent<UISprite>();
					if(us != null) {
						us.color = pocketSprite.color;
					}
				}

				targetObj = GetGameObjectFromPath(path + "Exp/Label_Exp");
				if(targetObj != null) {
					UILabel ul = targetObj.GetComponent<UILabel>();
					if(ul != null) {
						ul.text = trainingResult.exp.ToString();
					}
				}

				//トレーニング結果（表示用）
				path = "Panel_Training/Right_Parts/Result/Result_" + animIndex + "/Result_" + animIndex;

				targetObj = GetGameObjectFromPath(path + "/Text_Parameter");
				if(targetObj != null) {
					UISprite us = targetObj.GetComponent<UISprite>();
					if(us != null) {
						us.spriteName = pocketSprite.param_sprite_name;
					}
				}

				targetObj = GetGameObjectFromPath(path);
				if(targetObj != null) {
					UISprite us = targetObj.GetComponent<UISprite>();
					if(us != null) {
						// The alpha is zero, so the display result starts transparent and the
						// result tween is expected to fade it in.
						us.color = new Color32(pocketSprite.color.r, pocketSprite.color.g, pocketSprite.color.b, 0);
					}
				}

				targetObj = GetGameObjectFromPath(path + "/Label_Exp");
				if(targetObj != null) {
					UILabel ul = targetObj.GetComponent<UILabel>();
					if(ul != null) {
						ul.text = trainingResult.exp.ToString();
					}
				}

				// The empty placeholder sprite for this slot is set to opaque white on every
				// Setup.
				targetObj = GetGameObjectFromPath(path + "_Empty");
				if(targetObj != null) {
					UISprite us = targetObj.GetComponent<UISprite>();
					if(us != null) {
						us.color = new Color32(255, 255, 255, 255);
					}
				}
			}

			string areaTweenPath = string.Empty;

			// For a duplicated parameter, IndexOf returns the first slot, so its flash reuses that
			// pocket's area. A -1 would match no case, leaving the path empty.
			int pocketIndex = m_targetPocketList.IndexOf(trainingResult.parameterType); 
			switch ((Pocket)pocketIndex)
			{
				case Pocket.Left:
					areaTweenPath = "Button_Training_Result_Area_Left";
					break;
				case Pocket.Center:
					areaTweenPath = "Button_Training_Result_Area_Center";
					break;
				case Pocket.Right:
					areaTweenPath = "Button_Training_Result_Area_Right";
					break;
			}

			// The flash tween for this ball's pocket area. OnTrainingTweenFinished plays it only
			// when it is not null.
			trainingTweens.m_flashTween = GetAnimationControlButton(areaTweenPath);
			m_trainingTweenList.Add(trainingTweens);
		}
		#region EVENT

		/// <summary>
		/// Restores the loop settings saved in InitializeUI, which the previous round's first press
		/// replaced, then starts the looping spin and the intro animation with its sound.
		/// </summary>
		private void OnOpen(System.Object sender, System.Object args)
		{
			m_enableWindowClick = true;
			SeHandler.Play(SeId.SE0204);
			m_tweenRotationRoulletRotate.style = UITweener.Style.Loop;
			m_tweenRotationRoulletRotate.duration = m_roulletRotateDulation;
			m_tweenRotationRoulletRotate.to.z = m_roulletRotateValue;
			m_roulletRotateTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			// Called directly with null sender and args, which the handler does not read.
			OnCloseTrainingStart (null, null);
		}

		/// <summary>
		/// Asks the server whether trainers remain before another play. If none remain, or an SC
		/// mode is in use, enough tickets go straight to the confirm handler, and otherwise a cost
		/// dialog or a shop dialog opens. If trainers remain, it replays at once with the server's
		/// trainer count.
		/// </summary>
		private void OneMorePlay()
		{
			EventTrainingCampSceneWorker.RequestCheckTrainerExistence( (Zentenix.ProtocolService.CheckTrainerExistence.Response res) => {
				
				EventTrainingCampSceneWorker.CoachAppearState appearState = ( EventTrainingCampSceneWorker.CoachAppearState )res.isExistence;

				//ゲーム制御、もしくはレッスン制御
				if(res.trainerNum <= 0 || m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAllSC || 
					m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseSC)
				{
					if(m_needTicket <= m_haveTicket)
					{	//招集券による経験値アップ
						OnClickOneMorePlayDialogButton(SystemDialogManager.Button.Left);
					}
					else
					{
						// The balance is refreshed from ApplicationModel before it appears in the
						// dialog text.
						m_TsukuroTamaNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;

						string title = GetText(TextId.EVENT_TRAINING_ONE_MORE_CONFIRM);
						string message = GetText(TextId.EVENT_TRAINING_ONE_MORE_CONFIRM_MESSAGE, new Dictionary<TextWildCard, string>(){
							{ TextWildCard.EventTrainingUseTsukuroTamaCount, m_needSC.ToString() },
						}, false);
						message += "\n" + GetText (TextId.EVENT_TRAINING_TRAINING_EXP_UP_TSUKUBALL_COUNT, new Dictionary<TextWildCard, string>(){
							{ TextWildCard.CommonItemCount, m_TsukuroTamaNum.ToString() },
						}, false);
						string okButtonText = GetText(TextId.COMM_OK);
						string cancelButtonText = GetText(TextId.COMM_CANCEL);

						// Example: UseAllSC with maxTrainerNum 5 and a balance of 3 offers the
						// shop button instead of OK.
						if( m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAllSC &&
							res.maxTrainerNum > m_TsukuroTamaNum ) {
							okButtonText = GetText( TextId.EVENT_TRAINING_IMMEDEIATELY_INVITE_BUY_TSUKUBALL );
							MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message,
								okButtonText, cancelButtonText, OnClickBuyTsukuroTamaDialogButtonFromOneMorePlay);
						} else {
							MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message,
								okButtonText, cancelButtonText, OnClickOneMorePlayDialogButton);
						}
					}
				}else{

					// Input is blocked while the new play request is pending; Setup later turns
					// the training button and window click back on.
					Enabled = false;
					m_enableWindowClick = false;
					m_trainerNum = res.trainerNum;

					// The order must match the casts in Open: type, rate, currency need, tickets
					// held, tickets needed, trainers, all flag, trainer use type, SC need.
					object[] arrayParam = new object[9];
					arrayParam[0] = m_trainingType;
					arrayParam[1] = m_bonusTimeRate;
					arrayParam[2] = m_needTsukutama;
					arrayParam[3] = m_haveTicket;
					arrayParam[4] = m_needTicket;
					arrayParam[5] = res.trainerNum;
					arrayParam[6] = m_useAllTrainer;
					arrayParam[7] = m_useTrainerType;
					arrayParam[8] = m_needSC;
					this.Open(arrayParam);
				}
			});
		}

		/// <summary>
		/// Left confirms: trainers are checked again and InvitationTrainer is called with payType 1
		/// when tickets suffice in SC or single mode, and with payType 2 in UseAllSC or single
		/// mode. If neither condition holds, no request is sent. Any other button closes the
		/// window.
		/// </summary>
		private void OnClickOneMorePlayDialogButton(SystemDialogManager.Button btn)
		{
			if(btn == SystemDialogManager.Button.Left)
			{
				EventTrainingCampSceneWorker.RequestCheckTrainerExistence( (Zentenix.ProtocolService.CheckTrainerExistence.Response res) => {
					EventTrainingCampSceneWorker.CoachAppearState appearState = ( EventTrainingCampSceneWorker.CoachAppearState )res.isExistence;

					if(res.trainerNum <= 0 || m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseSC || m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAllSC)
					{
						//招集券の方が多くて、かつ個別か全員のレッスン
						if(m_needTicket <= m_haveTicket && ((int)TrainingCampSceneManager.UseTrainerType.UseSC == m_useTrainerType || m_useAllTrainer == 0))
						{	//招集券利用
							InvitationTrainer(1);
						}

						//招集券無しで、かつ個別か全員のレッスン
						else if((int)TrainingCampSceneManager.UseTrainerType.UseAllSC == m_useTrainerType || m_useAllTrainer == 0)
						{
							InvitationTrainer(2);
						}
					}
					else if(res.trainerNum > 0)
					{	//現在召喚しているトレーニャーがいる
						// Reached when trainers remain and the mode is neither SC type; the
						// one-button dialog always ends in Close(true).
						string title = GetText(TextId.EVENT_TRAINING_ALREADY_HEAD);
						string message = GetText(TextId.EVENT_TRAINING_ALREADY_TEXT);
						string okButtonText = GetText(TextId.EVENT_TRAINING_ALREADY_TO_EVENT_TOP);

						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, message, okButtonText, 
							delegate(SystemDialogManager.Button button) {
								
								Close (true);
							});
					}
				});
			}else{
				Close (true);
			}
		}

		/// <summary>
		/// Sends the pay type and the all-trainer flag. OnReceiveInvitationTrainingCampTrainer
		/// handles the answer.
		/// </summary>
		private void InvitationTrainer(int payType)
		{
			Zentenix.ProtocolService.InvitationTrainingCampTrainer api = new Zentenix.ProtocolService.InvitationTrainingCampTrainer();
			api.request.payType = payType;
			api.request.inviteAllTrainer = m_useAllTrainer;

			api.onReceiveResponse += OnReceiveInvitationTrainingCampTrainer;
			ProtocolManager.Request(api);
		}

		/// <summary>
		/// On success it stores the new balance and ticket count, posts them to the top bar, and
		/// replays with the stored m_trainerNum. OneMorePlay instead passes the server's fresh
		/// count.
		/// </summary>
		void OnReceiveInvitationTrainingCampTrainer(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			var result = res.responseObject as Zentenix.ProtocolService.InvitationTrainingCampTrainer.Response;

			if(result.status == 0)
			{
				m_TsukuroTamaNum = result.pointInfo.vm;
				// Updated before the replay so Open and the end-window checks see the tickets left
				// after the invitation.
				m_haveTicket = result.invitationTicketNum;

				MonoBehaviourSingleton<CueManager>.Instance.Post(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(result.pointInfo));

				Enabled = false;
				m_enableWindowClick = false;
				object[] arrayParam = new object[9];
				arrayParam[0] = m_trainingType;
				arrayParam[1] = m_bonusTimeRate;
				arrayParam[2] = m_needTsukutama;
				arrayParam[3] = m_haveTicket;
				arrayParam[4] = m_needTicket;
				arrayParam[5] = m_trainerNum;
				arrayParam[6] = m_useAllTrainer;
				arrayParam[7] = m_useTrainerType;
				arrayParam[8] = m_needSC;
				this.Open(arrayParam);
			}
			else if(result.status == 3302)
			{
				// Same event-ended handling as in OnReceiveResponse: tell the top window, then
				// Close(false).
				TrainingCampSceneManager scene = (TrainingCampSceneManager)ParentScene;
				if(scene != null)
				{
					TrainingCampTopWindow win = (TrainingCampTopWindow)scene.GetWindow(TrainingCampSceneManager.WindowType.Top);
					if(win != null)
					{
						win.FinishedEventWindow(true);
					}
				}

				Close(false);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(result.status);
				Close (true);
			}
		}

		/// <summary>
		/// Shows or hides the whole bonus-count panel, including the rest-time label and the
		/// marquee.
		/// </summary>
		private void setActiveBonusTimeObject ( bool active )
		{
			GameObject obj = UnityExtention.FindChildPath(PanelRoot, "Panel_Bonus_Count");
			if(obj != null)
			{
				obj.SetActive(active);
			}
		}

		/// <summary>
		/// The button, its Effect child and window clicks all follow one flag, so window clicks
		/// stop working after the third shot as well.
		/// </summary>
		private void setEnableTrainingButton(bool enable){
			m_trainingButton.Enabled = enable;
			GameObject effect = UnityExtention.FindChild(m_trainingButton.gameObject, "Effect", true);
			if(effect != null)
			{
				effect.SetActive(enable);
			}
			m_enableWindowClick = enable;
		}

		/// <summary>
		/// Every frame, a positive timer span refreshes the rest-time label and a span of zero or
		/// less hides the bonus panel. This runs whatever m_isBonusTime holds.
		/// </summary>
		public override void Update( float elapsedTime )
		{
			base.Update( elapsedTime );

			if( m_countDownTimer != null ) 
			{
				if( m_countDownTimer.GetTimeSpan().TotalSeconds > 0 )
				{
					setBonusTimeRestUI(m_countDownTimer.GetTimeSpan());
				}
				else
				{
					setActiveBonusTimeObject(false);
				}
			}
		}

		/// <summary>
		/// This overload reads m_bonusTimeRestTime and ignores its argument. Update uses the
		/// TimeSpan overload.
		/// </summary>
		private void setBonusTimeRestUI ( float restTime )
		{
			if ( m_labelBonusRestTime != null ) 
			{
				// The cast truncates toward zero. Example: 12.9 seconds shows as 12.
				int time = ( int )m_bonusTimeRestTime;
				string timeSpanStr = TimeUtility.SecondToString(time);
				string restBonusTimeMessage = GetText(TextId.EVENT_TRAINING_TOP_BONUS_COUNT, new Dictionary<TextWildCard, string>(){
					{ TextWildCard.CommonTime, timeSpanStr },
				}, false);
				m_labelBonusRestTime.Text = restBonusTimeMessage;
			}
		}

		/// <summary>
		/// The overload Update calls each frame while the timer span is positive.
		/// </summary>
		private void setBonusTimeRestUI ( TimeSpan restTimeSpan )
		{
			if ( m_labelBonusRestTime != null ) 
			{
				string timeSpanStr = TimeUtility.TimeSpanToStr(restTimeSpan, false, false, false);
				string restBonusTimeMessage = GetText(TextId.EVENT_TRAINING_TOP_BONUS_COUNT, new Dictionary<TextWildCard, string>(){
					{ TextWildCard.CommonTime, timeSpanStr },
				}, false);
				m_labelBonusRestTime.Text = restBonusTimeMessage;
			}
		}
			
		/// <summary>
		/// Hands m_getTrainingCampResult to the reward window. It subscribes to onCloseStart, so
		/// the chain continues as soon as that window starts closing.
		/// </summary>
		private void OpenRewardEvent()
		{
			TrainingCampSceneManager scene = (TrainingCampSceneManager)ParentScene;
			if(scene != null) {
				AppUIWindow win = scene.GetWindow(TrainingCampSceneManager.WindowType.RewardEvent);
				if(win != null) {

					win.onCloseStart -= OnCloseRewardEventEnd;
					win.onCloseStart += OnCloseRewardEventEnd;
					win.Open(m_getTrainingCampResult);

				}
			}
		}

		/// <summary>
		/// On success it writes the boosted exp into the right-side result labels in list order,
		/// updates the protein count and balance, disables exp-up, and plays the exp-up effect,
		/// whose finish opens the end window. On an error other than event end it re-enables only
		/// End.
		/// </summary>
		void OnReceiveExpUpResponse(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			var r = res.responseObject as Zentenix.ProtocolService.UseTrainingCampExpUp.Response;

			if(r.status == 0)
			{
				m_TsukuroTamaNum = r.pointInfo.vm;

				//exp
				AppUILabel label;
				int index = 1;
				foreach (var p in r.trainingResultList) {
					// Labels exist for Result_1..Result_3, so entries beyond the third find no
					// label and are skipped.
					label = GetLabel("Panel_Training/Right_Parts/Result/Result_" + index.ToString () + "/Result_" + index.ToString () + "/Label_Exp");
					if(label != null)
					{
						label.Text = p.exp.ToString();
					}
					index++;
				}

				//ポーション
				label = GetLabel("Panel_Training/Right_Parts/Protein/Label_Count");
				if(label != null)
				{
					label.Text = GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT, new Dictionary<TextWildCard, string>(){
						{ TextWildCard.CommonItemCount, r.protainNum.ToString() },
					}, false);
				}

				// Disabled before the effect plays, so a round can be boosted once.
				m_expUpButton.Enabled = false;
				m_expupTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
				SeHandler.Play(SeId.SE0138);

				MonoBehaviourSingleton<CueManager>.Instance.Post(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(r.pointInfo));
			}
			else if (r.status == 3302) {

				TrainingCampSceneManager scene = (TrainingCampSceneManager)ParentScene;
				if(scene != null)
				{
					TrainingCampTopWindow win = (TrainingCampTopWindow)scene.GetWindow(TrainingCampSceneManager.WindowType.Top);
					if(win != null)
					{
						win.FinishedEventWindow(true);
					}
				}

				Close (false);
			}
			else 
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(r.status);
				m_endButton.Enabled = true;
			}
		}

		/// <summary>
		/// Timer finish callback. It clears the bonus flag and hides the panel, which Update would
		/// also hide on the next frame.
		/// </summary>
		private void OnBonusRestTimeZero()
		{
			m_isBonusTime = false;
			setActiveBonusTimeObject(false);
		}

		private void OnStartTweenFinished(System.Object sender, System.Object args)
		{

		}

		/// <summary>
		/// Opens the training end window after the exp-up effect, with the same another-play rules
		/// as OnClickEndButton. The onClose handler is removed before it is added, so reopening
		/// keeps one subscription.
		/// </summary>
		private void OnExpUpTweenFinished(System.Object sender, System.Object args)
		{
			TrainingCampSceneManager scene = (TrainingCampSceneManager)ParentScene;
			if(scene != null)
			{
				AppUIWindow win = scene.GetWindow(TrainingCampSceneManager.WindowType.TrainingEnd);
				if(win != null)
				{
					win.onClose -= OnCloseTrainingEnd;
					win.onClose += OnCloseTrainingEnd;

					bool OnemoreEnable;
					// Tickets count as usable when the needed number is at most the number held.
					// UseAllTicket forces this to true below.
					bool useTicket = (m_needTicket <= m_haveTicket);

					switch((TrainingCampSceneManager.UseTrainerType)m_useTrainerType)
					{
						case TrainingCampSceneManager.UseTrainerType.UseNormal:
						case TrainingCampSceneManager.UseTrainerType.UseTicket:

							// Another round is allowed if currency or tickets cover it, or at
							// least one more trainer remains beyond the current one. Example:
							// m_trainerNum 2 gives 1 <= 1, which is true.
							OnemoreEnable = (m_needTsukutama <= m_TsukuroTamaNum || m_needTicket <= m_haveTicket) || (1 <= m_trainerNum - 1);
							break;

						case TrainingCampSceneManager.UseTrainerType.UseAll:
							OnemoreEnable = false;
							break;

						case TrainingCampSceneManager.UseTrainerType.UseAllTicket:
							// Example: need 2 tickets and hold 1 gives false.
							OnemoreEnable = (m_needTicket <= m_haveTicket);
							useTicket = true;
							break;

						case TrainingCampSceneManager.UseTrainerType.UseAllSC:
						case TrainingCampSceneManager.UseTrainerType.UseSC:

							OnemoreEnable = false;
							break;

						default:
							OnemoreEnable = false;
							break;
					}

					TrainingCampTrainingEndWindow.OpenParameter param = new TrainingCampTrainingEndWindow.OpenParameter();
					// Both end-window openers pass false here.
					param.missingTraining = false;
					param.onemoreEnable = OnemoreEnable;
					param.useTicket = useTicket;
					param.ticketNum = m_needTicket;
					// This is the number of trainers left after this roulette consumed
					// useTrainerNum.
					param.trainerNum = m_trainerNum - m_playTrainingCampRoullet.useTrainerNum;
					param.useTrainerType = m_useTrainerType;
					param.needSC = m_needSC;
					win.Open(param);

				}
			}
		}

		/// <summary>
		/// Matches the finished ball's AppUIButton against the list by reference, then plays its
		/// result tween, the landing sounds and its pocket flash.
		/// </summary>
		private void OnTrainingTweenFinished(System.Object sender, System.Object args)
		{
			m_trainingBallTweenEndCount++;

			// The explicit cast throws for a sender of another type; the null check covers only a
			// null sender.
			var trainingTween = (AppUIButton)sender;
			if(trainingTween != null)
			{
				foreach(var btn in m_trainingTweenList)
				{
					if(btn.m_ballTween == trainingTween)
					{
						btn.m_resultTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);

						// The counter counts ball landings in finish order, so the first, second
						// and third landings play rising sounds whichever ball lands.
						if(m_trainingBallTweenEndCount == 1){
							SeHandler.Play(SeId.SE0196);
						}else if(m_trainingBallTweenEndCount == 2){
							SeHandler.Play(SeId.SE0197);
						}else{
							SeHandler.Play(SeId.SE0198);
						}
						SeHandler.Play(SeId.SE0185);

						if(btn.m_flashTween != null)
							btn.m_flashTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
					}
				}
			}
		}

		/// <summary>
		/// Counts finished result tweens across the three balls in any order.
		/// </summary>
		private void OnTrainingResultTweenFinished(System.Object sender, System.Object args)
		{
			m_trainingTweenEndCount++;

			// End and exp-up become available only after all three result tweens have finished.
			if(m_trainingTweenEndCount >= TrainingNum)
			{
				m_endButton.Enabled = true;
				m_expUpButton.Enabled = true;
			}
		}

		/// <summary>
		/// Runs when the rotate tween finishes after the first press made it a one-shot. It pins
		/// the wheel's rotation, keeps the stop target near the spin's end angle, sets the stop
		/// duration, and hands over from the spin animation to the stop animation.
		/// </summary>
		private void OnRoulletRotateFinished()
		{
			// TweenRotationでrotation を固定
			m_tweenRotationRoulletRotate.gameObject.transform.localRotation = Quaternion.Euler(m_tweenRotationRoulletRotate.gameObject.transform.localEulerAngles);

			// 連続回転
			float value = m_tweenRotationRoulletRotate.duration*m_roulletRotateValue;
			float offset = m_tweenRotationStopRotate.to.z;
			// This keeps the stop target within one turn of the loop's end angle. Example: with
			// value -360 and offset -480 the sum is -840, so neither branch fires. With offset
			// -660 the sum is -1020, so offset becomes -300.
			if((value + offset) <= -990f)
			{
				offset += 360f;
			}
			if((value + offset) >= -270f)
			{
				offset -= 360f;
			}
			// Written back before the duration line below, so the duration uses the adjusted
			// angle.
			m_tweenRotationStopRotate.to.z = offset;

			// The stop duration scales with the stop distance relative to one loop turn, and is
			// slowed by 2.5. Example: duration 1, to.z -480, loop -360 gives 1*(480/360)*2.5 ≈
			// 3.33 s.
			m_tweenRotationStopRotate.duration = m_roulletRotateDulation*(m_tweenRotationStopRotate.to.z/m_roulletRotateValue)*2.5f;
				
			// The spin animation is stopped before the stop animation plays, so the two never
			// drive the wheel together.
			m_roulletRotateTween.StopAnimation(AnimationOrTween.Trigger.OnClick);
			m_roulletStopTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		}

		/// <summary>
		/// Plays the intro animation and its sound. OnOpen calls it directly.
		/// </summary>
		private void OnCloseTrainingStart(System.Object sender, System.Object args){
			m_startTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			SeHandler.Play(SeId.SE0173);
		}

		/// <summary>
		/// Unsubscribes from the end window, then reads its args as object[]{result, another-play
		/// flag}. The first matching branch continues the chain: bonus window, reward window,
		/// another play, or close.
		/// </summary>
		private void OnCloseTrainingEnd(System.Object sender, System.Object args)
		{
			TrainingCampSceneManager scene = (TrainingCampSceneManager)ParentScene;
			if(scene != null)
			{
				AppUIWindow win = scene.GetWindow(TrainingCampSceneManager.WindowType.TrainingEnd);
				if(win != null)
				{
					win.onClose -= OnCloseTrainingEnd;
				}
			}

			// ボーナスタイム
			var arrayObj = (object[])args;
			// The as-cast yields null for any other type. Both branches below check for null
			// before reading the result.
			m_getTrainingCampResult = arrayObj[0] as Zentenix.ProtocolService.GetTrainingCampResult.Response;
			// Unboxing throws unless element 1 is a boxed bool.
			m_isOneMorePlay = (bool)arrayObj[1];
			// The result dialogs chain in order: bonus time, then rewards, then another play or
			// close. Each handler unsubscribes itself so a reopened window does not fire twice.
			if(m_getTrainingCampResult != null && m_getTrainingCampResult.isBonusTime > 0)
			{
				if(scene != null) {
					AppUIWindow win = scene.GetWindow(TrainingCampSceneManager.WindowType.BonusTime);
					if(win != null) {
						win.onClose -= OnCloseBonusTime;
						win.onClose += OnCloseBonusTime;
						win.Open(m_getTrainingCampResult);
					}
				}
			}
			else if(m_getTrainingCampResult != null && m_getTrainingCampResult.achieveInfoList.Count > 0)
			{
				//報酬
				OpenRewardEvent();
			}
			else if(m_isOneMorePlay)
			{	//もう一回
				OneMorePlay();
			}
			else
			{	//トレーニング終了
				Close(true);
			}
		}

		/// <summary>
		/// Reached only through the bonus branch of OnCloseTrainingEnd, which required
		/// m_getTrainingCampResult to be non-null, so the reward check below reads it directly.
		/// </summary>
		private void OnCloseBonusTime(System.Object sender, System.Object args)
		{
			// The bonus window returns the new rate as a double, and a later play passes it back
			// to Open.
			m_bonusTimeRate = (double)args;

			TrainingCampSceneManager scene = (TrainingCampSceneManager)ParentScene;
			if(scene != null)
			{
				AppUIWindow win = scene.GetWindow(TrainingCampSceneManager.WindowType.BonusTime);
				if(win != null)
				{
					win.onClose -= OnCloseBonusTime;
				}
			}

			if( m_getTrainingCampResult.achieveInfoList.Count > 0 ){
				//報酬
				OpenRewardEvent();
			}else if(m_isOneMorePlay)
			{	//もう一回
				OneMorePlay();
			}else
			{
				Close(true);
			}
		}

		/// <summary>
		/// After the rewards, either another play starts or the window closes, according to the
		/// flag saved from the end window.
		/// </summary>
		private void OnCloseRewardEventEnd(System.Object sender, System.Object args)
		{
			TrainingCampSceneManager scene = (TrainingCampSceneManager)ParentScene;
			if(scene != null)
			{
				AppUIWindow win = scene.GetWindow(TrainingCampSceneManager.WindowType.RewardEvent);
				if(win != null)
				{
					win.onCloseStart -= OnCloseRewardEventEnd;
				}
			}

			if(m_isOneMorePlay)
			{	//もう一回
				OneMorePlay();
			}else
			{
				Close(true);
			}
		}

		/// <summary>
		/// Opens the training end window from the End button without an exp-up, using the same
		/// another-play rules and trainer count as OnExpUpTweenFinished.
		/// </summary>
		private void OnClickEndButton(System.Object sender, System.Object args)
		{
			TrainingCampSceneManager scene = (TrainingCampSceneManager)ParentScene;
			if(scene != null)
			{
				AppUIWindow win = scene.GetWindow(TrainingCampSceneManager.WindowType.TrainingEnd);
				if(win != null)
				{
					win.onClose -= OnCloseTrainingEnd;
					win.onClose += OnCloseTrainingEnd;

					bool OnemoreEnable;
					bool useTicket = (m_needTicket <= m_haveTicket);

					switch((TrainingCampSceneManager.UseTrainerType)m_useTrainerType)
					{
						case TrainingCampSceneManager.UseTrainerType.UseNormal:
						case TrainingCampSceneManager.UseTrainerType.UseTicket:

							OnemoreEnable = (m_needTsukutama <= m_TsukuroTamaNum || m_needTicket <= m_haveTicket) || (1 <= m_trainerNum - 1);
							break;

						case TrainingCampSceneManager.UseTrainerType.UseAll:
							OnemoreEnable = false;
							break;

						case TrainingCampSceneManager.UseTrainerType.UseAllTicket:
							OnemoreEnable = (m_needTicket <= m_haveTicket);
							useTicket = true;
							break;

						case TrainingCampSceneManager.UseTrainerType.UseAllSC:
						case TrainingCampSceneManager.UseTrainerType.UseSC:

							OnemoreEnable = false;
							break;

						default:
							OnemoreEnable = false;
							break;
					}

					TrainingCampTrainingEndWindow.OpenParameter param = new TrainingCampTrainingEndWindow.OpenParameter();
					param.missingTraining = false;
					param.onemoreEnable = OnemoreEnable;
					param.useTicket = useTicket;
					param.ticketNum = m_needTicket;
					// Example: 3 trainers held and 1 used by this roulette gives 2.
					param.trainerNum = m_trainerNum - m_playTrainingCampRoullet.useTrainerNum;
					param.useTrainerType = m_useTrainerType;
					param.needSC = m_needSC;
					win.Open(param);
				}
			}
		}

		/// <summary>
		/// Chooses among four cases: proteins alone, proteins plus balance, balance alone, or a
		/// shop offer. Example with the all-trainer flag set, 3 trainers, 1 protein needed each, 2
		/// held and a currency cost of 10 each: 2 &gt;= 3 fails, then 2 &gt;= 1 and a balance of 30
		/// plus 2 &gt;= 30 passes, so the combined dialog opens.
		/// </summary>
		private void OnClickExpUpButton(System.Object sender, System.Object args)
		{
			// When all trainers are used, the protein cost is multiplied by useTrainerNum.
			// Example: need 2 with 3 trainers requires 6 proteins, and otherwise only 2.
			if( m_playTrainingCampRoullet.protainNum >= m_playTrainingCampRoullet.needProtainNum * ((m_useAllTrainer == 1) ? m_playTrainingCampRoullet.useTrainerNum : 1))
			{	//ダイアログ出しの判断用

				// With the confirmation preference off, the protein-only case acts as if OK were
				// pressed.
				if(MonoBehaviourSingleton<PrefsManager>.Instance.TrainingCampProteinConfirm)
				{
					string title = GetText(TextId.EVENT_TRAINING_TRAINING_EXP_UP);
					string message = GetText(TextId.EVENT_TRAINING_TRAINING_EXP_UP_TEXT_PROTEIN, new Dictionary<TextWildCard, string>(){
						{ TextWildCard.EventTrainingUseItemCount, (m_playTrainingCampRoullet.needProtainNum * ((m_useAllTrainer == 1) ? m_playTrainingCampRoullet.useTrainerNum : 1)).ToString() },
						{ TextWildCard.EventTrainingNumber, m_playTrainingCampRoullet.expUpRate.ToString() },
						{ TextWildCard.CommonItemCount, m_playTrainingCampRoullet.protainNum.ToString() },
					}, false);
					string okButtonText = GetText(TextId.COMM_OK);
					string cancelButtonText = GetText(TextId.COMM_CANCEL);
	
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, 
						okButtonText, cancelButtonText, OnClickExpUpDialogButton);
				}else{
					OnClickExpUpDialogButton(SystemDialogManager.Button.Left);
				}

			} else if(m_playTrainingCampRoullet.protainNum >= m_playTrainingCampRoullet.needProtainNum && 
					  m_TsukuroTamaNum + m_playTrainingCampRoullet.protainNum >= m_playTrainingCampRoullet.needTsukuroTamaNum * ((m_useAllTrainer == 1) ? m_playTrainingCampRoullet.useTrainerNum : 1))
			{		//ポーションとツクールタマ

				// The premium currency shortfall is the multiplied cost minus each owned protein
				// valued at needTsukuroTamaNum. Example: cost 10*3 = 30 with 2 proteins gives 30 -
				// 20 = 10.
				var needTsukuroTamaNum = m_playTrainingCampRoullet.needTsukuroTamaNum * ((m_useAllTrainer == 1) ? m_playTrainingCampRoullet.useTrainerNum : 1) - m_playTrainingCampRoullet.protainNum * m_playTrainingCampRoullet.needTsukuroTamaNum;
				string title = GetText(TextId.EVENT_TRAINING_TRAINING_EXP_UP);
				string message = GetText(TextId.EVENT_TRAINING_EXP_UP_TEXT_PROTEIN_AND_TSUKUBALL, new Dictionary<TextWildCard, string>(){
					{ TextWildCard.EventTrainingUseItemCount, m_playTrainingCampRoullet.protainNum.ToString() },
					{ TextWildCard.EventTrainingUseTsukuroTamaCount, needTsukuroTamaNum.ToString() },
					{ TextWildCard.EventTrainingNumber, m_playTrainingCampRoullet.expUpRate.ToString() },
					{ TextWildCard.EventTrainingAllItemCount, m_playTrainingCampRoullet.protainNum.ToString() },
					{ TextWildCard.EventTrainingSelfTsukuroTamaNum, m_TsukuroTamaNum.ToString() },
				}, false);
				string okButtonText = GetText(TextId.COMM_OK);
				string cancelButtonText = GetText(TextId.COMM_CANCEL);

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, 
					okButtonText, cancelButtonText, OnClickExpUpDialogButton);

			} else if(m_TsukuroTamaNum >= m_playTrainingCampRoullet.needTsukuroTamaNum * ((m_useAllTrainer == 1) ? m_playTrainingCampRoullet.useTrainerNum : 1))
			{		//ツクールタマのみ

				// Reached when neither protein case holds but the balance alone covers the
				// multiplied currency cost.
				string title = GetText(TextId.EVENT_TRAINING_TRAINING_EXP_UP);
				string message = GetText(TextId.EVENT_TRAINING_TRAINING_EXP_UP_TEXT_TSUKUBALL, new Dictionary<TextWildCard, string>(){
					{ TextWildCard.EventTrainingUseTsukuroTamaCount, (m_playTrainingCampRoullet.needTsukuroTamaNum * ((m_useAllTrainer == 1) ? m_playTrainingCampRoullet.useTrainerNum : 1)).ToString() },
					{ TextWildCard.EventTrainingNumber, m_playTrainingCampRoullet.expUpRate.ToString() },
					{ TextWildCard.CommonItemCount, m_TsukuroTamaNum.ToString() },
				}, false);
				string okButtonText = GetText(TextId.COMM_OK);
				string cancelButtonText = GetText(TextId.COMM_CANCEL);

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, 
					okButtonText, cancelButtonText, OnClickExpUpDialogButton);

			} else {	//ツクールタマ購入

				// Same shortfall formula as the combined case; the shop dialog shows this amount.
				var needTsukuroTamaNum = m_playTrainingCampRoullet.needTsukuroTamaNum * ((m_useAllTrainer == 1) ? m_playTrainingCampRoullet.useTrainerNum : 1) - m_playTrainingCampRoullet.protainNum * m_playTrainingCampRoullet.needTsukuroTamaNum;

				string title = GetText(TextId.EVENT_TRAINING_TRAINING_EXP_UP);
				string message;
				// With no proteins held, the currency-only message is used.
				if (m_playTrainingCampRoullet.protainNum != 0)
				{
					message = GetText(TextId.EVENT_TRAINING_EXP_UP_TEXT_PROTEIN_AND_TSUKUBALL, new Dictionary<TextWildCard, string>(){
						{ TextWildCard.EventTrainingUseItemCount, m_playTrainingCampRoullet.protainNum.ToString() },
						{ TextWildCard.EventTrainingUseTsukuroTamaCount, needTsukuroTamaNum.ToString() },
						{ TextWildCard.EventTrainingNumber, m_playTrainingCampRoullet.expUpRate.ToString() },
						{ TextWildCard.EventTrainingAllItemCount, m_playTrainingCampRoullet.protainNum.ToString() },
						{ TextWildCard.EventTrainingSelfTsukuroTamaNum, m_TsukuroTamaNum.ToString() },
					}, false);
				}
				else
				{
					message = GetText(TextId.EVENT_TRAINING_TRAINING_EXP_UP_TEXT_TSUKUBALL, new Dictionary<TextWildCard, string>(){
						{ TextWildCard.EventTrainingUseTsukuroTamaCount, (m_playTrainingCampRoullet.needTsukuroTamaNum * ((m_useAllTrainer == 1) ? m_playTrainingCampRoullet.useTrainerNum : 1)).ToString() },
						{ TextWildCard.EventTrainingNumber, m_playTrainingCampRoullet.expUpRate.ToString() },
						{ TextWildCard.CommonItemCount, m_TsukuroTamaNum.ToString() },
					}, false);
				}
				// OK here reads as a buy button, and its callback opens the shop instead of
				// sending an exp-up request.
				string okButtonText = GetText(TextId.EVENT_TRAINING_TRAINING_EXP_UP_BUY_TSUKUBALL);
				string cancelButtonText = GetText(TextId.COMM_CANCEL);

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, 
					okButtonText, cancelButtonText, OnClickBuyTsukuroTamaDialogButton);
			}
		}

		/// <summary>
		/// Left sends the exp-up request with payType 0 for proteins only, 2 for proteins plus
		/// balance, and 1 otherwise. The other button sends nothing and leaves the buttons as they
		/// were.
		/// </summary>
		private void OnClickExpUpDialogButton(SystemDialogManager.Button btn)
		{
			if(btn == SystemDialogManager.Button.Left)
			{
				//レベルアップボタン無効化
				m_endButton.Enabled = false;

				Zentenix.ProtocolService.UseTrainingCampExpUp api = new Zentenix.ProtocolService.UseTrainingCampExpUp();
				// The pay type is chosen again here with the same conditions as the branch that
				// chose the dialog. The server receives only payType.
				if( m_playTrainingCampRoullet.protainNum >= m_playTrainingCampRoullet.needProtainNum * ((m_useAllTrainer == 1) ? m_playTrainingCampRoullet.useTrainerNum : 1))
				{	//ポーションのみ
					api.request.payType = 0;
				}else if (m_playTrainingCampRoullet.protainNum >= m_playTrainingCampRoullet.needProtainNum &&
						  m_TsukuroTamaNum + m_playTrainingCampRoullet.protainNum >= m_playTrainingCampRoullet.needTsukuroTamaNum * ((m_useAllTrainer == 1) ? m_playTrainingCampRoullet.useTrainerNum : 1))
				{	//ポーションとツクールタマ
					api.request.payType = 2;
				}else
				{	//ツクールタマのみ
					api.request.payType = 1;
				}

				api.onReceiveResponse += OnReceiveExpUpResponse;
				ProtocolManager.Request(api);
			}
		}

		/// <summary>
		/// Opens the shop. After a successful purchase only the cached balance changes, and the
		/// player presses exp-up again.
		/// </summary>
		void OnClickBuyTsukuroTamaDialogButton(SystemDialogManager.Button btn)
		{
			if(btn == SystemDialogManager.Button.Left)
			{
				MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(
					delegate(bool resultOk) {
						if(resultOk)
						{
							// Only the cached balance is refreshed here. The player has to press
							// the exp-up button again to use the new currency.
							m_TsukuroTamaNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
						}
					});
			}
		}

		/// <summary>
		/// Shop path from OneMorePlay. A successful purchase that changed the balance retries
		/// OneMorePlay, which re-checks trainers and costs.
		/// </summary>
		void OnClickBuyTsukuroTamaDialogButtonFromOneMorePlay(SystemDialogManager.Button btn)
		{
			if(btn == SystemDialogManager.Button.Left)
			{
				MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(
					delegate(bool resultOk) {
						if(resultOk)
						{
							// An unchanged balance means nothing was bought, so the retry is
							// skipped.
							if( m_TsukuroTamaNum == MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm ) {
								return;
							}
							m_TsukuroTamaNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
							OneMorePlay();
						}
					});
			}
		}

		private void OnClickTrainingButton(System.Object sender, System.Object args) {
			// onClickWindow also routes here, so a click anywhere on the window acts as the
			// training button while it is enabled.
			if( !Enabled ) {
				return;
			}

			SeHandler.Play(SeId.SE0194);
			// A press skips the intro animation to its end before the shot starts.
			m_startTween.SkipAnimation(AnimationOrTween.Trigger.OnClick);

			if(m_trainingCount == 0)
			{
				m_tweenRotationRoulletRotate.style = UITweener.Style.Once;
				// The first press switches the loop tween to Once, aimed at the stop angle, so its
				// onFinished fires OnRoulletRotateFinished, which starts the stop tween.
				m_tweenRotationRoulletRotate.duration = m_roulletRotateDulation*(m_tweenRotationStopRotate.to.z/m_roulletRotateValue);
				// Example: loop duration 1, stop angle -480 and loop angle -360 give a first-press
				// spin of 1.33 s ending at -480.
				m_tweenRotationRoulletRotate.to.z = m_tweenRotationStopRotate.to.z;

				// If the roulette sound (SE0204 from OnOpen) is still playing, it moves on to its
				// next block so the audio follows the stop.
				var rullet_info = SeHandler.Instance.GetPlayerInfo(204);
				if(rullet_info != null && SeHandler.Instance.IsPlaying(204)){
					SeHandler.Instance.SetNextBlockIndex(rullet_info, 1);
				}
			}

			// m_trainingCount indexes the three tweens built in Setup. The button is disabled at
			// TrainingNum, which keeps the index in range for later presses.
			m_trainingTweenList[m_trainingCount].m_ballTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			// Counted after the play, so the first press uses entry 0 and the third uses entry 2.
			m_trainingCount++;

			if(m_trainingCount >= TrainingNum)
			{
				setEnableTrainingButton(false);
			}

			SeHandler.Play(SeId.SE0195);
		}

		/// <summary>
		/// Opens a one-button confirm dialog. Closing it flips the protein-confirmation preference
		/// and saves it, and InitializeUI reads that preference for the toggle's state.
		/// </summary>
		private void OnClickCheckButton(System.Object sender, System.Object args)
		{
			bool confirm = MonoBehaviourSingleton<PrefsManager>.Instance.TrainingCampProteinConfirm;
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(GetText(TextId.COMM_CONFIRM), GetText(TextId.EVENT_TRAINING_USE_CONFIRM), GetText(TextId.COMM_OK),
				delegate(SystemDialogManager.Button b) {
					// The negated value is captured when the dialog opens, so the preference
					// toggles once per dialog whatever was pressed.
					MonoBehaviourSingleton<PrefsManager>.Instance.TrainingCampProteinConfirm = !confirm;
					MonoBehaviourSingleton<PrefsManager>.Instance.Save();
				});
		}
		#endregion
	}
}
