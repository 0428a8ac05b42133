/*
 * Shows the event quest list as a window of up to five quest slots, filled from a server request.
 * Open only records its argument and sets the state. Update then sends the GetEventQuest request
 * and sleeps until OnRecieveGetEventQuest moves the state to Open or to the error state. Only then
 * are the slots and the next-update label filled and the base window opened. A non-zero status
 * shows an error dialog, disables the window and leaves it idle. Pressing a slot's shortcut button
 * closes the window with a scene-change request for that quest's link.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    //==================================================
    // ウィンドウクラス.

    public class GekitoJapanQuestWindow : AppUIWindow
    {
    /// <summary>
    /// Passed as the first element of the close arguments, so the receiver can tell that a scene
    /// change was requested.
    /// </summary>
    public enum EventType
    {
        None = 0,
        /// 遷移要求
        GotoAnotherScene,
    };

    //==================================================
    // データ.

    private UILabel m_label_nextUpdate;
    private AppUIButton m_button_close;
    /// <summary>
    /// Both lists stay index-aligned with m_questInfoObjectNameList: slot i always comes from name
    /// i, even when its object or item is null.
    /// </summary>
    private List<GameObject> m_questInfoObjectList;
    private List<QuestInfoListItem> m_questInfoListItemList;
    /// <summary>
    /// Kept from Open until the response arrives, because base.Open is only called then.
    /// </summary>
    private object m_openArgs;
    private GetEventQuest m_GetEventQuest;
    /// <summary>
    /// m_state is advanced once per Update; m_nextState is the state entered when the request
    /// succeeds (currently set to Open).
    /// </summary>
    private State m_state;
    private State m_nextState;

    static string[] m_questInfoObjectNameList=
    {
        "Quest_List_1",
        "Quest_List_2",
        "Quest_List_3",
        "Quest_List_4",
        "Quest_List_5"
    };
    /// <summary>
    /// Five names in the list, so this is 5: the number of slots setupUI fills or clears.
    /// </summary>
    static int QUEST_ITEM_NUM = m_questInfoObjectNameList.Length; ///表示するクエストの最大数
    // クエストリンク事に遷移先を指定する
    static Dictionary<CommonDefine.QuestLink, ScenePattern> m_questLinkToScenePatternTbl = new Dictionary<CommonDefine.QuestLink, ScenePattern>
        {
        {CommonDefine.QuestLink.SCOUT, ScenePattern.Scout_New},
        {CommonDefine.QuestLink.TEAM, ScenePattern.TeamOrganization},
        {CommonDefine.QuestLink.PENNANT, ScenePattern.Pennant_New},
        {CommonDefine.QuestLink.HOMETOWN, ScenePattern.HomeTown},
        {CommonDefine.QuestLink.EXCITE, ScenePattern.ExciteMatch},
        {CommonDefine.QuestLink.SKILL, ScenePattern.Skill},
        {CommonDefine.QuestLink.SUPPORT, ScenePattern.SupportCenter_New},
        {CommonDefine.QuestLink.ABROAD, ScenePattern.StudyAbroad_New},
        {CommonDefine.QuestLink.ORIGINAL, ScenePattern.OriginalPlayer_New},
        {CommonDefine.QuestLink.FAN, ScenePattern.FanClub_New},
        {CommonDefine.QuestLink.TRAINING, ScenePattern.Training_New},
        {CommonDefine.QuestLink.OWNER, ScenePattern.OwnerInformation},
    };

    /// <summary>
    /// The values are already-resolved text strings, not ids. They are fetched once during static
    /// initialization, so TextManager's instance must be usable when this class is first touched.
    /// </summary>
    public static readonly Dictionary<CommonDefine.QuestLink, string> questLinkToTextIdTbl = new Dictionary<CommonDefine.QuestLink, string>
        {
            {CommonDefine.QuestLink.NONE, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ANOTHER)}, //対応シーンに遷移する
            { CommonDefine.QuestLink.SCOUT, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SCOUT)}, //スカウト
            {CommonDefine.QuestLink.TEAM, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ORGANIZATION)}, //チーム編成
            { CommonDefine.QuestLink.PENNANT, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PENNANT)}, //ペナント   
            { CommonDefine.QuestLink.HOMETOWN, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_HOMETOWN)}, //ホームタウン
            { CommonDefine.QuestLink.EXCITE, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_EXCITEMATCH)}, //エキサイトマッチ
            { CommonDefine.QuestLink.SKILL, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SKILL)}, //極み技開発
            {CommonDefine.QuestLink.SUPPORT, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SUPPORT)}, //サポートセンター
            { CommonDefine.QuestLink.ABROAD, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ABROAD)}, // 海外留学
            
            { CommonDefine.QuestLink.ORIGINAL, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ORIGINALPLAYER)}, //オリジナル選手  
            {CommonDefine.QuestLink.FAN, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_FANCLUB)}, //ファンクラブ
            {CommonDefine.QuestLink.TRAINING, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_TRAINING)}, //マニュアル育成  
            {CommonDefine.QuestLink.GEKITO_QUEST, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_FIGHTING_TITLE)} //ゲキトミクエスト（自リンク）
        };

        #region メソッド.

        //==================================================
        // メソッド.
        public GekitoJapanQuestWindow(AppUIControl parent, GameObject go)
            : base(parent, go, AppUIWindow.Type.None, true)
        {
            InitializeUI();
        }

        #region AppUIControl Members
        /// <summary>
        /// Detaches the button handlers before the base disposes the controls.
        /// </summary>
        public override void Dispose()
        {
            FinalizeUI();
            base.Dispose();
        }
        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);

            switch (m_state)
            {
                case State.Idle:
                    break;
                case State.Sleep:
                    break;

                case State.RequestQuestInfo:
                    // The request is sent once, and the state drops to Sleep so it is not resent
                    // every frame. The response callback then moves the state to m_nextState
                    // (Open) or to the error state.
                    requestGteEventQuest();
                    m_state = State.Sleep;
                    m_nextState = State.Open;
                    break;


                case State.Open://このシーンを開く
                    // Slots are filled before base.Open so the window appears with data already in
                    // place.
                    setupUI(m_GetEventQuest.response);
                    base.Open(m_openArgs);
                    m_state = State.Idle;
                    break;
                
                case State.StatusErrorGetEventQuest:
                    // Shows the error dialog once and disables the window. The switch to Sleep
                    // stops the dialog from being shown again on the next frame.
                    if (m_GetEventQuest.response.status != 0)
                    {
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)m_GetEventQuest.response.status, OnCloseStatusErrorDialog, false);
                        Enabled = false;
                        m_state = State.Sleep;
                    }
                    break;
            }
        }

        public override void Open(object args)
        {
            m_openArgs = args;
            // Does not show the window right away; Update requests the quest data first and opens
            // the window only after a successful reply.
            m_state = State.RequestQuestInfo;
           
        }
        #endregion

        #region 内部メソッド.

        /// <summary>
        /// 初期化.
        /// </summary>
        private void InitializeUI()
        {
            // Stays hidden until Update reaches the Open state with server data.
            Visible = false;

            m_label_nextUpdate = GetNGUILabel("Panel_Quest/Side/Label_Caption");
            m_button_close = GetButton("Panel_Quest/Side/Button_Close");
            // ボタン設定
            if ((null != m_button_close))
            {
                m_button_close.onClick += OnClickCloseButton;
            }
            m_questInfoObjectList = new List<GameObject>();
            foreach (var obj in m_questInfoObjectNameList)
            {
                string path = "Panel_Quest/" + obj;
                m_questInfoObjectList.Add(GetGameObjectFromPath(path));
            }

            m_questInfoListItemList = new List<QuestInfoListItem>();
            // 表示必要な数だけアイテムにリンクしておく.
            for (int i = 0; i < m_questInfoObjectList.Count; ++i)
            {
                // When a slot object is missing, a null item is still added, so that list indexes
                // keep matching slot names; later loops skip nulls.
                QuestInfoListItem item = null;
                if (null != m_questInfoObjectList[i])
                {
                    var path = "Panel_Quest/" + m_questInfoObjectNameList[i];
                    // Each item's shortcut button is wired to OnClickShortCutButton, which reads
                    // the quest from the button's UserData.
                    item = new QuestInfoListItem(m_questInfoObjectList[i], this, path + "/", ScenePattern.GekitoJapan);
                    if (null != item.ShortCutButton)
                    {
                        item.ShortCutButton.onClick += OnClickShortCutButton;
                    }

                }
                m_questInfoListItemList.Add(item);
            }
        }

        /// <summary>
        /// 終了処理.
        /// </summary>
        private void FinalizeUI()
        {
            if (null != m_button_close)
            {
                m_button_close.onClick -= OnClickCloseButton;
            }

            if (null != m_questInfoListItemList)
            {
                for (int i = 0; i < m_questInfoListItemList.Count; ++i)
                {

                    var questInfoListItem = m_questInfoListItemList[i];
                    if (null != questInfoListItem && null != questInfoListItem.ShortCutButton)
                    {
                        questInfoListItem.ShortCutButton.onClick -= OnClickShortCutButton;
                    }
                }
            }
        }
        private void setupUI(GetEventQuest.Response response)
        {
            if (null != m_label_nextUpdate)
            {
                //更新時刻 
                System.TimeSpan ts = TimeUtility.StrToTimeSpan(response.updateTime);
                string t = TimeUtility.TimeSpanToStr(ts, false, false, true);
                string updateString = GetText(TextId.EVENT_FIGHTING_QUEST_NEXT_UPDATE, new Dictionary<TextWildCard, string> { { TextWildCard.EVENT_DAY_TIME_LIMIT, t } });
                m_label_nextUpdate.text = updateString;
            }
            // The first loop fills slots with the received quests, and the second passes null to
            // every remaining slot up to QUEST_ITEM_NUM. For example, with 3 quests, slots 0–2 get
            // quest data and slots 3–4 are cleared. The slot list is indexed directly, so the
            // response must not carry more than QUEST_ITEM_NUM quests.
            var questNum = response != null ? response.eventQuestInfo.Count : 0;
            int index;
            for (index = 0; index < questNum; index++)
            {
                if (m_questInfoListItemList[index] != null)
                {
                    // クエスト情報をスケジュールリストアイテムに設定する.
                    m_questInfoListItemList[index].setupUIFromQuestInfo(this, response.eventQuestInfo[index]);
                }
            }
            for (; index < QUEST_ITEM_NUM; index++)
            {
                if (m_questInfoListItemList[index] != null)
                {
                    // 取得アイテムがない場合はnullを設定する
                    m_questInfoListItemList[index].setupUIFromQuestInfo(this, null);
                }
            }
        }

        // クエスト情報取得リクエスト実行.
        private void requestGteEventQuest()
        {
            // Drops any earlier response until the callback stores the new one.
            m_GetEventQuest = null;

            ProtocolManager.RequestSimple<GetEventQuest>(
                new GetEventQuest() { request = { questType = (int)CommonDefine.GettableQuestType.EVENT_QUEST } },
                OnRecieveGetEventQuest
            );
        }
        // クエスト情報取得が完了した時のイベントハンドラ.
        private void OnRecieveGetEventQuest(GetEventQuest api)
        {
            m_GetEventQuest = api;

            int status = m_GetEventQuest.response.status ;
            // Status 0 means success; any other value goes to the error branch, which Update
            // handles on its next call.
            if (status != 0)
            {
                m_state = State.StatusErrorGetEventQuest;
                return;
            }

           
            m_state = m_nextState;

        }
        // サーバーエラー発生時のダイアログのコールバック.
        private void OnCloseStatusErrorDialog(SystemDialogManager.Button button)
        {
            // Update has no case for None, so after the error dialog closes the window stays inert
            // until Open is called again.
            m_state = State.None;
        }
        #endregion.

        #region UI更新イベント.
        #region UIのボタンのイベント実装.

        private void OnClickCloseButton(object sender, object args)
        {
            Close();
        }

        #endregion.
        private void OnClickShortCutButton(object sender, object args)
        {
            var btn = (AppUIButton)sender;
            if (btn != null)
            {
                // UserData on a shortcut button holds the QuestInfo its slot shows. Its questLink
                // is stored as an integer and is cast back to the QuestLink enum here.
                var questInfo = (QuestInfo)btn.UserData;
                if (questInfo != null)
                {
                    var questLink = (CommonDefine.QuestLink)questInfo.questLink;// questInfo には整数で入っている　それを定義型に戻す
                    // The caller receives [GotoAnotherScene, questLink] as the close arguments and
                    // picks the destination from the link.
                    Close(new object[] { EventType.GotoAnotherScene, questLink });
                }
            }
        }
        #endregion.

        #endregion.

        #region 演出用の定義群.
        enum State
        {
            None,
            Idle,
            Sleep,
            RequestQuestInfo,    // サーバーからクエスト情報を取得する

            StatusErrorGetEventQuest, // サーバーから成功以外で値が返って来た
            Connecting,
            Open,
            Close,

        }
        #endregion
    }
}
