/*
 * Shows a popup listing up to five event quests fetched from the server, each row with a title,
 * first reward, clear mark and a shortcut button. Open only records its arguments and sets a
 * state. Update then drives a small state machine: it sends the request, sleeps until the callback
 * picks the next state, and finally fills the rows and opens the base window, or shows an error
 * dialog. QuestInfoListItem owns one row's widgets and redraws them from a QuestInfo, or hides the
 * row for null. HyphenationLabel wraps text for a label and pulls forbidden line-start characters
 * back onto the previous line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using CommonDefine = Zentenix.Define.CommonDefine;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	public class EventQuestWindow : AppUIWindow
	{
		/// <summary>
		/// Sleep means waiting for the network callback, which then overwrites m_state with
		/// m_nextState or the error state.
		/// </summary>
		private enum State
		{
			None,
			Idle,
			Sleep,
            RequestQuestInfo,
            StatusErrorGetEventQuest,
			Connecting,
			Open,
			Close,
		}

		/// <summary>
		/// Used as the first element of the array passed to Close when a shortcut is chosen; the
		/// second element is the QuestLink.
		/// </summary>
		public enum EventType
		{
			None,
			GotoAnotherScene,
		}

		UILabel m_label_nextUpdate = null;
		AppUIButton m_button_close = null;
		/// <summary>
		/// Row object names under Panel_Quest; the index of each name is the row index, matched to
		/// the same index in response.eventQuestInfo.
		/// </summary>
		private static string[] m_questInfoObjectNameList = new string[] 
		{
			"Quest_List_1",
			"Quest_List_2",
			"Quest_List_3",
			"Quest_List_4",
			"Quest_List_5"
		};
		/// <summary>
		/// Static initializers run in textual order, so this must stay below
		/// m_questInfoObjectNameList or it would read a null array.
		/// </summary>
		private static int QUEST_ITEM_NUM = m_questInfoObjectNameList.Length;
		/// <summary>
		/// Entries can be null when a path is not found; later code checks for that.
		/// </summary>
		List<GameObject> m_questInfoObjectList = null;			// リストの非表示とかに使う
		/// <summary>
		/// Parallel to m_questInfoObjectList; a null is added for each missing object so indices
		/// stay aligned.
		/// </summary>
		List<QuestInfoListItem> m_questInfoListItemList = null;

        /// <summary>
        /// Kept so the Open state can pass the same arguments to base.Open once the response has
        /// arrived.
        /// </summary>
        object[]        m_openArgs = null;
		CommonDefine.QuestType m_questType;

		/// <summary>
		/// Set in Open and read by QuestInfoListItem through the window, because the rows are built
		/// before Open runs.
		/// </summary>
		public ScenePattern m_scenePattern = ScenePattern.Unknown;
		/// <summary>
		/// Latest response; cleared before each request.
		/// </summary>
		GetEventQuest m_GetEventQuest = null;

		State m_state = State.None;
		/// <summary>
		/// State the response callback switches to when the status is 0.
		/// </summary>
		State m_nextState = State.None;

        private static Dictionary<CommonDefine.QuestLink, ScenePattern> m_questLinkToScenePatternTbl = new Dictionary<CommonDefine.QuestLink, ScenePattern>
        {
            {CommonDefine.QuestLink.SCOUT, ScenePattern.Scout_New},
            {CommonDefine.QuestLink.ORGANIZATION, ScenePattern.TeamOrganization},
            {CommonDefine.QuestLink.PENNANT, ScenePattern.Pennant_New},
            {CommonDefine.QuestLink.HOMETOWN, ScenePattern.HomeTown},
            {CommonDefine.QuestLink.EXCITEMATCH, ScenePattern.ExciteMatch},
            {CommonDefine.QuestLink.SKILL, ScenePattern.Skill},
            {CommonDefine.QuestLink.SUPPORT, ScenePattern.SupportCenter_New},
			{CommonDefine.QuestLink.ABROAD, ScenePattern.StudyAbroad_New},
            {CommonDefine.QuestLink.ORIGINALPLAYER, ScenePattern.OriginalPlayer_New},
            {CommonDefine.QuestLink.FANCLUB, ScenePattern.FanClub_New },
            {CommonDefine.QuestLink.TRAINING, ScenePattern.Training_New },
			{CommonDefine.QuestLink.OWNERINFORMATION, ScenePattern.OwnerInformation },
        };

        /// <summary>
        /// Filled once when the class is first used, so TextManager must already exist then and
        /// later text changes are not picked up. EVENT, EVENT_EXCAVATION and OWNERINFORMATION all
        /// share the COMM_EVENT text.
        /// </summary>
        public static readonly Dictionary<CommonDefine.QuestLink, string> questLinkToTextIdTbl = new Dictionary<CommonDefine.QuestLink, string>{
            {CommonDefine.QuestLink.ANOTHER, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ANOTHER)},
			{CommonDefine.QuestLink.SCOUT, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SCOUT)},
			{CommonDefine.QuestLink.ORGANIZATION, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ORGANIZATION)},
			{CommonDefine.QuestLink.PENNANT, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PENNANT)},
			{CommonDefine.QuestLink.HOMETOWN, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_HOMETOWN)},
			{CommonDefine.QuestLink.EXCITEMATCH, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_EXCITEMATCH)},
			{CommonDefine.QuestLink.SKILL, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SKILL)},
			{CommonDefine.QuestLink.SUPPORT, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SUPPORT)},
			{CommonDefine.QuestLink.ABROAD, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ABROAD)},
			{CommonDefine.QuestLink.ORIGINALPLAYER, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ORIGINALPLAYER)},
			{CommonDefine.QuestLink.FANCLUB, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_FANCLUB)},
			{CommonDefine.QuestLink.TRAINING, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_TRAINING)},
            {CommonDefine.QuestLink.FIGHTING, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_FIGHTING_TITLE)},
            {CommonDefine.QuestLink.EVENT, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_EVENT)},
            {CommonDefine.QuestLink.EVENT_EXCAVATION, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_EVENT)},
            {CommonDefine.QuestLink.OWNERINFORMATION, MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_EVENT)},
		};

		/// <summary>
		/// The UI is built at once but stays hidden until a response arrives after Open.
		/// </summary>
		public EventQuestWindow(AppUIControl parent, GameObject go) : base(parent, go, Type.None, true, true)
		{
			InitializeUI();
		}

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
				// Idle, None and any other state do nothing each frame.
				case State.Idle:
				default:
					{

					}
					break;
				case State.Sleep:
					{

					}
					break;
				
                // The request is sent once; Sleep holds the window until OnRecieveGetEventQuest
                // changes the state.
                case State.RequestQuestInfo:
                    {
	                    requestGteEventQuest();
	                    m_state = State.Sleep;
	                    m_nextState = State.Open;
                    }
                    break;
                // Reached only through the callback with status 0, so the response is present
                // here.
                case State.Open:
                    {
                        setupUI(m_GetEventQuest.response);

                        base.Open(m_openArgs);

                        m_state = State.Idle;
                    }
                    break;
				
                // Shows the error dialog and disables the window; OnCloseStatusErrorDialog later
                // moves the state to None.
                case State.StatusErrorGetEventQuest:
                    {
                        if (m_GetEventQuest.response.status != 0)
                        {
                            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)m_GetEventQuest.response.status, OnCloseStatusErrorDialog);
                            this.Enabled = false;
                            m_state = State.Sleep;
                        }
                    }
                    break;
			}
		}
		
		/// <summary>
		/// args must be an object[] holding a ScenePattern at index 0 and a QuestType at index 1.
		/// The window is not shown here; the whole array is handed to base.Open only after the
		/// server replies.
		/// </summary>
		public override void Open(System.Object args)
		{
			m_openArgs = (object[])args;
			m_scenePattern	= (ScenePattern)m_openArgs[0];
            m_questType = (CommonDefine.QuestType)m_openArgs[1];
			m_state = State.RequestQuestInfo;
		}

		/// <summary>
		/// Hidden first so nothing shows before data arrives; missing widgets stay null and are
		/// skipped wherever they are used.
		/// </summary>
		void InitializeUI()
		{
			{
				this.Visible = false;
			}
			// クエスト情報
			m_label_nextUpdate = GetNGUILabel("Panel_Quest/Side/Label_Caption");

			// 閉じるボタン
			m_button_close = GetButton("Panel_Quest/Side/Button_Close");
			if (m_button_close != null)
			{
				m_button_close.onClick += OnClickCloseButton;
			}

			/////////////////////////////////////////////////////////
			// リストへの登録
			/////////////////////////////////////////////////////////
			// オブジェクトリストへの登録
			m_questInfoObjectList = new List<GameObject>();
			{
				for (int i = 0; i < m_questInfoObjectNameList.Length; ++i)
				{
					// For example, "Panel_Quest/Quest_List_1" for the first row.
					string path = "Panel_Quest/" + m_questInfoObjectNameList[i];
					m_questInfoObjectList.Add(GetGameObjectFromPath(path));
				}
			}
			// コントロールクラスのリストへの登録
			m_questInfoListItemList = new List<QuestInfoListItem>();
			for (int i = 0; i < m_questInfoObjectList.Count; ++i)
			{
				QuestInfoListItem info = null;
				if (m_questInfoObjectList[i] != null)
				{
					string rootPath = "Panel_Quest/" + m_questInfoObjectNameList[i];
					// m_scenePattern is still Unknown at this point, since the constructor runs
					// before Open.
					info = new QuestInfoListItem(m_questInfoObjectList[i], this, rootPath + "/", m_scenePattern);

					if (info.ShortCutButton != null)
					{
						info.ShortCutButton.onClick += this.OnClickShortCutButton;
					}
				}
				m_questInfoListItemList.Add(info);
			}
		}

		/// <summary>
		/// ユーザーインターフェイスの終了
		/// </summary>
		private void FinalizeUI()
		{
			// Removes the handlers added in InitializeUI, so a disposed window no longer receives
			// clicks.
			if (m_button_close != null)
			{
				m_button_close.onClick -= this.OnClickCloseButton;
			}

			if (m_questInfoListItemList != null)
			{
				for (int i = 0; i < m_questInfoListItemList.Count; ++i)
				{
					QuestInfoListItem ctrl = m_questInfoListItemList[i];
					if (ctrl != null && ctrl.ShortCutButton != null)
					{
						ctrl.ShortCutButton.onClick -= this.OnClickShortCutButton;
					}
				}
			}
		}

		/// <summary>
		/// Writes the next-update caption from response.updateTime, then fills each row with its
		/// quest or hides it.
		/// </summary>
		private void setupUI(GetEventQuest.Response response)
		{
			{
				if (m_label_nextUpdate != null)
				{
					System.TimeSpan timeSpan = TimeUtility.StrToTimeSpan(response.updateTime);
					string timeStr = TimeUtility.TimeSpanToStr(timeSpan, false, false, true);
					string str = GetText(TextId.EVENT_FIGHTING_QUEST_NEXT_UPDATE, new Dictionary<TextWildCard, string>
					{
						{TextWildCard.EVENT_FIGHTING_QUEST_NEXT_UPDATE_TIME, timeStr},
					});
					m_label_nextUpdate.text = str;
				}
			}
			// The count must not exceed five, or indexing past the row list throws. With three
			// quests, rows 0–2 get data and rows 3–4 get null and are hidden.
			int eventListCount = response != null ? response.eventQuestInfo.Count : 0;
			int i = 0;
			// 途中から null
			for ( i = 0; i < eventListCount; ++i)
			{
				if (m_questInfoListItemList[i] != null)
				{
					m_questInfoListItemList[i].setupUIFromQuestInfo(this, response.eventQuestInfo[i]);
				}
			}
			// ラストまで null
			for ( ; i < QUEST_ITEM_NUM; ++i)
			{
				if (m_questInfoListItemList[i] != null)
				{
					m_questInfoListItemList[i].setupUIFromQuestInfo(this, null);
				}
			}
		}

// プロトコル
		private void requestGteEventQuest()
		{
			// Cleared so no earlier response is read while the new one is pending.
			m_GetEventQuest = null;
			// The object initializer sets questType on the request object that GetEventQuest
			// already creates.
			GetEventQuest param = new GetEventQuest { request = { questType = (int)m_questType } };
			ProtocolManager.RequestSimple<GetEventQuest>(param, OnRecieveGetEventQuest);
		}
		/// <summary>
		/// Only stores the result and the next state; the UI work happens on the next Update.
		/// </summary>
		private void OnRecieveGetEventQuest(GetEventQuest api)
		{
			m_GetEventQuest = api;
			int status = m_GetEventQuest.response.status;
			switch (status)
			{
				case 0:
					{
						m_state = m_nextState;
					}
					break;
				
				default:
					{
						m_state = State.StatusErrorGetEventQuest;
					}
					break;
			}
		}
// ステータスエラー
		void OnCloseStatusErrorDialog(SystemDialogManager.Button button)
		{
			// None falls into Update's default branch, so the window stays idle and disabled.
			m_state = State.None;
		}
		
		
// イベントハンドラ
		private void OnClickCloseButton(System.Object sender, System.Object args)
		{
			Close();
		}
		/// <summary>
		/// UserData holds the QuestInfo stored by setupUIFromQuestInfo. Closing with
		/// [GotoAnotherScene, link] lets the caller decide which scene to move to.
		/// </summary>
		private void OnClickShortCutButton(System.Object sender, System.Object args)
		{
			var button = (AppUIButton)sender;
			if (button != null)
			{
				QuestInfo questInfo = (QuestInfo)button.UserData;
                if (questInfo != null)
                {
                    var questLinkType = (CommonDefine.QuestLink)questInfo.questLink;

					System.Object[] messageArgs;
					{
						messageArgs = new System.Object[2] { EventType.GotoAnotherScene, questLinkType };
					}
					Close(messageArgs);
                }
			}
		}

	}

	/// <summary>
	/// Wraps one quest row; every widget is looked up by a path relative to rootPath, which ends in
	/// "/", and may be null.
	/// </summary>
	internal class QuestInfoListItem
	{
		private GameObject m_rootObject = null;
		private UILabel m_label_questTitle = null;
		private UILabel m_label_caption = null;
		private UILabel m_label_itemName = null;
		private AppUIButton m_button_shortcut = null;
		private UILabel m_label_shortcut = null;
		private UISprite m_sprite_itemIcon = null;
		private GameObject m_object_clearIcon = null;
		private ScenePattern m_scenePattern = ScenePattern.Unknown;

		public QuestInfoListItem(GameObject root, AppUIWindow window, string rootPath, ScenePattern scenePattern)
		{
			m_rootObject = root;

			m_label_questTitle	= window.GetNGUILabel(rootPath + "Label_Quest_Title");
			m_label_caption	= window.GetNGUILabel(rootPath + "Label_Caption");
			m_label_itemName	= window.GetNGUILabel(rootPath + "Label_Item_Name");
			m_button_shortcut	= window.GetButton(rootPath + "Button_Shortcut");
			{
				GameObject go;
				// The sprite is read only if the Item_Icon object exists.
				if((go = window.GetGameObjectFromPath(rootPath + "Item_Icon")) != null)
				{
					m_sprite_itemIcon	= go.GetComponent<UISprite>();
				}
			}
			m_label_shortcut	= window.GetNGUILabel(rootPath + "Button_Shortcut/Label");
			m_object_clearIcon	= window.GetGameObjectFromPath(rootPath + "Clear_Icon");
			m_scenePattern = scenePattern;
		}

		public AppUIButton ShortCutButton
		{
			get { return m_button_shortcut; }
		}
		/// <summary>
		/// m_rootObject must be non-null; the window only builds items for objects it found.
		/// </summary>
		public void setupUIFromQuestInfo(AppUIWindow window, QuestInfo questInfo)
		{
			m_rootObject.SetActive(questInfo != null);
			if (questInfo == null)
				return;

            var questLinkType = (CommonDefine.QuestLink)questInfo.questLink;
			if (m_label_questTitle != null)
			{
                string questTitle = window.GetText(questInfo.questTitleId);
				// A missing title becomes empty, so the placeholder is replaced with nothing
				// rather than null.
				if (questTitle == null)
				{
					questTitle = string.Empty;
				}
				string questTitleStr = window.GetText(TextId.EVENT_FIGHTING_QUEST_QUEST_NAME, new Dictionary<TextWildCard, string>
					{
						{TextWildCard.EVENT_QUEST_QUEST_NAME, questTitle},
					});
				m_label_questTitle.text = questTitleStr;
			}
			if (m_object_clearIcon != null)
			{
				m_object_clearIcon.SetActive(questInfo.clear != 0);
			}

			if (m_button_shortcut != null)
			{
				// The shortcut is shown only for quests not yet cleared; UserData lets the click
				// handler find the quest.
				m_button_shortcut.Visible = questInfo.clear == 0;				// クリア状態じゃないとき
				m_button_shortcut.UserData = questInfo;
			}
			// A link missing from questLinkToTextIdTbl gets an empty link name.
			if (questInfo.clear == 0 && m_label_shortcut != null)
			{
				string strSummaryText = string.Empty;
				if (EventQuestWindow.questLinkToTextIdTbl.ContainsKey(questLinkType))
				{
					strSummaryText = EventQuestWindow.questLinkToTextIdTbl[questLinkType];
				}
				string buttonStr = window.GetText(TextId.EVENT_FIGHTING_QUEST_LINK, new Dictionary<TextWildCard, string>
				{
					{ TextWildCard.EVENT_FIGHTING_QUEST_LINK, strSummaryText },
				});
				m_label_shortcut.text = buttonStr;
			}

			if (m_label_itemName != null)
			{
				string strItemName = string.Empty;

				// Only the first present is shown. With no presents, the label keeps whatever text
				// it had before.
				if (questInfo.presents != null && questInfo.presents.Count > 0)
				{
					strItemName = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((CommonDefine.PresentType)questInfo.presents[0].presentType, questInfo.presents[0].presentId, questInfo.presents[0].presentCount);

					m_label_itemName.text = strItemName;

				}
			}
			if(m_sprite_itemIcon != null && questInfo.presents != null && questInfo.presents.Count > 0)
			{
				// EventQuestWindow gets its pattern in Open, after the items were made; other windows pass it to the item.
				string strIconSpriteName = ApplicationModel.GetRewardIconSpriteName(window is EventQuestWindow ? ((EventQuestWindow)window).m_scenePattern : m_scenePattern, (CommonDefine.PresentType)questInfo.presents[0].presentType, questInfo.presents[0].presentId);

				ItemImageUtility.SetSprite(m_sprite_itemIcon, strIconSpriteName);
			}
		}
	}

    /// <summary>
    /// Wraps a message for an NGUI label so that no line starts with a character from kinsokuStr.
    /// </summary>
    public class HyphenationLabel
    {
        /// <summary>
        /// Characters that are moved to the end of the previous line when they begin a wrapped
        /// line.
        /// </summary>
        private string kinsokuStr = "ーー、。）)」』ぁぃぅぇぉっゃゅょァィゥェォッャュョンんを！!/";

        public HyphenationLabel()
        {
        }

        /// <summary>
        /// Fills the label with maxRow lines of maxColumn "ア" characters. UpdateNGUIText then loads
        /// the label's settings into the static NGUIText that WrapText uses. Output is cut to at
        /// most maxRow lines.
        /// </summary>
        public string TextGetTest(string inputMessage, int maxColumn, int maxRow, UILabel MessageLabel)
        {
            Vector2 printedSize = NGUIText.CalculatePrintedSize(inputMessage);
            string gridText = string.Empty;
            for (int i = 0; i < maxRow; i++)
            {
                for (int j = 0; j < maxColumn; j++)
                {
                    gridText += "ア";
                }
                gridText += "\n";
            }
            MessageLabel.text = gridText;
            MessageLabel.UpdateNGUIText();
            NGUIText.rectWidth = MessageLabel.width - Mathf.CeilToInt(printedSize.x);
            NGUIText.maxLines = maxColumn;
            string outputWithoutColors = string.Empty;
            NGUIText.WrapText(inputMessage, out outputWithoutColors, false);
            string output;
            // Unchanged text means no wrap took place, so it is returned as is.
            if (inputMessage != outputWithoutColors)
            {
                output = string.Empty;
                string[] lines = outputWithoutColors.Split(new char[]
                {
                    '\n'
                });
                // Starts at the second line and moves only one character per line. For example,
                // "ABC" and "。DE" become "ABC。" and "DE".
                for (int k = 1; k < lines.Length; k++)
                {
                    if (!string.IsNullOrEmpty(lines[k]))
                    {
                        if (this.kinsokuStr.IndexOf(lines[k][0]) >= 0)
                        {
                            lines[k - 1] += lines[k][0];
                            lines[k] = lines[k].Substring(1);
                        }
                    }
                }
                // Counts rows from 1, and empty lines count as rows too. With maxRow 2 and lines
                // "ab", "cd", "ef", the output is "ab\ncd". The last row gets no trailing newline.
                int row = 1;
                foreach (string line in lines)
                {
                    if (row > maxRow)
                    {
                        break;
                    }
                    if (line.Length == 0)
                    {
                        // An empty last row removes the newline left by the row before, so "ab"
                        // and "" with maxRow 2 give "ab".
                        if (row == maxRow && row > 1)
                        {
                            output = output.TrimEnd(new char[]
                            {
                                '\n'
                            });
                        }
                        row++;
                    }
                    else if (row == maxRow)
                    {
                        output += line;
                        row++;
                    }
                    else
                    {
                        output = output + line + '\n';
                        row++;
                    }
                }
            }
            else
            {
                output = outputWithoutColors;
            }
            return output;
        }
    }
}
