/*
 * Runs a guild search form. The user either searches by guild name alone or by play-style filters:
 * event style, board style, two activity times, member count and entry setting. Filter values are
 * picked through a drum-roll window that the scene manager shares with this class. Each picker
 * opens that window with a one-shot close handler, which stores the chosen index and redraws the
 * matching icon or label. A search sends a SearchGuild request; on success it opens the shared
 * result window, and its close status is passed on as this window's own close status.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtocolService = Zentenix.ProtocolService;
using ProtocolParam = Zentenix.ProtocolService.Param;
using ErrorCode = Zentenix.Define.ErrorCode;

namespace Zentenix
{
    /// <summary>
    /// Built once from a prefab object by its constructor, then reset and shown by each call to
    /// Open. It finds its sibling windows through the OwnerGuildSceneManager that ParentScene
    /// holds.
    /// </summary>
    public class OwnerGuildSearchWindow : AppUIWindow
    {
        // 閉じステータス.
        public enum CloseStatus
        {
            /// <summary>
            /// Normal is the status used by the cancel button and by a plain close of the result
            /// window; the other two are only passed on from the result window.
            /// </summary>
            Normal,
            GoToMain,
            OpenInformation
        }

        // UI変数.
        AppUIButton						m_cancelButton;
        /// <summary>
        /// Button and label fields stay null when their prefab path is missing; the registration
        /// code skips a null button, but later code such as ClearSearchCondition and isDefault uses
        /// several of these fields without a null check.
        /// </summary>
        AppUIButton						m_searchButton;
        AppUIButton						m_searchNameButton;
        AppUIButton						m_informationButton;
        AppUIButton						m_clearSearchConditionButton;
        AppUIButton						m_changeEventPlayStyleButton;
        AppUIButton						m_changeBBSStyleButton;
        AppUIButton						m_changePlayTime1Button;
        AppUIButton						m_changePlayTime2Button;
        AppUIButton						m_changeMemberNumButton;
        AppUILabel						m_playTime1Label;
        AppUILabel						m_playTime2Label;
        AppUILabel						m_guildMemberNumLabel;
        AppUIWindow						m_drumRollWindow;
        AppUIWindow						m_searchResultWindow;
        AppUIInput						m_guildNameInput;
        UIToggle						m_entrySettingFree;
        UIToggle						m_entrySettingAdmit;
        UIToggle						m_entrySettingAll;
        /// <summary>
        /// Keys are the selection indices of the event and board pickers; values are the icon
        /// objects that the scene manager shows or hides for the chosen index.
        /// </summary>
        Dictionary<int, GameObject>		m_dicEventPlayStyleIcon;
        Dictionary<int, GameObject>		m_dicBBSStyleIcon;

        /// <summary>
        /// The selections sent with a filtered search. ClearSearchCondition resets them, and the
        /// drum-roll close handlers overwrite them when the user picks OK.
        /// </summary>
        int								m_selectIndexEventPlayStyle;
        int								m_selectIndexBBSStyle;
        int								m_selectIndexPlayTime1;
        int								m_selectIndexPlayTime2;
        int								m_selectIndexGuildMemberNum;

        /// <summary>
        /// Holds the last SearchGuild response after the cast; it is null when the response object
        /// was not of that type.
        /// </summary>
        ProtocolService.SearchGuild.Response m_searchGuildResponse;

        /// <summary>
        /// Registers every UI handler during construction, so the window is ready before the first
        /// Open.
        /// </summary>
        public OwnerGuildSearchWindow(AppUIControl parent, GameObject go) :
        base(parent, go, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        //このメソッドは基本的に変更しない.
        public void InitializeUI()
        {
            // Called before any GetInput lookup; the name input field below is fetched through
            // GetInput.
            UseAppUIInput();

            // Each button is looked up by its prefab path and wired to its handler only when it is
            // found.
            m_cancelButton = GetButton("Panel_Guild_Search/Button_Cancel");
            if (m_cancelButton != null)
            {
                m_cancelButton.onClick += OnClickCancel;
            }

            m_searchButton = GetButton("Panel_Guild_Search/Button_Search");
            if (m_searchButton != null)
            {
                m_searchButton.onClick += OnClickSearch;
            }

            m_searchNameButton = GetButton("Panel_Guild_Search/Config/Input_Guild_Name/Button_Search");
            if (m_searchNameButton != null)
            {
                m_searchNameButton.onClick += OnClickSearchName;
            }

            m_informationButton = GetButton("Panel_Guild_Search/Config/Subscription_Settings/Button_Information");
            if (m_informationButton != null)
            {
                m_informationButton.onClick += OnClickInformation;
            }

            m_clearSearchConditionButton = GetButton("Panel_Guild_Search/Button_Clear");
            if (m_clearSearchConditionButton != null)
            {
                m_clearSearchConditionButton.onClick += OnClickClearSearchCondition;
            }

            m_changeEventPlayStyleButton = GetButton("Panel_Guild_Search/Config/Event/Button_Change");
            if (m_changeEventPlayStyleButton != null)
            {
                m_changeEventPlayStyleButton.onClick += OnClickChangeEventPlayStyle;
            }

            m_changeBBSStyleButton = GetButton("Panel_Guild_Search/Config/BBS/Button_Change");
            if (m_changeBBSStyleButton != null)
            {
                m_changeBBSStyleButton.onClick += OnClickChangeBBSStyle;
            }

            m_changePlayTime1Button = GetButton("Panel_Guild_Search/Config/Activity_Time/Button_Change_1");
            if (m_changePlayTime1Button != null)
            {
                m_changePlayTime1Button.onClick += OnClickChangePlayTime1;
            }

            m_changePlayTime2Button = GetButton("Panel_Guild_Search/Config/Activity_Time/Button_Change_2");
            if (m_changePlayTime2Button != null)
            {
                m_changePlayTime2Button.onClick += OnClickChangePlayTime2;
            }

            m_changeMemberNumButton = GetButton("Panel_Guild_Search/Config/Member/Button_Change");
            if (m_changeMemberNumButton != null)
            {
                m_changeMemberNumButton.onClick += OnClickChangeGuildMemberNum;
            }

            m_playTime1Label = GetLabel( "Panel_Guild_Search/Config/Activity_Time/Label_Time_1");
            m_playTime2Label = GetLabel( "Panel_Guild_Search/Config/Activity_Time/Label_Time_2");
            m_guildMemberNumLabel = GetLabel("Panel_Guild_Search/Config/Member/Label_Member");

            // Every text change re-runs the default-state check that decides whether the filtered
            // search button is enabled.
            m_guildNameInput = GetInput("Panel_Guild_Search/Config/Input_Guild_Name");
            if (m_guildNameInput != null)
            {
                m_guildNameInput.onChange += OnChangeGuildNameInput;
            }

            GameObject obj;
            // Each entry-setting toggle gets group 1. In NGUI this makes the three toggles act as
            // radio buttons, so setting one on turns the others off.
            obj = GetGameObjectFromPath("Panel_Guild_Search/Config/Subscription_Settings/Toggle_1");
            if (obj != null) 
            {
                m_entrySettingFree = obj.GetComponent<UIToggle>();
                m_entrySettingFree.group = 1;

                // All three toggles call the same kind of handler, so any change of entry setting
                // refreshes the search button state.
                EventDelegate.Add(m_entrySettingFree.onChange, OnChangeEntrySettingFree);
            }

            obj = GetGameObjectFromPath("Panel_Guild_Search/Config/Subscription_Settings/Toggle_2");
            if (obj != null) 
            {
                m_entrySettingAdmit = obj.GetComponent<UIToggle>();
                m_entrySettingAdmit.group = 1;
                EventDelegate.Add(m_entrySettingAdmit.onChange, OnChangeEntrySettingAdmit);
            }

            obj = GetGameObjectFromPath("Panel_Guild_Search/Config/Subscription_Settings/Toggle_3");
            if (obj != null) 
            {
                m_entrySettingAll = obj.GetComponent<UIToggle>();
                m_entrySettingAll.group = 1;

                EventDelegate.Add(m_entrySettingAll.onChange, OnChangeEntrySettingAll);
            }

            // Keys are added once here. Calling InitializeUI a second time would throw, because
            // Dictionary.Add rejects a duplicate key.
            m_dicEventPlayStyleIcon = new Dictionary<int, GameObject>();
            m_dicEventPlayStyleIcon.Add( 0, GetGameObjectFromPath("Panel_Guild_Search/Config/Event/Style_0") );
            m_dicEventPlayStyleIcon.Add( 1, GetGameObjectFromPath("Panel_Guild_Search/Config/Event/Style_1") );
            // Keys 2 and 3 map to the Style_3 and Style_2 objects, in that order, so a picker
            // index is not always the same as the number in the object name.
            m_dicEventPlayStyleIcon.Add( 2, GetGameObjectFromPath("Panel_Guild_Search/Config/Event/Style_3") );
            m_dicEventPlayStyleIcon.Add( 3, GetGameObjectFromPath("Panel_Guild_Search/Config/Event/Style_2") );
            m_dicEventPlayStyleIcon.Add( 4, GetGameObjectFromPath("Panel_Guild_Search/Config/Event/Style_4") );

            // Board-style keys 0 to 3 map straight to the objects with the same number.
            m_dicBBSStyleIcon = new Dictionary<int, GameObject>();
            m_dicBBSStyleIcon.Add( 0, GetGameObjectFromPath("Panel_Guild_Search/Config/BBS/Style_0") );
            m_dicBBSStyleIcon.Add( 1, GetGameObjectFromPath("Panel_Guild_Search/Config/BBS/Style_1") );
            m_dicBBSStyleIcon.Add( 2, GetGameObjectFromPath("Panel_Guild_Search/Config/BBS/Style_2") );
            m_dicBBSStyleIcon.Add( 3, GetGameObjectFromPath("Panel_Guild_Search/Config/BBS/Style_3") );
        }

        // 更新します.
        public override void Update(float elapsedTime)
        {
            // No per-frame work is added here; all changes are driven by events.
            base.Update(elapsedTime);
        }

        /// <summary>
        /// The args value is ignored; all setup comes from the scene manager.
        /// </summary>
        public override void Open(object args)
        {
            Setup();
        }

        /// <summary>
        /// Caches the sibling windows, sets the name length limit from the common guild info,
        /// resets every filter, and then shows the window. Clearing before base.Open means the
        /// window is never shown with the selections from its last use.
        /// </summary>
        private void Setup() 
        {
            // Although this checks for null, the line that reads the common guild info uses
            // sceneManager with no check.
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager != null) 
            {
                m_searchResultWindow = sceneManager.GetWindow(OwnerGuildSceneManager.WindowType.SearchResult);
                m_drumRollWindow = sceneManager.GetWindow(OwnerGuildSceneManager.WindowType.DrumRoll);
            }

     
            ProtocolService.GetCommonGuildInfo.Response commonGuildInfo = sceneManager.GetCommonGuildInfoResponse();
            if (m_guildNameInput != null) 
            {
                // The longest name allowed in the input comes from the server's common guild info,
                // so the limit follows that data rather than a fixed number.
                m_guildNameInput.SetLimitLength(commonGuildInfo.maxGuildNameLength);
            }

            // Filters are reset on every open, not only on the first.
            ClearSearchCondition();

            base.Open();
        }

        /// <summary>
        /// Restores the starting filters and redraws their icons and labels through the scene
        /// manager. It returns without doing anything if ParentScene is not an
        /// OwnerGuildSceneManager.
        /// </summary>
        private void ClearSearchCondition() 
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }

            // Setting the name input to empty may itself fire OnChangeGuildNameInput, depending on
            // the input class.
            m_guildNameInput.SetString(string.Empty);

            // Admit and Free are turned off before All is turned on, so All is the only toggle
            // left on when this method ends.
            m_entrySettingAdmit.Set(false);
            m_entrySettingFree.Set(false);
            m_entrySettingAll.Set(true);

            m_selectIndexEventPlayStyle = 0;
            sceneManager.SetEventPlayStyleIcon(m_dicEventPlayStyleIcon, m_selectIndexEventPlayStyle);

            m_selectIndexBBSStyle = 0;
            sceneManager.SetBBSStyleIcon(m_dicBBSStyleIcon, m_selectIndexBBSStyle);

            // The first activity time starts at index 7, while the other selectors start at 0.
            // Because isDefault expects index 0 here, it returns false right after a clear until
            // this selector is set to 0.
            m_selectIndexPlayTime1 = 7;
            sceneManager.SetPlayTime( m_playTime1Label, m_selectIndexPlayTime1);

            m_selectIndexPlayTime2 = 0;
            sceneManager.SetPlayTime( m_playTime2Label, m_selectIndexPlayTime2);

            m_selectIndexGuildMemberNum = 0;
            sceneManager.SetGuildMember( m_guildMemberNumLabel, m_selectIndexGuildMemberNum);

            // Enables filtered search directly, without calling isDefault.
            m_searchButton.Enabled = true;
        }

        /// <summary>
        /// Handles the reply to both search buttons, since both requests register this method.
        /// </summary>
        private void OnReceiveSearchGuild( ProtocolService.ProtocolServiceBase res )
        {
            // The as cast gives null for any other response type, and then nothing happens.
            m_searchGuildResponse = res.responseObject as ProtocolService.SearchGuild.Response;
            if (m_searchGuildResponse == null) 
            {
                return;
            }
            // Status 0 is handled as success; any other value is cast to a StatusCode and shown in
            // the system error dialog.
            if (m_searchGuildResponse.status == 0)
            {
                if (m_searchResultWindow != null) 
                {
                    // The close handler is added for each successful search and removes itself in
                    // OnCloseSearchResult, so only one handler is attached for each time the
                    // result window is open.
                    m_searchResultWindow.onClose += OnCloseSearchResult;
                    m_searchResultWindow.Open( m_searchGuildResponse );
                }
            }
            else 
            {
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)m_searchGuildResponse.status, null, false);
            }
        }

        private void OnClickCancel(object sender, object args)
        {
            Close( CloseStatus.Normal );
        }

        /// <summary>
        /// Builds a filtered search from the current selections. guildName is always empty here, so
        /// any text typed in the name input does not affect this search.
        /// </summary>
        private void OnClickSearch(object sender, object args)
        {
            ProtocolService.SearchGuild req = new ProtocolService.SearchGuild();
            req.request.guildName = string.Empty;
            req.request.playStyle = new ProtocolParam.PlayStyle();
            req.request.playStyle.activeTimes = new List<int>();
            // activeTimes always holds two entries, first then second activity time. With the
            // starting values after a clear, the list is [7, 0].
            req.request.playStyle.activeTimes.Add(m_selectIndexPlayTime1);
            req.request.playStyle.activeTimes.Add(m_selectIndexPlayTime2);
            req.request.playStyle.eventDegree = m_selectIndexEventPlayStyle;
            req.request.playStyle.chatStyle = m_selectIndexBBSStyle;
            // Only the selected picker index is sent as memberCount, not an actual count of
            // members.
            req.request.memberCount = m_selectIndexGuildMemberNum;
            req.request.playStyle.subscribeTypes = new List<int>();
            // Admit sends [0], Free sends [1], and All sends [0, 1]. Because the toggles form one
            // radio group, only one branch applies. If none is on, the list is sent empty.
            if (m_entrySettingAdmit.value == true)
            {
                req.request.playStyle.subscribeTypes.Add(0);
            }
            else if (m_entrySettingFree.value == true)
            {
                req.request.playStyle.subscribeTypes.Add(1);
            }
            else if (m_entrySettingAll.value == true) 
            {
                req.request.playStyle.subscribeTypes.Add(0);
                req.request.playStyle.subscribeTypes.Add(1);
            }

            // The response arrives later through OnReceiveSearchGuild; this method returns right
            // after sending the request.
            req.onReceiveResponse += this.OnReceiveSearchGuild;
            ProtocolManager.Request( req, -1f );
        }

        /// <summary>
        /// Searches by name alone. Every other field is set to the same values a filtered search
        /// sends with all selectors at 0 and All on, so the stored filter selections are ignored.
        /// </summary>
        private void OnClickSearchName(object sender, object args)
        {
            ProtocolService.SearchGuild req = new ProtocolService.SearchGuild();
            // The text is sent as typed, and may be empty; no length or content check is done here
            // beyond the input limit set in Setup.
            req.request.guildName = m_guildNameInput.GetString();
            req.request.playStyle = new ProtocolParam.PlayStyle();
            req.request.playStyle.activeTimes = new List<int>();
            req.request.playStyle.activeTimes.Add(0);
            req.request.playStyle.activeTimes.Add(0);
            req.request.playStyle.eventDegree = 0;
            req.request.playStyle.chatStyle = 0;
            req.request.playStyle.subscribeTypes = new List<int>();
            req.request.playStyle.subscribeTypes.Add(0);
            req.request.playStyle.subscribeTypes.Add(1);
            req.request.memberCount = 0;

            req.onReceiveResponse += this.OnReceiveSearchGuild;
            ProtocolManager.Request( req, -1f );
        }

        /// <summary>
        /// Opens the guild intro banner URL from the common guild info in a web view. It does
        /// nothing if the scene manager is not available.
        /// </summary>
        private void OnClickInformation(object sender, object args)
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager != null) 
            {
                ProtocolService.GetCommonGuildInfo.Response commonGuildInfoResponse = sceneManager.GetCommonGuildInfoResponse();
     
                WebViewHelper.Open( commonGuildInfoResponse.guildIntroBanner.url, true, null, false );
            }
        }

        /// <summary>
        /// Resets all filters, the same as on open, but leaves the window visible.
        /// </summary>
        private void OnClickClearSearchCondition(object sender, object args)
        {
            ClearSearchCondition();
        }

        /// <summary>
        /// Opens the shared drum roll with the event-style texts and the current index preselected.
        /// The result comes back through OnCloseEventPlayStyleDrumRoll.
        /// </summary>
        private void OnClickChangeEventPlayStyle(object sender, object args)
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }

            // 鳴り物ウィンドウを開く.
            if (m_drumRollWindow != null)
            {
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
                param.m_titleString = GetText(TextId.GUILD_PLAYSTYLE_EVENT_DRUMROLL_MSG);
                param.m_itemDic = sceneManager.m_dicSearchEventPlayStyleText;
                param.m_selectIndex = m_selectIndexEventPlayStyle;
                // true here, as for board style, while the time and member pickers pass false.
                // Those two get their item dictionary from a scene manager method rather than a
                // field.
                param.m_useTextManager = true;

                // The handler is added before Open and removed in the handler, so each picker gets
                // only its own close event even though all five share one window.
                m_drumRollWindow.onClose += OnCloseEventPlayStyleDrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        /// <summary>
        /// Same flow as the event-style picker, but uses the board-style text dictionary and
        /// OnCloseBBSStyleDrumRoll.
        /// </summary>
        private void OnClickChangeBBSStyle( object sender, object args )
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }

            // 鳴り物ウィンドウを開く.
            if (m_drumRollWindow != null)
            {
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
                param.m_titleString = GetText(TextId.GUILD_PLAYSTYLE_CHAT_DRUMROLL_MSG);
                param.m_itemDic = sceneManager.m_dicSearchBBSStyleText;
                param.m_selectIndex = m_selectIndexBBSStyle;
                param.m_useTextManager = true;

                m_drumRollWindow.onClose += OnCloseBBSStyleDrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        /// <summary>
        /// Both activity-time pickers use the same item dictionary and title. They differ only in
        /// which index is preselected and which close handler stores the result.
        /// </summary>
        private void OnClickChangePlayTime1(object sender, object args)
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }

            if (m_drumRollWindow != null)
            {
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
                param.m_titleString = GetText(TextId.GUILD_PLAYSTYLE_ACTIVE_TIME_DRUMROLL_MSG);
                param.m_itemDic = sceneManager.GetSearchPlayTimeDictionary();
                param.m_selectIndex = m_selectIndexPlayTime1;
                param.m_useTextManager = false;

                m_drumRollWindow.onClose += OnClosePlayTime1DrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        /// <summary>
        /// Writes its choice to the second activity time through OnClosePlayTime2DrumRoll.
        /// </summary>
        private void OnClickChangePlayTime2(object sender, object args)
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }

            if (m_drumRollWindow != null)
            {
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
                param.m_titleString = GetText(TextId.GUILD_PLAYSTYLE_ACTIVE_TIME_DRUMROLL_MSG);
                param.m_itemDic = sceneManager.GetSearchPlayTimeDictionary();
                param.m_selectIndex = m_selectIndexPlayTime2;
                param.m_useTextManager = false;

                m_drumRollWindow.onClose += OnClosePlayTime2DrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        /// <summary>
        /// The member-count picker follows the same one-shot open and close pattern as the other
        /// four pickers.
        /// </summary>
        private void OnClickChangeGuildMemberNum(object sender, object args)
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }

            if (m_drumRollWindow != null)
            {
                OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
                param.m_titleString = GetText(TextId.GUILD_PLAYSTYLE_MEMBER_DRUMROLL_MSG);
                param.m_itemDic = sceneManager.GetSearchGuildMemberNumDictionary();
                param.m_selectIndex = m_selectIndexGuildMemberNum;
                param.m_useTextManager = false;

                m_drumRollWindow.onClose += OnCloseGuildMemberNumDrumRoll;
                m_drumRollWindow.Open(param);
            }
        }

        /// <summary>
        /// The search button is turned off while every filter equals isDefault's default state and
        /// turned on otherwise. The name-search button is not affected.
        /// </summary>
        private void OnChangeGuildNameInput(object sender, object args) 
        {
            if (isDefault()) 
            {
                m_searchButton.Enabled = false;
            }
            else 
            {
                m_searchButton.Enabled = true;
            }
        }

        /// <summary>
        /// The three entry-toggle handlers have the same body. Each one re-checks the default state
        /// after a change in the radio group.
        /// </summary>
        private void OnChangeEntrySettingFree() 
        {
            if (isDefault()) 
            {
                m_searchButton.Enabled = false;
            }
            else 
            {
                m_searchButton.Enabled = true;
            }
        }

        private void OnChangeEntrySettingAdmit() 
        {
            if (isDefault()) 
            {
                m_searchButton.Enabled = false;
            }
            else 
            {
                m_searchButton.Enabled = true;
            }
        }

        private void OnChangeEntrySettingAll() 
        {
            if (isDefault()) 
            {
                m_searchButton.Enabled = false;
            }
            else 
            {
                m_searchButton.Enabled = true;
            }
        }


        /// <summary>
        /// Removes itself first, so a later close of the result window does not close this window
        /// again.
        /// </summary>
        private void OnCloseSearchResult( object sender, object args )
        {
            if (m_searchResultWindow != null) 
            {
                m_searchResultWindow.onClose -= OnCloseSearchResult;
            }

            // The close args are expected to be the result window's CloseStatus value; any other
            // type would make this cast throw.
            OwnerGuildSearchResultWindow.CloseStatus status = (OwnerGuildSearchResultWindow.CloseStatus)args;

            // The result window's Normal status closes this window as Normal. The two checks
            // below map its OpenInformation and GoToMain statuses to the matching statuses of this
            // window, so the scene manager sees the same next step.
            if (status == OwnerGuildSearchResultWindow.CloseStatus.Normal)
            {
                Close(CloseStatus.Normal);
            }

            if (status == OwnerGuildSearchResultWindow.CloseStatus.OpenInformation)
            {
                Close(CloseStatus.OpenInformation);
            }

            if (status == OwnerGuildSearchResultWindow.CloseStatus.GoToMain)
            {
                Close(CloseStatus.GoToMain);
            }
        }

        /// <summary>
        /// The drum roll passes an object array on close: element 0 is its CloseStatus, element 1
        /// the chosen index.
        /// </summary>
        private void OnCloseEventPlayStyleDrumRoll( object sender, object args )
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }
            // The handler is removed before the scene manager check would matter, but after it, so
            // a null scene manager leaves this handler attached.
            if (m_drumRollWindow != null) {
                m_drumRollWindow.onClose -= OnCloseEventPlayStyleDrumRoll;
            }

            object[] parameter = (object[])args;
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)parameter[0];

            // Any status other than OK keeps the previous index and icon, so cancelling the picker
            // changes nothing.
            if (status == OwnerGuildDrumRollWindow.CloseStatus.OK)
            {
                m_selectIndexEventPlayStyle = (int)parameter[1];

                sceneManager.SetEventPlayStyleIcon(m_dicEventPlayStyleIcon, m_selectIndexEventPlayStyle);
                // After a new choice, the search button is enabled unless isDefault finds every
                // filter at its default state.
                if (isDefault()) 
                {
                    m_searchButton.Enabled = false;
                }
                else 
                {
                    m_searchButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Same flow as the event-style handler; the chosen index goes to the board style and its
        /// icon.
        /// </summary>
        private void OnCloseBBSStyleDrumRoll( object sender, object args )
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }
            if (m_drumRollWindow != null) {
                m_drumRollWindow.onClose -= OnCloseBBSStyleDrumRoll;
            }

            object[] parameter = (object[])args;
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)parameter[0];

            if (status == OwnerGuildDrumRollWindow.CloseStatus.OK)
            {
                m_selectIndexBBSStyle = (int)parameter[1];

                sceneManager.SetBBSStyleIcon(m_dicBBSStyleIcon, m_selectIndexBBSStyle);
                if (isDefault()) 
                {
                    m_searchButton.Enabled = false;
                }
                else 
                {
                    m_searchButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Stores the choice as the first activity time and updates its label through SetPlayTime.
        /// </summary>
        private void OnClosePlayTime1DrumRoll( object sender, object args )
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }
            if (m_drumRollWindow != null) {
                m_drumRollWindow.onClose -= OnClosePlayTime1DrumRoll;
            }

            object[] parameter = (object[])args;
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)parameter[0];

            if (status == OwnerGuildDrumRollWindow.CloseStatus.OK)
            {
                m_selectIndexPlayTime1 = (int)parameter[1];

                sceneManager.SetPlayTime( m_playTime1Label, m_selectIndexPlayTime1);
                if (isDefault()) 
                {
                    m_searchButton.Enabled = false;
                }
                else 
                {
                    m_searchButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Stores the choice as the second activity time; the label is drawn by the same scene
        /// manager method as the first.
        /// </summary>
        private void OnClosePlayTime2DrumRoll( object sender, object args )
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }
            if (m_drumRollWindow != null) {
                m_drumRollWindow.onClose -= OnClosePlayTime2DrumRoll;
            }

            object[] parameter = (object[])args;
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)parameter[0];

            if (status == OwnerGuildDrumRollWindow.CloseStatus.OK)
            {
                m_selectIndexPlayTime2 = (int)parameter[1];

                sceneManager.SetPlayTime( m_playTime2Label, m_selectIndexPlayTime2);
                if (isDefault()) 
                {
                    m_searchButton.Enabled = false;
                }
                else 
                {
                    m_searchButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Stores the chosen member-count index and redraws its label through SetGuildMember.
        /// </summary>
        private void OnCloseGuildMemberNumDrumRoll( object sender, object args )
        {
            OwnerGuildSceneManager sceneManager = (OwnerGuildSceneManager)ParentScene;
            if (sceneManager == null) 
            {
                return;
            }
            if (m_drumRollWindow != null) {
                m_drumRollWindow.onClose -= OnCloseGuildMemberNumDrumRoll;
            }

            object[] parameter = (object[])args;
            OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)parameter[0];

            if (status == OwnerGuildDrumRollWindow.CloseStatus.OK)
            {
                m_selectIndexGuildMemberNum = (int)parameter[1];

                sceneManager.SetGuildMember( m_guildMemberNumLabel, m_selectIndexGuildMemberNum );
                if (isDefault()) 
                {
                    m_searchButton.Enabled = false;
                }
                else 
                {
                    m_searchButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns true only when the name is empty, the All entry toggle is on, and all five
        /// selector indices are 0. Any single difference returns false at the first check that
        /// fails.
        /// </summary>
        private bool isDefault()
        {
            // Checked first; a name of even one character makes the state non-default.
            if (m_guildNameInput.GetString() != string.Empty)
            {
                return false;
            }
            // Free or Admit being on counts as a changed filter, because the radio group then has
            // All off.
            if (!m_entrySettingAll.value)
            {
                return false;
            }
            if (m_selectIndexEventPlayStyle != 0)
            {
                return false;
            }
            if (m_selectIndexBBSStyle != 0)
            {
                return false;
            }
            // The default checked here is 0, while ClearSearchCondition sets this index to 7.
            // Example: after a clear and no other change, this check returns false.
            if (m_selectIndexPlayTime1 != 0)
            {
                return false;
            }
            if (m_selectIndexPlayTime2 != 0)
            {
                return false;
            }
            if (m_selectIndexGuildMemberNum != 0)
            {
                return false;
            }
            // Reached only when every filter matches, and each caller then disables the filtered
            // search button.
            return true;
        }
   }
}
