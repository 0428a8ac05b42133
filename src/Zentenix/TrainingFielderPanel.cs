/*
 * Runs a nine-pitch batting mini-game and the panel around it. A cue table routes incoming
 * TrainingCue messages. The settings cue stores the TrainingInfo, and the panel-open cue then
 * fills nine card slots, draws the linkage gauges and sets the buttons. Each pitch gets a speed
 * from a cumulative odds table. Its result is decided by the ball's x position when the public
 * position-check methods run; CoBallCheck reads the resultType, tapBallPosition and swingAnim
 * fields they write. After nine pitches the results are either scored locally (free play) or
 * posted for registration, and the result cues then play the score and bonus events. The settings
 * cue must arrive before any other cue, because PanelSet and FillMiniCard dereference Training.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using Zentenix.ProtocolService;

using Zentenix.ProtocolService.Param;



namespace Zentenix

{

	/// <summary>

	/// トレーニング：野手トレーニングパネル

	/// </summary>

	public class TrainingFielderPanel : UIElement, ICueReceiver<TrainingCue>

	{
		#region// ローカライズID

		/// <summary>
		/// Used twice in CoTrainingPresentEvent, both as the event image id and as the serif set id
		/// of the normal bonus event.
		/// </summary>
		private new const int SecretaryBonusSerif = 20043;	// 練習ボーナス獲得
		#endregion

		//================================================================================
		// 定数(const)
		//================================================================================

		const int MaxPichingNum = 9;	// 守備の数

		/// <summary>
		/// Lowest linkage value, drawn at the top edge of the gauge band in
		/// DrawBattingLinkageBoard.
		/// </summary>
		const int BattingLinkageMin = -50;	//バッティング時のシナジーゲージの最小値

		/// <summary>
		/// With the minimum this spans the 150 units held in BattingLinkageRange.
		/// </summary>
		const int BattingLinkageMax = 100;	//バッティング時のシナジーゲージの最大値

		/// <summary>
		/// Equals BattingLinkageMax minus BattingLinkageMin. It is the divisor that maps a linkage
		/// value onto the 119-unit pixel band, so keep the three in step.
		/// </summary>
		const int BattingLinkageRange = 150;	//バッティング時のシナジーゲージの計算用

		#region SerializeField
		/// <summary>プレハブゲームオブジェクトのグループ</summary>
		[System.Serializable]
		public class PrefabGroup
		{
			// カード
			public GameObject SquareMiniCard;
			/// <summary>
			/// Placed in a slot whose team entry has playerId 0.
			/// </summary>
			public GameObject EmptyMiniCard;
		}
		/// <summary>
		/// Both prefabs are cleared in OnDestroy, so FillMiniCard must not run after destruction.
		/// </summary>
		public PrefabGroup		Prefabs;							/** プレハブ	*/

		/// <summary>
		/// Indexed 0 to 8 by FillMiniCard, so at least nine entries are needed.
		/// </summary>
		public List<GameObject>		CardPlaces;			// ミニカードの配置情報

		public List<GameObject>		EmptyArea;			// 空リスト

		/// <summary>ボタングループ</summary>
		[System.Serializable]
		public class ButtonGroup
		{
			/// <summary>
			/// Besides its editor setup, gets a click handler in Start that switches the help scene
			/// id and plays an SE.
			/// </summary>
			public UIButton Close;
			/// <summary>
			/// Shown only for normal training while special runs remain; disabled once the ground
			/// use count reaches the limit, unless in free play.
			/// </summary>
			public UIButton Start;
			public UILabel StartLabel;
			/// <summary>
			/// Looked up again in Start by child path, which overrides the inspector value when the
			/// path exists.
			/// </summary>
			public UILabel SpecialStartLabel;
			public UIButton SpecialStart;
			/// <summary>
			/// Shown alone when no special runs remain; both start buttons are hidden then.
			/// </summary>
			public GameObject SpecialStartDisable;

		}
		public ButtonGroup		Buttons;							/** ボタン	*/

		/// <summary>ボタンのグループ</summary>
		[System.Serializable]
		public class GameTypeButton
		{
			/// <summary>
			/// Both type buttons share OnClickTypeButtons, which tells them apart through
			/// UIButton.current.
			/// </summary>
			public UIButton PeButton;	// ペナント種別ボタン
			public UIButton ExButton;	// エキサイト種別ボタン
			/// <summary>
			/// Set on by the panel-open cue when the game type is Pennant.
			/// </summary>
			public UIToggle PennantToggle;	// ペナントトグル
		}
		public GameTypeButton	TypeButton;							/** ボタン	*/

		/// <summary>評価表示のオブジェクト</summary>
		[System.Serializable]
		public class ScoreWidget
		{
			// 評価表示
			public GameObject Evaluation;
			/// <summary>
			/// Hidden together with Evaluation when there is no high score to show.
			/// </summary>
			public UISprite RankIcon;
			public UILabel ScoreLabel;
		}
		public ScoreWidget		Score;								// スコア


		// カードの結果関連
		[System.Serializable]
		public class ResultWidget
		{
			/// <summary>
			/// One entry per pitch, indexed by playBallCount (0 to 8); result tweens are retargeted
			/// onto these.
			/// </summary>
			public GameObject[] resultScore;
			/// <summary>
			/// Alpha is zeroed at each countdown; the sprite name is set per pitch from
			/// resultSpriteList.
			/// </summary>
			public UISprite[] resultIcon;
			/// <summary>
			/// Only the entry at playBallCount is active, which marks the current pitch.
			/// </summary>
			public GameObject[] Cursol;
		}
		/// <summary>
		/// All three arrays need MaxPichingNum entries.
		/// </summary>
		public ResultWidget Result;	//ロビー上で何回目まで行われてるか示す

		/// <summary>野手ミニカードを囲っているバッティングシナジーゲージを示すもの</summary>
		[System.Serializable]
		public class BattingLinkageBoardCollection
		{
			/// <summary>
			/// One gauge set: Value[i] positions Pointer[i], and Combo[i] is shown when two linked
			/// neighbours both have positive linkage.
			/// </summary>
			public UIWidget BoardWidget = null;
			/// <summary>
			/// Must have at least as many entries as Pointer, because the draw loop reads Value[i]
			/// for every pointer.
			/// </summary>
			public List<int> Value = new List<int>();
			public List<UISprite> Pointer = new List<UISprite>();
			/// <summary>
			/// Only read when the board is drawn with second set to true.
			/// </summary>
			public GameObject[] Combo = null;
			/// <summary>
			/// Receives the same pointer positions, so the line follows the stars.
			/// </summary>
			public UILineDrawer DrawLineWidget = null;
		}

		/// <summary>表示エリア</summary>
		[System.Serializable]
		public class HitAreaZone
		{
			/// <summary>
			/// Each zone is the half-open x range from its localPosition.x up to, but not
			/// including, localPosition.x plus width.
			/// </summary>
			public UISprite  homerunZone;
			public UISprite  hitZone;
			public UISprite  faulLaterZone;
			public UISprite  faulFastZone;
		}

		/// <summary>
		/// Values are used as indices into GameTweenButton, so the array order in the inspector
		/// must follow this enum.
		/// </summary>
		public enum GameId
		{
			Nice,
			Grete,
			Failed,
			Close,
			Swing,
			Pitching,
			Start,
			FoulBall,
			NiceBall,
			GreteBall,
			NiceCombo,
			GameStart,
			FaulBall,
			/// <summary>
			/// Count marker, not a tween slot.
			/// </summary>
			MAXNUM
		}

		/// <summary>
		/// The numeric values are stored as battingResult: Hit is 3 and HomeRun is 4, so every
		/// check for "&gt;= 3" means a hit of either kind. The "&gt;= Faul" checks mean contact was
		/// made.
		/// </summary>
		public enum ResultType
		{
			None,
			Whiff,
			Faul,
			Hit,
			HomeRun,
		}
		#endregion

		/// <summary>
		/// Read only by the three position-check methods.
		/// </summary>
		public HitAreaZone			hitArea;			// バッティング領域をResources/Prefabs/Training/TrainingFielwdAreaに設定

		/// <summary>
		/// Redrawn on every FillMiniCard, with the first-set linkage values.
		/// </summary>
		public BattingLinkageBoardCollection BattingLinkageBoardFirst;	//中央の野手ミニカードを囲っているバッティングシナジーゲージを示すもの

		/// <summary>
		/// Drawn only once the ground was used or special training ran, and then with result
		/// colours.
		/// </summary>
		public BattingLinkageBoardCollection BattingLinkageBoard;	//外側の野手ミニカードを囲っているバッティングシナジーゲージを示すもの

		/// <summary>
		/// The game tween button.
		/// </summary>
		public UIButton[]		GameTweenButton;					// ゲーム関連ボタンをResources/Prefabs/Training/TrainingFielwdAreaに設定

		/// <summary>
		/// Its localPosition.x is polled every frame by CoBallCheck and sampled by the position
		/// checks.
		/// </summary>
		public GameObject ball;		//投げられるボール

		/// <summary>
		/// Shown only for Faul, Hit and HomeRun, and moved to the contact point.
		/// </summary>
		public GameObject ballAfterImage;	//残像

		public 	GameObject simpleEventPlayer;	// ステータスアップ用

		/// <summary>
		/// Reparented under this panel in Start; event players are spawned under it.
		/// </summary>
		public GameObject prefabArea;	// instantiateしたオブジェクトが作られるエリア最上位か(Animationが再生できるように配置を調整する)

		/// <summary>
		/// The ball position.
		/// </summary>
		public TweenPosition	ballPosition;						// ボールのティーン設定をResources/Prefabs/Training/TrainingFielwdAreaに設定

		/// <summary>
		/// The nice ball position.
		/// </summary>
		public TweenPosition	niceBallPosition;					// ナイスヒットの文字設定をResources/Prefabs/Training/TrainingFielwdAreaに設定

		/// <summary>
		/// The great ball position.
		/// </summary>
		public TweenPosition	greatBallPosition;					// グレートヒットの文字設定をResources/Prefabs/Training/TrainingFielwdAreaに設定

		/// <summary>
		/// The faul ball position.
		/// </summary>
		public TweenPosition	faulBallPosition;					// faul文字設定をResources/Prefabs/Training/TrainingFielwdAreaに設定

		/// <summary>
		/// The batter player.
		/// </summary>
		public TweenAlpha[]		batterPlayer;						// 打者の動き設定0　シェーン1　スタンドスティル2　シェーン（Loffを設定する）をResources/Prefabs/Training/TrainingFielwdAreaに設定(Loff以外はループを外しておく)

		/// <summary>
		/// Set by HitBallPositionCheck even when no zone matches, so that a pitch with no result
		/// counts as Whiff rather than None.
		/// </summary>
		private bool swingAnim = false;//スイングアニメが終わったかどうか

		public UILabel CautionLabel;	// 注意文言

		/// <summary>
		/// The game tweens.
		/// </summary>
		private UIPlayTween		SwingTween;							// BatterPlayer[0]をいれとくだけ

		/// <summary>
		/// Cached on the first countdown and reset to its beginning before each replay.
		/// </summary>
		private UIPlayTween		CoutDownTweens;

		/// <summary>
		/// The Pitching tweens.
		/// </summary>
		private UIPlayTween[]	PitchingTweens;						

		/// <summary>
		/// The Start tweens.
		/// </summary>
		private UIPlayTween[]	StartTweens;						

		/// <summary>
		/// Cleared when a pitch starts and set once the ball passes x = -440. Only then can a
		/// recorded result end the pitch early.
		/// </summary>
		private bool			gameState = false;					// ゲーム中かどうか

		/// <summary>
		/// Raised by GameInit and cleared by TrainingModeEnd.
		/// </summary>
		private bool			miniGame = false;					// ミニゲーム中フラグ

		/// <summary>
		/// True while a result event plays; it keeps FillMiniCard from opening the window again.
		/// </summary>
		private bool resultUpdate = false;	// トレーニング結果更新中フラグ

		private bool			debugFlag = false;					// デバックキーを押しているかどうか

		/// <summary>
		/// Ranges from 0 to 9: the index of the current pitch, and 9 ends the game.
		/// </summary>
		private int				playBallCount = 0;					// ボールカウント数値

		/// <summary>
		/// Reset to None for each pitch; the position checks overwrite it, so the last matching
		/// check before the pitch ends wins.
		/// </summary>
		private TrainingFielderPanel.ResultType resultType = ResultType.None;	// 結果が何かを判断

		/// <summary>
		/// Ball x at the last position check; the result effects and the after-image are placed
		/// there.
		/// </summary>
		private float			tapBallPosition = 0f;				// ボール

		/// <summary>
		/// Looked up in Start and used for its top bar help button.
		/// </summary>
		private TrainingTopPanel	mainPanel = null;				// トレーニングメインのパネルを格納場所

		/// <summary>
		/// None, Whiff and Faul share one colour, while Hit and HomeRun each have their own;
		/// BoardResultTypeSet indexes it by ResultType.
		/// </summary>
		readonly Dictionary<TrainingFielderPanel.ResultType, Color32> parameterColor = new Dictionary<TrainingFielderPanel.ResultType, Color32>()
		{
			{TrainingFielderPanel.ResultType.None, new Color32(61, 111, 255, 255) },
			{TrainingFielderPanel.ResultType.Whiff, new Color32(61, 111, 255, 255) },
			{TrainingFielderPanel.ResultType.Faul, new Color32(61, 111, 255, 255) },
			{TrainingFielderPanel.ResultType.Hit, new Color32(255, 184, 0, 255) },
			{TrainingFielderPanel.ResultType.HomeRun, new Color32(255, 69, 69, 255) },
		};

		/// <summary>
		/// Every ResultType has a key, so the lookup in CoResultAnimation cannot miss. The three
		/// non-hit results share the failed sprite.
		/// </summary>
		readonly Dictionary<TrainingFielderPanel.ResultType, string> resultSpriteList = new Dictionary<TrainingFielderPanel.ResultType, string>()
		{
			{ TrainingFielderPanel.ResultType.None , "UIParts_text_result_failed" },
			{ TrainingFielderPanel.ResultType.Whiff , "UIParts_text_result_failed" },
			{ TrainingFielderPanel.ResultType.Faul , "UIParts_text_result_failed" },
			{ TrainingFielderPanel.ResultType.Hit , "UIParts_text_result_nice" },
			{ TrainingFielderPanel.ResultType.HomeRun , "UIParts_text_result_great" },
		};

		//SEランクセレクタ
		private readonly RankSelector<int,int> rankSESelector = new RankSelector<int, int>
		{
			{0, 139},
			{601, 140 },
			{901, 141},
			{1351, 142},
			{1850, 143}
		};

		// カード点灯確認
		[SerializeField]
		private Transform greatEffectJoint;
		[SerializeField]
		private Transform niceEffectJoint;
		[SerializeField]
		private Transform foulEffectJoint;

		/// <summary>
		/// Pairs each batter frame object with its tween duration, which is how long
		/// SwingBatterAnimation shows that frame.
		/// </summary>
		List<KeyValuePair<GameObject, float>> BatterAnimation = null;//打者アニメーションのリスト

		/// <summary>
		/// One entry per finished pitch, in pitch order; index i belongs to pitch i.
		/// </summary>
		List<FielderTrainingResult> fielderTrainingResult = new List<FielderTrainingResult>();//結果リスト

		/// <summary>
		/// Filled once in Start from the rate specs, in spec index order.
		/// </summary>
		List<SpeedTable> oddsTable = new List<SpeedTable>();//ゲームバランス用

		/// <summary>
		/// odds is a weight out of the 0 to 100 roll, and speed becomes the tween duration of the
		/// ball.
		/// </summary>
		public class SpeedTable
		{
			public int		odds;
			public float	speed;
		}

		/// <summary>
		/// Copied from TrainingSceneWorker.FreePlay on each panel-open cue. In free play the server
		/// calls are skipped and scoring is local.
		/// </summary>
		private bool freePlay =false;
		/// <summary>
		/// Guards OnWindowClick so that only one swing coroutine runs at a time.
		/// </summary>
		private bool swingPlay=false;
		/// <summary>
		/// Assigned by the first settings cue only; later settings cues leave it as it is.
		/// </summary>
		private TrainingInfo	Training;
		private Zentenix.Training.GameType		type;

		private Zentenix.Training.TrainingType trainingType;

		/// <summary>
		/// Stored so that the deferred closure after the secretary window reads the response that
		/// arrived.
		/// </summary>
		private ProtocolService.StartSpecialFielderTraining.Response m_StartSpecialFielderTrainingResponse;

		/// <summary>
		/// Wires the panel, loads the speed table and primes the batter frames; the cue receiver is
		/// registered here and removed in OnDestroy.
		/// </summary>
		void Start()
		{
			//トレーニング用のステージ
			prefabArea.transform.parent = this.gameObject.transform;

			// 親パネル
			mainPanel = FindElement<TrainingTopPanel>();

			#region // スピード抽選リストを予め作っておく
			// Spec lookup starts at index 1 and walks upward until the model returns null. With
			// specs at 1, 2 and 3, three entries are added and index 4 stops the loop.
			int index = 1;	// 1 から覚える
			while (true)
			{
				BattingTrainingRateSpec table = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBattingTrainingRateSpec(index);
				if (table == null) break;
				oddsTable.Add(
					new SpeedTable()
					{
						odds = table.Rate, 
						speed=(float)table.Speed
					});
				index += 1;	// 次のページ
			}
			#endregion

			GameObject node;

			#region // CautionLabel

			// FindChildPath can return null, so each lookup is guarded and the serialized values
			// stay in place when a path is missing.
			if ((node = this.gameObject.FindChildPath("Batting_Order/Label")) != null)
			{
				CautionLabel = node.GetComponent<UILabel>();
				if (CautionLabel != null)
				{
					CautionLabel.NoLocalize();
				}
			}
			#endregion
			#region
			// Replaces the inspector button with the component found at this path.
			if ((node = this.gameObject.FindChildPath("Batting_Order/Button_Start_Special")) != null)
			{
				Buttons.SpecialStart = node.GetComponent<UIButtonCustom>();
			}
			Buttons.SpecialStartDisable = this.gameObject.FindChildPath("Batting_Order/Button_Special_Disable");
			if ((node = this.gameObject.FindChildPath("Batting_Order/Button_Start_Special/Label_Count")) != null)
			{
				Buttons.SpecialStartLabel = node.GetComponent<UILabel>();
			}
			#endregion

			// Default game type until a panel-open cue supplies one.
			type = Zentenix.Training.GameType.Pennant;

			// キューを受け取る
			AddCueReceiver(Zentenix.Cue.Stream.Training, this);

			// Both buttons share one handler, which reads UIButton.current to tell which was
			// clicked.
			EventDelegate.Add(TypeButton.PeButton.onClick, OnClickTypeButtons);
			EventDelegate.Add(TypeButton.ExButton.onClick, OnClickTypeButtons);

			// Start開始ボタン
			EventDelegate.Add(Buttons.SpecialStart.onClick, OnClickTrainingStartButton);
			EventDelegate.Add(Buttons.Start.onClick, OnClickTrainingStartButton);
			// Only switches the help scene and plays an SE here; closing the panel itself is left
			// to the button's other setup.
			EventDelegate.Add(Buttons.Close.onClick, () =>
			{
				// ヘルプを切り替える
				if (mainPanel.topBarWorker != null)
				{
					mainPanel.topBarWorker.HelpButton.SetSceneId(Zentenix.Define.UnifiedUrl.Id.TRAINING_SELECT);
				}

				// 決定音
				SeHandler.Instance.Play(1);
			});

			// Must run before any swing or start click, because both iterate over BatterAnimation.
			InitBatterAnimation();
		}

		/// <summary>
		/// Rebuilds BatterAnimation from batterPlayer, skipping null tweens. Each tween is played
		/// once and then disabled, so its onFinished delegates stay attached, but
		/// SwingBatterAnimation drives the frames by timing instead.
		/// </summary>
		void InitBatterAnimation()
		{
			BatterAnimation = new List<KeyValuePair<GameObject, float>>();
			int areaNum = 0;

			foreach(TweenAlpha b in batterPlayer)
			{
				if (b == null || b.gameObject == null) continue;
				KeyValuePair<GameObject, float> add = new KeyValuePair<GameObject, float>(b.gameObject, b.duration);
				UISprite uisp = add.Key.GetComponent<UISprite>();

				// 初回再生して停止
				b.Play(true);
				// Disabled tweens no longer update; the frames are switched by activation alone.
				b.enabled = false;
				if (uisp != null) uisp.alpha = 255;

				NGUITools.SetActive(add.Key, true);

				BatterAnimation.Add(add);

				areaNum += 1;
			}
		}

		/// <summary>
		/// Steps through the frames in order. Each frame stays visible for its duration, then the
		/// next one is activated before the current one is hidden, so no frame of the batter goes
		/// missing. With three frames the sequence is 0, 1, 2 and back to 0, so frame 0 is left
		/// visible at the end. finishedAction runs on both the empty path and the normal path.
		/// </summary>
		IEnumerator SwingBatterAnimation(System.Action finishedAction=null)
		{
			if (BatterAnimation == null || BatterAnimation.Count <= 0) {

				if (finishedAction != null)
				{
					PrimitiveExtension.Call(finishedAction);
				}
				yield break;
			}

			for (int batter_area = 0; batter_area < BatterAnimation.Count; batter_area++)
			{
				//動作再生エリアを表示する
				if (!BatterAnimation[batter_area].Key.activeSelf) NGUITools.SetActive(BatterAnimation[batter_area].Key, true);
				while (!BatterAnimation[batter_area].Key.activeSelf) yield return null;
				UISprite sp = BatterAnimation[batter_area].Key.GetComponent<UISprite>();
				if (sp!=null) sp.alpha =255f;
				// The stored tween duration is used as the display time of this frame.
				yield return new WaitForSeconds(BatterAnimation[batter_area].Value);

				//次のエリアを表示する (最後のエリアの次は最初に戻る)
				int next_area = (batter_area + 1 >= BatterAnimation.Count) ? 0 : batter_area + 1;
				// The index wraps, so after the last frame the first is shown again.
				NGUITools.SetActive(BatterAnimation[next_area].Key, true);
				while (!BatterAnimation[next_area].Key.activeSelf) yield return null;

				//自分の終了後処理があれば実行
				TweenAlpha tAlpha = BatterAnimation[batter_area].Key.GetComponent<TweenAlpha>();
				// The tween is disabled, so its finish callbacks never fire by themselves; they
				// are run here by hand once the frame's time is up.
				if (tAlpha != null)
				{
					foreach (EventDelegate ac in tAlpha.onFinished)
					{
						ac.Execute();
					}
				}
				NGUITools.SetActive(BatterAnimation[batter_area].Key, false);

				while (BatterAnimation[batter_area].Key.activeSelf) yield return null;
			}
			if (finishedAction != null)
			{
				PrimitiveExtension.Call(finishedAction);
			}
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		public override void OnDestroy()
		{
			// Unregistered before the base teardown, so no cue reaches a destroyed panel.
			RemoveCueReceiver(this);

			Prefabs.EmptyMiniCard = null;
			Prefabs.SquareMiniCard = null;
			simpleEventPlayer = null;

			base.OnDestroy();
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update()
		{
		}

		/// <summary>
		/// Built lazily by InitCallBackTable on the first cue.
		/// </summary>
		Cue.CallBackTable<TrainingCue>	callBackTable = null;	// キュー受け取りテーブル

		/// <summary>
		/// キュー受け取りイベント
		/// </summary>
		public void OnReceivedCue (TrainingCue cue)
		{
			// Ensures the table exists before it dispatches; after that it is built only once.
			InitCallBackTable ();
			callBackTable.Execute (cue);
		}

		void InitCallBackTable ()
		{
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<TrainingCue> ()
				{
					// トレーニング設定処理
					{ TrainingCue.Id.OpenTrainingSetting, OnReceivedCue_OpenTrainingSetting },
					// スタートデータを取得する (最初のパネル情報書き換え)
					{ TrainingCue.Id.FielderTrainingPanelOpen, OnReceivedCue_PanelOpen },

					{ TrainingCue.Id.FielderTrainingResultEvent, OnReceivedCue_FielderTrainingResultEvent },

					{ TrainingCue.Id.FielderSpecialTrainingResult, OnReceivedCue_FielderSpecialTrainingResult },
					{ TrainingCue.Id.FielderTrainingStart, ( c)=> this.StartCoroutine(CoCountDownStart()) },
				};
			}
		}

		/// <summary>
		/// トレーニング設定情報取得処理
		/// </summary>
		void OnReceivedCue_OpenTrainingSetting(TrainingCue cue)
		{
			// Only the first settings cue is kept; the null check ignores any later one.
			if (this.Training == null) this.Training = (TrainingInfo)cue.parameter;
		}

		/// <summary>
		/// 表示情報適用処理
		/// </summary>
		void OnReceivedCue_PanelOpen(TrainingCue cue)
		{
			// The parameter is expected to hold the game type at index 0 and the training type at
			// index 1.
			object[] parameters = (object[])cue.parameter;
			this.type = (Zentenix.Training.GameType)parameters[0];
			this.trainingType = (Zentenix.Training.TrainingType)parameters[1];
			this.freePlay =TrainingSceneWorker.FreePlay;
			if (this.type == Zentenix.Training.GameType.Pennant)
			{
				// The toggle is only ever set on here; the Excite case leaves it as it is.
				TypeButton.PennantToggle.value = true;
			}


			// Relies on Training, which the settings cue must have set before this cue arrives.
			PanelSet();
			// ヘルプを切り替える
			if (mainPanel.topBarWorker != null)
			{
				mainPanel.topBarWorker.HelpButton.SetSceneId(Zentenix.Define.UnifiedUrl.Id.TRAINING_FIELDER);
			}
			// Passing true lets FillMiniCard open the window for Pennant, unless a result update
			// is in progress.
			FillMiniCard(true);
		}

		void OnReceivedCue_FielderTrainingResultEvent(TrainingCue cue)
		{

			// Refreshes the labels and buttons before the result sequence plays.
			PanelSet();
			StartCoroutine(CoFielderTrainingResultEvent((RegisterFielderTrainingResult.Response)cue.parameter));
		}

		void OnReceivedCue_FielderSpecialTrainingResult(TrainingCue cue)
		{
			// The response is stored in a field; the closure reads the field when the secretary
			// window closes.
			this.m_StartSpecialFielderTrainingResponse = (ProtocolService.StartSpecialFielderTraining.Response)cue.parameter;
			TrainingSceneWorker trainingSceneWorker = SceneManager.FindWorker<TrainingSceneWorker>();
			if (trainingSceneWorker != null)
			{
				// The panel refresh and the result event wait until that window's close callback
				// runs.
				trainingSceneWorker.OpenSpecialTrainingSecretaryWindow(
					() =>
					{
						PanelSet();
						StartCoroutine(CoFielderSpecialTrainingResultEvent(this.m_StartSpecialFielderTrainingResponse));
					}
				);
			}
		}

		/// <summary>
		/// Refreshes the high score and the start buttons from Training. Once special training has
		/// run, the high score comes from the model instead of the ground, and a ground high score
		/// of 0 hides the rank. The buttons depend on the special runs left, then on the training
		/// type, then on free play and the ground uses.
		/// </summary>
		void PanelSet()
		{
			if (this.Training.roomInfo.specialTrainingFielder.execNum > 0)
			{
				var tmpHighScore = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialBattingTrainingHighScore();
				Score.Evaluation.SetActive(true);
				Score.RankIcon.gameObject.SetActive(true);
				var resultScoreSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingFielderResultScoreSpec(tmpHighScore);
				Score.RankIcon.spriteName = resultScoreSpec.Image;
				// The wildcard must be set before GetText so the label text picks up the value.
				SetWildCard(Zentenix.TextWildCard.LIMIT_VE, tmpHighScore.ToString());
				Score.ScoreLabel.text = GetText(Zentenix.TextId.TRAINING_HIGHSCORE_WC);
			}
			else
			{
				if (this.Training.roomInfo.ground.highscore > 0)
				{
					Score.Evaluation.SetActive(true);
					Score.RankIcon.gameObject.SetActive(true);
					var resultScoreSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingFielderResultScoreSpec(this.Training.roomInfo.ground.highscore);
					Score.RankIcon.spriteName = resultScoreSpec.Image;
					SetWildCard(Zentenix.TextWildCard.LIMIT_VE, this.Training.roomInfo.ground.highscore.ToString());
					Score.ScoreLabel.text = GetText(Zentenix.TextId.TRAINING_HIGHSCORE_WC);
				}
				else
				{
					Score.Evaluation.SetActive(false);
					Score.RankIcon.gameObject.SetActive(false);
					// Even when hidden, the label still gets text, from a high score of 0 or
					// below.
					SetWildCard(Zentenix.TextWildCard.LIMIT_VE, this.Training.roomInfo.ground.highscore.ToString());
					Score.ScoreLabel.text = GetText(Zentenix.TextId.TRAINING_HIGHSCORE_WC);
				}
			}

			if (CautionLabel != null)
			{
				if (trainingType == Zentenix.Training.TrainingType.SPECIAL_FIELDER)
				{
					CautionLabel.text = GetText(Zentenix.TextId.TRAINING_SPECIAL_TRAINING_AUTO_GREAT);
				}
				else
				{
					CautionLabel.text = GetText(Zentenix.TextId.TRAINING_TRAINING_ALERT_INTERRUPTION);
				}
			}

			// The field level selects how many ground uses are allowed.
			TrainingFieldSpec	fieldSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingFieldSpec(this.Training.roomInfo.level);// ロビーで必要な数
			TextWildCard pt_self = Zentenix.TextWildCard.PT_SELF;
			Dictionary<Zentenix.TextWildCard, string> textWildCardList;
			{
				// Uses left. With GroundAvailableNum 5 and useNum 2, PT_SELF becomes "3" and
				// PT_MAX "5". The value goes negative if useNum exceeds the limit.
				int tl = fieldSpec.GroundAvailableNum - this.Training.roomInfo.ground.useNum;
				SetWildCard(pt_self, tl.ToString());
			}
			SetWildCard(Zentenix.TextWildCard.PT_MAX, fieldSpec.GroundAvailableNum.ToString());

			// The start label is built from the PT_SELF and PT_MAX wildcards set just above.
			Buttons.StartLabel.text = GetText(Zentenix.TextId.TRAINING_BATTING_START_WC);

			//専用特訓が可能かチェックし、ボタンを切り替える
			if (this.Training.roomInfo.specialTrainingFielder.execMaxNum - this.Training.roomInfo.specialTrainingFielder.execNum <= 0)
			{
				//不可
				Buttons.Start.gameObject.SetActive(false);
				// When no special runs remain, the normal start button is hidden as well, whatever
				// trainingType is.
				Buttons.SpecialStart.gameObject.SetActive(false);
				Buttons.SpecialStartDisable.SetActive(true);
			}
			else
			{
				// Special mode shows the run cost on the special button; other modes show the
				// normal start button.
				if (this.trainingType == Zentenix.Training.TrainingType.SPECIAL_FIELDER)
				{
					textWildCardList = new Dictionary<TextWildCard, string>
					{
						{
							Zentenix.TextWildCard.TMP_KIHON_BAT_000380,
							this.Training.roomInfo.specialTrainingFielder.execCost.ToString()
						}
					};
					Buttons.SpecialStartLabel.text = GetText(Zentenix.TextId.TRAINING_SPECIAL_FIELDER_WC_NEED_BALL_NUM, textWildCardList);
					Buttons.SpecialStartLabel.NoLocalize();
					Buttons.Start.gameObject.SetActive(false);
					Buttons.SpecialStart.gameObject.SetActive(true);
					Buttons.SpecialStartDisable.SetActive(false);
				}
				else
				{
					Buttons.Start.gameObject.SetActive(true);
					Buttons.SpecialStart.gameObject.SetActive(false);
					Buttons.SpecialStartDisable.SetActive(false);
					if (freePlay)
					{
						Buttons.Start.isEnabled = true;
					}
					else
					{
						// Once useNum reaches the limit (for example 5 of 5), the button stays
						// visible but is disabled.
						if (this.Training.roomInfo.ground.useNum >= fieldSpec.GroundAvailableNum)//5セット目以降はできない
						{
							Buttons.Start.isEnabled = false;
						}
						else
						{
							Buttons.Start.isEnabled = true;
						}
					}
				}
			}
		}

		//トレーニング場のコライダーがタップされた
		public void OnWindowClick()
		{
			// Ignores taps while a swing is still playing; the completion callback clears the
			// flag.
			if (swingPlay) return;

			swingPlay = true;
			StartCoroutine(SwingBatterAnimation(() => {
				swingPlay = false;
			}));
			SeHandler.Instance.Play(122);
		}

		/// <summary>ゲームスタートボタン処理</summary>
		void OnClickTrainingStartButton()
		{
			// Resets the batter to its first frame. Every later frame is hidden, so a swing
			// started afterwards begins from a clean state.
			int disableArea;
			for (disableArea = 0; disableArea < BatterAnimation.Count; disableArea++)
			{
				KeyValuePair<GameObject, float> add = BatterAnimation[disableArea];

				if (disableArea == 0)
				{
					NGUITools.SetActive(add.Key, true);
				}
				else
				{
					NGUITools.SetActive(add.Key, false);
				}
			}
			SeHandler.Instance.Play(0);	// SE: 決定
			if (this.trainingType == Zentenix.Training.TrainingType.SPECIAL_FIELDER)
			{
				TrainingSceneWorker trainingSceneWorker = SceneManager.FindWorker<TrainingSceneWorker>();
				if (trainingSceneWorker != null)
				{
					trainingSceneWorker.OpenSpecialTrainingConfirmWindow(
						this.Training.roomInfo.specialTrainingFielder,
						(SpecialTrainingConfirmWindow.CloseStatus closeStatus) =>
						{
							if (closeStatus == SpecialTrainingConfirmWindow.CloseStatus.Use)
							{
								// A ground that has already been used gets a Retry caution first;
								// otherwise the start is requested at once.
								if (this.Training.roomInfo.ground.useNum > 0)
								{
									//専用特訓実行確認枠
									PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingCautionPanelOpen).With(new TrainingCue.ErrorPanel() { trainingType = Zentenix.Training.TrainingType.SPECIAL_FIELDER, errorType = TrainingCue.ErrorType.Retry }));
								}
								else
								{
									this.PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingStartRequest).With(Zentenix.Training.TrainingType.SPECIAL_FIELDER));
								}
							}
						}
					);
				}
			}
			else
			{
				if (freePlay)
				{
					// Free play skips the caution and the server request and starts the countdown
					// directly.
					StartCoroutine(CoCountDownStart());
				}
				else
				{
					// When special training has already run, normal training is blocked with a
					// SpecialExecuted caution.
					if (this.Training.roomInfo.specialTrainingFielder.execNum > 0)
					{
						//専用特訓実行済
						PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingCautionPanelOpen).With(new TrainingCue.ErrorPanel() { trainingType = Zentenix.Training.TrainingType.FIELDER, errorType = TrainingCue.ErrorType.SpecialExecuted }));
					}
					else
					{
						if (this.Training.roomInfo.ground.useNum > 0)
						{
							//専用特訓実行確認枠
							PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingCautionPanelOpen).With(new TrainingCue.ErrorPanel() { trainingType = Zentenix.Training.TrainingType.FIELDER, errorType = TrainingCue.ErrorType.Retry }));
						}
						else
						{
							this.PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingStartRequest).With(Zentenix.Training.TrainingType.FIELDER));
						}
					}
				}
			}
		}

		/// <summary> ゲーム開始カウントスタート</summary>
		IEnumerator CoCountDownStart()
		{
			// 各値初期化
			GameInit();

			// Resets the state, shows the cursor on slot 0 and hides all result icons, then plays
			// the start tweens. After 0.6 s the count-down children fade in turn; each one's
			// onFinished adds to count. The loop plays a count SE every second until all children
			// are done. With three children it plays the count SE at count 0 and 1 and the restart
			// SE at count 2.
			for (int i = 0; i < MaxPichingNum; i++)
			{
				Result.Cursol[i].SetActive(false);
				if (i == playBallCount)
				{
					Result.Cursol[i].SetActive(true);
				}
			}
			for (int i = 0; i < MaxPichingNum; i++)
			{
				Result.resultIcon[i].alpha = 0f;
			}

			// スタートのカウント
			if (StartTweens == null) StartTweens = GameTweenButton[(int)GameId.GameStart].GetComponents<UIPlayTween>();
			foreach (UIPlayTween tw in StartTweens)
			{
				tw.Play(true);
			}

			yield return new WaitForSeconds(0.6f);

			// 321のカウント
			int count = 0;
			// Cached on the first run; later runs reuse the same component.
			if (CoutDownTweens == null) CoutDownTweens = GameTweenButton[(int)GameId.Start].GetComponent<UIPlayTween>();
			// Rewinds the count tweens so that a second game replays them from the start.
			NGUIExtensions.ResetToBeginning(CoutDownTweens, CoutDownTweens.tweenTarget, CoutDownTweens.tweenGroup);
			int alphaTweenCount = CoutDownTweens.tweenTarget.transform.childCount;

			for (int i = 0; i < alphaTweenCount; i++)
			{
				TweenAlpha targetAlphas = CoutDownTweens.tweenTarget.transform.GetChild(i).GetComponent<TweenAlpha>();
				// Set replaces any earlier handler, so repeated games do not stack increments on
				// count.
				EventDelegate.Set(targetAlphas.onFinished, delegate()
				{
					count++;
				});
			}

			CoutDownTweens.Play(true);

			while (count < alphaTweenCount)
			{
				// The last step gets a different SE from the steps before it.
				if (count == alphaTweenCount - 1)
				{
					SeHandler.Instance.Play(173);			// SE: 再開始
				}
				else
				{
					SeHandler.Instance.Play(172);		// SE: カウント
				}
				yield return new WaitForSeconds(1f);	// アニメーションの1周==1カウントなので、同じだけまつ
			}

			// The countdown coroutine finishes only when all nine pitches are done.
			yield return StartCoroutine(CoPichingStart());
		}

		// 音が鳴り終わるまで待つ
		IEnumerator CoCountDownSe()
		{
			yield return new WaitForSeconds(1.0f);
		}

		/// <summary>
		/// Clears the mini-game flag and plays the tweens on GameTweenButton index 3, which is the
		/// GameId.Close slot.
		/// </summary>
		void TrainingModeEnd()
		{
			miniGame = false;
			UIPlayTween[] NiceWindowTween = GameTweenButton[3].GetComponents<UIPlayTween>();
			foreach (UIPlayTween sef in NiceWindowTween)
			{
				sef.Play(true);
			}
		}

		/// <summary> 各値初期化 </summary>
		void GameInit()
		{
			// Resets all per-game state. The results list is cleared, so the entries from a
			// previous game are lost here.
			resultType = TrainingFielderPanel.ResultType.None;
			playBallCount = 0;
			tapBallPosition = 0f;
			swingAnim = false;
			// Set true here, but CoPichingStart sets it false again before the first pitch.
			gameState = true;
			swingPlay = false;
			miniGame = true;
			fielderTrainingResult.Clear();
			ballAfterImage.SetActive(false);
		}

		/// <summary>
		/// Plays the score event, then a bonus event for the first item only, if there is one. It
		/// ends the mini-game only on this normal path; the special path does not call
		/// TrainingModeEnd.
		/// </summary>
		IEnumerator CoFielderTrainingResultEvent(RegisterFielderTrainingResult.Response result)
		{
			this.resultUpdate = true;

			// Passing false means the window is not opened again; resultUpdate forces this as
			// well.
			FillMiniCard(false);


			yield return StartCoroutine(this.CoTrainingResultEvent(result.score, false));

			if (result.itemIds.Count > 0)
			{
				yield return StartCoroutine(this.CoTrainingPresentEvent(result.itemIds[0], false));
			}

			this.resultUpdate = false;
			TrainingModeEnd();
		}

		IEnumerator CoFielderSpecialTrainingResultEvent(ProtocolService.StartSpecialFielderTraining.Response result)
		{
			this.resultUpdate = true;

			// Redraws the cards and gauges with the updated Training data before the events play.
			FillMiniCard(false);

			//花咲先生とのセリフの間にちょっと間が空くようにする
			WindowManager.InputGuard(true);
			// Input stays blocked only for this short pause before the special result event.
			yield return new WaitForSeconds(0.3f);
			WindowManager.InputGuard(false);

			yield return StartCoroutine(this.CoTrainingResultEvent(result.score, true));

			if (result.itemIds.Count > 0)
			{
				yield return StartCoroutine(this.CoTrainingPresentEvent(result.itemIds[0], true));
			}

			this.resultUpdate = false;
		}

		/// <summary> トレーニングスコアの結果表示ステータスアップ用</summary>
		IEnumerator CoTrainingResultEvent(int score, bool isSpecial)
		{
			// The score picks the rank spec for its sprite and event id, and rankSESelector picks
			// the SE. Special training uses a fixed serif set from the scene worker; normal
			// training uses the spec's EventId.
			var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingFielderResultScoreSpec(score);

			var receiver = new EventPanelTrainingResult.Receiver()
			{
				score = score,
				type = 1,
				spriteName = spec.Image
			};

			// A new event player is created under prefabArea for each event.
			GameObject go = NGUITools.AddChild(this.prefabArea, simpleEventPlayer);
			var eventPlayer = go.GetComponent<SimpleEventPlayer>();

			eventPlayer.SetImageId(20033);
			eventPlayer.SetEventTitle(GetText(TextId.TRAINING_RESULT));

			if (isSpecial)
			{
				SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet(TrainingSceneWorker.SecretearySerifIdSpecialFielderTraining);
				SeHandler.Instance.Play(rankSESelector.Rank(score));
				yield return eventPlayer.Play(serifs, receiver);
			}
			else
			{
				SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet(spec.EventId);
				SeHandler.Instance.Play(rankSESelector.Rank(score));
				yield return eventPlayer.Play(serifs, receiver);
			}
		}

		IEnumerator CoTrainingPresentEvent(int itemId, bool isSpecial)
		{

			// 秘書イベントを挿む
			GameObject go;

			// One event player instance is created for each bonus event.
			go = NGUITools.AddChild(this.prefabArea, simpleEventPlayer);
			var eventPlayer = go.GetComponent<SimpleEventPlayer>();
			// アートID
			eventPlayer.SetImageId(SecretaryBonusSerif);

			if (isSpecial)
			{
				eventPlayer.SetEventTitle(GetText(TextId.TRAINING_SPECIAL_FIELDER_BONUS));
			}
			else
			{
				eventPlayer.SetEventTitle(GetText(TextId.TRAINING_FIELDER_BONUS));
			}

			// ITEM_NAME and ITEM_IS_LEARND are set before Play, so the serifs can use the item's
			// name.
			var itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(itemId);
			SetWildCard(TextWildCard.ITEM_NAME, itemSpec.Name);
			SetWildCard(TextWildCard.ITEM_IS_LEARND, "1");

			if (isSpecial)
			{
				SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet(TrainingSceneWorker.SecretearySerifIdSpecialFielderTrainingBonus);
				SeHandler.Instance.Play(112);			// SE: ステータス上昇
				yield return eventPlayer.Play(serifs, null);
			}
			else
			{
				SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet(SecretaryBonusSerif);
				SeHandler.Instance.Play(112);			// SE: ステータス上昇
				yield return eventPlayer.Play(serifs, null);
			}
		}

		IEnumerator CoPichingStart()
		{
			// Runs the pitches until playBallCount reaches 9. At that point free play totals the
			// score locally and posts it through the same result-event path as a server response,
			// with an empty item list, so no bonus event follows. Otherwise the raw result list is
			// posted for registration.
			gameState = false;
			if (PitchingTweens == null) PitchingTweens = GameTweenButton[(int)GameId.Pitching].GetComponents<UIPlayTween>();
			while (true)
			{
				while (debugFlag) yield return null;

				if (playBallCount == MaxPichingNum)
				{
					#region Result登録

					// フリープレイ
					if (freePlay)
					{
						int scoreNum = 0;
						for (int i = 0; i < fielderTrainingResult.Count; i++)
						{
							// Adds each result's base score. When the previous result was Hit or
							// HomeRun, it also adds the current result's ComboBonusScore, whatever
							// the current result is. For HomeRun then Whiff, the Whiff's combo
							// bonus is included.
							scoreNum += MonoBehaviourSingleton<ApplicationModel>.Instance.GetBattingTrainingScoreSpec(this.fielderTrainingResult[i].battingResult).ResultScore;

							if (i > 0 && fielderTrainingResult[i - 1].battingResult >= 3)
							{
								scoreNum += MonoBehaviourSingleton<ApplicationModel>.Instance.GetBattingTrainingScoreSpec(this.fielderTrainingResult[i].battingResult).ComboBonusScore;
							}
						}

						RegisterFielderTrainingResult.Response result = new RegisterFielderTrainingResult.Response()
						{
							score = scoreNum,
							itemIds = new List<int>()
						};

						PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.FielderTrainingResultEvent).With(result));
					}
					else
					{
						// The list is posted as it stands; GameInit clears it only when the next
						// game starts.
						PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.FielderTrainingRegist).With(fielderTrainingResult));
					}

					#endregion

					yield break;
				}

				// An int Range with an exclusive upper bound, so the roll is 0 to 100 inclusive.
				// With rates 50, 30 and 20, rolls 0 to 50 pick the first speed, 51 to 80 the
				// second and 81 to 100 the third. If no cumulative total reaches the roll, the
				// previous duration is kept.
				int odds = UnityEngine.Random.Range(0, 101);
				int oddsCheck = 0;
				foreach (SpeedTable sp in oddsTable)
				{
					oddsCheck += sp.odds;
					if (odds <= oddsCheck)
					{
						ballPosition.duration = sp.speed;
						break;
					}
				}

				// Moves the cursor to the pitch about to be thrown.
				for (int i = 0; i < MaxPichingNum; i++)
				{
					Result.Cursol[i].SetActive(false);
					if (i == playBallCount)
					{
						Result.Cursol[i].SetActive(true);
					}
				}
				ball.gameObject.SetActive(true);
				foreach (UIPlayTween tw in PitchingTweens)
				{
					tw.Play(true);
				}

				// playBallCount goes up only after the result animation, so CoResultAnimation
				// indexes the current pitch.
				yield return StartCoroutine(CoBallCheck());
				playBallCount++;
			}
		}

		/// <summary> ボールがキャッチャーミットに入った時に発生するSE</summary>
		public void PlayTrainingThrowSE()
		{
			// A public entry point; nothing here calls it.
			SeHandler.Instance.Play(121);	// SE: ボール到着
		}

		/// <summary>
		/// Polls once per frame until the ball's x reaches 600. From x = -440 on, a recorded result
		/// snaps the ball to 600, which ends the pitch early. Before that point, a result stays
		/// recorded but the ball keeps flying. Then a None result becomes Whiff when a swing check
		/// ran, and every other result is animated as it is.
		/// </summary>
		IEnumerator CoBallCheck()
		{
			resultType = TrainingFielderPanel.ResultType.None;
			tapBallPosition = 0f;
			swingAnim = false;
			while (ball.transform.localPosition.x < 600f)
			{
				yield return null;
				if (ball.transform.localPosition.x >= -440f) { gameState = true; }

				if (gameState && resultType != TrainingFielderPanel.ResultType.None)
				{
					// Only x changes, so the ball keeps its height.
					ball.transform.localPosition = new Vector3(600f, ball.transform.localPosition.y, ball.transform.localPosition.z);
				}
			}

			// Closes the window for input until the next pitch passes the threshold.
			gameState = false; // 球が消えた
			switch (resultType)
			{
				case TrainingFielderPanel.ResultType.None:
					if (swingAnim)
					{
						yield return StartCoroutine(CoResultAnimation(TrainingFielderPanel.ResultType.Whiff));
					}
					else
					{
						yield return StartCoroutine(CoResultAnimation(TrainingFielderPanel.ResultType.None));
					}
					break;

				case TrainingFielderPanel.ResultType.HomeRun:
					yield return StartCoroutine(CoResultAnimation(TrainingFielderPanel.ResultType.HomeRun));
					break;
				case TrainingFielderPanel.ResultType.Hit:
					yield return StartCoroutine(CoResultAnimation(TrainingFielderPanel.ResultType.Hit));
					break;
				case TrainingFielderPanel.ResultType.Faul:
					yield return StartCoroutine(CoResultAnimation(TrainingFielderPanel.ResultType.Faul));
					break;
			}
			yield break;
		}

		//BallCheckで行った結果の演出
		IEnumerator CoResultAnimation(TrainingFielderPanel.ResultType resultType)
		{
			// Records the result with a 1-based batting order and the enum's numeric value. It
			// hides the ball and shows the after-image for contact results, then picks the SE,
			// tweens and effect position, retargets the result tweens to this pitch's slot and
			// waits 0.8 to 1.5 s before the next pitch.
			fielderTrainingResult.Add(new FielderTrainingResult()
			{
				battingOrder = playBallCount + 1,
				battingResult = (int)resultType
			});

			// 残像の処理
			if (resultType >= TrainingFielderPanel.ResultType.Faul)
			{
				ball.gameObject.SetActive(false);
			}
			// For None and Whiff the ball stays visible and the after-image is hidden.
			ballAfterImage.SetActive(resultType >= TrainingFielderPanel.ResultType.Faul);

			string ignoreTargetName = string.Empty;

			// Ball tweens play only for contact; a miss shows just the result marker.
			bool anime = (resultType != TrainingFielderPanel.ResultType.None && resultType != TrainingFielderPanel.ResultType.Whiff);

			UIPlayTween[] playBallTween, resultTween;

			if (resultType == TrainingFielderPanel.ResultType.Hit)
			{
				// The tween whose target has this name keeps its own target; every other result
				// tween is moved onto this pitch's score slot.
				ignoreTargetName = "Nice";
				SeHandler.Instance.Play(124);			// SE: ナイス
				playBallTween = GameTweenButton[(int)GameId.NiceBall].GetComponents<UIPlayTween>();
				resultTween = GameTweenButton[(int)GameId.Nice].GetComponents<UIPlayTween>();
				// Only x is taken from the contact point; y keeps the tween's configured start.
				niceBallPosition.from = new Vector3(tapBallPosition, niceBallPosition.from.y);
				ballAfterImage.transform.localPosition = niceBallPosition.from;	// 残像のプレハブを移動させる

				// エフェクト位置(niceEffect)のX座標を調整
				this.niceEffectJoint.localPosition = niceBallPosition.from;
			}
			else if (resultType == TrainingFielderPanel.ResultType.HomeRun)
			{
				ignoreTargetName = "Great";
				SeHandler.Instance.Play(5);			// SE: ホームラン
				playBallTween = GameTweenButton[(int)GameId.GreteBall].GetComponents<UIPlayTween>();
				resultTween = GameTweenButton[(int)GameId.Grete].GetComponents<UIPlayTween>();
				greatBallPosition.from = new Vector3(tapBallPosition, greatBallPosition.from.y);
				ballAfterImage.transform.localPosition = greatBallPosition.from;	// 残像のプレハブを移動させる

				// エフェクト位置(greatEffect)のX座標を調整
				this.greatEffectJoint.localPosition = greatBallPosition.from;
			}
			else
			{
				ignoreTargetName = "Failed";

				if (anime)
				{
					SeHandler.Instance.Play(123);		// SE: ファール
				}
				else
				{
					// 球がすでにミットに入っていたらタイミングは最大に早い
					SeHandler.Instance.Play(171);		// SE: 空振り
				}
				playBallTween = GameTweenButton[(int)GameId.FoulBall].GetComponents<UIPlayTween>();
				resultTween = GameTweenButton[(int)GameId.Failed].GetComponents<UIPlayTween>();

				// Foul effects start 10 units left of the contact point.
				faulBallPosition.from = new Vector3(tapBallPosition - 10f, faulBallPosition.from.y);
				ballAfterImage.transform.localPosition = faulBallPosition.from;

				// エフェクト位置(foulEffect)のX座標を調整
				this.foulEffectJoint.localPosition = faulBallPosition.from;
			}

			// ボールのアニメーションを再生
			if (anime)
			{
				foreach (UIPlayTween pbt in playBallTween)
				{
					pbt.Play(true);
				}
			}

			// Must follow the Add above, because it reads the entry for the current pitch.
			ComboAnimationPlay();

			this.Result.resultIcon[playBallCount].spriteName = this.resultSpriteList[resultType];

			foreach (UIPlayTween nt in resultTween)
			{
				if (nt.tweenTarget.name != ignoreTargetName)
				{
					nt.tweenTarget = this.Result.resultScore[playBallCount];
				}
				nt.Play(true);
			}

			// Range(8, 16) on ints excludes 16, so the tenths run from 8 to 15.
			float rndTime = UnityEngine.Random.Range(8, 16) / 10f;	// 0.8 から 1.5
			yield return new WaitForSeconds(rndTime);
		}

		/// <summary>
		/// Marks a swing even if nothing matches. The home-run zone is tested first, so it wins
		/// where the zones overlap. With a zone at x 100 and width 40, contact counts for 100 &lt;=
		/// x &lt; 140.
		/// </summary>
		public void HitBallPositionCheck()
		{
			swingAnim = true;
			tapBallPosition = ball.transform.localPosition.x;

			// ここらへんで、エリアからきめよう
			if (tapBallPosition >= hitArea.homerunZone.transform.localPosition.x && tapBallPosition < hitArea.homerunZone.transform.localPosition.x + hitArea.homerunZone.width)
			{
				// The result is only recorded here; CoBallCheck applies it on its next frame.
				resultType = TrainingFielderPanel.ResultType.HomeRun;
			}
			else if (tapBallPosition >= hitArea.hitZone.transform.localPosition.x && tapBallPosition < hitArea.hitZone.transform.localPosition.x + hitArea.hitZone.width)
			{
				resultType = TrainingFielderPanel.ResultType.Hit;
			}
		}

		/// <summary>
		/// Does not mark a swing, and overwrites resultType only inside the late foul zone; the
		/// order of the check calls decides the final result.
		/// </summary>
		public void FaulLaterBallPositionCheck()
		{
			tapBallPosition = ball.transform.localPosition.x;
			if (tapBallPosition >= hitArea.faulLaterZone.transform.localPosition.x && tapBallPosition < hitArea.faulLaterZone.transform.localPosition.x + hitArea.faulLaterZone.width)
			{
				resultType = TrainingFielderPanel.ResultType.Faul;
			}
		}

		/// <summary>
		/// Same rule as the late check, but for the early foul zone.
		/// </summary>
		public void FaulFastBallPositionCheck()
		{
			tapBallPosition = ball.transform.localPosition.x;
			if (tapBallPosition >= hitArea.faulFastZone.transform.localPosition.x && tapBallPosition < hitArea.faulFastZone.transform.localPosition.x + hitArea.faulFastZone.width)
			{
				resultType = TrainingFielderPanel.ResultType.Faul;
			}
		}

		/// <summary> ナイスとか連続であることを知らせるもの</summary>
		void ComboAnimationPlay()
		{
			// A combo needs both this pitch and the one before to be Hit or HomeRun; the first
			// pitch can never be a combo.
			if (playBallCount >= 1 && fielderTrainingResult[playBallCount].battingResult >= 3 && fielderTrainingResult[playBallCount - 1].battingResult >= 3)
			{
				foreach (UIPlayTween sef in GameTweenButton[(int)GameId.NiceCombo].GetComponents<UIPlayTween>())
				{
					// The tween named "Combo" keeps its own target; every other tween is moved to
					// this pitch's score slot.
					if (sef.tweenTarget.name != "Combo")
					{
						sef.tweenTarget = this.Result.resultScore[playBallCount];
					}
					sef.Play(true);
				}
			}
		}

		/// <summary>ペナント・エキサイトタブ切り替え</summary>
		void OnClickTypeButtons()
		{
			// The SE plays even when the same tab is clicked again.
			SeHandler.Instance.Play(9);	// SE: キャンセル

			Zentenix.Training.GameType t = Zentenix.Training.GameType.Pennant;
			if (UIButton.current == TypeButton.ExButton)
			{
				t = Zentenix.Training.GameType.Excite;
			}

			// A click on the active tab changes nothing and does not refill the cards.
			if (t == type)
				return;

			type = t;
			FillMiniCard(false);
		}

		#region// ミニカードを配置する
		/// <summary>
		/// Rebuilds the nine card slots for the current game type. A null player list for that type
		/// sends a team-member request and returns without redrawing anything. Once ground or
		/// special training has run, the inner board shows first-set linkage and the outer board is
		/// redrawn too; otherwise only the inner board is drawn.
		/// </summary>
		void FillMiniCard(bool first)
		{
			if (resultUpdate)
			{
				// Keeps a refresh during a result event from opening the window again.
				first = false;	// トレーニング結果の時に秘書イベント再生を抑制する
			}


			List<PlayerInfo> teamInfo;
			if (type == Zentenix.Training.GameType.Pennant)
			{
				teamInfo = Training.fieldPlayersPennant;
			}
			else
			{
				teamInfo = Training.fieldPlayersExcite;
			}

			if (teamInfo == null)
			{
				// 情報を取得しなければならない
				PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.GetFirstTeamMember).With(new TrainingCue.GetFirstTeamParam() { gameType = type, trainingType = this.trainingType }));
				return;
			}

			TeamOrganizationInfo teamOrganizationInfo = Training.GetTypeTeamInfo(type);
			for (int i = 0; i < MaxPichingNum; i++)
			{
				// Slot i of the organization maps to CardPlaces[i]; a playerId of 0 means the slot
				// is empty.
				TeamOrganizationInfo.IdSet teamInfoIdId = teamOrganizationInfo.Player[i];
				if (teamInfoIdId.playerId != 0)
				{
					PlayerInfo info = teamOrganizationInfo.GetPlayerInfoTable(teamInfoIdId);
					replaceMiniCard(CardPlaces[i], info);
				}
				else
				{
					#region カード消す
					foreach (Transform child in CardPlaces[i].transform)
					{
						// Destroy is deferred to the end of the frame, so the old children still
						// exist while the new card is added.
						UnityEngine.Object.Destroy(child.gameObject);
					}
					#endregion
					GameObject tmpCard = AddChild(CardPlaces[i], Prefabs.EmptyMiniCard);
					tmpCard.SetActive (true);
				}
			}

			// Whether the player has trained yet decides which linkage set the inner board shows.
			if (this.Training.roomInfo.ground.useNum > 0 || this.Training.roomInfo.specialTrainingFielder.execNum > 0)
			{
				this.BattingLinkageBoardFirst.Value = this.Training.GettBattingLinkage(type, true);
				UpdateBattingLinkageBoard();
			}
			else
			{
				this.BattingLinkageBoardFirst.Value = this.Training.GettBattingLinkage(type, false);
			}
			DrawBattingLinkageBoard(this.BattingLinkageBoardFirst);

			// The window opens only on the first fill and only for Pennant; a fill after a type
			// switch never opens it.
			if (first && type == Zentenix.Training.GameType.Pennant)
			{
				StartCoroutine(WindowOpen());
			}
		}

		IEnumerator WindowOpen()
		{
			// A short delay before the window opens.
			yield return new WaitForSeconds(0.2f);
			SeHandler.Instance.Play(3);		// SE: 開く
			Open();
			// The first-time description plays only while the helper reports that it has not been
			// shown yet.
			if (FirstDescriptionHelper.FirstDescriptionCheck(Zentenix.Define.CommonDefine.SecretaryDescription.TRA_FIELDER))
			{
				FirstDescriptionHelper.FirstDescriptionStart(Zentenix.Define.CommonDefine.SecretaryDescription.TRA_FIELDER, () =>
				{
				});
			}
		}

		/// <summary>
		/// Clears the slot, adds a mini card and binds the player to it. A double click posts the
		/// captured PlayerInfo to show the big card.
		/// </summary>
		MiniCardDrawer replaceMiniCard(GameObject cardPlace, PlayerInfo info)
		{
			// おいてある場所のものを消して
			foreach (Transform child in cardPlace.transform)
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
			// 対象のPrefabを追加
			GameObject card = AddChild(cardPlace, Prefabs.SquareMiniCard);
			MiniCardDrawer mcd = card.GetComponent<MiniCardDrawer>();
			mcd.SetPlayerInfo(info);
			mcd.OnDoubleClickAction = (target) =>
				{
					PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.PlayerBigCardInfo).With(info));
				};
			// Renames the clone for the hierarchy: "X(Clone)" becomes "X : [id]Name".
			card.name = card.name.Replace("(Clone)", string.Format(" : [{0}]{1}", info.cardId, mcd.Param.Name));

			return mcd;
		}
		#endregion

		//バッティングシナジーの星表示を行う
		void DrawBattingLinkageBoard(BattingLinkageBoardCollection board, bool second = false)
		{
			// 高さの範囲
			float top =  0.0f - 59.5f;
			// The band runs from y -59.5 to 59.5, 119 units in all.
			float bottom =  0.0f + 59.5f;
			// The linkage values from -50 to 100 map linearly onto this band: -50 gives -59.5, 25
			// gives 0 and 100 gives 59.5. Values outside that range fall outside the band.
			float drawRange = bottom - top;

			var drawer = board.DrawLineWidget;
			List<Vector2> poses = new List<Vector2>();

			for (int i = 0; i < board.Pointer.Count; i++)
			{
				// Result colours and combo markers are applied only for the outer board.
				if (second)
				{
					BoardResultTypeSet(i, board.Pointer[i], board.Combo[i]);
				}

				int linkageValue = board.Value[i];

				// -50 が最小値なので、全体の値をそれに調整
				int rate = linkageValue - BattingLinkageMin;

				// 元の値に、数字から算出した、割合をかける
				float value = (drawRange * rate) / BattingLinkageRange;

				Transform trans = board.Pointer[i].transform;
				trans.localPosition = new Vector3(trans.localPosition.x, top + value, trans.localPosition.z);

				poses.Add(new Vector2(trans.localPosition.x, top + value));
			}

			// The line widget gets the same points, in pointer order.
			drawer.SetPosition(poses);
		}

		/// <summary>ミニカードの結果が何になっているか (タブに取得結果があるか)</summary>
		void BoardResultTypeSet (int num, UISprite sp, GameObject obj)
		{
			// Colours pointer num by its expected result. After special training the spec depends
			// only on batting order. Otherwise it also depends on linkage, and 10 is taken off
			// when this entry and the one before both have positive linkage. TrainingResult 2
			// gives HomeRun, 1 gives Hit, and any other value leaves None.
			var resultType = ResultType.None;
			FielderTrainingEffectInfo info = this.Training.effectInfo.fielderEffectInfos [num];
			if (this.Training.roomInfo.specialTrainingFielder.execNum > 0) {
				// 専用特訓
				SpecialBattingTrainingEffectSpec effectSpec;
				if (info.battingOrder == 1) {
					effectSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialBattingTrainingEffectSpec (info.battingOrder);
				} else {
					// Reads index num - 1, so an entry whose batting order is not 1 must not sit
					// at index 0.
					FielderTrainingEffectInfo preInfo = this.Training.effectInfo.fielderEffectInfos [num - 1];
					if (preInfo.battingLinkage > 0 && info.battingLinkage > 0) {
						// Two positive neighbours show the combo marker; in the special branch the
						// spec lookup stays the same either way.
						obj.SetActive (true);
						effectSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialBattingTrainingEffectSpec (info.battingOrder);
					} else {
						effectSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialBattingTrainingEffectSpec (info.battingOrder);
					}
				}
				if (effectSpec.TrainingResult == 2) {
					//ホームラン
					resultType = ResultType.HomeRun;
				}

				if (effectSpec.TrainingResult == 1) {
					//ヒット
					resultType = ResultType.Hit;
				}
			} else {
				BattingTrainingEffectSpec effectSpec;
				if (info.battingOrder == 1) {
					effectSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBattingTrainingEffectSpec (info.battingOrder, info.battingLinkage);
				} else {
					FielderTrainingEffectInfo preInfo = this.Training.effectInfo.fielderEffectInfos [num - 1];
					if (preInfo.battingLinkage > 0 && info.battingLinkage > 0) {
						obj.SetActive (true);
						// For example, order 3 with linkage 40 after a positive neighbour looks up
						// (3, 30).
						effectSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBattingTrainingEffectSpec (info.battingOrder, info.battingLinkage - 10);
					} else {
						effectSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBattingTrainingEffectSpec (info.battingOrder, info.battingLinkage);
					}
				}
				if (effectSpec.TrainingResult == 2) {
					//ホームラン
					resultType = ResultType.HomeRun;
				}

				if (effectSpec.TrainingResult == 1) {
					//ヒット
					resultType = ResultType.Hit;
				}
			}

			// Pointers are shown even when the result is None, in the non-hit colour.
			sp.gameObject.SetActive(true);
			sp.color = parameterColor[resultType];
		}

		void UpdateBattingLinkageBoard()
		{
			// The outer board takes the linkage set from the false argument, the inner one the set
			// from true; the line widget is shown before drawing.
			this.BattingLinkageBoard.Value = this.Training.GettBattingLinkage(type, false);
			this.BattingLinkageBoard.DrawLineWidget.gameObject.SetActive (true);
			DrawBattingLinkageBoard(this.BattingLinkageBoard, true);

		}
	}
}
