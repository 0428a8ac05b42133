/*
 * Shows the result screen after a training-camp session. Open stores the caller's OpenParameter
 * and requests GetTrainingCampResult; only when the server returns status 0 are Setup and the
 * window shown. Setup fills the stamp card, the before/after parameter rows, the rare-bonus marks,
 * the one-more button's cost icons and the treasure gauge, and leaves both buttons disabled. The
 * onOpen handler starts the stamp tween, and its finish callback enables the buttons and decides
 * whether one-more must first go through a currency purchase. Either button closes the window with
 * the response and a bool: false for next, true for one more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class TrainingCampTrainingEndWindow : AppUIWindow
	{
		/// <summary>
		/// Arguments for Open(object); any other argument, including null, is treated as all false
		/// and zero.
		/// </summary>
		public class OpenParameter
		{
			/// <summary>
			/// Read only in OnStampTweenFinished, where true keeps the one-more button from being
			/// turned into a purchase button.
			/// </summary>
			public bool missingTraining;
			public bool onemoreEnable;
			public bool useTicket;
			public int ticketNum;
			public int trainerNum;
			public int useTrainerType;
			/// <summary>
			/// Amount shown on the one-more button's currency label and compared against
			/// m_trainerNum plus pointInfo.vm in OnStampTweenFinished.
			/// </summary>
			public int needSC;
		}

		// 取得結果.
		GetTrainingCampResult.Response m_getTrainingResultResponse = null;
		// スタンプ演出用.
		AppUIButton m_stampPlayTween = null;
		// 次へログボタン.
		AppUIButton m_nextButton = null;
		// もう一度ボタン.
		AppUIButton m_oneMoreButton = null;
		// トレーニング券アイコン.
		GameObject m_ticketIcon = null;
		// ツクールタマ.
		GameObject m_tsukuroTamaIcon = null;
		// トレーニング券の枚数.
		AppUILabel m_ticketNumLabel = null;
		//SCの枚数.
		AppUILabel m_scNumLabel = null;
		//お宝BOX獲得のオブジェクト
		GameObject m_reasureBoxGaugeObject;
		//お宝BOX獲得の貯まったポイント
		AppUILabel m_reasureBoxGaugeLabel;

		/// <summary>
		/// Number of Stamp_Icon_N slots on the card, with N running from 1 to 10; a stampNum at or
		/// above this also counts as a full card when enabling the one-more button.
		/// </summary>
		readonly int STAMP_MAX = 10;
		// もう一度誘う上限.
		readonly int USE_TRAINER_MAX = 5;
		// スタンプ演出用リスト

		List<GameObject> m_stampAnimationList = new List<GameObject>();

		/// <summary>
		/// These copies of OpenParameter are written in Open and read later by Setup,
		/// OnStampTweenFinished and CoPlayTrainingOnemore.
		/// </summary>
		bool m_enableOneMoreButton = false;
		bool m_useTicketPlayOneMore = false;
		int m_needTicketNum = 0;
		int m_trainerNum = 0;
		int m_useTrainerType = 0;
		int m_needSC = 0;

		/// <summary>
		/// Reset and recomputed in each OnStampTweenFinished; when true, CoPlayTrainingOnemore runs
		/// the purchase dialog and shop before closing.
		/// </summary>
		bool proceedBuyTsukutama;

		/// <summary>
		/// Kept as passed so that OnStampTweenFinished can read missingTraining; null when Open got
		/// no OpenParameter.
		/// </summary>
		OpenParameter openParameters;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TrainingCampTrainingEndWindow(AppUIControl parent, GameObject go) // override
			: base(parent, go, Type.None, true, true)
		{
			// All lookups and event hookups happen once here, before any Open call.
			InitializeUI();

			return;
		}

		/// <summary>
		/// UI初期化
		/// </summary>
		public void InitializeUI()
		{
			m_nextButton = GetButton("Panel_Training_End/Button_End");
			if (m_nextButton != null)
			{
				m_nextButton.onClick += OnClickNextButton;
			}

			m_oneMoreButton = GetButton("Panel_Training_End/Button_One_More");
			if (m_oneMoreButton != null)
			{
				m_oneMoreButton.onClick += OnClickOneMoreButton;
			}

			m_ticketNumLabel = GetLabel("Panel_Training_End/Button_One_More/Icon_Invitation/Label_Count");
			if (m_ticketNumLabel != null)
			{
				m_ticketNumLabel.Text = string.Empty;
			}

			m_scNumLabel = GetLabel("Panel_Training_End/Button_One_More/Icon_Tsukutama/Label_Count");
			if (m_scNumLabel != null)
			{
				m_scNumLabel.Text = string.Empty;
			}

			m_ticketIcon = GetGameObjectFromPath("Panel_Training_End/Button_One_More/Icon_Invitation");
			m_tsukuroTamaIcon = GetGameObjectFromPath("Panel_Training_End/Button_One_More/Icon_Tsukutama");

			// The template is cloned USE_TRAINER_MAX times under Stamp_Card, making a fixed pool;
			// Setup places one clone on each newly earned stamp.
			GameObject stampAnimationPrefab = GetGameObjectFromPath("Panel_Training_End/Stamp_Card/Stamp_Animation");
			GameObject stampAnimationParent = GetGameObjectFromPath("Panel_Training_End/Stamp_Card");

			if(stampAnimationParent != null)
			{
				if (stampAnimationPrefab != null)
				{
					// The template is hidden, so only its clones can appear, and only after Setup
					// activates them.
					stampAnimationPrefab.SetActive(false);
					
					for (int i = 0; i < USE_TRAINER_MAX; ++i)
					{
						var animeObject = NGUITools.AddChild(stampAnimationParent, stampAnimationPrefab);
						m_stampAnimationList.Add(animeObject);
					}
				}
			}

			// This button's animation end drives OnStampTweenFinished, which is the only place the
			// buttons get enabled.
			m_stampPlayTween = GetAnimationControlButton("Button_Stamp");
			if (m_stampPlayTween != null)
			{
				m_stampPlayTween.onPlayAnimationFinished += OnStampTweenFinished;
			}

			m_reasureBoxGaugeObject = GetGameObjectFromPath("Panel_Training_End/TreasureBox");
			m_reasureBoxGaugeLabel = GetLabel("Panel_Training_End/TreasureBox/Count/Label_Caption");

			AppUILabel guildTreasure = GetLabel("Panel_Training_End/TreasureBox/Label_Caption");
			if (guildTreasure != null) {
				guildTreasure.Text = GetText(TextId.EVENT_TRAINING_GUILD_TREASURE_UP);
				guildTreasure.NoLocalize();
			}

			onOpen += OnOpen;

			return;
		}

		/// <summary>
		/// 破棄
		/// </summary>
		public override void Dispose()
		{
			if(m_stampPlayTween != null)
			{
				m_stampPlayTween.Dispose();
				m_stampPlayTween = null;
			}

			base.Dispose();

			return;
		}

		/// <summary>
		/// ウィンドウを開いた直後の初期化
		/// </summary>
		public override void Open(object args)
		{
			// Args that are not an OpenParameter fall back to a disabled one-more button and zero
			// counts.
			this.openParameters = args as OpenParameter;
			if (openParameters == null)
			{
				this.m_enableOneMoreButton = false;
				this.m_useTicketPlayOneMore = false;
				this.m_needTicketNum = 0;
				this.m_trainerNum = 0;
				this.m_useTrainerType = 0;
				this.m_needSC = 0;
			}
			else
			{
				this.m_enableOneMoreButton = openParameters.onemoreEnable;
				this.m_useTicketPlayOneMore = openParameters.useTicket;
				this.m_needTicketNum = openParameters.ticketNum;
				this.m_trainerNum = openParameters.trainerNum;
				this.m_useTrainerType = openParameters.useTrainerType;
				this.m_needSC = openParameters.needSC;
			}

			// The window is not shown here; OnReceiveResponse shows it only after the server
			// result arrives and Setup has run.
			GetTrainingCampResult getRotationCampResult = new GetTrainingCampResult();
			getRotationCampResult.onReceiveResponse += OnReceiveResponse;
			ProtocolManager.Request(getRotationCampResult);
		}

		/// <summary>
		/// 取得結果のデータ受け取り処理
		/// </summary>
		/// <param name="res">Res.</param>
		private void OnReceiveResponse(ProtocolServiceBase res)
		{
			// The response is kept in a field because Setup, the stamp callback and both close
			// paths all read it.
			m_getTrainingResultResponse = res.responseObject as GetTrainingCampResult.Response;

			int status = m_getTrainingResultResponse.status;
			if (status == 0)
			{
				// 成功.
				Setup();

				// The parameterless Open shows the window only after Setup has filled it.
				Open();
			}
			else if(status == 3302)
			{
				// イベント終了で強制的に閉じる処理.
				TrainingCampSceneManager scene = ParentScene as TrainingCampSceneManager;
				// Status 3302 tells the top window that the event has finished, then closes; both
				// lookups are optional and Close runs either way.
				if(scene != null)
				{
					TrainingCampTopWindow trainingTopWindow = scene.GetWindow(TrainingCampSceneManager.WindowType.Top) as TrainingCampTopWindow;
					if(trainingTopWindow != null)
					{
						trainingTopWindow.FinishedEventWindow(true);
					}
				}

				Close(null);
			}
			else
			{
				// Any other non-zero status shows the server error dialog and closes with null
				// instead of a result array.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(status);

				Close(null);

				return;
			}
		}

		/// <summary>
		/// 受け取ったデータでUIを表示
		/// </summary>
		private void Setup()
		{
			// スタンプ演出用の処理
			GameObject stampAnimeObject;
			// スタンプ完成時.
			if((stampAnimeObject = UnityExtention.FindChildPath(gameObject, "Panel_Training_End/Stamp_Card_Complete")) != null)
			{
				// The completed-card overlay appears only when stampOver is exactly 1.
				if(m_getTrainingResultResponse.stampOver == 1)
				{
					stampAnimeObject.SetActive(true);
				}
				else
				{
					stampAnimeObject.SetActive(false);
				}
			}

			// スタンプの初期化.
			m_stampPlayTween.ResetAnimation(global::AnimationOrTween.Trigger.OnClick);

			// Every pooled clone is hidden first, so clones from an earlier result never linger.
			foreach(var e in m_stampAnimationList)
			{
				e.SetActive(false);
			}

			// Index of the next free clone in the pool; it grows by one per animated stamp.
			int animationIndex = 0;

			// Example with stampNum 7 and useTrainerNum 2: Stamp_Icon_1 to 5 are shown statically,
			// Stamp_Icon_6 and 7 are hidden with an animated clone on each, and Stamp_Icon_8 to 10
			// are hidden.
			for(int i = 0; i < STAMP_MAX; ++i)
			{
				if((stampAnimeObject = UnityExtention.FindChildPath(gameObject, "Panel_Training_End/Stamp_Card/Stamp_Icon_"+(i+1))) != null)
				{
					// These stamps were already on the card before this session, so they appear
					// without animation.
					if(i < m_getTrainingResultResponse.stampNum - m_getTrainingResultResponse.useTrainerNum)
					{
						stampAnimeObject.SetActive(true);
					}
					else
					{
						// This covers the last useTrainerNum stamps up to stampNum; the clone
						// takes the icon's local position and restarts every UITweener on it from
						// the beginning.
						if(i <= m_getTrainingResultResponse.stampNum - 1)
						{
							var objAnime = m_stampAnimationList[animationIndex];
							objAnime.transform.localPosition = stampAnimeObject.transform.localPosition;
							objAnime.SetActive(true);
							++animationIndex;

							var tw = objAnime.GetComponents<UITweener>();
							foreach(var e in tw)
							{
								e.StopAndReset();
								e.PlayForward();
							}
						}

						// The icon itself is hidden both when a clone stands in for it and when it
						// lies beyond stampNum.
						stampAnimeObject.SetActive(false);
					}
				}
			}

			// パラメータ関連の処理.

			// 野手の場合.
			if (m_getTrainingResultResponse.trainerType == 0)
			{
				// 投手を非表示.
				if ((stampAnimeObject = UnityExtention.FindChildPath(gameObject, "Panel_Training_End/Parameter/Pitcher")) != null)
				{
					stampAnimeObject.SetActive(false);
				}

				// 野手を表示.
				if ((stampAnimeObject = UnityExtention.FindChildPath(gameObject, "Panel_Training_End/Parameter/Fielder")) != null)
				{
					stampAnimeObject.SetActive(true);
				}

				// Fielder rows map prevExp/afterExp indices 0 to 5 straight onto Parameter_1 to
				// Parameter_6.
				SetParameterLabel("Panel_Training_End/Parameter/Fielder/Parameter_1",m_getTrainingResultResponse.prevExp[0],m_getTrainingResultResponse.afterExp[0]);
				SetParameterLabel("Panel_Training_End/Parameter/Fielder/Parameter_2",m_getTrainingResultResponse.prevExp[1],m_getTrainingResultResponse.afterExp[1]);
				SetParameterLabel("Panel_Training_End/Parameter/Fielder/Parameter_3",m_getTrainingResultResponse.prevExp[2],m_getTrainingResultResponse.afterExp[2]);
				SetParameterLabel("Panel_Training_End/Parameter/Fielder/Parameter_4",m_getTrainingResultResponse.prevExp[3],m_getTrainingResultResponse.afterExp[3]);
				SetParameterLabel("Panel_Training_End/Parameter/Fielder/Parameter_5",m_getTrainingResultResponse.prevExp[4],m_getTrainingResultResponse.afterExp[4]);
				SetParameterLabel("Panel_Training_End/Parameter/Fielder/Parameter_6",m_getTrainingResultResponse.prevExp[5],m_getTrainingResultResponse.afterExp[5]);
			}
			else
			{
				// 投手を表示.
				if ((stampAnimeObject = UnityExtention.FindChildPath(gameObject, "Panel_Training_End/Parameter/Pitcher")) != null)
				{
					stampAnimeObject.SetActive(true);
				}

				// 野手を非表示.
				if ((stampAnimeObject = UnityExtention.FindChildPath(gameObject, "Panel_Training_End/Parameter/Fielder")) != null)
				{
					stampAnimeObject.SetActive(false);
				}

				// Pitcher rows read the same arrays, but Parameter_3 reads index 3 and Parameter_4
				// reads index 2; the other rows follow index plus one.
				SetParameterLabel("Panel_Training_End/Parameter/Pitcher/Parameter_1",m_getTrainingResultResponse.prevExp[0],m_getTrainingResultResponse.afterExp[0]);
				SetParameterLabel("Panel_Training_End/Parameter/Pitcher/Parameter_2",m_getTrainingResultResponse.prevExp[1],m_getTrainingResultResponse.afterExp[1]);
				SetParameterLabel("Panel_Training_End/Parameter/Pitcher/Parameter_3",m_getTrainingResultResponse.prevExp[3],m_getTrainingResultResponse.afterExp[3]);
				SetParameterLabel("Panel_Training_End/Parameter/Pitcher/Parameter_4",m_getTrainingResultResponse.prevExp[2],m_getTrainingResultResponse.afterExp[2]);
				SetParameterLabel("Panel_Training_End/Parameter/Pitcher/Parameter_5",m_getTrainingResultResponse.prevExp[4],m_getTrainingResultResponse.afterExp[4]);
				SetParameterLabel("Panel_Training_End/Parameter/Pitcher/Parameter_6",m_getTrainingResultResponse.prevExp[5],m_getTrainingResultResponse.afterExp[5]);
			}

			// Any positive isRareBonus shows both the explanation label and the icon; zero or less
			// hides both.
			if (m_getTrainingResultResponse.isRareBonus > 0)
			{
				// レアボーナス説明文を表示.
				if ((stampAnimeObject = UnityExtention.FindChildPath(gameObject, "Panel_Training_End/Label_Explanation")) != null)
				{
					stampAnimeObject.SetActive(true);
				}

				// レアボーナスアイコンを表示.
				if ((stampAnimeObject = UnityExtention.FindChildPath(gameObject, "Panel_Training_End/Icon")) != null)
				{
					stampAnimeObject.SetActive(true);
				}
			}
			else
			{
				// レアボーナス説明文を非表示.
				if ((stampAnimeObject = UnityExtention.FindChildPath(gameObject, "Panel_Training_End/Label_Explanation")) != null)
				{
					stampAnimeObject.SetActive(false);
				}

				// レアボーナスアイコンを非表示.
				if ((stampAnimeObject = UnityExtention.FindChildPath(gameObject, "Panel_Training_End/Icon")) != null)
				{
					stampAnimeObject.SetActive(false);
				}
			}

			// ボタンをすべて非表示.
			m_nextButton.Enabled = false;
			// Both buttons stay disabled until OnStampTweenFinished runs.
			m_oneMoreButton.Enabled = false;

			// ボタン処理.

			// トレーニング券の枚数を設定
			if(m_ticketNumLabel != null)
			{
				// Both cost labels use the same text template and EventTrainingCost wildcard,
				// filled with the ticket count here and with m_needSC below.
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>()
				{
					{ TextWildCard.EventTrainingCost, m_needTicketNum.ToString() }
				};

				m_ticketNumLabel.Text = GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT, wildCard, false);
			}

			if (m_scNumLabel != null)
			{
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>()
				{
					{ TextWildCard.EventTrainingCost, m_needSC.ToString() }
				};

				m_scNumLabel.Text = GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT, wildCard, false);
			}

			// ボタン切り替え表示.
			if((m_trainerNum > 0 || m_getTrainingResultResponse.stampNum >= STAMP_MAX)
				&& (m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseNormal
					|| m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAll
					|| m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAllSC)) 
			{
				// ラベルを中央に配置、外部通貨アイコンを非表示
				UnityExtention.SetLocalPositionX(UnityExtention.FindChild(m_oneMoreButton.gameObject, "Label").transform, 0);
				// The first branch needs a held trainer or a full card, with UseNormal, UseAll or
				// UseAllSC, and centres the label with no cost icon. The later branches are tried
				// only if it fails, so trainerNum 0, stampNum 4, useTicket true and UseNormal
				// reach the ticket branch and shift the label by 18.
				m_ticketIcon.SetActive(false);
				m_tsukuroTamaIcon.SetActive(false);
			}
			else if (m_useTicketPlayOneMore
				&& (m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseNormal
					|| m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAll
					|| m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseTicket))
			{
				// ラベルを中央よりずらし、トレーニング券を表示する
				UnityExtention.SetLocalPositionX(UnityExtention.FindChild(m_oneMoreButton.gameObject, "Label").transform, 18);
				m_ticketIcon.SetActive(true);
				m_tsukuroTamaIcon.SetActive(false);
			}
			else if (m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseNormal
					|| m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAll
					|| m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAllSC
					|| m_useTrainerType == (int) TrainingCampSceneManager.UseTrainerType.UseSC)
			{
				// ツクールタマを表示する。
				UnityExtention.SetLocalPositionX(UnityExtention.FindChild(m_oneMoreButton.gameObject, "Label").transform, 18);
				// UseSC always lands here, and UseAllSC does whenever the first branch failed;
				// UseNormal and UseAll land here only with no trainer, a card that isn't full, and
				// tickets not in use.
				m_ticketIcon.SetActive(false);
				m_tsukuroTamaIcon.SetActive(true);
			}
			else
			{
				// Any type value not named above gets a centred label with no icon.
				UnityExtention.SetLocalPositionX(UnityExtention.FindChild(m_oneMoreButton.gameObject, "Label").transform, 0);
				m_ticketIcon.SetActive(false);
				m_tsukuroTamaIcon.SetActive(false);
			}

			if (m_useTrainerType == (int) TrainingCampSceneManager.UseTrainerType.UseAllTicket) {
				// For UseAllTicket the label ends centred with no cost icon, whichever branch ran
				// above.
				UnityExtention.SetLocalPositionX(UnityExtention.FindChild(m_oneMoreButton.gameObject, "Label").transform, 0);
				m_ticketIcon.SetActive(false);
				m_tsukuroTamaIcon.SetActive(false);
			}

			//お宝BOX報酬ゲージ獲得.
			if (m_getTrainingResultResponse.treasureBoxGauge <= 0) {
				// The treasure gauge is shown, and its label filled, only for a positive
				// treasureBoxGauge.
				NGUITools.SetActive(m_reasureBoxGaugeObject, false);
			}
			else {
				NGUITools.SetActive(m_reasureBoxGaugeObject, true);
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>() {
					{TextWildCard.EventGuildTrasureUpNumber, m_getTrainingResultResponse.treasureBoxGauge.ToString()}
				};

				m_reasureBoxGaugeLabel.Text = GetText(TextId.EVENT_TRAINING_GUILD_TREASURE_UP_NUM, wildCard, false);
			}
		}

		/// <summary>
		/// パラメータ上昇数に応じたラベルカラー切り替え
		/// </summary>
		/// <param name="path">パス</param>
		/// <param name="paramBefore">上昇前パラメータ</param>
		/// <param name="paramAfter">上昇後パラメータ</param>
		void SetParameterLabel(string path,int paramBefore,int paramAfter)
		{
			// ラベル取得.
			AppUILabel beforeParam = GetLabel(path + "/Exp_Before/Label_Exp");
			AppUILabel afterParam = GetLabel(path + "/Exp_After/Label_Exp");

			// The arrow and the two line sprites are optional lookups, and they stay null when
			// their paths are missing.
			UISprite arrowIcon = null;
			UISprite beforeGrayline = null;
			UISprite afterGrayline = null;

			// 各線、矢印のスプライト切り替え.
			GameObject obj;
			if ((obj = UnityExtention.FindChildPath(gameObject, path + "/Arrow")) != null)
			{
				arrowIcon = obj.GetComponent<UISprite>();
			}

			if ((obj = UnityExtention.FindChildPath(gameObject, path + "/Exp_Before/Text_Exp")) != null)
			{
				beforeGrayline = obj.GetComponent<UISprite>();
			}

			if ((obj = UnityExtention.FindChildPath(gameObject, path + "/Exp_After/Text_Exp")) != null)
			{
				afterGrayline = obj.GetComponent<UISprite>();
			}

			// Without both labels the row is left untouched, sprites included.
			if (beforeParam == null)
			{
				return;
			}
			if (afterParam == null)
			{
				return;
			}
			
			beforeParam.Text = paramBefore.ToString();
			afterParam.Text = paramAfter.ToString();

			// Any change, up or down, colours the labels, arrow and lines with the highlight
			// colour; equal values set white, so a row shown again never keeps an earlier colour.
			if (paramBefore != paramAfter)
			{
				// 値が異なる場合はオレンジに、同値の場合はデフォの白に表示する.
				Color32 orange = new Color32(244, 232, 36, 255);

				beforeParam.SetColor(orange);
				afterParam.SetColor(orange);
				arrowIcon.color = orange;
				beforeGrayline.color = orange;
				afterGrayline.color = orange;
			}
			else
			{
				Color32 white = new Color32(255, 255, 255, 255);

				beforeParam.SetColor(white);
				afterParam.SetColor(white);
				arrowIcon.color = white;
				beforeGrayline.color = white;
				afterGrayline.color = white;
			}
		}

		/// <summary>
		/// Opendイベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnOpen(System.Object sender, System.Object args)
		{
			// The end of this tween raises OnStampTweenFinished, so the buttons unlock only after
			// the stamp animation.
			m_stampPlayTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);

			SeHandler.Play(153);

			return;
		}

		/// <summary>
		/// スタンプ演出終了時のイベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnStampTweenFinished(System.Object sender, System.Object args)
		{
			//ボタンを活性化
			m_nextButton.Enabled = true;
			// The base state is next always enabled and one-more as the caller allowed; the checks
			// below can only turn one-more on.
			m_oneMoreButton.Enabled = m_enableOneMoreButton;

			// The purchase flag is recomputed on every finish, so a value from a previous opening
			// never carries over.
			this.proceedBuyTsukutama = false;

			// A full card enables one-more for UseNormal, UseAllTicket and UseAll even when the
			// caller disabled it.
			if (m_getTrainingResultResponse != null && m_getTrainingResultResponse.stampNum >= STAMP_MAX)
			{
				// スタンプが最大まで貯まっているので、「もう一度誘う」ボタンは常時表示する。
				if (m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseNormal ||
					m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAllTicket ||
					m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAll)
				{
					m_oneMoreButton.Enabled = true;
				}
			}

			if (openParameters != null)
			{
				// If one-more is still off for UseSC or UseAllSC and the training wasn't missing,
				// the button is enabled as a purchase-then-train button.
				if (!openParameters.missingTraining && ! m_oneMoreButton.Enabled)
				{
					if (m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseSC || m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAllSC)
					{
						// 「もう一度誘う」ボタンのトレーナーが足りないので、ツクールボール購入＆もう一度誘うボタンとして活性化
						// 次へボタンは押下可能にしておく
						proceedBuyTsukutama = true;
						m_oneMoreButton.Enabled = true;
					}
				}
			}

			// This runs last and wins. For example, UseSC with m_trainerNum 1, vm 4 and m_needSC 5
			// gives 1+4 >= 5, so one-more is enabled as a plain retry and the purchase flag is
			// cleared; with vm 3 the flag stays as set above.
			if (m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseAllSC || m_useTrainerType == (int)TrainingCampSceneManager.UseTrainerType.UseSC)
			{
				// ツクールタマ保持してるか？
				if (m_trainerNum + MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm >= m_needSC)
				{
					// 保持してるのであればボタンを普通の表現に書き換え
					m_oneMoreButton.Enabled = true;

					// ツクールタマ購入かもう一度さそうかではもう一度さそうを優先させる
					proceedBuyTsukutama = false;
				}
			}
		}

		/// <summary>
		/// 次へボタンを押したときのコールバック処理
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickNextButton(System.Object sender, System.Object args)
		{
			// 戻り値としてwindowの状態と受け取ったデータを渡す.
			System.Object[] obj = new System.Object[]{m_getTrainingResultResponse, false};
			// The close result is the response and false; the one-more path closes with true in
			// the same slot.
			Close(obj);
		}

		/// <summary>
		/// もう一度ボタンを押したときのコールバック処理
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnClickOneMoreButton(System.Object sender, System.Object args)
		{
			// Runs on ApplicationCore's coroutine runner so the coroutine can wait frame by frame
			// for dialog and shop callbacks.
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoPlayTrainingOnemore());
		}

		/// <summary>
		/// Shows the over-max warning when either the fielder or the pitcher flag is positive,
		/// whatever trainerType is, and passes true to action only for the left (start) button.
		/// With no overflow it passes true at once, and a null action is skipped on both paths.
		/// </summary>
		private void ExecuteActionWithConfirmDialog(System.Action<bool> action)
		{
			if (m_getTrainingResultResponse.fielderExpReachMax > 0 || m_getTrainingResultResponse.pitcherExpReachMax > 0)
			{
				// 枚数があふれた能力があるとき
				string title = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_HEAD);
				string message = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_TEXT);
				string btn_left = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_TRAINING);
				string btn_right = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_BACK);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton(title, message, btn_left, btn_right
						, btn =>
						{
							if (action != null)
							{
								action.Invoke(btn == SystemDialogManager.Button.Left);
							}
						}, false, false);
			}
			else
			{
				// 枚数が溢れた能力がないとき
				if (action != null)
				{
					action.Invoke(true);
				}
			}
		}

		/// <summary>
		/// 追加トレーニングを開始する
		/// </summary>
		/// <returns>The train one more.</returns>
		IEnumerator CoPlayTrainingOnemore()
		{
			//パラメーターが規定値以上に上がる選手がいるときは確認画面を出す
			bool isExpReachMax = ((m_getTrainingResultResponse.trainerType == 0 && m_getTrainingResultResponse.fielderExpReachMax > 0)
									|| (m_getTrainingResultResponse.trainerType == 1 && m_getTrainingResultResponse.pitcherExpReachMax > 0));
			
			// Only the overflow flag matching trainerType counts (0 fielder, 1 pitcher); any other
			// trainerType never warns.
			if (isExpReachMax)
			{				
				bool cancel = false;
				bool busy = true;

				string title = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_HEAD);
				string message = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_TEXT);
				string btn_left = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_TRAINING);
				string btn_right = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_BACK);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton(title, message, btn_left, btn_right
								, btn =>
						{
							cancel = (btn == SystemDialogManager.Button.Right);
							busy = false;
						}, false, false);
				
				// busy is cleared only by the dialog callback, and the loop yields one frame at a
				// time until then; the right (back) button ends the coroutine and leaves the
				// window open.
				while (busy)
					yield return null;
				if (cancel)
					yield break; // 戻るが選ばれた
			}

			if (this.proceedBuyTsukutama)
			{
				// The held amount is captured before the shop opens so that a purchase can be
				// detected afterwards by comparing.
				int current_vm = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;

				bool cancel = false;
				bool busy = true;

				TrainingCampSceneManager scene = ParentScene as TrainingCampSceneManager;
				// Without the training scene or its top window, the whole one-more action is
				// dropped and the window stays open.
				if (scene == null)
				{
					yield break;
				}
				TrainingCampTopWindow window = scene.GetWindow(TrainingCampSceneManager.WindowType.Top) as TrainingCampTopWindow;
				if (window == null)
				{
					yield break;
				}
				// 購入へボタンが提示された、ツクールタマ補充シーンへ遷移してシーン終了。必要ツクールボールを確認メッセージに挿傷
				int requiredCurrency = m_needSC;
				int currentCurrency = current_vm;

				string title = GetText(TextId.EVENT_TRAINING_IMMEDEIATELY_INVITE_HEAD);
				// EventRequirementCurrency receives m_needSC and EventTrainingCost receives the
				// amount held before the purchase.
				Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>()
				{
					{ TextWildCard.EventRequirementCurrency, requiredCurrency.ToString() },
					{ TextWildCard.EventTrainingCost, currentCurrency.ToString() },
				};
				string message = GetText(TextId.EVENT_TRAINING_IMMEDEIATELY_INVITE_TEXT, wc, false);
				string btn_left = GetText(TextId.EVENT_TRAINING_IMMEDEIATELY_INVITE_BUY_TSUKUBALL);
				string btn_right = GetText(TextId.COMM_CANCEL);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, btn_left, btn_right
								, btn =>
						{
							cancel = (btn == SystemDialogManager.Button.Right);
							busy = false;
						}, false, false);

				while (busy)
					yield return null;
				if (cancel)
					yield break; // やめる

				cancel = false;
				busy = true;
				MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((success) =>
					{
						// A shop callback with false counts as a cancel, and the coroutine ends
						// below without closing.
						cancel = !success;
						busy = false;
					});
				while (busy)
					yield return null;
				if (cancel)
					yield break; // 購入しないのでキャンセル

				// Even after a successful shop close, an unchanged amount ends here: 3 before and
				// 3 after stops, while 3 before and 13 after goes on to close.
				if (current_vm == MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm)
				{
					yield break; // 購入してないのでキャンセル
				}
			}

			// 戻り値としてwindowの状態と受け取ったデータを渡す.
			System.Object[] obj = new object[] { this.m_getTrainingResultResponse, true };
			// Both the plain path and the completed purchase path reach this close with the
			// response and true.
			Close(obj);
		}

	}
}
