/*
 * Shows the result of one GvG event game and then lets the player close it, go next, or open a
 * reward detail window. Open takes the start-game response from its argument and starts a
 * coroutine. The coroutine fetches the bonus gauge, team score and guild score in one batched
 * request and stops on any error status. Setup then fills every label from two sources: values
 * cached in the top window (the state before this game) and the freshly fetched responses (the
 * state after). It disables the buttons, starts the sounds and finally opens the window. When the
 * window opens, the gauge animates from the cached value to the new one, and the buttons come back
 * when that animation ends or the player taps to skip it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.Skill;

namespace Zentenix
{
	/// <summary>
	/// イベント用ゲームリザルトウィンドウ
	/// </summary>
    public class EventAllStarsGameResultWindow : AppUIWindow
    {
        // ボタンパーツ
        AppUIButton m_nextButton = null;
        /// <summary>
        /// Close and Next both end the window and differ only in the CloseStatus they pass to
        /// Close.
        /// </summary>
        AppUIButton m_closeButton = null;
        /// <summary>
        /// Opens the RewardDetail window of the same scene and passes it the start-game response;
        /// this result window is not closed by that.
        /// </summary>
        AppUIButton m_detailButton = null;

        // ラベルパーツ
        AppUILabel m_resultYpLabel = null;
        /// <summary>
        /// Caption showing the multiplication text followed by gpBonusRate; its parent object is
        /// hidden when that rate is 1.0 or less.
        /// </summary>
        AppUILabel m_resultYpRateLabel = null;
        AppUILabel m_kyotoPointLabel = null;
        /// <summary>
        /// The preview labels show ranks cached in the top window before this game, and the after
        /// labels show the ranks just fetched in CoGetInformation.
        /// </summary>
        AppUILabel m_previewTeamRankLabel = null;
        AppUILabel m_afterTeamRankLabel = null;
        AppUILabel m_previewGuildRankLabel = null;
        AppUILabel m_afterGuildRankLabel = null;
        /// <summary>
        /// Holds the win, lose and draw counts of the game, filled through the
        /// EVENT_GVG_RESULT_MATCH_NUM text.
        /// </summary>
        AppUILabel m_resultLabel = null;
		/// <summary>
		/// Written only by SetBonusTimeInfo, with the remaining bonus time put into the active-time
		/// text.
		/// </summary>
		UILabel m_bonusTimeLabel = null;
        /// <summary>
        /// Setup writes the bonus rate into this label; SetBonusTimeInfo shows or hides it together
        /// with the bonus time object.
        /// </summary>
        UILabel m_bonusTimeRateLabel = null;

		// 進捗ゲージ
		AppUIGaugeController m_gaugeController = null;

		// チームロゴ
		UITexture m_teamLogoTexture = null;

        // LOSEパターン画像
        UISprite m_condition1Sprite = null;
        /// <summary>
        /// Sprites for the team condition before and after the game; they are shown only on a loss
        /// whose condition changed.
        /// </summary>
        UISprite m_condition2Sprite = null;

        /// <summary>
        /// Parent of both condition sprites, toggled as a whole in Setup.
        /// </summary>
        GameObject m_conditionRoot = null;
        GameObject m_bonusTimeGameObject = null;
        GameObject m_winGameObject = null;
        GameObject m_loseGameObject = null;
        GameObject m_winRewardGameObject = null;
        /// <summary>
        /// Root of the boost reward slots; Setup shows it only when at least one item goes to the
        /// boost panel.
        /// </summary>
        GameObject m_boostRewardGameObject = null;
        GameObject m_resultYpRateGameObject = null;

		TimeSpan m_bonusTimeTimeSpan;
		/// <summary>
		/// Added as a component in InitializeUI; SetBonusTimeInfo does nothing at all while this is
		/// missing.
		/// </summary>
		CountDownTimer m_bonusTimeTimer = null;

        /// <summary>
        /// 演出用スキル素材リスト（通常リザルト）
        /// </summary>
        public class Reward
        {
            /// <summary>
            /// One display slot for a reward item; Setup shows either the material sprite or the
            /// skill sprite in a slot, never both.
            /// </summary>
            public UISprite m_skillMaterial = null;
            public UISprite m_skillMaterialLevel = null;
            public UISprite m_skill = null;
            public UISprite m_skillLevel = null;
            /// <summary>
            /// Decoration shown behind a filled slot; Setup hides it on reset and shows it whenever
            /// the slot gets an item.
            /// </summary>
            public GameObject m_ballObject = null;
            /// <summary>
            /// Holds the count caption; it stays hidden for an item count of one.
            /// </summary>
            public GameObject m_countGameObject = null;
            public UILabel m_countLabel = null;
        }

        // スキル素材リストのリスト
        List<Reward> m_winRewardList = null;
        /// <summary>
        /// Boost slots, built the same way as the win slots but under Boost_Reward.
        /// </summary>
        List<Reward> m_boostRewardList = null;

        // GvGゲーム開始API
        Zentenix.ProtocolService.StartGvgGame.Response m_startGvgGameResponse = null;
        // GvGボーナスタイム進捗状況API
        Zentenix.ProtocolService.GetGvgBonusTimeGauge.Response m_getGvgBonusTimeGaugeResponse = null;
        // GvG集計済みチームスコアAPI
        Zentenix.ProtocolService.GetGvgTeamScore.Response m_getGvgTeamScoreResponse = null;
        // GvG集計後ギルドランキングAPI
        Zentenix.ProtocolService.GetGvgGuildScore.Response m_getGvgGuildScoreResponse = null;

        /// <summary>
        /// 閉じるステータス
        /// </summary>
        public enum CloseStatus
        {
            /// <summary>
            /// Close and Score share the underlying value 0, so a caller cannot tell them apart;
            /// Next is 1.
            /// </summary>
            Close,
            Next,
            Score = Close,	// 閉じた後はトップで試合ごとのスコアを見られる
        };

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EventAllStarsGameResultWindow( AppUIControl parent, GameObject go )
			: base( parent, go, AppUIWindow.Type.None, true, true )
		{
            // All part lookups and event hookups happen once here, in the constructor, so later
            // calls to Open reuse the same parts and lists.
            InitializeUI();
		}

        /// <summary>
        /// 解放
        /// </summary>
        public override void Dispose()
        {
			// The gauge controller is disposed and cleared before the base class releases the
			// window.
			if( m_gaugeController != null )
			{
				m_gaugeController.Dispose();
				// Clearing the field makes a second Dispose skip the gauge.
				m_gaugeController = null;
			}
            // The base class is released last, after the gauge it hosts is gone.
            base.Dispose();
        }

		/// <summary>
		/// ボーナスタイム情報の更新
		/// </summary>
		public void SetBonusTimeInfo( TimeSpan recoveryRemain )
		{
			// ボーナスタイムタイマーを稼働している場合は残り時間を更新
			if( m_bonusTimeTimer )
			{
				TimeSpan bonusTimeSpan = m_bonusTimeTimer.GetTimeSpan();

				// A negative remaining time means the bonus period has ended, so the time and rate
				// displays are hidden.
				if( recoveryRemain.TotalSeconds >= 0 )
				{
					// ボーナスタイム中
					if( m_bonusTimeLabel != null )
					{
						// Formats the remaining time and substitutes it for the Remain wildcard in
						// the active-time text.
						string remainString = TimeUtility.TimeSpanToStr( recoveryRemain, false, false, false );
						Dictionary<TextWildCard,string> tokenDic = new Dictionary<TextWildCard,string>()
						{
							{ TextWildCard.Remain, remainString }
						};
						m_bonusTimeLabel.text = GetText( TextId.EVENT_GVG_BONUS_ACTIVE_TIME, tokenDic );
					}

					m_bonusTimeGameObject.SetActive( true );
					// The rate label Setup filled becomes visible only here, while a non-negative
					// remaining time is passed.
					m_bonusTimeRateLabel.gameObject.SetActive( true );
				}
				else
				{
					// ボーナスタイム中ではなくなったら非表示
					m_bonusTimeGameObject.SetActive( false );
					m_bonusTimeRateLabel.gameObject.SetActive( false );
				}
			}
		}

        /// <summary>
        /// UI項目の初期化
        /// </summary>
        public void InitializeUI()
        {
            // Reused as a scratch holder for each path lookup below.
            GameObject obj = null;

			// チームロゴ
			obj = GetGameObjectFromPath( "Panel_Game_Result/Result/Team_Logo" );
			if( obj != null )
			{
				// Setup hands this texture to the team logo manager along with the opponent's
				// logo.
				m_teamLogoTexture = obj.GetComponent<UITexture>();
			}

            // ボーナスタイム進捗ゲージ取得
			obj = GetGameObjectFromPath( "Panel_Game_Result/Bonus/Bonus_Gauge/Progress Bar" );
			if( obj != null )
			{
				// The gauge's finish event is what re-enables the buttons, so without this object
				// the window would never become closable.
				m_gaugeController = new AppUIGaugeController( obj, true );	// ゲージの動的制御のためにゲージコントローラを利用
				m_gaugeController.onAnimationFinished += OnGaugeAnimationFinished;
			}


            // ボーナスタイムは基本的に毎回表示
            m_bonusTimeGameObject = GetGameObjectFromPath( "Panel_Game_Result/Bonus/Bonus_Time" );
            // Starts visible; only SetBonusTimeInfo hides it again, when it gets a negative
            // remaining time. The path must exist, since the result is used without a check.
            m_bonusTimeGameObject.SetActive( true );

            // ボーナスタイム残り時間ラベル取得
			obj = GetGameObjectFromPath( "Panel_Game_Result/Bonus/Bonus_Time/Label" );
			if( obj != null )
			{
				m_bonusTimeLabel = obj.GetComponent<UILabel>();
				// The timer is added only when the label component exists, so SetBonusTimeInfo's
				// timer check also guards the label-based branch.
				if( m_bonusTimeLabel != null )
				{
					// The countdown timer is attached to the label's own object, so it lives and
					// dies with that label.
					m_bonusTimeTimer = m_bonusTimeLabel.gameObject.AddComponent<CountDownTimer>();
				}
			}

            // ボーナスタイム倍率ラベル取得
            obj = GetGameObjectFromPath( "Panel_Game_Result/Bonus/Bonus_Gauge/Label" );
            if( obj != null )
            {
                // Shared by the normal rate text from Setup and the bonus visibility toggling in
                // SetBonusTimeInfo.
                m_bonusTimeRateLabel = obj.GetComponent<UILabel>();
			}


            // YP数ラベル取得
            m_resultYpLabel = GetLabel( "Panel_Game_Result/Result/Game_Result/Label_YP" );

            // YP倍率ラベル取得
            m_resultYpRateLabel = GetLabel( "Panel_Game_Result/Result/Game_Result/Count_YP/Label_Caption" );
            // Parent of the YP rate caption; Setup hides it as a whole rather than blanking the
            // text.
            m_resultYpRateGameObject = GetGameObjectFromPath( "Panel_Game_Result/Result/Game_Result/Count_YP" );

            // チーム順位ラベル取得
            m_previewTeamRankLabel = GetLabel( "Panel_Game_Result/Ranking/Ranking_Personal/Label_Ranking_Personal_Before" );
            // Paired with the preview label above to show the team rank before and after this
            // game.
            m_afterTeamRankLabel = GetLabel( "Panel_Game_Result/Ranking/Ranking_Personal/Label_Ranking_Personal_After" );

            // ギルド順位ラベル取得
            m_previewGuildRankLabel = GetLabel( "Panel_Game_Result/Ranking/Ranking_Guild/Label_Ranking_Guild_Before" );
            // Guild counterpart of the team rank pair, filled the same way in Setup.
            m_afterGuildRankLabel = GetLabel( "Panel_Game_Result/Ranking/Ranking_Guild/Label_Ranking_Guild_After" );

            // 勝敗試合数取得
            m_resultLabel = GetLabel( "Panel_Game_Result/Result/Game_Result/Label_Result" );

            // 勝利画像ゲームオブジェクト取得
            m_winGameObject = GetGameObjectFromPath( "Panel_Game_Result/Result/Result_Win" );
            // 敗北画像ゲームオブジェクト取得
            m_loseGameObject = GetGameObjectFromPath( "Panel_Game_Result/Result/Result_Lose" );

            // 条件ゲームオブジェクト取得
            m_conditionRoot = GetGameObjectFromPath( "Panel_Game_Result/Result/Result_Lose/Text" );
            obj = GetGameObjectFromPath( "Panel_Game_Result/Result/Result_Lose/Text/Condition_Before" );
            if( obj != null )
            {
                m_condition1Sprite = obj.GetComponent<UISprite>();
            }
            obj = GetGameObjectFromPath( "Panel_Game_Result/Result/Result_Lose/Text/Condition_After" );
            if( obj != null )
            {
                m_condition2Sprite = obj.GetComponent<UISprite>();
            }

            // 通常報酬ルートを取得
            m_winRewardGameObject = GetGameObjectFromPath( "Panel_Game_Result/Result/Reward_Skill/Win_Reward" );
            // Slots are collected in Reward_1 to Reward_3 order, and that order becomes the index
            // Setup uses for items.
            m_winRewardList = new List<Reward>();
            // Up to three slots per reward group; a missing Reward_n child is skipped, leaving
            // fewer slots than Setup may index into.
            for( int i = 1; i <= 3; ++i )
            {
                obj = m_winRewardGameObject.FindChildPath( "Reward_" + i );
                if( obj != null )
                {
                    Reward reward = new Reward();

                    GameObject rewardObj = null;
                    // Skill_Material and Skill are both looked up so one slot can show either kind
                    // of item; each Lv child is optional here.
                    rewardObj = obj.FindChildPath( "Skill_Material" );
                    if( rewardObj != null )
                    {
                        reward.m_skillMaterial = rewardObj.GetComponent<UISprite>();
                        GameObject tempObj = rewardObj.FindChildPath( "Lv" );
                        if( tempObj != null )
                        {
                            reward.m_skillMaterialLevel = tempObj.GetComponent<UISprite>();
                        }
                    }

                    rewardObj = obj.FindChildPath( "Skill" );
                    if( rewardObj != null )
                    {
                        reward.m_skill = rewardObj.GetComponent<UISprite>();
                        GameObject tempObj = rewardObj.FindChildPath( "Lv" );
                        if( tempObj != null )
                        {
                            reward.m_skillLevel = tempObj.GetComponent<UISprite>();
                        }
                    }

                    rewardObj = obj.FindChildPath( "Ball" );
                    // Stored even if the lookup returned null.
                    reward.m_ballObject = rewardObj;

                    rewardObj = obj.FindChildPath( "Count_Skill" );
                    reward.m_countGameObject = rewardObj;
                    // Count_Skill and its Label_Caption child must exist, since their results are
                    // used without a null check.
                    reward.m_countLabel = rewardObj.FindChildPath( "Label_Caption" ).GetComponent<UILabel>();

                    m_winRewardList.Add( reward );
                }
            }

            // ブーストルートを取得
            m_boostRewardGameObject = GetGameObjectFromPath( "Panel_Game_Result/Result/Reward_Skill/Boost_Reward" );
            m_boostRewardList = new List<Reward>();
            // Same three-slot layout and lookups as the win group, applied under Boost_Reward.
            for( int i = 1; i <= 3; ++i )
            {
                obj = m_boostRewardGameObject.FindChildPath( "Reward_" + i );
                if( obj != null )
                {
                    Reward reward = new Reward();

                    GameObject rewardObj = null;
                    rewardObj = obj.FindChildPath( "Skill_Material" );
                    if( rewardObj != null )
                    {
                        reward.m_skillMaterial = rewardObj.GetComponent<UISprite>();
                        GameObject tempObj = rewardObj.FindChildPath( "Lv" );
                        if( tempObj != null )
                        {
                            reward.m_skillMaterialLevel = tempObj.GetComponent<UISprite>();
                        }
                    }

                    rewardObj = obj.FindChildPath( "Skill" );
                    if( rewardObj != null )
                    {
                        reward.m_skill = rewardObj.GetComponent<UISprite>();
                        GameObject tempObj = rewardObj.FindChildPath( "Lv" );
                        if( tempObj != null )
                        {
                            reward.m_skillLevel = tempObj.GetComponent<UISprite>();
                        }
                    }

                    rewardObj = obj.FindChildPath( "Ball" );
                    reward.m_ballObject = rewardObj;

                    rewardObj = obj.FindChildPath( "Count_Skill" );
                    reward.m_countGameObject = rewardObj;
                    // Like the win group, this requires Count_Skill and its Label_Caption child to
                    // be present.
                    reward.m_countLabel = rewardObj.FindChildPath( "Label_Caption" ).GetComponent<UILabel>();

                    m_boostRewardList.Add( reward );
                }
            }

            // 京都ポイントを付与したラベル取得
            m_kyotoPointLabel = GetLabel( "Panel_Game_Result/Kyouto_Point/Label_Pt" );

            // ボタン取得
            m_closeButton = GetButton( "Panel_Game_Result/Button/Button_Close" );
            if( m_closeButton != null )
            {
                // Each button is hooked only if it was found; Setup and the gauge callback later
                // set Enabled on all three without checks.
                m_closeButton.onClick += OnClickCloseButton;
            }
            m_nextButton = GetButton( "Panel_Game_Result/Button/Button_Next" );
            if( m_nextButton != null )
            {
                m_nextButton.onClick += OnClickNextButton;
            }
            m_detailButton = GetButton( "Panel_Game_Result/Button/Button_Detail" );
            if( m_detailButton != null )
            {
                m_detailButton.onClick += OnClickDetailButton;
            }

            // 開くイベントのコールバックを登録
            onOpen += OnOpened;

            // ウィンドウ画面をタッチしたらコールバック
            onClickWindow += OnClickWindow;
        }

        /// <summary>
        /// ウィンドウを開く
        /// </summary>
        public override void Open( object args )
        {
            // The start-game response comes only through args, as it has no cache in the top
            // window; anything else leaves it null.
            m_startGvgGameResponse = args as Zentenix.ProtocolService.StartGvgGame.Response;

            // Open returns at once; the window becomes visible only when the coroutine reaches
            // Setup, which calls base.Open.
            ApplicationCore.Instance.StartCoroutine( CoGetInformation() );
        }

        /// <summary>
        /// 情報収集コルーチン
        /// </summary>
        IEnumerator CoGetInformation()
        {
            // The top window provides the event id used by all three requests.
            EventAllStarsSceneManager scene = ParentScene as EventAllStarsSceneManager;
            EventAllStarsTopWindow topWindow = scene.GetWindow( EventAllStarsSceneManager.WindowType.Top ) as EventAllStarsTopWindow;
            Zentenix.ProtocolService.GetGvgEventInfo.Response eventInfo = topWindow.GetEventInfo();

            // All three services share this list, which is also where their responses are read
            // back after the batch.
            ProtocolServiceList list = new ProtocolServiceList();
            Zentenix.ProtocolService.GetGvgBonusTimeGauge getGvgBonusTimeGaugeService = new Zentenix.ProtocolService.GetGvgBonusTimeGauge();
            getGvgBonusTimeGaugeService.request.eventId = eventInfo.eventId;
            list.Add( getGvgBonusTimeGaugeService );
            Zentenix.ProtocolService.GetGvgTeamScore getGvgTeamScoreService = new Zentenix.ProtocolService.GetGvgTeamScore();
            getGvgTeamScoreService.request.eventId = eventInfo.eventId;
            list.Add( getGvgTeamScoreService );
            Zentenix.ProtocolService.GetGvgGuildScore getGvgGuildScoreService = new Zentenix.ProtocolService.GetGvgGuildScore();
            getGvgGuildScoreService.request.eventId = eventInfo.eventId;
            list.Add( getGvgGuildScoreService );
            // The three requests go out together as one multi-call; a failed batch stops here,
            // leaving the window unopened because Setup and base.Open are never reached.
            Zentenix.ProtocolService.ExecMultiApi multiApi = ProtocolManager.RequestMulti( list, false );
            // Suspends the coroutine until the batch finishes or fails.
            yield return ApplicationCore.Instance.WaitTask( multiApi );

            if( multiApi.isSuccess == false )
            {
                yield break;
            }

            // Each response with a non-zero status shows an error dialog whose button leaves the
            // event scene; a missing response is skipped without error, but Setup later reads its
            // rank and would then fail.
            m_getGvgTeamScoreResponse = list.GetServiceResponse<Zentenix.ProtocolService.GetGvgTeamScore>() as Zentenix.ProtocolService.GetGvgTeamScore.Response;
            if( m_getGvgTeamScoreResponse != null )
            {
                if( m_getGvgTeamScoreResponse.status != 0 )
                {
                    // The status is cast to the error code type for the dialog; pressing its
                    // button leaves the whole event scene.
                    SystemDialogManager.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode)m_getGvgTeamScoreResponse.status, ( button ) =>
                    {
                        if( scene != null )
                        {
                            scene.CloseEventAllStars();
                        }
                    }, false );
                    // Stopping here means later responses are not checked, so at most one error
                    // dialog appears.
                    yield break;
                }
            }

            m_getGvgGuildScoreResponse = list.GetServiceResponse<Zentenix.ProtocolService.GetGvgGuildScore>() as Zentenix.ProtocolService.GetGvgGuildScore.Response;
            if( m_getGvgGuildScoreResponse != null )
            {
                if( m_getGvgGuildScoreResponse.status != 0 )
                {
                    SystemDialogManager.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode)m_getGvgGuildScoreResponse.status, ( button ) =>
                    {
                        if( scene != null )
                        {
                            scene.CloseEventAllStars();
                        }
                    }, false );
                    // Same handling as the team score: a dialog that leaves the scene, and no
                    // Setup.
                    yield break;
                }
            }

			// Checked last, so a team or guild score error is reported before a bonus gauge error
			// when several fail.
			m_getGvgBonusTimeGaugeResponse = list.GetServiceResponse<Zentenix.ProtocolService.GetGvgBonusTimeGauge>() as Zentenix.ProtocolService.GetGvgBonusTimeGauge.Response;
			if( m_getGvgBonusTimeGaugeResponse != null )
			{
				if( m_getGvgBonusTimeGaugeResponse.status != 0 )
				{
					SystemDialogManager.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode)m_getGvgBonusTimeGaugeResponse.status, ( button ) =>
					{
						if( scene != null )
						{
							scene.CloseEventAllStars();
						}
					}, false );
					// A bonus gauge error also ends the coroutine before Setup.
					yield break;
				}
			}

            // Setup runs only when all three responses passed their status checks, because the
            // after-rank labels and the gauge animation read these fields.
            Setup();
        }

        /// <summary>
        /// セットアップ処理
        /// </summary>
        private void Setup()
        {
            // The scene and top window are looked up again because Setup runs in a separate step
            // from the coroutine.
            EventAllStarsSceneManager scene = ParentScene as EventAllStarsSceneManager;
            EventAllStarsTopWindow topWindow = scene.GetWindow( EventAllStarsSceneManager.WindowType.Top ) as EventAllStarsTopWindow;

            // プレビュー向け上部メニューから情報取得を行う。
            // GvGゲーム開始APIのみキャッシュを持たないので、ゲーム開始APIはwindowのargsに直接持たせている（パイプライン処理で直接指定しているので）
            Zentenix.ProtocolService.Param.OpponentGuildMemberInfo opponentGuildMemberInfo = topWindow.GetOpponentGuildMemberInfo();
            Zentenix.ProtocolService.GetGvgBonusTimeInfo.Response getGvgBonusTimeInfoResponse = topWindow.GetBonusTimeInfo();
            // This cached gauge is the starting value; OnOpened later plays the gauge to the fresh
            // value from CoGetInformation, so the bar visibly grows by this game's gain.
            Zentenix.ProtocolService.GetGvgBonusTimeGauge.Response getGvgBonusTimeGaugeResponse = topWindow.GetBonusTimeGauge();
            Zentenix.ProtocolService.GetGvgTeamScore.Response getGvgTeamScoreResponse = topWindow.GetTeamScore();
            // The team and guild scores read here are the before values for the preview rank
            // labels.
            Zentenix.ProtocolService.GetGvgGuildScore.Response getGvgGuildScoreResponse = topWindow.GetGuildScore();

			// タッチ操作有効化
			m_enableWindowClick = true;

			// チームロゴセット
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( m_teamLogoTexture, opponentGuildMemberInfo.member.teamLogo, false );

			// ボーナスタイム進捗状況
			m_gaugeController.Set( getGvgBonusTimeGaugeResponse.gauge, getGvgBonusTimeGaugeResponse.gaugeMax );

			// ノーマル時ボーナス倍率ラベル
			{
				Dictionary<TextWildCard, string> tokenDic = new Dictionary<TextWildCard, string>()
				{
					{ TextWildCard.Rate, getGvgBonusTimeInfoResponse.rate.ToString() }
				};
				// The rate is written with its default ToString form into the Rate wildcard of the
				// bonus effect text.
				m_bonusTimeRateLabel.text = GetText( TextId.EVENT_GVG_BONUS_EFFECT, tokenDic );
			}

			// YP獲得数
			int finalTotalYp = (int)Math.Round( m_startGvgGameResponse.yp.baseYp * m_startGvgGameResponse.yp.boostTimeRate, 0 );
			// Math.Round with zero digits rounds a half to the nearest even number. For example,
			// baseYp 85 with boostTimeRate 1.5 gives 127.5 and shows 128, while 83 with 1.5 gives
			// 124.5 and shows 124.
			m_resultYpLabel.Text = finalTotalYp.ToString();
            // The caption uses gpBonusRate, a different field from the boostTimeRate applied to
            // the total above.
            m_resultYpRateLabel.Text = GetText( TextId.COMM_MULTIPLICATION ) + m_startGvgGameResponse.yp.gpBonusRate.ToString();

            // YP倍率が変化するかどうかチェック
            if( m_startGvgGameResponse.yp.gpBonusRate <= 1.0d )
            {
                // A rate of exactly 1.0 hides the caption; 1.2, for example, shows the
                // multiplication text followed by 1.2.
                m_resultYpRateGameObject.SetActive( false );
            }
            else
            {
                m_resultYpRateGameObject.SetActive( true );
            }

            // A tie in wins and losses counts as a loss here, so equal counts show the lose image
            // and may show the condition change.
            if( m_startGvgGameResponse.winNum > m_startGvgGameResponse.loseNum )
            {
                m_winGameObject.SetActive( true );
                m_loseGameObject.SetActive( false );
            }
            else
            {
                m_winGameObject.SetActive( false );
                // The lose branch is also used for a tie, and only this branch touches the
                // condition sprites.
                m_loseGameObject.SetActive( true );

                // 一行コメントが変わるかどうかチェック
                if( scene.IsConditionChange( (Define.CommonDefine.TeamCondition)m_startGvgGameResponse.beforeCondition, (Define.CommonDefine.TeamCondition)m_startGvgGameResponse.afterCondition ) )
                {
                    // Both sprite names come from the scene's mapping of the before and after
                    // condition values.
                    m_conditionRoot.SetActive( true );
                    m_condition1Sprite.spriteName = scene.GetConditionSpriteName( (Define.CommonDefine.TeamCondition)m_startGvgGameResponse.beforeCondition );
                    m_condition2Sprite.spriteName = scene.GetConditionSpriteName( (Define.CommonDefine.TeamCondition)m_startGvgGameResponse.afterCondition );
                }
                else
                {
                    // The condition root is hidden when the condition stays the same, so no
                    // before/after pair is left from an earlier opening.
                    m_conditionRoot.SetActive( false );
                }
            }

            // 勝利数
            Dictionary<TextWildCard, string> tokenWinDic = new Dictionary<TextWildCard, string>()
            {
                { TextWildCard.NumWinMatch, m_startGvgGameResponse.winNum.ToString() },
                { TextWildCard.NumLoseMatch, m_startGvgGameResponse.loseNum.ToString() },
                { TextWildCard.NumDrawMatch, m_startGvgGameResponse.drawNum.ToString() }
            };
            // Draw count is shown too, although it plays no part in choosing win or lose.
            m_resultLabel.Text = GetText( TextId.EVENT_GVG_RESULT_MATCH_NUM, tokenWinDic );

            // Every slot is reset before filling, so nothing from a previous opening of this
            // window stays visible.
            m_winRewardGameObject.SetActive( false );
            foreach( Reward reward in m_winRewardList )
            {
                // This requires every slot to have found its Skill_Material, Skill, Ball and
                // Count_Skill parts in InitializeUI.
                reward.m_skillMaterial.gameObject.SetActive( false );
                reward.m_skill.gameObject.SetActive( false );
                reward.m_ballObject.SetActive( false );
                reward.m_countGameObject.SetActive( false );
            }

            // 勝利時

            int count = 0;
            // Type 1 items belong to the boost panel and are skipped here; the group's root is
            // shown only if at least one item remains.
            foreach( var item in m_startGvgGameResponse.skillMaterials )
            {
                if( item.type == 1 )
                {
                    continue;
                }

                m_winRewardGameObject.SetActive( true );

                // A material level spec is checked first and a skill info spec second. An item
                // matching neither still advances count, so its slot stays hidden: for example,
                // items material, unknown, skill fill slots 0 and 2 and leave slot 1 empty.
                SkillMaterialLevelSpec skillMaterialLevelSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialLevelSpec( item.itemId );
                if( skillMaterialLevelSpec != null )
                {
                    // Slots are indexed by the item's position among this type, so more than three
                    // such items would run past the three slots found at init.
                    Reward reward = m_winRewardList[count];
                    reward.m_skillMaterial.gameObject.SetActive( true );
                    reward.m_skill.gameObject.SetActive( false );

                    // Both branches build the sprite name with the SkillMaterial present type,
                    // whatever kind the item is.
                    ItemImageUtility.SetSprite( reward.m_skillMaterial, ApplicationModel.Instance.GetSpecialItemSpriteName( ScenePattern.EventAllStars, Define.CommonDefine.PresentType.SkillMaterial, item.itemId ), true );

                    SkillDefines.SetMaterialLevelIcon( reward.m_skillMaterialLevel, skillMaterialLevelSpec.Level );
                    reward.m_skillMaterialLevel.Update();

                    // A count of one shows no multiplier caption; larger counts show it as the
                    // multiplication sign plus the number.
                    if( item.itemNum > 1 )
                    {
                        reward.m_countGameObject.SetActive( true );
                        reward.m_countLabel.text = GetText( TextId.COMM_MULTIPLICATION ) + item.itemNum.ToString();
                    }
                    // The ball is shown for every filled slot, whether it holds a material or a
                    // skill.
                    reward.m_ballObject.SetActive( true );
                }
                else
                {
                    SkillInfoSpec skillInfoSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec( item.itemId );
                    if( skillInfoSpec != null )
                    {
                        // Same slot index as the material branch, so the two kinds share one run
                        // of slots.
                        Reward reward = m_winRewardList[count];
                        reward.m_skillMaterial.gameObject.SetActive( false );
                        reward.m_skill.gameObject.SetActive( true );

                        ItemImageUtility.SetSprite( reward.m_skill, ApplicationModel.Instance.GetSpecialItemSpriteName( ScenePattern.EventAllStars, Define.CommonDefine.PresentType.SkillMaterial, item.itemId ), true );

                        SkillDefines.SetMaterialLevelIcon( reward.m_skillLevel, skillInfoSpec.Level );
                        reward.m_skillLevel.Update();

                        if( item.itemNum > 1 )
                        {
                            reward.m_countGameObject.SetActive( true );
                            reward.m_countLabel.text = GetText( TextId.COMM_MULTIPLICATION ) + item.itemNum.ToString();
                        }
                        reward.m_ballObject.SetActive( true );
                    }
                }
                // Incremented for every non-skipped item, so slot order follows the order of items
                // in the response.
                count++;
            }

            // ブースト時
            int count2 = 0;
            // The boost group is reset and filled just like the win group, with its own counter.
            m_boostRewardGameObject.SetActive( false );
            foreach( Reward reward in m_boostRewardList )
            {
                reward.m_skillMaterial.gameObject.SetActive( false );
                reward.m_skill.gameObject.SetActive( false );
                reward.m_ballObject.SetActive( false );
                reward.m_countGameObject.SetActive( false );
            }

            foreach( var item in m_startGvgGameResponse.skillMaterials )
            {
                // Type 0 items are the normal win rewards handled above; only the rest go to the
                // boost panel.
                if( item.type == 0 )
                {
                    // Because win skips only type 1 and boost skips only type 0, an item with any
                    // other type value fills a slot in both panels.
                    continue;
                }

                // The boost root appears as soon as one item passes the filter, even if no spec is
                // found for it.
                m_boostRewardGameObject.SetActive( true );

                SkillMaterialLevelSpec skillMaterialLevelSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialLevelSpec( item.itemId );
                if( skillMaterialLevelSpec != null )
                {
                    // Boost slots follow the order of non-type-0 items; more than three would
                    // index past the list built at init.
                    Reward reward = m_boostRewardList[count2];
                    reward.m_skillMaterial.gameObject.SetActive( true );
                    reward.m_skill.gameObject.SetActive( false );

                    ItemImageUtility.SetSprite( reward.m_skillMaterial, ApplicationModel.Instance.GetSpecialItemSpriteName( ScenePattern.EventAllStars, Define.CommonDefine.PresentType.SkillMaterial, item.itemId ), true );

                    SkillDefines.SetMaterialLevelIcon( reward.m_skillMaterialLevel, skillMaterialLevelSpec.Level );
                    reward.m_skillMaterialLevel.Update();

                    if( item.itemNum > 1 )
                    {
                        reward.m_countGameObject.SetActive( true );
                        reward.m_countLabel.text = GetText( TextId.COMM_MULTIPLICATION ) + item.itemNum.ToString();
                    }
                    reward.m_ballObject.SetActive( true );
                }
                else
                {
                    SkillInfoSpec skillInfoSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec( item.itemId );
                    if( skillInfoSpec != null )
                    {
                        Reward reward = m_boostRewardList[count2];
                        reward.m_skillMaterial.gameObject.SetActive( false );
                        reward.m_skill.gameObject.SetActive( true );

                        ItemImageUtility.SetSprite( reward.m_skill, ApplicationModel.Instance.GetSpecialItemSpriteName( ScenePattern.EventAllStars, Define.CommonDefine.PresentType.SkillMaterial, item.itemId ), true );

                        SkillDefines.SetMaterialLevelIcon( reward.m_skillLevel, skillInfoSpec.Level );
                        reward.m_skillLevel.Update();

                        if( item.itemNum > 1 )
                        {
                            reward.m_countGameObject.SetActive( true );
                            reward.m_countLabel.text = GetText( TextId.COMM_MULTIPLICATION ) + item.itemNum.ToString();
                        }
                        reward.m_ballObject.SetActive( true );
                    }
                }
                // Counts every item that reached this point, whether or not a spec was found.
                count2++;
            }

            // ポイント数
            Dictionary<TextWildCard, string> tokenPointDic = new Dictionary<TextWildCard, string>()
            {
                { TextWildCard.Point, m_startGvgGameResponse.point.totalPoint.ToString() },
            };
            // totalPoint is written with its default ToString form into the Point wildcard.
            m_kyotoPointLabel.Text = GetText( TextId.EVENT_GVG_RESULT_TOTAL_POINT, tokenPointDic );

            // GvG集計済みチームスコアAPI
            // チーム順位
            m_previewTeamRankLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding( getGvgTeamScoreResponse.rank );
            // A cached rank of zero or below means the team was not yet ranked, so the before
            // label shows a hyphen instead.
            if( getGvgTeamScoreResponse.rank <= 0 )
            {
                // 0位、もしくはマイナスなら対象外
                m_previewTeamRankLabel.Text = GetText( TextId.COMM_HYPHEN );
            }
            // The after ranks use the freshly fetched responses and get no hyphen fallback.
            m_afterTeamRankLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding( m_getGvgTeamScoreResponse.rank );

            // ギルド順位
            m_previewGuildRankLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding( getGvgGuildScoreResponse.rank );
            // Guild preview uses the same rule as the team: a cached rank of zero or below shows a
            // hyphen.
            if( getGvgGuildScoreResponse.rank <= 0 )
            {
                // 0位、もしくはマイナスなら対象外
                m_previewGuildRankLabel.Text = GetText( TextId.COMM_HYPHEN );
            }
            // The fresh guild response feeds the after label, with no hyphen fallback.
            m_afterGuildRankLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding( m_getGvgGuildScoreResponse.rank );

            // 入力を受け付けない
            m_nextButton.Enabled = false;
            // The buttons stay disabled until OnGaugeAnimationFinished re-enables them.
            m_closeButton.Enabled = false;
            m_detailButton.Enabled = false;

            // The sound coroutine starts before the window opens and runs on the application-wide
            // runner.
            ApplicationCore.Instance.StartCoroutine( CoSoundControl() );

            // The window is opened only here, after all data is in place, so OnOpened always sees
            // filled responses.
            base.Open();
        }

        /// <summary>
        /// 音を鳴らす
        /// </summary>
        IEnumerator CoSoundControl()
        {
            // The first sound plays at once, whatever the result.
            SeHandler.Instance.Play( (int)Sound.AppSe.S_523 );

            // The reward sound follows the first by one second and plays only when any item was
            // granted; the last sound follows 0.1 seconds later regardless.
            yield return new WaitForSeconds( 1.0f );

            // With a null or empty item list, only the first and the last of the three sounds
            // play.
            if( m_startGvgGameResponse.skillMaterials != null && m_startGvgGameResponse.skillMaterials.Count > 0 )
            {
                SeHandler.Instance.Play( (int)Sound.AppSe.S_526 );
            }

            // The last sound plays about 1.1 seconds after the first.
            yield return new WaitForSeconds( 0.1f );

            SeHandler.Instance.Play( (int)Sound.AppSe.S_613 );
        }

        /// <summary>
        /// ウィンドウが開いた時のコールバック
        /// </summary>
        private void OnOpened( object sender, object args )
        {
            // YP更新（バトル終了時はApplicationModelの情報がまだ更新されていないので、ローカル情報とバトル報酬情報をプラスして計算する。）
            MonoBehaviourSingleton<CueManager>.Instance.Post( new TopBarCue( Cue.Category.Data, Zentenix.TopBarCue.Id.UpdateYP ).With( MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap + m_startGvgGameResponse.yp.totalYp ) );

			// アニメーション開始
			m_gaugeController.Play( m_getGvgBonusTimeGaugeResponse.gauge, 1.0f );
        }

        /// <summary>
        /// 押下可能になった時のコールバック
        /// </summary>
        private void OnGaugeAnimationFinished(System.Object sender, System.Object args)
        {
			// Once the gauge finishes, window taps are turned off so a later tap no longer
			// triggers the skip path.
			m_nextButton.Enabled = true;
			m_closeButton.Enabled = true;
			m_detailButton.Enabled = true;

			// タッチ操作無効化
			m_enableWindowClick = false;
        }

        /// <summary>
        /// ウィンドウをタッチした時
        /// </summary>
        private void OnClickWindow(object sender, object args)
        {
			// Skipping jumps both the open animation and the gauge to their end; the gauge is then
			// set straight to the new value and max so it matches the server even if the skip
			// stopped short.
			SkipOpen();
            m_gaugeController.Skip();

			// Set takes the gauge maximum as well, while the earlier Play call in OnOpened passes
			// only the target value.
			m_gaugeController.Set( m_getGvgBonusTimeGaugeResponse.gauge, m_getGvgBonusTimeGaugeResponse.gaugeMax );

			// タッチ操作無効化
			m_enableWindowClick = false;
        }

        /// <summary>
        /// コールバック - Nextボタン
        /// </summary>
        private void OnClickNextButton(System.Object sender, System.Object args)
        {
			// Closes with Next, the only status other than the shared Close/Score value.
			Close( CloseStatus.Next );
        }

        /// <summary>
        /// コールバック - Closeボタン
        /// </summary>
        private void OnClickCloseButton(System.Object sender, System.Object args)
        {
            // Closing with Close is the same value as Score.
            Close( CloseStatus.Close );
		}

        /// <summary>
        /// コールバック - 詳細ボタン
        /// </summary>
        private void OnClickDetailButton(System.Object sender, System.Object args)
        {
            // If the parent is not the event scene, the tap does nothing.
            EventAllStarsSceneManager scene = ParentScene as EventAllStarsSceneManager;
            if( scene == null )
            {
                return;
            }

            AppUIWindow window = scene.GetWindow( EventAllStarsSceneManager.WindowType.RewardDetail );
            if( window == null )
            {
                // If the scene has no reward detail window, the tap is also ignored without a
                // message.
                return;
            }

            // The detail window gets the same start-game response this window was opened with,
            // which holds the skill material list.
            window.Open( m_startGvgGameResponse );
        }
    }

}
