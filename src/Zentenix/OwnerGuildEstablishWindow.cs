/*
 * Gathers a new guild's settings (name, join condition, event and chat play styles, two activity
 * time slots) and sends them as a CreateGuild request. Each Setup resets the fields to defaults
 * and shows them through OwnerGuildSceneManager helpers that set the style icons and time labels.
 * Each Change button opens the scene's shared drum roll window with a Parameter and subscribes a
 * matching onClose handler. That handler unsubscribes itself, reads the [status, id] array and
 * stores the id only on OK. Establish is enabled only while the name has non-whitespace text, and
 * the server response picks a dialog and a CloseStatus.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// ギルド作成ウィンドウ.
    /// </summary>
    public class OwnerGuildEstablishWindow : AppUIWindow
    {
        // ======================================================
        // enum

        /// <summary>
        /// ギルド作成の結果.
        /// </summary>
        public enum CloseStatus
        {
            /// <summary>
            /// Normal follows Cancel, GoToMain follows an AlreadyJoinedGuild error, and
            /// OpenInformation follows a successful creation.
            /// </summary>
            Normal,
            GoToMain,
            OpenInformation,
        }

        // ======================================================
        // private

        /// <summary>
        /// 中止ボタン.
        /// </summary>
        private AppUIButton m_cancelButton;

        /// <summary>
        /// 作成ボタン.
        /// </summary>
        private AppUIButton m_establishButton;

        /// <summary>
        /// 情報ボタン.
        /// </summary>
        private AppUIButton m_informationButton;

        /// <summary>
        /// 一緒に遊ぶスタイルボタン.
        /// </summary>
        private AppUIButton m_changeEventPlayStyleButton;

        /// <summary>
        /// チャットスタイルボタン.
        /// </summary>
        private AppUIButton m_changeBBSStyleButton;

        /// <summary>
        /// 活動時間1ボタン.
        /// </summary>
        private AppUIButton m_changePlayTime1Button;

        /// <summary>
        /// 活動時間2ボタン.
        /// </summary>
        private AppUIButton m_changePlayTime2Button;

        /// <summary>
        /// 活動時間1ラベル.
        /// </summary>
        private AppUILabel m_playTime1Label;

        /// <summary>
        /// 活動時間2ラベル.
        /// </summary>
        private AppUILabel m_playTime2Label;

        /// <summary>
        /// ギルド名.
        /// </summary>
        private AppUIInput m_guildNameInput;

        /// <summary>
        /// エントリートグル.
        /// </summary>
        private UIToggle m_entryToggle;

        /// <summary>
        /// ドラムロール.
        /// </summary>
        private AppUIWindow m_drumRollWindow;

        /// <summary>
        /// 一緒に遊ぶスタイルアイコン表示する用.
        /// </summary>
        private Dictionary<int, GameObject> m_dicEventPlayStyleIcon;

        /// <summary>
        /// チャットスタイルアイコン表示する用.
        /// </summary>
        private Dictionary<int, GameObject> m_dicBBSStyleIcon;

        /// <summary>
        /// 加入条件.
        /// </summary>
        private int m_entrySettingStatus;

        /// <summary>
        /// 一緒に遊ぶスタイル.
        /// </summary>
        private int m_selectIndexEventPlayStyle;

        /// <summary>
        /// チャットスタイル.
        /// </summary>
        private int m_selectIndexBBSStyle;

        /// <summary>
        /// 活動時間1の選択したインデックス.
        /// </summary>
        private int m_selectIndexPlayTime1;

        /// <summary>
        /// 活動時間2の選択したインデックス.
        /// </summary>
        private int m_selectIndexPlayTime2;

        // ======================================================
        // AppUIWindow

        public OwnerGuildEstablishWindow(AppUIControl parent, GameObject go)
                : base(parent, go, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        public void InitializeUI()
        {
            UseAppUIInput();

            m_cancelButton = GetButton("Panel_Guild_Establish/Button_Cancel");
            if (m_cancelButton != null)
            {
                m_cancelButton.onClick += OnClickCancel;
            }
            m_establishButton = GetButton("Panel_Guild_Establish/Button_Establish");
            if (m_establishButton != null)
            {
                m_establishButton.onClick += OnClickEstablish;
            }

            // The information button opens the guild intro banner page given in the common guild
            // info.
            m_informationButton = GetButton("Panel_Guild_Establish/Config/Subscription_Settings/Button_Information");
            if (m_informationButton != null)
            {
                m_informationButton.onClick += OnClickInformation;
            }
            m_changeEventPlayStyleButton = GetButton("Panel_Guild_Establish/Config/Event/Button_Change");
            if (m_changeEventPlayStyleButton != null)
            {
                m_changeEventPlayStyleButton.onClick += OnClickChangeEventPlayStyle;
            }
            m_changeBBSStyleButton = GetButton("Panel_Guild_Establish/Config/BBS/Button_Change");
            if (m_changeBBSStyleButton != null)
            {
                m_changeBBSStyleButton.onClick += OnClickChangeBBSStyle;
            }
            m_changePlayTime1Button = GetButton("Panel_Guild_Establish/Config/Activity_Time/Button_Change_1");
            if (m_changePlayTime1Button != null)
            {
                m_changePlayTime1Button.onClick += OnClickChangePlayTime1;
            }
            m_changePlayTime2Button = GetButton("Panel_Guild_Establish/Config/Activity_Time/Button_Change_2");
            if (m_changePlayTime2Button != null)
            {
                m_changePlayTime2Button.onClick += OnClickChangePlayTime2;
            }

            m_guildNameInput = GetInput("Panel_Guild_Establish/Config/Input_Guild_Name");
            if (m_guildNameInput != null)
            {
                // Each text change re-checks whether Establish may be pressed.
                m_guildNameInput.onChange += OnChangeGuildName;
            }

            GameObject go;
            // Setup calls m_entryToggle.Set, so Toggle_1 must exist under this path.
            if ((go = GetGameObjectFromPath("Panel_Guild_Establish/Config/Subscription_Settings/Toggle_1")) != null)
            {
                m_entryToggle = go.GetComponent<UIToggle>();
                // Toggle_1 on means NeedConfirm and off means NoConfirm; Toggle_2 is only reset in
                // Setup and has no handler.
                EventDelegate.Add(m_entryToggle.onChange, OnChangeEntryToggle);
            }

            m_playTime1Label = GetLabel("Panel_Guild_Establish/Config/Activity_Time/Label_Time_1");
            m_playTime2Label = GetLabel("Panel_Guild_Establish/Config/Activity_Time/Label_Time_2");

            // Keys are the style values that SetEventPlayStyleIcon and the close handler use; key
            // 2 maps to Style_3 and key 3 to Style_2, so the key, not the object name suffix, is
            // the value.
            m_dicEventPlayStyleIcon = new Dictionary<int, GameObject>();
            m_dicEventPlayStyleIcon.Add(1, GetGameObjectFromPath("Panel_Guild_Establish/Config/Event/Style_1"));
            m_dicEventPlayStyleIcon.Add(2, GetGameObjectFromPath("Panel_Guild_Establish/Config/Event/Style_3"));
            m_dicEventPlayStyleIcon.Add(3, GetGameObjectFromPath("Panel_Guild_Establish/Config/Event/Style_2"));
            m_dicEventPlayStyleIcon.Add(4, GetGameObjectFromPath("Panel_Guild_Establish/Config/Event/Style_4"));

            // Chat style keys 1 to 3 map to Style_1 to Style_3 in the same order.
            m_dicBBSStyleIcon = new Dictionary<int, GameObject>();
            m_dicBBSStyleIcon.Add(1, GetGameObjectFromPath("Panel_Guild_Establish/Config/BBS/Style_1"));
            m_dicBBSStyleIcon.Add(2, GetGameObjectFromPath("Panel_Guild_Establish/Config/BBS/Style_2"));
            m_dicBBSStyleIcon.Add(3, GetGameObjectFromPath("Panel_Guild_Establish/Config/BBS/Style_3"));
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        public override void Open(System.Object args)
        {
            Setup();
        }

        private void Setup()
        {
            // Later steps call the scene without a null check, so the parent must be an
            // OwnerGuildSceneManager.
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene != null)
            {
                // The shared drum roll window is looked up again on each open.
                m_drumRollWindow = scene.GetWindow(OwnerGuildSceneManager.WindowType.DrumRoll);
            }

            // The field is set directly, so the default NeedConfirm holds whether or not setting
            // the toggle raises its change event.
            m_entrySettingStatus = (int)Define.JoinCondition.NeedConfirm;
            m_entryToggle.Set(true);

            GameObject go;
            if ((go = GetGameObjectFromPath("Panel_Guild_Establish/Config/Subscription_Settings/Toggle_2")) != null)
            {
                UIToggle toggle = go.GetComponent<UIToggle>();
                toggle.Set(false);
            }

            m_selectIndexEventPlayStyle = (int)Define.PlayStyleEventDegree.Agreeable;
            scene.SetEventPlayStyleIcon(m_dicEventPlayStyleIcon, m_selectIndexEventPlayStyle);
            m_selectIndexBBSStyle = (int)Define.PlayStyleChatStyle.Agreeable;
            scene.SetBBSStyleIcon(m_dicBBSStyleIcon, m_selectIndexBBSStyle);
            // Slot 1 defaults to index 7 and slot 2 to NotUsed; SetPlayTime writes the text for
            // each index into its label.
            m_selectIndexPlayTime1 = 7;
            scene.SetPlayTime(m_playTime1Label, m_selectIndexPlayTime1);
            m_selectIndexPlayTime2 = (int)Define.PlayTimeSlot.NotUsed;
            scene.SetPlayTime(m_playTime2Label, m_selectIndexPlayTime2);

            var common = scene.GetCommonGuildInfoResponse();
            // The hint shows the server's maximum name length; for example a maximum of 12 fills
            // the wildcard with "12", and the input is then cleared and capped at 12.
            var wildcard = new Dictionary<TextWildCard, string>()
            {
                {  TextWildCard.MaxLength ,   common.maxGuildNameLength.ToString() }
            };
            m_guildNameInput.SetDefaultText(GetText(TextId.GUILD_NAME_TEXT_BOX_INIT_MSG, wildcard, false));
            m_guildNameInput.SetString(string.Empty);
            m_guildNameInput.SetLimitLength(common.maxGuildNameLength);

            // The name was just cleared, so this disables Establish until text is typed.
            UpdateEstablishButton();

            Open();
        }

        private void UpdateEstablishButton()
        {
            // A name of only spaces, such as "   ", counts as empty and keeps the button disabled.
            if (StringConversion.IsNullOrWhiteSpace(m_guildNameInput.GetString()))
            {
                m_establishButton.Enabled = false;
            }
            else
            {
                m_establishButton.Enabled = true;
            }
        }

        private void OnReceiveCreateGuild(Zentenix.ProtocolService.ProtocolServiceBase res)
        {
            Zentenix.ProtocolService.CreateGuild.Response response = res.responseObject as Zentenix.ProtocolService.CreateGuild.Response;
            if (response == null) return;
            // On success the response must hold at least one guild, since guilds[0] supplies the
            // name, logo and id.
            if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
            {
                string title = GetText(TextId.COMM_CONFIRM);
                var wildcard = new Dictionary<TextWildCard, string>()
                {
                    {  TextWildCard.GuildName ,   response.guilds[0].guildName }
                };
                // リーダーのチームロゴだけはサーバーから返ってきても無視しているのでここで入れておく
                var appModel = MonoBehaviourSingleton<ApplicationModel>.Instance;
                appModel.guildInfo.leaderTeamLogo = response.guilds[0].leaderTeamLogo;
                // SocketManagerにギルド参加したことを送った後の画面遷移と土台から取得しにいくのでここでいれておく
                appModel.guildInfo.guildId = response.guilds[0].guildId;
                string msg = GetText(TextId.GUILD_ESTABLISH_RESULT_DIALOG_MSG, wildcard, true);
                string button = GetText(TextId.GUILD_TOP_BTN);
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, msg, button,
                    (s) =>
                    {
                        // The dialog's only button closes with OpenInformation.
                        Close(CloseStatus.OpenInformation);
                    }, false, false);
            }
            else if (response.status == (int)Define.ErrorCode.StatusCode.GuildSubscriptionLimitPerDay)
            {
                // No dialog is shown here and the window stays open; the scene is asked for the
                // limit of the current team.
                OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
                if (scene != null)
                {
                    scene.RequestGetGuildSubscriptionLimit(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
                }
            }
            else
            {
                // Only AlreadyJoinedGuild then closes with GoToMain; other errors leave the window
                // open so Establish can be pressed again.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status,
                    (s) =>
                    {
                        if (response.status == (int)Define.ErrorCode.StatusCode.AlreadyJoinedGuild)
                        {
                            Close(CloseStatus.GoToMain);
                        }
                    }, false);
            }
        }

        private void OnClickCancel(object sender, System.Object args)
        {
            Close(CloseStatus.Normal);
        }

        private void OnClickEstablish(object sender, System.Object args)
        {
            // The request carries the current field values; with the defaults activeTimes is [7,
            // (int)NotUsed], and subscribeTypes always holds exactly the one join condition.
            Zentenix.ProtocolService.CreateGuild request = new Zentenix.ProtocolService.CreateGuild();
            request.request.guildName = m_guildNameInput.GetString();
            request.request.playStyle = new Zentenix.ProtocolService.Param.PlayStyle();
            request.request.playStyle.eventDegree = m_selectIndexEventPlayStyle;
            request.request.playStyle.chatStyle = m_selectIndexBBSStyle;
            // Both slots are always sent, in the order slot 1 then slot 2, even when slot 2 is
            // NotUsed.
            request.request.playStyle.activeTimes = new List<int>();
            request.request.playStyle.activeTimes.Add(m_selectIndexPlayTime1);
            request.request.playStyle.activeTimes.Add(m_selectIndexPlayTime2);
            request.request.playStyle.subscribeTypes = new List<int>() { m_entrySettingStatus };

            // Each press makes a new request object with its own handler, and the reply is handled
            // later by OnReceiveCreateGuild.
            request.onReceiveResponse += OnReceiveCreateGuild;
            ProtocolManager.Request(request);
        }

        private void OnClickInformation(object sender, System.Object args)
        {
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene != null)
            {
                var common = scene.GetCommonGuildInfoResponse();
                WebViewHelper.Open(common.guildIntroBanner.url, true);
            }
        }

        private void OnChangeEntryToggle()
        {
            // Toggle on gives NeedConfirm and off gives NoConfirm; the value is sent in
            // subscribeTypes.
            m_entrySettingStatus = (int)(m_entryToggle.value ? Define.JoinCondition.NeedConfirm : Define.JoinCondition.NoConfirm);
        }

        private void OnChangeGuildName(object sender, System.Object args)
        {
            UpdateEstablishButton();
        }

        private void OnClickChangeEventPlayStyle(object sender, System.Object args)
        {
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene == null) return;
            if (m_drumRollWindow != null)
            {
                // Style dictionary values are text keys, so m_useTextManager is true and the drum
                // resolves them with GetText; the current style value is preselected.
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter()
                {
                    m_titleString = GetText(TextId.GUILD_PLAYSTYLE_EVENT_DRUMROLL_MSG),
                    m_itemDic = scene.m_dicControlEventPlayStyleText,
                    m_selectIndex = m_selectIndexEventPlayStyle,
                    m_useTextManager = true,
                };
                // The handler is added just before opening and removes itself on the next close,
                // so each tap adds one subscription.
                m_drumRollWindow.onClose += OnCloseEventPlayStyleDrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        private void OnClickChangeBBSStyle(object sender, System.Object args)
        {
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene == null) return;
            if (m_drumRollWindow != null)
            {
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter()
                {
                    m_titleString = GetText(TextId.GUILD_PLAYSTYLE_CHAT_DRUMROLL_MSG),
                    m_itemDic = scene.m_dicControlBBSStyleText,
                    m_selectIndex = m_selectIndexBBSStyle,
                    m_useTextManager = true,
                };
                m_drumRollWindow.onClose += OnCloseBBSStyleDrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        private void OnClickChangePlayTime1(object sender, System.Object args)
        {
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene == null) return;
            if (m_drumRollWindow != null)
            {
                // The time slot dictionaries from the scene hold ready-made strings, so
                // m_useTextManager is false and they are shown unchanged.
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter()
                {
                    m_titleString = GetText(TextId.GUILD_PLAYSTYLE_ACTIVE_TIME_DRUMROLL_MSG),
                    m_itemDic = scene.GetControlPlayTime1Dictionary(),
                    m_selectIndex = m_selectIndexPlayTime1,
                    m_useTextManager = false,
                };
                // The slot 1 handler is tied to this opening and removes itself when the drum
                // closes.
                m_drumRollWindow.onClose += OnClosePlayTime1DrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        private void OnClickChangePlayTime2(object sender, System.Object args)
        {
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene == null) return;
            if (m_drumRollWindow != null)
            {
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter()
                {
                    m_titleString = GetText(TextId.GUILD_PLAYSTYLE_ACTIVE_TIME_DRUMROLL_MSG),
                    m_itemDic = scene.GetControlPlayTime2Dictionary(),
                    m_selectIndex = m_selectIndexPlayTime2,
                    m_useTextManager = false,
                };
                m_drumRollWindow.onClose += OnClosePlayTime2DrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        private void OnCloseEventPlayStyleDrumRoll(object sender, System.Object args)
        {
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene == null) return;
            if (m_drumRollWindow != null)
            {
                // Unsubscribing first keeps this handler from running when the shared drum is
                // later opened for a different setting.
                m_drumRollWindow.onClose -= OnCloseEventPlayStyleDrumRoll;
            }
            // The drum closes with [CloseStatus, int id]; Cancel keeps the old value, while OK
            // with id 3, for example, stores 3 and shows the icon under key 3 (Style_2).
            object[] param = ((object[])args);
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)((int)param[0]);
            if (status == OwnerGuildDrumRollWindow.CloseStatus.OK)
            {
                m_selectIndexEventPlayStyle = (int)param[1];
                scene.SetEventPlayStyleIcon(m_dicEventPlayStyleIcon, m_selectIndexEventPlayStyle);
            }
        }

        private void OnCloseBBSStyleDrumRoll(object sender, System.Object args)
        {
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene == null) return;
            if (m_drumRollWindow != null)
            {
                // Removing the handler before reading the result leaves the shared drum free for
                // the next Change button.
                m_drumRollWindow.onClose -= OnCloseBBSStyleDrumRoll;
            }
            object[] param = ((object[])args);
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)((int)param[0]);
            // Only OK replaces the chat style; the value stored is the dictionary key of the
            // chosen row.
            if (status == OwnerGuildDrumRollWindow.CloseStatus.OK)
            {
                m_selectIndexBBSStyle = (int)param[1];
                scene.SetBBSStyleIcon(m_dicBBSStyleIcon, m_selectIndexBBSStyle);
            }
        }

        private void OnClosePlayTime1DrumRoll(object sender, System.Object args)
        {
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene == null) return;
            if (m_drumRollWindow != null)
            {
                // Removing the handler keeps a later drum opening for slot 2 or a style from
                // overwriting slot 1.
                m_drumRollWindow.onClose -= OnClosePlayTime1DrumRoll;
            }
            object[] param = ((object[])args);
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)((int)param[0]);
            if (status == OwnerGuildDrumRollWindow.CloseStatus.OK)
            {
                // The chosen key becomes the slot 1 index sent in activeTimes[0], and its text is
                // written into the slot 1 label.
                m_selectIndexPlayTime1 = (int)param[1];
                scene.SetPlayTime(m_playTime1Label, m_selectIndexPlayTime1);
            }
        }

        private void OnClosePlayTime2DrumRoll(object sender, System.Object args)
        {
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene == null) return;
            if (m_drumRollWindow != null)
            {
                // Removes this slot 2 handler before the result is read, as the other close
                // handlers do.
                m_drumRollWindow.onClose -= OnClosePlayTime2DrumRoll;
            }
            object[] param = ((object[])args);
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)((int)param[0]);
            if (status == OwnerGuildDrumRollWindow.CloseStatus.OK)
            {
                // The chosen key becomes the slot 2 index sent in activeTimes[1]; picking NotUsed
                // is stored the same way as any other slot.
                m_selectIndexPlayTime2 = (int)param[1];
                scene.SetPlayTime(m_playTime2Label, m_selectIndexPlayTime2);
            }
        }
    }
}
