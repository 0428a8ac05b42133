/*
 * Lets a guild owner edit the guild's recruiting conditions and send them to the server: event
 * style, board style, two active-time slots and a join comment. Open receives the current settings
 * response and an offer flag. Setup copies those settings into four selection fields and the
 * widgets, and a drum-roll picker shared from the scene manager changes a field when it closes
 * with OK. The decide button starts disabled and is enabled by any OK drum-roll close or comment
 * edit. Pressing it sends UpdateGuildOfferSetting built from the fields, and the reply handler
 * closes the window with a status for the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
    //! ギルドオーナー用 募集条件の編集ウインドウ
    public class OwnerGuildInviteSettingWindow : AppUIWindow {

        // 閉じる理由
        public enum CloseStaus {
            None = 0,       // なし
            Update,         // 更新完了
            GoToMain,       // メインへ
        };


        private AppUIButton                         m_cancelButton;                         //!< 中止ボタン
        private AppUIButton                         m_decideButton;                         //!< 決定ボタン
        private AppUIButton                         m_informationButton;                    //!< 募集条件/ギルド行事などとは？

        private AppUIButton                         m_changeEventPlayStyleButton;           //!< ギルド行事のドラムロール変更ボタン
        private AppUIButton                         m_changeBBSStyleButton;                 //!< 掲示板とのかかわり方ドラムロール変更ボタン
        private AppUIButton                         m_changePlayTime1Button;                //!< プレイタイムドラムロール1変更ボタン
        private AppUIButton                         m_changePlayTime2Button;                //!< プレイタイムドラムロール2変更ボタン

        private AppUILabel                          m_playTime1Label;                       //!< プレイタイム1ラベル
        private AppUILabel                          m_playTime2Label;                       //!< プレイタイム2ラベル

        /// <summary>
        /// Drum-roll picker fetched from the scene manager in Setup and shared by all four change
        /// buttons; while it is null, those buttons do nothing.
        /// </summary>
        private AppUIWindow                         m_drumRollWindow;

        private AppUIInput                          m_commentInput;                         //!< コメント入力

        private Dictionary<int, GameObject>         m_dicEventPlayStyleIcon;                //!< ギルド行事
        private Dictionary<int, GameObject>         m_dicBBSStyleIcon;                      //!< 掲示板とのかかわり方

        /// <summary>
        /// Current selections, seeded from the server's playStyle in Setup and overwritten by OK
        /// drum-roll closes; OnClickDecide sends exactly these four values.
        /// </summary>
        private int                                 m_selectIndexEventPlayStyle = 0;
        private int                                 m_selectIndexBBSStyle       = 0;
        private int                                 m_selectIndexPlayTime1      = 0;
        private int                                 m_selectIndexPlayTime2      = 0;

        /// <summary>
        /// Offer setting handed in through Open and sent unchanged with the update; Setup compares
        /// it with the server's needOffer, and a difference alone is enough to enable the decide
        /// button.
        /// </summary>
        private int                                 m_needOffer = 0;                        // 元々の募集設定(オファー設定)0:自動加入 / 1：申請

        /// <summary>
        /// Settings as read from the server; Setup seeds the selections and comment from it, and
        /// OnClickDecide copies its subscribeTypes, which this window never edits.
        /// </summary>
        private ProtocolService.GetUnassignedGuildInfo.Response m_getUnassignedGuildInfoResponse;

        /// <summary>
        /// InitializeUI runs here once, so each handler is attached a single time no matter how
        /// often the window is opened.
        /// </summary>
        public OwnerGuildInviteSettingWindow(AppUIControl parent, GameObject go) : base(parent, go, Type.None, true, true) {
            InitializeUI();
        }


        public void InitializeUI() {
            UseAppUIInput();

            // Each control is looked up by its path under the panel; a missing one stays null and
            // gets no handler.
            m_cancelButton = GetButton("Panel_Guild_Solicitation_Hope/Button_Cancel");
            if( m_cancelButton != null ) {
                m_cancelButton.onClick += OnClickCancel;
            }

            m_decideButton = GetButton("Panel_Guild_Solicitation_Hope/Button_Decide");
            if( m_decideButton != null ) {
                m_decideButton.onClick += OnClickDecide;
            }

            m_informationButton = GetButton("Panel_Guild_Solicitation_Hope/Config/Button_Information");
            if( m_informationButton != null ) {
                m_informationButton.onClick += OnClickInformation;
            }

            m_changeEventPlayStyleButton = GetButton("Panel_Guild_Solicitation_Hope/Config/Event/Button_Change");
            if( m_changeEventPlayStyleButton != null ) {
                m_changeEventPlayStyleButton.onClick += OnClickChangeEventPlayStyle;
            }

            m_changeBBSStyleButton = GetButton("Panel_Guild_Solicitation_Hope/Config/BBS/Button_Change");
            if( m_changeBBSStyleButton != null ) {
                m_changeBBSStyleButton.onClick += OnClickChangeBBSStyle;
            }

            m_changePlayTime1Button = GetButton("Panel_Guild_Solicitation_Hope/Config/Activity_Time/Button_Change_1");
            if( m_changePlayTime1Button != null ) {
                m_changePlayTime1Button.onClick += OnClickChangePlayTime1;
            }

            m_changePlayTime2Button = GetButton("Panel_Guild_Solicitation_Hope/Config/Activity_Time/Button_Change_2");
            if( m_changePlayTime2Button != null ) {
                m_changePlayTime2Button.onClick += OnClickChangePlayTime2;
            }

            m_commentInput = GetInput("Panel_Guild_Solicitation_Hope/Config/Comment/Input_Comment");
            if( m_commentInput != null ) {
                m_commentInput.onChange += OnChangeComment;
            }

            m_playTime1Label = GetLabel("Panel_Guild_Solicitation_Hope/Config/Activity_Time/Label_Time_1");
            m_playTime2Label = GetLabel("Panel_Guild_Solicitation_Hope/Config/Activity_Time/Label_Time_2");

            // Keys are the event style values and map to icon objects that go to the scene manager
            // with the selected value; keys 2 and 3 point at Style_3 and Style_2, so key order and
            // object names differ.
            m_dicEventPlayStyleIcon = new Dictionary<int, GameObject>();
            m_dicEventPlayStyleIcon.Add(1, GetGameObjectFromPath("Panel_Guild_Solicitation_Hope/Config/Event/Style_1"));
            m_dicEventPlayStyleIcon.Add(2, GetGameObjectFromPath("Panel_Guild_Solicitation_Hope/Config/Event/Style_3"));
            m_dicEventPlayStyleIcon.Add(3, GetGameObjectFromPath("Panel_Guild_Solicitation_Hope/Config/Event/Style_2"));
            m_dicEventPlayStyleIcon.Add(4, GetGameObjectFromPath("Panel_Guild_Solicitation_Hope/Config/Event/Style_4"));

            // Board style keys 1 to 3 map to the objects with the same number.
            m_dicBBSStyleIcon = new Dictionary<int, GameObject>();
            m_dicBBSStyleIcon.Add(1, GetGameObjectFromPath("Panel_Guild_Solicitation_Hope/Config/BBS/Style_1"));
            m_dicBBSStyleIcon.Add(2, GetGameObjectFromPath("Panel_Guild_Solicitation_Hope/Config/BBS/Style_2"));
            m_dicBBSStyleIcon.Add(3, GetGameObjectFromPath("Panel_Guild_Solicitation_Hope/Config/BBS/Style_3"));
        }

        public override void Update(float elapsedTime) {
            base.Update(elapsedTime);
        }

        /// <summary>
        /// args must be an object array with the GetUnassignedGuildInfo response at index 0 and a
        /// boxed int offer setting at index 1; a non-array throws on the cast, and a null args
        /// keeps the values from the previous opening.
        /// </summary>
        public override void Open(object args) {
            // 引数
            object[] args2 = (object[])args;
            if(args2 != null) {
                m_getUnassignedGuildInfoResponse    = args2[0] as ProtocolService.GetUnassignedGuildInfo.Response;
                m_needOffer                         = (int)args2[1];
            }

            Setup();
        }


        //! 初期設定.
        private void Setup() {
            OwnerGuildSceneManager sceneManager = ((OwnerGuildSceneManager)ParentScene);
            if( sceneManager != null ) {
                m_drumRollWindow = sceneManager.GetWindow(OwnerGuildSceneManager.WindowType.DrumRoll);
            }

            ProtocolService.GetCommonGuildInfo.Response commonGuildInfoResponse = sceneManager.GetCommonGuildInfoResponse();

            m_selectIndexEventPlayStyle = m_getUnassignedGuildInfoResponse.playStyle.eventDegree;
            sceneManager.SetEventPlayStyleIcon(m_dicEventPlayStyleIcon, m_selectIndexEventPlayStyle);

            m_selectIndexBBSStyle = m_getUnassignedGuildInfoResponse.playStyle.chatStyle;
            sceneManager.SetBBSStyleIcon(m_dicBBSStyleIcon, m_selectIndexBBSStyle);

            // activeTimes needs at least two entries: index 0 feeds the left slot and index 1 the
            // right, the same order in which OnClickDecide writes them back.
            m_selectIndexPlayTime1 = m_getUnassignedGuildInfoResponse.playStyle.activeTimes[0];
            sceneManager.SetPlayTime(m_playTime1Label, m_selectIndexPlayTime1);

            m_selectIndexPlayTime2 = m_getUnassignedGuildInfoResponse.playStyle.activeTimes[1];
            sceneManager.SetPlayTime(m_playTime2Label, m_selectIndexPlayTime2);

            // The comment length cap comes from the common guild info, not from this guild's own
            // settings.
            m_commentInput.SetString(m_getUnassignedGuildInfoResponse.comment);
            m_commentInput.SetLimitLength(commonGuildInfoResponse.maxJoinGuildCommentLength);

            // 確定ボタンは初期状態はdisabledにする.
            m_decideButton.Enabled = false;
            // 元々の設定と違ったらenabledに.
            if(m_getUnassignedGuildInfoResponse.needOffer != m_needOffer) {
                m_decideButton.Enabled = true;
            }

            // The base Open runs only after every widget holds the server values.
            Open();
        }


        //! 更新を受け取る.
        private void OnReceiveUpdateGuildOfferSetting(ProtocolService.ProtocolServiceBase res) {
            // A null responseObject or one of another type gives null here, and then no dialog
            // appears and the window stays open.
            ProtocolService.UpdateGuildOfferSetting.Response response = res.responseObject as ProtocolService.UpdateGuildOfferSetting.Response;

            if(response != null) {
                // Status 0 is success: a one-button confirm dialog appears, and the window closes
                // with Update only when that button is pressed. Any other status shows the status
                // error dialog, and only GuildJoinRequestAlreadySent closes the window; for other
                // errors it stays open.
                if(response.status == 0) {
                    string guildInvitationCondition1        = GetText(TextId.COMM_CONFIRM);
                    string guildInvitationCondition2        = GetText(TextId.GUILD_INVITE_SETTING_RESULT_DIALOG_MSG);
                    string guildInvitationConditionText     = GetText(TextId.COMM_OK);
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(guildInvitationCondition1, guildInvitationCondition2, guildInvitationConditionText, (SystemDialogManager.Button s) => { Close(CloseStaus.Update); }, false, false);
                }
                else {
                    //! 更新失敗.
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status, (SystemDialogManager.Button b) => {
                        // リストを更新する必要がある場合は一度閉じてみんなのギルドに戻る.
                        if(response.status == (int)ErrorCode.StatusCode.GuildJoinRequestAlreadySent) {
                            Close(CloseStaus.GoToMain);
                        }
                    }, false);
                }
            }
        }

        // キャンセルボタンが押された.
        private void OnClickCancel(object sender, object args) {
            // Nothing is sent and the edits are dropped; the next Open reseeds everything from the
            // response it receives.
            Close(CloseStaus.None);
        }

        //! 確定時に.
        private void OnClickDecide(object sender, object args) {
            // The request is rebuilt on each press from the current selection fields and comment
            // text; subscribeTypes is the only value taken from the server copy.
            ProtocolService.UpdateGuildOfferSetting protocol = new ProtocolService.UpdateGuildOfferSetting();
            protocol.request.needOffer                  = m_needOffer;
            protocol.request.comment                    = m_commentInput.GetString();
            protocol.request.playStyle                  = new PlayStyle();
            protocol.request.playStyle.subscribeTypes   = m_getUnassignedGuildInfoResponse.playStyle.subscribeTypes;
            protocol.request.playStyle.chatStyle        = m_selectIndexBBSStyle;
            protocol.request.playStyle.eventDegree      = m_selectIndexEventPlayStyle;
            // A new two-element list in left-then-right order, matching how Setup reads
            // activeTimes[0] and activeTimes[1].
            protocol.request.playStyle.activeTimes      = new List<int>();
            protocol.request.playStyle.activeTimes.Add(m_selectIndexPlayTime1);
            protocol.request.playStyle.activeTimes.Add(m_selectIndexPlayTime2);

            // The handler is attached to this protocol object only, so each press gets its own
            // response callback.
            protocol.onReceiveResponse += OnReceiveUpdateGuildOfferSetting;

            ProtocolManager.Request(protocol);
        }

        // 募集条件とは？が押された.
        private void OnClickInformation(object sender, object args) {
            // Opens the guild intro banner URL from the common guild info in a web view; a null
            // scene manager does nothing.
            var sceneManager = (OwnerGuildSceneManager)ParentScene;
            if( sceneManager != null ) {

                var commonGuildInfoResponse = sceneManager.GetCommonGuildInfoResponse();

                WebViewHelper.Open(commonGuildInfoResponse.guildIntroBanner.url, true);
            }
        }

        // ギルド行事のドラムロール変更ボタンが押された
        private void OnClickChangeEventPlayStyle(object sender, object args) {
            var sceneManager = (OwnerGuildSceneManager)ParentScene;
            if( sceneManager == null ) {
                return;
            }

            if(null != m_drumRollWindow) {
                // A fresh Parameter carries the scene manager's event style text table and the
                // current value as the starting selection; m_useTextManager is true for both style
                // pickers and false for both play time pickers.
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
                param.m_titleString         = GetText(TextId.GUILD_PLAYSTYLE_EVENT_DRUMROLL_MSG);
                param.m_itemDic             = sceneManager.m_dicControlEventPlayStyleText;
                param.m_selectIndex         = m_selectIndexEventPlayStyle;
                param.m_useTextManager      = true;

                // Because the picker is shared, the close handler is added just before opening and
                // removes itself when called, so only the handler of the button that opened it
                // runs. Example: open events and close, then open board style; only
                // OnCloseBBSStyleDrumRoll is attached for the second close.
                m_drumRollWindow.onClose    += OnCloseEventPlayStyleDrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        // 掲示板とのかかわり方ドラムロール変更ボタンが押された
        private void OnClickChangeBBSStyle(object sender, object args) {
            var sceneManager = (OwnerGuildSceneManager)ParentScene;
            if( sceneManager == null ) {
                return;
            }
            if(null != m_drumRollWindow) {
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
                param.m_titleString         = GetText(TextId.GUILD_PLAYSTYLE_CHAT_DRUMROLL_MSG);
                // Same flow as the event picker, using the board style text table and the current
                // board style value.
                param.m_itemDic             = sceneManager.m_dicControlBBSStyleText;
                param.m_selectIndex         = m_selectIndexBBSStyle;
                param.m_useTextManager      = true;

                m_drumRollWindow.onClose    += OnCloseBBSStyleDrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        // プレイタイムドラムロール(左)ボタンが押された
        private void OnClickChangePlayTime1(object sender, object args) {
            var sceneManager = (OwnerGuildSceneManager)ParentScene;
            if( sceneManager == null ) {
                return;
            }
            if(null != m_drumRollWindow) {
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
                param.m_titleString         = GetText(TextId.GUILD_PLAYSTYLE_ACTIVE_TIME_DRUMROLL_MSG);
                // Each time slot asks the scene manager for its own item dictionary.
                param.m_itemDic             = sceneManager.GetControlPlayTime1Dictionary();
                param.m_selectIndex         = m_selectIndexPlayTime1;
                param.m_useTextManager      = false;

                m_drumRollWindow.onClose    += OnClosePlayTime1DrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        // プレイタイムドラムロール(右)ボタンが押された
        private void OnClickChangePlayTime2(object sender, object args) {
            var sceneManager = (OwnerGuildSceneManager)ParentScene;
            if( sceneManager == null ) {
                return;
            }
            if(null != m_drumRollWindow) {
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
                param.m_titleString         = GetText(TextId.GUILD_PLAYSTYLE_ACTIVE_TIME_DRUMROLL_MSG);
                // Right-slot counterpart of the left picker, with its own item dictionary and
                // current value.
                param.m_itemDic             = sceneManager.GetControlPlayTime2Dictionary();
                param.m_selectIndex         = m_selectIndexPlayTime2;
                param.m_useTextManager      = false;

                m_drumRollWindow.onClose    += OnClosePlayTime2DrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        // ドラムロールウィンドウが閉じられた際の処理(ギルド行事)
        private void OnCloseEventPlayStyleDrumRoll(object sender, object args) {
            var sceneManager = (OwnerGuildSceneManager)ParentScene;
            if( sceneManager == null ) {
                return;
            }
            if(null != m_drumRollWindow) {
                // Removed before args are read, so a later opening of the shared picker by another
                // button does not also update this field.
                m_drumRollWindow.onClose -= OnCloseEventPlayStyleDrumRoll;
            }

            // args is an object array: index 0 holds the close status as a boxed int and index 1
            // the chosen key; index 1 is read only on OK.
            object[] args2 = (object[])args;
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)(int)args2[0];
            // OKだったらドラムロールの表示を切り替える.
            if(status == OwnerGuildDrumRollWindow.CloseStatus.OK) {
                // Any OK enables the decide button, even if the same value is picked again.
                // Example: event style 2 confirmed again as 2 still enables it, and the request
                // resends 2.
                m_decideButton.Enabled = true;
                m_selectIndexEventPlayStyle = (int)args2[1];

                sceneManager.SetEventPlayStyleIcon(m_dicEventPlayStyleIcon, m_selectIndexEventPlayStyle);
            }
        }

        // ドラムロールウィンドウが閉じられた際の処理(掲示板とのかかわり方)
        private void OnCloseBBSStyleDrumRoll(object sender, object args) {
            var sceneManager = (OwnerGuildSceneManager)ParentScene;
            if( sceneManager == null ) {
                return;
            }
            if(null != m_drumRollWindow) {
                m_drumRollWindow.onClose -= OnCloseBBSStyleDrumRoll;
            }

            object[] args2 = (object[])args;
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)(int)args2[0];
            // OKだったらドラムロールの表示を切り替える.
            if(status == OwnerGuildDrumRollWindow.CloseStatus.OK) {
                // Board style counterpart of the event close handler; the picked key selects the
                // icon through m_dicBBSStyleIcon.
                m_decideButton.Enabled = true;
                m_selectIndexBBSStyle = (int)args2[1];

                sceneManager.SetBBSStyleIcon(m_dicBBSStyleIcon, m_selectIndexBBSStyle);
            }
        }

        // ドラムロールウィンドウが閉じられた際の処理(活動時間1)
        private void OnClosePlayTime1DrumRoll(object sender, object args) {
            var sceneManager = (OwnerGuildSceneManager)ParentScene;
            if( sceneManager == null ) {
                return;
            }
            if(null != m_drumRollWindow) {
                m_drumRollWindow.onClose -= OnClosePlayTime1DrumRoll;
            }

            object[] args2 = (object[])args;
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)(int)args2[0];
            // OKだったらドラムロールの表示を切り替える.
            if(status == OwnerGuildDrumRollWindow.CloseStatus.OK) {
                // The chosen value goes into the left slot, which OnClickDecide sends as
                // activeTimes[0].
                m_decideButton.Enabled = true;
                m_selectIndexPlayTime1 = (int)args2[1];

                sceneManager.SetPlayTime(m_playTime1Label, m_selectIndexPlayTime1);
            }
        }

        // ドラムロールウィンドウが閉じられた際の処理(活動時間2)
        private void OnClosePlayTime2DrumRoll(object sender, object args) {
            var sceneManager = (OwnerGuildSceneManager)ParentScene;
            if( sceneManager == null ) {
                return;
            }
            if(null != m_drumRollWindow) {
                m_drumRollWindow.onClose -= OnClosePlayTime2DrumRoll;
            }

            object[] args2 = (object[])args;
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)(int)args2[0];
            // OKだったらドラムロールの表示を切り替える.
            if(status == OwnerGuildDrumRollWindow.CloseStatus.OK) {
                // The chosen value goes into the right slot, which OnClickDecide sends as
                // activeTimes[1].
                m_decideButton.Enabled = true;
                m_selectIndexPlayTime2 = (int)args2[1];

                sceneManager.SetPlayTime(m_playTime2Label, m_selectIndexPlayTime2);
            }
        }

        // メッセージ入力で入力が変更された.
        private void OnChangeComment(object sender, object args) {
            // Any change event enables the decide button, even if the text is edited back to the
            // original comment.
            m_decideButton.Enabled = true;
        }
    }
}
