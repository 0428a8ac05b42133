/*
 * Collects a join comment for one guild, sends a RequestJoinGuild request and closes with a status
 * telling the scene where to go next. Open takes an object array of the GuildInfo and an int
 * OpenStatus. Setup fills the profile panel through OwnerGuildSceneManager, then caps and prefills
 * the comment input from the scene's common guild info. The Apply button sends the request, and
 * OnReceiveRequestJoinGuild turns the response into a dialog whose button picks the CloseStatus. A
 * per-day limit result closes nothing and asks the scene to fetch the subscription limit instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Yaml = Zentenix;
using Zentenix;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// ギルド加入申請ウィンドウ.
    /// </summary>
    public class OwnerGuildEntryRequestWindow : AppUIWindow
    {
        // ======================================================
        // enum

        /// <summary>
        /// ギルド加入申請の結果.
        /// </summary>
        public enum CloseStatus
        {
            Normal,
            Request,
            GoToTop,
            GoToMain,
            OpenInformation,
            /// <summary>
            /// Already has the same value as Request, so an onClose handler cannot tell the two
            /// apart.
            /// </summary>
            Already = Request,  // 加入申請を出して戻った
        }

        /// <summary>
        /// 開いた時のステータス.
        /// </summary>
        public enum OpenStatus
        {
            /// <summary>
            /// Passed to Open as an int in element 1 of the argument array.
            /// </summary>
            FromSearchResult,
            FromInformationGuest,
        }

        // ======================================================
        // private

        /// <summary>
        /// 中止ボタン.
        /// </summary>
        private AppUIButton m_cancelButton;

        /// <summary>
        /// 申請ボタン.
        /// </summary>
        private AppUIButton m_requestButton;

        /// <summary>
        /// 申請コメント入力.
        /// </summary>
        private AppUIInput m_entryCommentInput;

        /// <summary>
        /// 開いた時のステータス.
        /// </summary>
        private OpenStatus m_openStatus;

        /// <summary>
        /// ギルド情報.
        /// </summary>
        private Yaml.ProtocolService.Param.GuildInfo m_guildInfo;

        // ======================================================
        // AppUIWindow

        public OwnerGuildEntryRequestWindow(AppUIControl parent, GameObject go)
                : base(parent, go, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        public void InitializeUI()
        {
            UseAppUIInput();

            m_cancelButton = GetButton("Panel_Guild_Apply/Button_Cancel");
            if (m_cancelButton != null)
            {
                m_cancelButton.onClick += OnClickCancel;
            }
            m_requestButton = GetButton("Panel_Guild_Apply/Button_Apply");
            if (m_requestButton != null)
            {
                m_requestButton.onClick += OnClickRequest;
            }

            m_entryCommentInput = GetInput("Panel_Guild_Apply/Comment/Input_Comment");
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        public override void Open(System.Object args)
        {
            // Expected layout is [GuildInfo, int]; for example new object[] { info,
            // (int)OpenStatus.FromSearchResult }.
            var param = (object[])args;
            m_guildInfo = (Yaml.ProtocolService.Param.GuildInfo)param[0];
            m_openStatus = (OpenStatus)((int)param[1]);
            Setup();
        }

        private void Setup()
        {
            // Without an OwnerGuildSceneManager parent or the profile object, Setup returns before
            // the parameterless Open, so the window is not opened.
            OwnerGuildSceneManager scene = (ParentScene as OwnerGuildSceneManager);
            if (scene == null) return;

            GameObject ui = GetGameObjectFromPath("Panel_Guild_Apply/Guild_Profile");
            if (ui == null) return;
            scene.SetupGuildInformation(ui, m_guildInfo, m_guildInfo.profile);
            if (m_entryCommentInput != null)
            {
                // The cap comes from the server's common guild info, and the default comment is
                // set after the cap is applied.
                var common = scene.GetCommonGuildInfoResponse();
                m_entryCommentInput.SetLimitLength(common.maxJoinGuildCommentLength);
                m_entryCommentInput.SetString(GetText(TextId.GUILD_SEARCH_JOIN_REQUEST_DIALOG_COMMENT_INIT_DEFAULT));
            }

            Open();
        }

        private void OnReceiveRequestJoinGuild(Zentenix.ProtocolService.ProtocolServiceBase res)
        {
            // A response of any other type is ignored: no dialog is shown and the window stays
            // open.
            Zentenix.ProtocolService.RequestJoinGuild.Response response = res.responseObject as Zentenix.ProtocolService.RequestJoinGuild.Response;
            if (response == null) return;
            if (response.status == (int)Yaml.Define.ErrorCode.StatusCode.Success)
            {
                // Accept shows a two-button dialog: the left (continue) button closes with Request
                // and the right (close) button closes with GoToTop.
                if (response.joinResult == (int)Yaml.Define.JoinGuildResult.Accept)
                {
                    string title = GetText(TextId.COMM_CONFIRM);
                    // The dialog text gets the guild name from the GuildInfo passed to Open.
                    var wildcard = new Dictionary<TextWildCard, string>()
                    {
                        {  TextWildCard.GuildName ,   m_guildInfo.guildName }
                    };
                    string msg = GetText(TextId.GUILD_SEARCH_JOIN_REQUEST_RESULT_DIALOG_MSG, wildcard, true);
                    string button1 = GetText(TextId.GUILD_SEARCH_CONTINUE_BTN);
                    string button2 = GetText(TextId.COMM_CLOSE);
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, msg, button1, button2,
                        (s) =>
                        {
                            // Two separate checks; any other button value leaves the window open.
                            if (s == SystemDialogManager.Button.Left)
                            {
                                Close(CloseStatus.Request);
                            }
                            if (s == SystemDialogManager.Button.Right)
                            {
                                Close(CloseStatus.GoToTop);
                            }
                        }, false, false);
                }
                else
                {
                    string title = GetText(TextId.COMM_CONFIRM);
                    var wildcard = new Dictionary<TextWildCard, string>()
                    {
                        {  TextWildCard.GuildName ,   m_guildInfo.guildName }
                    };
                    // Any join result other than Accept shows one button that closes with
                    // OpenInformation.
                    string msg = GetText(TextId.GUILD_SEARCH_JOIN_DIALOG_MSG, wildcard, true);
                    string button = GetText(TextId.GUILD_TOP_BTN);
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, msg, button,
                        (s) =>
                        {
                            Close(CloseStatus.OpenInformation);
                        }, false, false);
                }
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
                // Other statuses show the standard error dialog; only AlreadyJoinedGuild and
                // GuildMemberAlreadyFull then close with GoToMain, and the rest leave the window
                // open so the request can be sent again.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Yaml.Define.ErrorCode.StatusCode)response.status,
                    (s) =>
                    {
                        if (response.status == (int)Define.ErrorCode.StatusCode.AlreadyJoinedGuild ||
                            response.status == (int)Define.ErrorCode.StatusCode.GuildMemberAlreadyFull)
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

        private void OnClickRequest(object sender, System.Object args)
        {
            // Both open statuses send the same request, built from the guild id and the current
            // comment text; any other status value sends nothing.
            if (m_openStatus == OpenStatus.FromInformationGuest)
            {
                Yaml.ProtocolService.RequestJoinGuild request = new Zentenix.ProtocolService.RequestJoinGuild();
                request.request.guildId = m_guildInfo.guildId;
                request.request.comment = m_entryCommentInput.GetString();
                // Each tap makes a new request object with its own handler, and the reply arrives
                // later through OnReceiveRequestJoinGuild.
                request.onReceiveResponse += OnReceiveRequestJoinGuild;
                ProtocolManager.Request(request);
            }
            else if (m_openStatus == OpenStatus.FromSearchResult)
            {
                Yaml.ProtocolService.RequestJoinGuild request = new Zentenix.ProtocolService.RequestJoinGuild();
                request.request.guildId = m_guildInfo.guildId;
                request.request.comment = m_entryCommentInput.GetString();
                request.onReceiveResponse += OnReceiveRequestJoinGuild;
                ProtocolManager.Request(request);
            }
        }
    }
}
