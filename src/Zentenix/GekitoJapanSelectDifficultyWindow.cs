/*
 * A popup where the player picks one of three opponent difficulties for the event. Open takes the
 * event info response, and InitializeUI fills the header and builds one Difficulty entry per panel
 * found, each filled by SetDifficuty. The start and shortcut buttons send a
 * StartExciteMatchEventGame request with that difficulty's opponent team id, and the shortcut flag
 * is kept in a field until the reply arrives. On success the reply's scene data is cached per game
 * id, the window closes and onStartMatch is raised. The team organization buttons open the event
 * order list through ExciteMatchSceneWorker instead.
 */
using System.Collections.Generic;
using System.Linq;
using Zentenix;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// The window is built with Type.None, and InitializeUI switches it to Type.PopUp.
    /// </summary>
    public class GekitoJapanSelectDifficultyWindow : AppUIWindow
    {
        /// <summary>
        /// Pairs one difficulty panel's GameObject with its entry from the event info. InitializeUI
        /// sets only gameObject and info.
        /// </summary>
        public class Difficulty
        {
            public UnityEngine.GameObject gameObject;
            public ExciteMatchEventDifficulty info;
            public AppUIButton gameButton;
            public AppUIButton confirmButton;
        }

        /// <summary>
        /// The values index the button arrays, the server's difficulties list and m_listDifficulty.
        /// Num (3) sizes the arrays.
        /// </summary>
        private enum DifficultyLevel : int
        {
            Weak = 0,
            Normal,
            Strong,
            Num,
        }

        private enum State
        {
            Idle,
            Sleep,
        }

        /// <summary>
        /// Each slot holds the button for the DifficultyLevel at that index, or null if the button
        /// was not found.
        /// </summary>
        private AppUIButton[] m_startMatchButtonList = new AppUIButton[(int)DifficultyLevel.Num];
        private AppUIButton[] m_ShortCutButtonList = new AppUIButton[(int)DifficultyLevel.Num];
        private AppUIButton[] m_confirmButtonList = new AppUIButton[(int)DifficultyLevel.Num];
        private AppUIButton m_cancelButton;

        /// <summary>
        /// Entries are added in Weak, Normal, Strong order, but only for panels that are found. The
        /// click handlers index this list by DifficultyLevel, so they need all three panels to
        /// exist.
        /// </summary>
        private List<Difficulty> m_listDifficulty;

        /// <summary>
        /// Set in Open. InitializeUI and every handler dereference it, so Open must receive a
        /// GetExciteMatchEventInfo.Response.
        /// </summary>
        private GetExciteMatchEventInfo.Response m_eventInfo;

        /// <summary>
        /// Holds the shortcut flag from the click until the start response arrives, where it is
        /// passed on through onStartMatch.
        /// </summary>
        private bool m_clickShortCut = false;

        private State m_state;

        //ボタンを押した時の難易度と対になる文言ID
        private Dictionary<DifficultyLevel, string> m_difficultyLevelToTextIdTbl = new Dictionary<DifficultyLevel, string>()
        {
            {DifficultyLevel.Weak, TextId.EVENT_FIGHTING_SELECT_WEAK_ABOUT },
            {DifficultyLevel.Normal, TextId.EVENT_FIGHTING_SELECT_MIDDLE_ABOUT },
            {DifficultyLevel.Strong, TextId.EVENT_FIGHTING_SELECT_STLONG_ABOUT },
        };

        //--------------------------------------------------------------------------------
        /// <summary>
        /// イベント
        /// </summary>
        //--------------------------------------------------------------------------------
        public event AppUIEventHandler onStartMatch;

        //--------------------------------------------------------------------------------
        /// <summary>
        /// ライフライン
        /// </summary>
        //--------------------------------------------------------------------------------
        public GekitoJapanSelectDifficultyWindow(AppUIControl parent, UnityEngine.GameObject go) : base(parent, go, Type.None, true, true)
        {
            // Created once here. InitializeUI clears and refills it on each Open.
            m_listDifficulty = new List<Difficulty>();

            //閉じるボタン
            if ((m_cancelButton = GetButton("Panel_Select_Difficulty/Button_Cancel")) != null)
            {
                m_cancelButton.SetType(AppUIButton.Type.Cancel);
                m_cancelButton.onClick += OnClickCancelButton;
            }

            // Each difficulty panel has a start button, a shortcut button and a team organization
            // button. Each gets its own handler because the handler signature does not carry the
            // level.
            m_startMatchButtonList[(int)DifficultyLevel.Weak] = GetButton("Panel_Select_Difficulty/Select_Weak/Button_Start");
            if (m_startMatchButtonList[(int)DifficultyLevel.Weak] != null)
            {
                m_startMatchButtonList[(int)DifficultyLevel.Weak].onClick += OnClickGameWeakButton;
            }

            m_startMatchButtonList[(int)DifficultyLevel.Normal] = GetButton("Panel_Select_Difficulty/Select_Normal/Button_Start");
            if (m_startMatchButtonList[(int)DifficultyLevel.Normal] != null)
            {
                m_startMatchButtonList[(int)DifficultyLevel.Normal].onClick += OnClickGameNormalButton;
            }

            m_startMatchButtonList[(int)DifficultyLevel.Strong] = GetButton("Panel_Select_Difficulty/Select_Strong/Button_Start");
            if (m_startMatchButtonList[(int)DifficultyLevel.Strong] != null)
            {
                m_startMatchButtonList[(int)DifficultyLevel.Strong].onClick += OnClickGameStrongButton;
            }

            // Shortcut buttons send the same start request as the start buttons, with the shortcut
            // flag set to true.
            m_ShortCutButtonList[(int)DifficultyLevel.Weak] = GetButton("Panel_Select_Difficulty/Select_Weak/Button_Shortcut");
            if (m_ShortCutButtonList[(int)DifficultyLevel.Weak] != null)
            {
                m_ShortCutButtonList[(int)DifficultyLevel.Weak].onClick += OnClickShortCutWeakButton;
            }

            m_ShortCutButtonList[(int)DifficultyLevel.Normal] = GetButton("Panel_Select_Difficulty/Select_Normal/Button_Shortcut");
            if (m_ShortCutButtonList[(int)DifficultyLevel.Normal] != null)
            {
                m_ShortCutButtonList[(int)DifficultyLevel.Normal].onClick += OnClickShortCutNormalButton;
            }

            m_ShortCutButtonList[(int)DifficultyLevel.Strong] = GetButton("Panel_Select_Difficulty/Select_Strong/Button_Shortcut");
            if (m_ShortCutButtonList[(int)DifficultyLevel.Strong] != null)
            {
                m_ShortCutButtonList[(int)DifficultyLevel.Strong].onClick += OnClickShortCutStrongButton;
            }

            // The Team_Organization buttons fill the confirm list and open the order list rather
            // than starting a game.
            m_confirmButtonList[(int)DifficultyLevel.Weak] = GetButton("Panel_Select_Difficulty/Select_Weak/Button_Team_Organization");
            if (m_confirmButtonList[(int)DifficultyLevel.Weak] != null)
            {
                m_confirmButtonList[(int)DifficultyLevel.Weak].onClick += OnClickConfirmWeakButton;
            }

            m_confirmButtonList[(int)DifficultyLevel.Normal] = GetButton("Panel_Select_Difficulty/Select_Normal/Button_Team_Organization");
            if (m_confirmButtonList[(int)DifficultyLevel.Normal] != null)
            {
                m_confirmButtonList[(int)DifficultyLevel.Normal].onClick += OnClickConfirmNormalButton;
            }

            m_confirmButtonList[(int)DifficultyLevel.Strong] = GetButton("Panel_Select_Difficulty/Select_Strong/Button_Team_Organization");
            if (m_confirmButtonList[(int)DifficultyLevel.Strong] != null)
            {
                m_confirmButtonList[(int)DifficultyLevel.Strong].onClick += OnClickConfirmStrongButton;
            }
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }


        /// <summary>
        /// A non-response argument leaves m_eventInfo null, and InitializeUI then fails. The labels
        /// are filled and WindowType is set before base.Open runs.
        /// </summary>
        public override void Open(object args)
        {
            m_eventInfo = args as GetExciteMatchEventInfo.Response;

            InitializeUI();


            base.Open();
        }

        public void InitializeUI()
        {
            UILabel text;

            //現在の戦力
            if ((text = GetNGUILabel("Panel_Select_Difficulty/Header/Team_Power/Label_Power")) != null)
            {
                // The header shows the player's own team power. Each panel's power, set in
                // SetDifficuty, is the opponent's.
                text.text = m_eventInfo.teamPower.ToString();
            }

            //文言設定「現在、＊＊人特別配置で戦闘に参加中」
            UnityEngine.GameObject obj;
            if ((text = GetNGUILabel("Panel_Select_Difficulty/Header/Label_Special_Effect")) != null)
            {
                Dictionary<TextWildCard, string> wildcardDic = new Dictionary<TextWildCard, string>()
                {
                    {TextWildCard.WCARD125, m_eventInfo.eventPowerPlayerNum.ToString() }// 数字
                };

                text.text = GetText(TextId.EVENT_FIGHTING_TOP_SPECIAL_PLAYER_NUM, wildcardDic);

            }

            // Clearing first keeps a repeated Open from adding a second set of entries.
            m_listDifficulty.Clear();

            if ((obj = gameObject.FindChildPath("Panel_Select_Difficulty/Select_Weak")) != null)
            {
                Difficulty difficulty = new Difficulty();

                difficulty.gameObject = obj;
                // The server list is read by position, so it must hold at least three entries in
                // Weak, Normal, Strong order. Fewer entries throw an index exception.
                difficulty.info = m_eventInfo.difficulties[(int)DifficultyLevel.Weak];

                m_listDifficulty.Add(difficulty);
            }

            if ((obj = gameObject.FindChildPath("Panel_Select_Difficulty/Select_Normal")) != null)
            {
                Difficulty difficulty = new Difficulty();

                difficulty.gameObject = obj;
                difficulty.info = m_eventInfo.difficulties[(int)DifficultyLevel.Normal];

                m_listDifficulty.Add(difficulty);
            }

            if ((obj = gameObject.FindChildPath("Panel_Select_Difficulty/Select_Strong")) != null)
            {
                Difficulty difficulty = new Difficulty();

                difficulty.gameObject = obj;
                difficulty.info = m_eventInfo.difficulties[(int)DifficultyLevel.Strong];

                m_listDifficulty.Add(difficulty);
            }

            foreach (Difficulty difficulty in m_listDifficulty)
            {
                SetDifficuty(difficulty);
            }

            // In the CBT build the header text and the special placement label are hidden, even
            // though the label text was already set above.
            if (SystemSetting.IsCBTVersion)
            {
                if ((obj = gameObject.FindChildPath("Panel_Select_Difficulty/Header/Text")) != null)
                {
                    obj.SetActive(false);
                }
                if ((obj = gameObject.FindChildPath("Panel_Select_Difficulty/Header/Label_Special_Effect")) != null)
                {
                    obj.SetActive(false);
                }
            }

            // Setting the type here means every Open leaves the window as a popup, whatever type
            // the constructor gave it.
            WindowType = Type.PopUp;
        }

        /// <summary>
        /// Releases the cancel, start and confirm buttons and the difficulty list, then lets the
        /// base class clean up.
        /// </summary>
        public override void Dispose()
        {
            if (m_cancelButton != null)
            {
                AppUIButton.Destroy(m_cancelButton);
                m_cancelButton = null;
            }

            foreach (AppUIButton uiButton in m_startMatchButtonList)
            {
                AppUIButton.Destroy(uiButton);
            }
            m_startMatchButtonList = null;

            foreach (AppUIButton uiButton in m_confirmButtonList)
            {
                AppUIButton.Destroy(uiButton);
            }
            m_confirmButtonList = null;

            if (m_listDifficulty != null)
            {
                m_listDifficulty.Clear();
                m_listDifficulty = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Fills one panel from its difficulty info: team logo, opponent power, expected points,
        /// the bonus rate badge and the caption.
        /// </summary>
        private void SetDifficuty(Difficulty difficulty)
        {
            UILabel text;
            UnityEngine.GameObject obj;

            if ((obj = difficulty.gameObject.FindChildPath("Team_Logo")) != null)
            {
                var uiSprite = obj.GetComponent<UISprite>();
                if (uiSprite != null)
                {
                    // Every panel gets the logo of the event's NPB team, not a logo per
                    // difficulty. If no EventGekitoJapanSceneWorker exists, the sprite is left as
                    // it is.
                    EventGekitoJapanSceneWorker worker = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
                    if (worker != null)
                    {
                        worker.SetNpbTeamLogoToSprite(uiSprite, (TeamNo)m_eventInfo.eventNpbTeamId);
                    }
                }
            }

            //戦力
            if ((obj = difficulty.gameObject.FindChildPath("Label_Power")) != null)
            {
                if ((text = obj.GetComponent<UILabel>()) != null)
                {
                    text.text = difficulty.info.teamPower.ToString();
                }
            }

            //文言設定「獲得予想PT」
            if ((obj = difficulty.gameObject.FindChildPath("Label_Pt")) != null)
            {
                if ((text = obj.GetComponent<UILabel>()) != null)
                {
                    Dictionary<TextWildCard, string> wildcardDic = new Dictionary<TextWildCard, string>()
                    {
                    {TextWildCard.EVENT_GEKITO_JAPAN_ACQUISITION_EXPECTED_NUMBER, difficulty.info.estimateEventPoint.ToString() }// 予想ポイント
                    };
                    text.text = GetText(TextId.EVENT_FIGHTING_SELECT_EXPECTED_POINT, wildcardDic);
                }
            }

            //倍率
            if ((obj = difficulty.gameObject.FindChildPath("Magnification")) != null)
            {
                // The badge is hidden only when the rate equals exactly 1. A rate of 1.5, for
                // example, shows the badge, and the label below reads "1.5".
                if (difficulty.info.bonusRate == 1)
                {
                    obj.SetActive(false);
                }
                else
                {
                    obj.SetActive(true);
                }
            }

            //倍率
            if ((obj = difficulty.gameObject.FindChildPath("Magnification/Label_Number")) != null)
            {
                if ((text = obj.GetComponent<UILabel>()) != null)
                {
                    text.text = difficulty.info.bonusRate.ToString();
                }
            }

            //難度
            if ((obj = difficulty.gameObject.FindChildPath("Label_Caption")) != null)
            {
                if ((text = obj.GetComponent<UILabel>()) != null)
                {
                    // The caption comes from the difficulty level in the server data, not from the
                    // panel's position. A level outside 0 to 2 is not in the table and leaves the
                    // label unchanged.
                    DifficultyLevel difficultyLv = (DifficultyLevel)difficulty.info.difficultyLv;
                    if (m_difficultyLevelToTextIdTbl.ContainsKey(difficultyLv))
                    {
                        string textId = m_difficultyLevelToTextIdTbl[difficultyLv];
                        string textStr = GetText(textId);
                        text.text = textStr;
                    }
                }
            }
        }

        /// <summary>
        /// The shortcut flag is stored before the request goes out because the response handler
        /// only receives the protocol object. The handler is attached before
        /// ProtocolManager.Request is called.
        /// </summary>
        private void RequestStartExciteMatchEventGame(long team_id , bool shortCut)
        {
            m_clickShortCut = shortCut;
            StartExciteMatchEventGame request = new StartExciteMatchEventGame();
            request.request.eventId = m_eventInfo.eventInfo.eventId;
            request.request.opponentTeamId = team_id;
            request.onReceiveResponse += OnReceiveStartExciteMatchEventGameResponse;
            ProtocolManager.Request(request);
        }

        private void OnReceiveStartExciteMatchEventGameResponse(ProtocolServiceBase res)
        {
            // A status of 0 means success. Any other status goes to the server error dialog below.
            var response = res.responseObject as StartExciteMatchEventGame.Response;
            if (response.status == 0)
            {
                if (!response.sceneDatalist.IsNullOrEmpty())
                {
                    // Scenes and game results are paired by index. With 3 scenes and 2 results,
                    // for example, the first two scenes are cached under the two game ids and the
                    // third is dropped by the break below.
                    List<long> gameIdList = response.gameResults.Select(x => x.gameId).ToList();
                    int i = 0;
                    foreach (var npsScene in response.sceneDatalist)
                    {
                        if (i >= gameIdList.Count)
                        {
                            break;
                        }

                        // A game id already in the cache is kept, and i advances for every scene.
                        if (ScoreBoardWorker.cacheCollection.ExciteSceneBinary.ContainsKey(gameIdList[i]))
                        {
                            ++i;
                            continue;
                        }

                        // Stores the scene binary under its game id in the shared ScoreBoardWorker
                        // cache.
                        ScoreBoardWorker.cacheCollection.ExciteSceneBinary.Add(gameIdList[i], npsScene);
                        ++i;
                    }
                }

                // The window closes before subscribers are told, so their handlers run with the
                // window already closed.
                Close(response);

                if (onStartMatch != null)
                {
                    // Subscribers read the array by position: [0] the response, [1] the event's
                    // NPB team as TeamNo, [2] whether a shortcut button was used.
                    onStartMatch(this, new object[] { response, (TeamNo)m_eventInfo.eventNpbTeamId, m_clickShortCut});
                }
            }
            else
            {
                // On failure the window stays open, so the player can pick again.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
                return;
            }
        }

        private void OnClickCancelButton(object sender, object args)
        {
            Close();
        }

        /// <summary>
        /// Start buttons pass false for the shortcut flag. The team id comes from the entry at this
        /// level's index in m_listDifficulty.
        /// </summary>
        private void OnClickGameWeakButton(object sender, object args)
        {
            RequestStartExciteMatchEventGame(m_listDifficulty[(int)DifficultyLevel.Weak].info.teamId , false);
        }
        private void OnClickGameNormalButton(object sender, object args)
        {
            RequestStartExciteMatchEventGame(m_listDifficulty[(int)DifficultyLevel.Normal].info.teamId, false);
        }
        private void OnClickGameStrongButton(object sender, object args)
        {
            RequestStartExciteMatchEventGame(m_listDifficulty[(int)DifficultyLevel.Strong].info.teamId, false);
        }
        /// <summary>
        /// Shortcut buttons send the same request with the flag set to true.
        /// </summary>
        private void OnClickShortCutWeakButton(object sender, object args)
        {
            RequestStartExciteMatchEventGame(m_listDifficulty[(int)DifficultyLevel.Weak].info.teamId, true);
        }
        private void OnClickShortCutNormalButton(object sender, object args)
        {
            RequestStartExciteMatchEventGame(m_listDifficulty[(int)DifficultyLevel.Normal].info.teamId, true);
        }
        private void OnClickShortCutStrongButton(object sender, object args)
        {
            RequestStartExciteMatchEventGame(m_listDifficulty[(int)DifficultyLevel.Strong].info.teamId, true);
        }

        /// <summary>
        /// Opens the order list with the opponent team id, the player's team power, the event's NPB
        /// team and the event id. Nothing happens if no ExciteMatchSceneWorker is found.
        /// </summary>
        private void OnClickConfirmWeakButton(object sender, object args)
        {
            var ExciteMatchSceneWorker = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (ExciteMatchSceneWorker != null)
            {
                ExciteMatchSceneWorker.OpenEventOrderList(m_listDifficulty[(int)DifficultyLevel.Weak].info.teamId, m_eventInfo.teamPower, (TeamNo)m_eventInfo.eventNpbTeamId, m_eventInfo.eventInfo.eventId);
            }
        }
        private void OnClickConfirmNormalButton(object sender, object args)
        {
            var ExciteMatchSceneWorker = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (ExciteMatchSceneWorker != null)
            {
                ExciteMatchSceneWorker.OpenEventOrderList(m_listDifficulty[(int)DifficultyLevel.Normal].info.teamId, m_eventInfo.teamPower, (TeamNo)m_eventInfo.eventNpbTeamId, m_eventInfo.eventInfo.eventId);
            }
        }
        private void OnClickConfirmStrongButton(object sender, object args)
        {
            var ExciteMatchSceneWorker = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (ExciteMatchSceneWorker != null)
            {
                ExciteMatchSceneWorker.OpenEventOrderList(m_listDifficulty[(int)DifficultyLevel.Strong].info.teamId, m_eventInfo.teamPower, (TeamNo)m_eventInfo.eventNpbTeamId, m_eventInfo.eventInfo.eventId);
            }
        }


    }
}
