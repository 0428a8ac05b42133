/*
 * Finds the window's UI nodes by slash-separated paths and caches them in fields of this partial
 * class, so the top, select, event and score panels can later be updated without searching again.
 * Buttons get their click handlers as they are fetched, several time labels get a CountDownTimer
 * component added, and the score panel's game rows are gathered into ResultGame records. At the
 * end the sequence state is reset, OnOpen is hooked to onOpen, and CoLoadExtraAsset is started on
 * the ApplicationModel singleton. Each call adds components and subscribes handlers again, so
 * calling it twice would duplicate them.
 */
namespace Zentenix
{
    using UnityEngine;
    using System.Collections.Generic;

    /// <summary>
    /// イベント：オールスター攻防のTop画面.
    /// </summary>
    public partial class EventAllStarsTopWindow : AppUIWindow
    {
        /// <summary>
        /// UI初期化.
        /// </summary>
        public void InitializeUI()
        {
            //デバッグ用コントロールは最初非表示状態
            GameObject obj = GetGameObjectFromPath("Control");

            // obj is reused as a scratch variable for nearly every later lookup in this method.
            // The null check lets a hierarchy without a Control node still initialize.
            if(obj != null)
            {
                //通常はfalseにしたまま
                obj.SetActive(false);
            }

            //----------------------------------
            {
                // All twelve of these buttons sit under the Control node that was just
                // deactivated, so they start invisible. They are only stored here, and no onClick
                // is wired to them in this method.
                m_openTopTweenController		= GetButton ("Control/Button_Top_Open");
                m_closeTopTweenController		= GetButton ("Control/Button_Top_Close");
                m_openVsTweenContoller			= GetButton ("Control/Button_VS_Open");
                m_closeVsTweenController		= GetButton ("Control/Button_VS_Close");
                m_upVsTweenContoller			= GetButton ("Control/Button_Slide_1");
                m_downVsTweenController			= GetButton ("Control/Button_Slide_2");
                m_openGameListTweenContoller	= GetButton ("Control/Button_List_Open");
                m_closeGameListTweenController	= GetButton ("Control/Button_List_Close");
                m_openResultTweenContoller		= GetButton ("Control/Button_Score_Open");
                m_closeResultTweenController	= GetButton ("Control/Button_Score_Close");
                m_otherGameEffectTweenContoller	= GetButton ("Control/Button_Game_Event");
                m_collectiveGameTweenController	= GetButton ("Control/Button_7GameResult");

                // Cost_Over, Totaling and End are children of Battle_Off, so in Unity they can
                // only appear while Battle_Off itself is active. Battle_On is a sibling of
                // Battle_Off.
                m_eventOnObject			= GetGameObjectFromPath ("Panel_Battle/Panel_Battle_Top/Battle_On");
                m_eventOffObject		= GetGameObjectFromPath ("Panel_Battle/Panel_Battle_Top/Battle_Off");
                m_eventOffCostOverObject= GetGameObjectFromPath ("Panel_Battle/Panel_Battle_Top/Battle_Off/Cost_Over");
                m_eventOffTotalingObject= GetGameObjectFromPath ("Panel_Battle/Panel_Battle_Top/Battle_Off/Totaling");
                m_eventOffEndObject		= GetGameObjectFromPath ("Panel_Battle/Panel_Battle_Top/Battle_Off/End");

                // The shop and quest banners are children of the shop and quest buttons fetched
                // further down, so deactivating either button also hides its banner. The reward
                // banner sits directly under Banner.
                m_shopBannerObject		= GetGameObjectFromPath("Panel_Battle/Panel_Battle_Top/Banner/Button_Shop/Banner_Shop");
                m_questBannerObject		= GetGameObjectFromPath("Panel_Battle/Panel_Battle_Top/Banner/Button_Quest/Banner_Quest");
                m_rewardBannerObject	= GetGameObjectFromPath("Panel_Battle/Panel_Battle_Top/Banner/Banner_Reward");

                // From here on, each button is fetched and its onClick handler is subscribed at
                // once. The result is used without a null check, so each of these paths must exist
                // in the hierarchy or initialization stops with a NullReferenceException.
                m_eventDetail           = GetButton    ("Panel_Battle/Panel_Battle_Top/Header/Button_EventDetail");
                m_eventDetail.onClick += new AppUIEventHandler(OnClickEventDetail);

                m_goToGameButton        = GetButton    ("Panel_Battle/Panel_Battle_Top/Battle_On/Button_Battle");
                m_goToGameButton.onClick += new AppUIEventHandler(OnClickGoToGame);
               
                // There are two Footer/Button_Back buttons. This one, in the select panel, calls
                // OnClickGoToTop; the one in the top panel calls OnClickGoToMain. Only the panel
                // prefix tells them apart.
                m_goToTopButton         = GetButton    ("Panel_Battle/Panel_Battle_Select/Footer/Button_Back");
                m_goToTopButton.onClick += new AppUIEventHandler(OnClickGoToTop);
                
                m_goToMainButton        = GetButton    ("Panel_Battle/Panel_Battle_Top/Footer/Button_Back");
                m_goToMainButton.onClick += new AppUIEventHandler(OnClickGoToMain);
                
                m_goToShopButton        = GetButton    ("Panel_Battle/Panel_Battle_Top/Banner/Button_Shop");
                m_goToShopButton.onClick += new AppUIEventHandler(OnClickGotoShop);

                m_gameBBSButton         = GetButton    ("Panel_Battle/Panel_Battle_Select/Aurora_Vision/Button_BBS");
                m_gameBBSButton.onClick += new AppUIEventHandler(OnClickBBS);
                                
                m_gameLogButton         = GetButton    ("Panel_Battle/Panel_Battle_Select/Aurora_Vision/Button_Log");
                m_gameLogButton.onClick += new AppUIEventHandler(OnClickLog);
                
                // The top panel's order button and the select footer's organization button both
                // subscribe GotoTeamOrganization, so changing that handler affects both entry
                // points.
                m_goToTeamOrganizationButton = GetButton("Panel_Battle/Panel_Battle_Top/Order/Button_Order");
                m_goToTeamOrganizationButton.onClick += new AppUIEventHandler(GotoTeamOrganization);
                
                m_rankingButton         = GetButton    ("Panel_Battle/Panel_Battle_Top/Ranking/Button_Ranking");
                m_rankingButton.onClick += new AppUIEventHandler(OnClickRanking);
               
                m_rewardButton          = GetButton    ("Panel_Battle/Panel_Battle_Top/Ranking/Button_Reward");
                m_rewardButton.onClick += new AppUIEventHandler(OnClickReward);

                m_questButton           = GetButton    ("Panel_Battle/Panel_Battle_Top/Banner/Button_Quest");
                m_questButton.onClick += new AppUIEventHandler(OnClickQuest);

                m_gameBoostButton       = GetButton    ("Panel_Battle/Panel_Battle_Select/Footer/Button_Boost");
                m_gameBoostButton.onClick += new AppUIEventHandler(OnClickBoost);

                m_gameYellButton        = GetButton    ("Panel_Battle/Panel_Battle_Select/Footer/Button_Yell");
                m_gameYellButton.onClick += new AppUIEventHandler(OnClickYell);

                m_gameGoToTeamOrganizationButton = GetButton("Panel_Battle/Panel_Battle_Select/Footer/Button_Organization");
                m_gameGoToTeamOrganizationButton.onClick += new AppUIEventHandler(GotoTeamOrganization);

                m_resultBackButton      = GetButton    ("Panel_Battle/Panel_Battle_Score/Footer/Button_Back");
                m_resultBackButton.onClick += new AppUIEventHandler(OnClickResultBack);
               
                m_resultScoeButton      = GetButton    ("Panel_Battle/Panel_Battle_Score/Footer/Button_Score");
                m_resultScoeButton.onClick += new AppUIEventHandler(OnClickResultScore);

                m_resultViewButton      = GetButton    ("Panel_Battle/Panel_Battle_Score/Footer/Button_View");
                m_resultViewButton.onClick += new AppUIEventHandler(OnClickResultView);
                
                m_updateButton          = GetButton    ("Panel_Battle/Panel_Battle_Select/Button_Reload");
                m_updateButton.onClick += new AppUIEventHandler(OnClickUpdate);
                
                // Every step of the auto-update block is null-checked. A missing toggle, UIToggle
                // component or Label child just leaves the related fields unset instead of
                // failing.
                obj = GetGameObjectFromPath( "Panel_Battle/Panel_Battle_Select/Toggle_Auto_Update" );
                if( obj != null )
                {
                    m_autoUpdateToggle = obj.GetComponent< UIToggle >();
                    if( m_autoUpdateToggle != null )
                    {
                        // OnChangeAutoUpdate is added to the toggle's onChange delegate list
                        // rather than to an onClick event like the buttons above.
                        EventDelegate.Add( m_autoUpdateToggle.onChange, OnChangeAutoUpdate );
                    }
                    // From this line obj holds the toggle's Label child, not the toggle itself.
                    obj = obj.FindChild( "Label", true );
                    if( obj != null )
                    {
                        // The rename happens before the AppUILabel wrapper is built, so the
                        // wrapper sees the new name. Any later lookup of "Label" under this toggle
                        // will no longer find this object.
                        obj.name            = "Label_autoUpdate";
                        m_autoUpdateLabel   = new AppUILabel( this, obj );
                        if( m_autoUpdateLabel != null )
                        {
                            // The label's starting color comes from the class field m_updateColor.
                            m_autoUpdateLabel.SetColor( m_updateColor );
                        }
                    }
                }
            }

            //----------------------------------------
            {
                //勝利数.
                m_gameTotalWinNumLabel = GetLabel("Panel_Battle/Panel_Battle_BG/Header/Label_Win_Total");
                //今日
                m_gameTodaysWinNumLabel = GetLabel("Panel_Battle/Panel_Battle_BG/Header/Label_Win_Today");
                //個人ポイント
                m_gamePersonalPointLabel = GetLabel("Panel_Battle/Panel_Battle_BG/Header/Label_Point_Individual");
                //グループ
                m_gameGuildPointLabel = GetLabel("Panel_Battle/Panel_Battle_BG/Header/Label_Point_Guild");
                //オート戦果ボーナス
                m_gameDefeatPointLabel = GetLabel("Panel_Battle/Panel_Battle_Select/Bonus/Label_Point_Bonus");
                //ブーストの使用可能数.
                m_gameBoostItemLabel = GetLabel("Panel_Battle/Panel_Battle_Select/Footer/Button_Boost/Count/Label_Count");

                //インフォメーション.
                m_aggregationLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Battle_Off/Totaling/Label_1");
                // Both Totaling labels live under Battle_Off/Totaling, so they only show while the
                // off state and its Totaling child are active.
                m_aggregationTermLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Battle_Off/Totaling/Label_2");
            }

            {
                // The own and enemy team lists each get their own AppUIScrollViewController, built
                // from a Scroll View and its sibling Scroll Bar. The two blocks differ only in the
                // Team_List_Own_Guild or Team_List_Enemy_Guild prefix. Each brace block scopes its
                // own scrollBarObject local.
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Select/Team_List_Own_Guild/Scroll View");
                GameObject scrollBarObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Select/Team_List_Own_Guild/Scroll Bar");
                m_ownerGuildScrollView = new AppUIScrollViewController(obj, scrollBarObject, false);
            }
            {
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Select/Team_List_Enemy_Guild/Scroll View");
                GameObject scrollBarObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Select/Team_List_Enemy_Guild/Scroll Bar");
                m_enemyGuildScrollView = new AppUIScrollViewController(obj, scrollBarObject, false);
            }
            {
                //自分のギルドの画像.
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Event_VS_Guild/Guild_Own/Guild_Leader_Logo");
                // The logo texture is assigned only when the node exists. Otherwise the field
                // keeps whatever value it already had.
                if(obj != null)
                {
                    m_ownerGuildLogoTexture = obj.GetComponent<UITexture>();
                }
                //自分のギルドの名前.
                m_ownerGuildName = GetLabel("Panel_Battle/Panel_Battle_Event/Guild_Own_Infromation/Label_Guild_Name");
                //自分のギルドのメンバー数.
                m_ownerGuildMemberNum = GetLabel("Panel_Battle/Panel_Battle_Event/Guild_Own_Infromation/Label_Team_Count");
                //相手のギルドの画像.
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Event_VS_Guild/Guild_Enemy/Guild_Leader_Logo");
                if(obj != null)
                {
                    m_enemyGuildLogoTexture = obj.GetComponent<UITexture>();
                }
                //相手のギルドの名前.
                m_enemyGuildName = GetLabel("Panel_Battle/Panel_Battle_Event/Guild_Enemy_Infromation/Label_Guild_Name");
                //相手のギルドのメンバー数.
                m_enemyGuildMemberNum = GetLabel("Panel_Battle/Panel_Battle_Event/Guild_Enemy_Infromation/Label_Team_Count");
            }

            // The combo area starts with the count label shown and both effect labels hidden.
            // These labels are used without null checks, so each path must exist.
            m_comboGameObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Combo");

            m_comboCountLabel = GetLabel("Panel_Battle/Panel_Battle_Event/Combo/Label_Combo_Count");
			m_comboCountLabel.gameObject.SetActive(true);

            m_comboEffectLabel = GetLabel("Panel_Battle/Panel_Battle_Event/Combo/Label_Effect");
            m_comboEffectLabel.gameObject.SetActive(false);
            m_comboEffectMaxLabel = GetLabel("Panel_Battle/Panel_Battle_Event/Combo/Label_Effect_Max");
            m_comboEffectMaxLabel.gameObject.SetActive(false);
            m_comboTimeLabel = GetLabel("Panel_Battle/Panel_Battle_Event/Combo/Label_Time");
            if(m_comboTimeLabel != null)
            {
                // The same pairing of NoLocalize and then adding a CountDownTimer to the label's
                // GameObject is used below for the bonus and boost time labels. If the time label
                // is missing, m_comboTimer is not assigned.
                m_comboTimeLabel.NoLocalize();
                m_comboTimer = m_comboTimeLabel.gameObject.AddComponent<CountDownTimer>();
            }

            // The combo switch countdown starts at CHANGE_COMBO_TIME, and m_isDispComboCount
            // starts true. This matches the visibility set just above: count shown, effects
            // hidden.
            m_changeComboTimer = CHANGE_COMBO_TIME;
            m_isDispComboCount = true;

            //自分のチーム.
            obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Top/Order/Team_Logo");
            if(obj != null)
            {
                m_teamLogoTexture = obj.GetComponent<UITexture>();
            }
            //自分のチームネーム.
            m_teamNameLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Order/Label_Team_Name");
            //自分の能力の合計値.
            m_teamPowerLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Order/Label_Strength_Value");
            //GP回復量.
            m_abilityPowerLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Order/Label_Effect_Ability");
            //ブースト回復量.
            m_pointPowerLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Order/Label_Effect_Point");
            //ランキング:更新.
            m_updateRankingLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Ranking/Label_Time");
            //ランキング:個人順位.
            m_personalRankingLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Ranking/Label_Ranking_Personal");
            //ランキング:個人ポイント.
            m_personalPointLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Ranking/Label_Point_Personal");
            //ランキング:リーグ順位.
            m_guildRankingLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Ranking/Label_Ranking_Guild");
            //ランキング:リーグポイント.
            m_guildPointLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Ranking/Label_Point_Guild");

            //戦果ボーナスゲージ.
            m_bonusTimeObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Top/Footer/Bonus_Time");
            // Only the top panel's bonus time label gets a CountDownTimer. The select panel's
            // bonus gauge below caches its object and labels but adds no timer.
            m_bonusTimeLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Footer/Bonus_Time/Label_Time");
            m_bonusEffectLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Footer/Bonus_Time/Label_Effect");
            //時間.
            if(m_bonusTimeLabel != null)
            {
                m_bonusTimeLabel.NoLocalize();
                m_bonusTimer = m_bonusTimeLabel.gameObject.AddComponent<CountDownTimer>();
            }

            m_gameBonusTimeObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Select/Footer/Bonus_Time");
            m_gameBonusTimeLabel = GetLabel("Panel_Battle/Panel_Battle_Select/Footer/Bonus_Time/Label_Time");
            m_gameBonusEffectLabel = GetLabel("Panel_Battle/Panel_Battle_Select/Footer/Bonus_Time/Label_Effect");

            //ブーストゲージ.
            m_boostTimeObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Top/Footer/Boost_Time");
            // The boost gauge follows the bonus gauge: a timer is added only to the top-panel time
            // label, while the select-panel boost labels are plain references.
            m_boostTimeLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Footer/Boost_Time/Label_Time");
            m_boostEffectLabel = GetLabel( "Panel_Battle/Panel_Battle_Top/Footer/Boost_Time/Label_Effect" );
            //時間.
            if(m_boostTimeLabel != null)
            {
                m_boostTimeLabel.NoLocalize();
                m_boostTimer = m_boostTimeLabel.gameObject.AddComponent<CountDownTimer>();
            }

            m_gameBoostTimeObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Select/Footer/Boost_Time");
            m_gameBoostTimeLabel = GetLabel("Panel_Battle/Panel_Battle_Select/Footer/Boost_Time/Label_Time");
            m_gameBoostEffectLabel = GetLabel( "Panel_Battle/Panel_Battle_Select/Footer/Boost_Time/Label_Effect" );

            //ゲームスタートボタンのゲージ数値表示.
            m_gpNumeratorLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Header/GP/Label_GP_Numerator");
            // Current and maximum GP are written to separate labels. The select panel has its own
            // numerator and denominator pair further down.
            m_gpDenominatorLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Header/GP/Label_GP_Denominator");

            //応援数値.
            m_yellGPLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Header/GP/Label_Yell_GP");

            // The plus buttons on the top and select panels both call OnClickRecoverButton, so GP
            // recovery starts the same way from either panel. Unlike the buttons above, each of
            // these is null-checked before subscribing.
            m_gpRecoerButton = GetButton("Panel_Battle/Panel_Battle_Top/Header/GP/Button_Plus");
            if(m_gpRecoerButton != null)
            {
                m_gpRecoerButton.onClick += new AppUIEventHandler(OnClickRecoverButton);
            }

            //時間.
            m_gpTimeLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Header/GP/Label_Time");
            if(m_gpTimeLabel != null)
            {
                // Only the top-panel GP time label gets a CountDownTimer. m_gameGPTimeLabel below
                // is cached without one.
                m_gpRecoverTimer = m_gpTimeLabel.gameObject.AddComponent<CountDownTimer>();
            }

            m_gameGPNumeratorLabel = GetLabel("Panel_Battle/Panel_Battle_Select/GP/Label_GP_Numerator");
            m_gameGPDenominatorLabel = GetLabel("Panel_Battle/Panel_Battle_Select/GP/Label_GP_Denominator");
            m_gameGPTimeLabel = GetLabel("Panel_Battle/Panel_Battle_Select/GP/Label_Time");
            m_gameGPRecoerButton = GetButton("Panel_Battle/Panel_Battle_Select/GP/Button_Plus");
            if(m_gameGPRecoerButton != null)
            {
                m_gameGPRecoerButton.onClick += new AppUIEventHandler(OnClickRecoverButton);
            }
            m_gameYellGPLabel = GetLabel("Panel_Battle/Panel_Battle_Select/GP/Label_Yell_GP");

            //チャットデータ.
            m_chatGameObjectList = new List<GameObject>();
            // Chat rows are read from CHAT_LOG_NUM down to 1, so list index 0 holds the
            // highest-numbered row. Missing rows are skipped, which pulls later entries forward.
            // For example, with CHAT_LOG_NUM = 3 the paths are BBS/3, BBS/2, BBS/1, giving [3, 2,
            // 1]; if BBS/2 is absent the list becomes [3, 1].
            for(int i = CHAT_LOG_NUM; i >= 1; i--)
            {
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Select/Aurora_Vision/BBS/" + i);
                if(obj == null) continue;
                m_chatGameObjectList.Add(obj);
            }
            //ログデータ.
            m_logGameObjectList = new List<GameObject>();
            // Log rows are read in ascending order from 1 to 4, the opposite of the chat rows, so
            // index 0 is Log/1. Missing rows are skipped here too, leaving at most four entries.
            for(int i = 1; i <= 4; i++)
            {
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Select/Aurora_Vision/Log/" + i);
                if(obj == null) continue;
                m_logGameObjectList.Add(obj);
            }

            
            //期間.
            m_termLabel = GetLabel("Panel_Battle/Panel_Battle_Top/Header/Label_Term");

            //リザルト.
            //自リーグ名.
            obj = GetGameObjectFromPath( "Panel_Battle/Panel_Battle_Score/Team_Left/Label_TeamName" );
            if( obj != null )
            {
                // UITeamName is added to the label's GameObject at runtime rather than read from
                // it, so each call adds a new instance.
                m_resultOwnerTeamName = obj.AddComponent<UITeamName>();
            }
            m_resultOwnerStarList = new List<UISprite>();
            // Up to seven stars are read per side. A missing Star_i is skipped, which shortens the
            // list; an existing object with no UISprite still adds a null entry, since
            // GetComponent returns null. For example, if Star_3 is absent the list holds stars 1,
            // 2, 4, 5, 6, 7, and index 2 refers to Star_4.
            for(int i = 1; i <= 7; i++)
            {
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Score/Team_Left/Win_Star/Star_" + i);
                if(obj != null)
                {
                    m_resultOwnerStarList.Add(obj.GetComponent<UISprite>());
                }
            }
            //相手リーグ名.
            obj = GetGameObjectFromPath( "Panel_Battle/Panel_Battle_Score/Team_Right/Label_TeamName" );
            if( obj != null )
            {
                m_resultEnemyTeamName = obj.AddComponent<UITeamName>();
            }

            // The enemy star list follows the same rules as the owner's, so the two lists can have
            // different lengths when nodes are missing on one side.
            m_resultEnemyStarList = new List<UISprite>();
            for(int i = 1; i <= 7; i++)
            {
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Score/Team_Right/Win_Star/Star_" + i);
                if(obj != null)
                {
                    m_resultEnemyStarList.Add(obj.GetComponent<UISprite>());
                }
            }
            {
                //自分のギルドの画像.
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Score/Team_Left/Team_Logo");
                if(obj != null)
                {
                    m_resultOwnerTeamLogoTexture = obj.GetComponent<UITexture>();
                }
                //自分のギルドの戦力.
                m_resultOwnerPowerLabel = GetLabel("Panel_Battle/Panel_Battle_Score/Team_Left/Label_Strength_Value");
            }
            {
                //相手のギルドの画像.
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Score/Team_Right/Team_Logo");
                if(obj != null)
                {
                    m_resultEnemyTeamLogoTexture = obj.GetComponent<UITexture>();
                }
                //相手のギルドの戦力.
                m_resultEnemyPowerLabel = GetLabel("Panel_Battle/Panel_Battle_Score/Team_Right/Label_Strength_Value");
            }
            //相手の情報.
            obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Score/Team_Right/Condition");
            // The enemy condition sprite is set only when the Condition node exists.
            if(obj != null)
            {
                m_resultEnemyConditionSprite = obj.GetComponent<UISprite>();
            }

            // Each row from 1 to RESULTGAME_MAX becomes a new ResultGame. m_gameIndex keeps the
            // 1-based number, while the row's position in m_resultGameList is i - 1; for example,
            // BattleResult_3 sits at list index 2 with m_gameIndex 3.
            m_resultGameList = new List<ResultGame>();
			for(int i = 1; i <= RESULTGAME_MAX; i++)
            {
                //最初から作成.
                string path = "Panel_Battle/Panel_Battle_Score/Game_List/BattleResult_" + i;

                ResultGame resultGame = new ResultGame();
                resultGame.m_rootObject = GetGameObjectFromPath(path);
                resultGame.m_gameIndex = i;

                // The row path is looked up a second time here. The row root, Label_Game and both
                // score labels are used without checks, so every BattleResult_i up to
                // RESULTGAME_MAX must contain them.
                obj = GetGameObjectFromPath(path);
                resultGame.m_toggle = obj.GetComponent<UIToggle>();
                resultGame.m_button = obj.GetComponent<UIButton>();
                obj = GetGameObjectFromPath(path + "/Label_Game");
                resultGame.m_gameNoLabel = obj.GetComponent<UILabel>();
                //ホーム.
                resultGame.m_ownerHomeObject = GetGameObjectFromPath(path + "/Location/Left/Label_Home");
                //ビジター.
                resultGame.m_ownerVisitorObject = GetGameObjectFromPath(path + "/Location/Left/Label_Visitor");
                //ホーム.
                resultGame.m_enemyHomeObject = GetGameObjectFromPath(path + "/Location/Right/Label_Home");
                //ビジター.
                resultGame.m_enemyVisitorObject = GetGameObjectFromPath(path + "/Location/Right/Label_Visitor");
                //自リーグの結果.
                resultGame.m_ownerWinObject = GetGameObjectFromPath(path + "/Label/Result/Result_Left/Label_Win");
                // Win, lose and draw are cached as three separate objects per side rather than as
                // one label with changing text.
                resultGame.m_ownerLoseObject = GetGameObjectFromPath(path + "/Label/Result/Result_Left/Label_Lose");
                resultGame.m_ownerDrawObject = GetGameObjectFromPath(path + "/Label/Result/Result_Left/Label_Draw");
                //相手リーグの結果.
                resultGame.m_enemyWinObject = GetGameObjectFromPath(path + "/Label/Result/Result_Right/Label_Win");
                resultGame.m_enemyLoseObject = GetGameObjectFromPath(path + "/Label/Result/Result_Right/Label_Lose");
                resultGame.m_enemyDrawObject = GetGameObjectFromPath(path + "/Label/Result/Result_Right/Label_Draw");
                //自リーグのスコア.
                obj = GetGameObjectFromPath(path + "/Label/Score/Label_Score_Left");
                resultGame.m_ownerScoreLabel = obj.GetComponent<UILabel>();
                //相手リーグのスコア.
                obj = GetGameObjectFromPath(path + "/Label/Score/Label_Score_Right");
                resultGame.m_enemyScoreLabel = obj.GetComponent<UILabel>();

                // The Effect child is optional. When it carries a UITweener, every row's tween
                // calls the same OnFinishedResultGameOpen when it finishes, and this registration
                // passes no row index to it.
                GameObject effect = GetGameObjectFromPath(path + "/Effect");
                if(effect != null)
                {
                    UITweener tweener = effect.GetComponent<UITweener>();
                    if(tweener != null)
                    {
                        tweener.AddOnFinished(OnFinishedResultGameOpen);
                    }
                }
                // No row is ever skipped, so when the loop finishes the list holds exactly
                // RESULTGAME_MAX entries, in row order.
                m_resultGameList.Add(resultGame);
            }

            //結果表示.
            //自リーグの画像.
            obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Event_VS_Team/Team_Own/Team_Logo");
            if(obj != null)
            {
                m_vsResultOwnerTeamLogoTexture = obj.GetComponent<UITexture>();
            }
            //自リーグ名.
            obj = GetGameObjectFromPath( "Panel_Battle/Panel_Battle_Event/Event_VS_Team/Team_Own/BG/Label_Team_Name" );
            if( obj != null )
            {
                // The VS area's team names also get UITeamName added at runtime, apart from the
                // score panel's own team name components.
                m_vsResultOwnerTeamName = obj.AddComponent<UITeamName>();
            }

            //自リーグ勝利.
            m_vsResultOwnerWinObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Event_VS_Team/Team_Own/Result_Icon/Win");
            // The VS result icons have only Win and Lose objects per side, with no draw object as
            // the score rows have.
            m_vsResultOwnerLoseObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Event_VS_Team/Team_Own/Result_Icon/Lose");

            //星の表示.
            m_vsResultOwnerStarObjectList = new List<GameObject>();
            // Unlike the result stars, a failed lookup is still added as null. The VS star lists
            // therefore always hold exactly four entries, and Win_Star_i stays at index i - 1 even
            // when a node is missing.
            for(int i = 1; i <= 4; i++)
            {
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Event_VS_Team/Team_Own/Win_Star/Win_Star_" + i);
                m_vsResultOwnerStarObjectList.Add(obj);
            }

            //相手リーグの画像.
            obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Event_VS_Team/Team_Enemy/Team_Logo");
            if(obj != null)
            {
                m_vsResultEnemyTeamLogoTexture = obj.GetComponent<UITexture>();
            }
            //相手リーグ名.
            obj = GetGameObjectFromPath( "Panel_Battle/Panel_Battle_Event/Event_VS_Team/Team_Enemy/BG/Label_Team_Name" );
            if( obj != null )
            {
                m_vsResultEnemyTeamName = obj.AddComponent<UITeamName>();
            }
            //相手リーグ勝利.
            m_vsResultEnemyWinObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Event_VS_Team/Team_Enemy/Result_Icon/Win");
            m_vsResultEnemyLoseObject = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Event_VS_Team/Team_Enemy/Result_Icon/Lose");

            //星の表示.
            m_vsResultEnemyStarObjectList = new List<GameObject>();
            for(int i = 1; i <= 4; i++)
            {
                obj = GetGameObjectFromPath("Panel_Battle/Panel_Battle_Event/Event_VS_Team/Team_Enemy/Win_Star/Win_Star_" + i);
                m_vsResultEnemyStarObjectList.Add(obj);
            }

            // The current and requested sequence states both start at SeqStatus.None, so no
            // transition is pending. m_stopUpdateTimer starts true, so timer updates begin stopped
            // until other code clears it.
            m_seqStatus            = SeqStatus.None;
            m_requestSeqStatus     = SeqStatus.None;
            m_stopUpdateTimer      = true;

            // The += adds one more subscription on every call of InitializeUI, just as each
            // onClick subscription above does.
            this.onOpen += OnOpen;

            // The coroutine runs on the ApplicationModel singleton rather than on this window.
            // Unity runs a coroutine up to its first yield inside StartCoroutine, so placing this
            // call last means every field above is already assigned when CoLoadExtraAsset begins.
            MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(CoLoadExtraAsset());
        }
    }
}
