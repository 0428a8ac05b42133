/*
 * Shows a guild chat board as a scrollable list of text and stamp messages, with controls to post,
 * delete, refresh and filter. Open stores the caller's arguments and asks the server for the chat
 * log. OnReceiveChatLog keeps the response and starts the CoSetup coroutine, which rebuilds the
 * list through SetCommentList and shows the window after the first load. Every request sets
 * m_isStopAutoUpdate so the per-frame auto refresh in Update pauses; CoSetup or an error dialog
 * callback clears it again. Posting, deleting and refreshing all end in another log request, and
 * send and refresh use cooldown timers that Update counts down.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix
{
/// <summary>
/// Holds the last chat-log response and rebuilds every row from it, so any refresh or filter change
/// replaces the whole list rather than patching single rows.
/// </summary>
public class BBSTopWindow : AppUIWindow
{
	/// <summary>
	/// Passed to ManualLineFeed on the comment input in InitializeUI as the characters per line.
	/// </summary>
	private const int COMMENT_LINE_CHAR_NUM = 34;
	/// <summary>
	/// Passed to the scroll view's SetMomentumAmount.
	/// </summary>
	private const float MOMENTUM_AMOUT = 120.0f;

	private AppUIButton m_closeButton;
	private AppUIButton m_stampButton;
	private AppUIButton m_templateButton;
	private AppUIButton m_commentSendButton;
	private AppUIButton m_updateButton;
	private AppUILabel m_commentCountLabel;
	private AppUILabel m_pointLabel;
	private AppUILabel m_autoUpdateLabel;
	private UIToggle m_autoUpdateToggle;
	private UIToggle messageFilterToggle;

	private Color m_colorDefault = new Color32(255, 255, 255, 255);
	private Color m_colorWarning = new Color32(255, 80, 80, 255);
	/// <summary>
	/// Background tint for rows whose senderType is not 1, which the code treats as system
	/// messages.
	/// </summary>
	private Color m_colorSystemMessage = new Color32(207, 255, 184, 255);

	private Color m_updateColor = new Color32(255, 255, 255, 255);
	/// <summary>
	/// Grey used on the auto-update label once the auto-refresh time limit has been reached.
	/// </summary>
	private Color m_stopUpdateColor = new Color32(146, 146, 146, 255);

	/// <summary>
	/// Both sub-windows are fetched from the parent BBSSceneManager in CoSetup, so they stay null
	/// until the first successful log response arrives.
	/// </summary>
	private AppUIWindow m_stampWindow;
	private AppUIWindow m_drumRollWindow;

	private AppUIInput m_commentInput;
	private AppUIScrollViewController m_scrollView;

	/// <summary>
	/// The caller passes this in the Open arguments; AddComment and AddStamp compare its
	/// leaderTeamId with the player's team to decide whether delete buttons are shown.
	/// </summary>
	private GuildInfo m_guildInfo;
	/// <summary>
	/// The caller passes this in the Open arguments, and it is sent as the "from" value of every
	/// send and delete request.
	/// </summary>
	private CommonDefine.GuildChatFrom m_guildChatFrom;
	private GuildSpec m_guildSpec;

	/// <summary>
	/// The cached log response. It is null between Open and the first reply, and the filter toggle
	/// only rebuilds the list when it is non-null.
	/// </summary>
	private GetGuildChatLog.Response m_getGuildChatLogResponse	= null;

	/// <summary>
	/// This is the cooldown for the refresh button. It is set to ChatSendInterval after each load
	/// and each manual refresh, and Update re-enables the button when it reaches zero.
	/// </summary>
	private float m_updateButtonTimer = 0.0f;
	/// <summary>
	/// This is the cooldown after a successful send. While it is above zero, Update and
	/// SetCommentSendButtonEnable keep the send button disabled, and CoSetup and Update keep the
	/// stamp button disabled.
	/// </summary>
	private float m_sendButtonTimer = 0.0f;
	/// <summary>
	/// Seconds the auto refresh has been running. Auto refreshes pass false for the reset argument,
	/// so this keeps growing across them until a manual refresh, a send, a delete or Open resets
	/// it.
	/// </summary>
	private float m_autoUpdateTimer = 0.0f;
	/// <summary>
	/// The value 0 means auto refresh has no time limit. Otherwise, once m_autoUpdateTimer reaches
	/// this value, Update stops auto refreshing and greys the label.
	/// </summary>
	private float m_autoUpdateLimitTime = 0.0f;

	/// <summary>
	/// Links a log entry to the delete button built for its row, so OnClickDeleteButton can find
	/// the message from the button that raised the click.
	/// </summary>
	public class UIGuildChatLog
	{
		public GuildChatLog m_guildChatLog;
		public AppUIButton m_btn;
	}

	/// <summary>
	/// This list is recreated by every SetCommentList call. Rows whose prefab is missing are never
	/// added, so it can hold fewer entries than the scroll view.
	/// </summary>
	private List<UIGuildChatLog> m_uiGuildChatLogList;

	private long m_topMessageId = 0;							// 表示されている一番上のコメントのID
	/// <summary>
	/// This is the position among the shown (filtered) logs of the first unread message, or -1 if
	/// there is none. OnOpen uses it to choose the first scroll position.
	/// </summary>
	private int m_unreadItemIndex;								// 未読メッセージの位置最終位置を設定

	/// <summary>
	/// Set by each log request. When true, CoSetup jumps to the bottom after a reload instead of
	/// restoring the previous top message; only a successful send sets it.
	/// </summary>
	private bool m_toScrollBottom = false;

	/// <summary>
	/// Open resets this to false, and CoSetup sets it to true after its first base.Open call. This
	/// splits the initial show, which OnOpen positions, from later reloads, which CoSetup positions
	/// itself.
	/// </summary>
	private bool m_isOpened = false;
	/// <summary>
	/// When true, Update skips the auto-refresh check. It is set while a request, dialog or stamp
	/// window is pending, so no second log request starts during that time.
	/// </summary>
	private bool m_isStopAutoUpdate = false;

	/// <summary>
	/// Compared as ints with GuildChatLog.deletedFlag: None is 0, Delete is 1 and LeaderDelete is
	/// 2.
	/// </summary>
	public enum DeleteStatus
	{
		None,
		Delete	,
		LeaderDelete,
	}

	/// <summary>
	/// Passed to Close. GoToMain is used when a server reply reports EGuildOwnerIsAlreadySecession.
	/// </summary>
	public enum CloseStatus
	{
		Normal,
		GoToMain,
	}

	public BBSTopWindow(AppUIControl parent, GameObject go)
	: base(parent, go)
	{
		InitializeUI();
	}

	/// <summary>
	/// The scroll view controller is disposed and cleared before the base window is torn down.
	/// </summary>
	public override void Dispose()
	{
		if (m_scrollView != null) {
			m_scrollView.Dispose();
			m_scrollView = null;
		}

		base.Dispose();
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	掲示板のUIを構築
	*/
	//----------------------------------------------------------------------------
	public void InitializeUI()
	{
		// Each control below is looked up by its path under Panel_BBS. Missing buttons are
		// skipped, but later code such as Update dereferences the buttons, the input and both
		// toggles directly.
		UseAppUIInput();

		// ゲリドのマスター情報取得
		m_guildSpec = ApplicationModel.Instance.GetGuildSpec();


		// 閉じるボタンを取得
		m_closeButton = GetButton("Panel_BBS/Button_Close");
		if (m_closeButton != null)
		{
			m_closeButton.onClick += OnClickClose;
		}

		// スタンプボタンを取得
		m_stampButton = GetButton("Panel_BBS/Button_Stamp");
		if (m_stampButton != null)
		{
			m_stampButton.onClick += OnClickStamp;
		}

		// 定型文ボタンを取得
		m_templateButton = GetButton("Panel_BBS/Button_Fixed_Phrase");

		if (m_templateButton != null)
		{
			m_templateButton.onClick += OnClickTemplate;
		}

		// 発信ボタンを取得
		m_commentSendButton = GetButton("Panel_BBS/Button_Transmission");
		if (m_commentSendButton != null)
		{
			m_commentSendButton.onClick += OnClickCommentSend;
		}

		// 更新ボタンを取得を
		m_updateButton = GetButton("Panel_BBS/Button_Reload");
		if (m_updateButton != null)
		{
			m_updateButton.onClick += OnClickUpdate;
		}

		// コメント数ラベルを取得
		m_commentCountLabel = GetLabel("Panel_BBS/Label_Text_Count");
		// プレゼントポイントラベルを取得
		m_pointLabel = GetLabel("Panel_BBS/Label_Caption_1");

		// 入力欄を取得
		m_commentInput = GetInput("Panel_BBS/Input_Comment");

		if (m_commentInput != null)
		{
			// The input is capped at the guild spec's ChatMaxChar, and the same number is placed
			// into the placeholder text through the wildcard dictionary.
			m_commentInput.SetLimitLength(m_guildSpec.ChatMaxChar);

			Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>()
			{
				{ TextWildCard.GUILD_CHAT_TEXT_WORD_COUNT_MAX_REPLACE,	m_guildSpec.ChatMaxChar.ToString()	},
			};
			m_commentInput.SetDefaultText(GetText(TextId.GUILD_CHAT_TEXT_BOX_INIT, wc));

			m_commentInput.SetOverflowMethod(UILabel.Overflow.ClampContent);
			m_commentInput.SetReturnKey(UIInput.OnReturnKey.NewLine);
			// The input wraps lines by hand every COMMENT_LINE_CHAR_NUM characters. Enter inserts
			// a new line instead of submitting, so the only way to post is the send button.
			m_commentInput.ManualLineFeed(true, COMMENT_LINE_CHAR_NUM);
			m_commentInput.IgnoreShortcutEnter = true;
			// Each edit refreshes the character counter and the send button state.
			m_commentInput.onChange += OnChangeComment;
		}

		// コメントListを取得
		GameObject goScrollView		= GetGameObjectFromPath("Panel_BBS/Scroll View");
		GameObject goScrollBar		= GetGameObjectFromPath("Panel_BBS/Scroll Bar");
		m_scrollView = new AppUIScrollViewController(goScrollView, goScrollBar, false);	// スクロールバーの自動非表示は使わない
		m_scrollView.SetMomentumAmount(MOMENTUM_AMOUT);

		// 自動更新AutoUpdate
		GameObject go = null;
		go = GetGameObjectFromPath("Panel_BBS/Toggle_Auto_Update");
		if (go)
		{
			m_autoUpdateToggle = go.GetComponent<UIToggle>();
			// Each change of the toggle writes the value into PrefsManager without saving; OnClose
			// saves it.
			EventDelegate.Add(m_autoUpdateToggle.onChange, OnChangeAutoUpdate);

			// ToogleのLabel取得
			go = go.FindChild("Label", true);
			if (go != null)
			{
				go.name = "Label_autoUpdate";
				m_autoUpdateLabel = new AppUILabel(this, go);
				if (m_autoUpdateLabel != null)
				{
					m_autoUpdateLabel.SetColor(m_updateColor);
				}
			}
		}

		// メッセージフィルター
		if (go = GetGameObjectFromPath("Panel_BBS/Toggle_Message_Filter"))
		{
			messageFilterToggle = go.GetComponent<UIToggle>();
			EventDelegate.Add(messageFilterToggle.onChange, OnChangeMessageFilter);
			// The toggle starts from the stored preference, and OnChangeMessageFilter rebuilds the
			// list only once a response is cached.
			messageFilterToggle.Set(MonoBehaviourSingleton<PrefsManager>.Instance.MessageFilterEnabled);
		}

		// OnOpen sets the first scroll position, and OnClose saves both toggle preferences.
		onOpen += OnOpen;
		onClose += OnClose;
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	自動更新Autoタイマー
	*/
	//----------------------------------------------------------------------------
	public override void Update(float elapsedTime)
	{
		base.Update(elapsedTime);

		// The auto-refresh path runs only when no request or dialog is pending and the toggle is
		// on.
		if (!m_isStopAutoUpdate)
		{
			if (m_autoUpdateToggle.value)
			{
				// 自動更新あり
				if ((m_autoUpdateLimitTime == 0.0f) || (m_autoUpdateTimer < m_autoUpdateLimitTime))
				{
					float prevTimer = m_autoUpdateTimer;
					m_autoUpdateTimer += elapsedTime;

					if (m_autoUpdateLabel != null)
					{
						m_autoUpdateLabel.SetColor(m_updateColor);
					}

					// A refresh fires when the whole-second timer wraps past a multiple of ttl.
					// For example, with ttl 30, going from 29.9 to 30.05 gives 29 % 30 = 29 and
					// then 30 % 30 = 0; since 29 > 0, a request is sent. The timer is not reset,
					// so the next refresh fires at 60.
					if (m_getGuildChatLogResponse.ttl > 0 && ((int)prevTimer) % m_getGuildChatLogResponse.ttl > ((int)m_autoUpdateTimer) % m_getGuildChatLogResponse.ttl)
					{
						RequestGetGuildChatLog(false, false);
						// The early return skips the cooldown countdowns for this frame. They
						// continue on the next frame.
						return;
					}
				}
				else
				{
					if (m_autoUpdateLabel != null)
					{
						m_autoUpdateLabel.SetColor(m_stopUpdateColor);
					}
				}
			}
		}

		// When the refresh cooldown runs out, the refresh button is re-enabled. CoSetup and
		// OnClickUpdate restart this cooldown.
		if (m_updateButtonTimer > 0.0f)
		{
			m_updateButtonTimer -= elapsedTime;
			if (m_updateButtonTimer <= 0.0f)
			{
				m_updateButton.Enabled = true;
			}
		}

		// When the send cooldown runs out, the stamp button is re-enabled and the send button is
		// re-checked against the input length.
		if (m_sendButtonTimer > 0.0f)
		{
			m_sendButtonTimer -= elapsedTime;
			if (m_sendButtonTimer <= 0.0f)
			{
				m_stampButton.Enabled = true;
				SetCommentSendButtonEnable();
			}
		}
		else
		{
			// With no cooldown running, a disabled send button is re-checked every frame, so it
			// comes back as soon as the input holds text.
			if (!m_commentSendButton.Enabled)
			{
				SetCommentSendButtonEnable();
			}
		}
	}

	//============================================================
	//protected
	//----------------------------------------------------------------------------
	/*!
	@brief	Windowを開いた
    @param[in]  args SceneBBS.ShowGuildChat
	*/
	//----------------------------------------------------------------------------
	public override void Open(object args)
	{
		// Clearing the response and the opened flag makes the next CoSetup treat this as a fresh
		// show. It skips restoring the scroll position and calls base.Open once.
		m_isOpened = false;
		m_getGuildChatLogResponse = null;

		BBSSceneManager scene = (BBSSceneManager)ParentScene;
		if (scene == null)
		{
			return;
		}

		// args must be an object array holding a CommonDefine.GuildChatFrom first and a GuildInfo
		// second. Any other shape throws on the casts.
		object[] szArgs = (object[])args;
		m_guildChatFrom = (CommonDefine.GuildChatFrom)szArgs[0];
		m_guildInfo = (GuildInfo)szArgs[1];

		m_sendButtonTimer = 0.0f;

		// The window itself becomes visible only after the log arrives and CoSetup calls
		// base.Open.
		RequestGetGuildChatLog(false);
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	掲示板情報の取得要求
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void RequestGetGuildChatLog(bool toScrollBottom, bool resetAutoUpdateTimer = true)
	{
		// Every log request goes through here. It records how to scroll after the reply and pauses
		// auto refresh until CoSetup or an error dialog clears the flag.
		m_toScrollBottom = toScrollBottom;

		m_isStopAutoUpdate = true;

		// Auto refreshes from Update pass false, so their timer keeps counting toward
		// m_autoUpdateLimitTime. All other callers restart the count.
		if (resetAutoUpdateTimer)
		{
			// AutoUpdateタイマーリセットする
			m_autoUpdateTimer = 0.0f;
		}

		// topIndex値を求める
		m_topMessageId = 0;
		if (m_getGuildChatLogResponse != null)
		{
			int topIndex = m_scrollView.GetTopIndex();
			if (m_getGuildChatLogResponse.logs.Count > topIndex)
			{
				 m_topMessageId = m_getGuildChatLogResponse.logs[topIndex].id;
			}
		}

		// The request always asks with logNum and senderType set to 0, and OnReceiveChatLog
		// handles the reply.
		GetGuildChatLog profReq = new GetGuildChatLog();
		profReq.request.logNum = 0;
		profReq.request.senderType = 0;

		profReq.onReceiveResponse += OnReceiveChatLog;

		ProtocolManager.Request(profReq);
	}

	//============================================================
	//private
	//----------------------------------------------------------------------------
	/*!
	@brief	掲示板情報の取得のレスポンス
	@param[in]  res 通信管理用のデータ
	@retval     なし
	*/
	//----------------------------------------------------------------------------
	private void OnReceiveChatLog(ProtocolServiceBase res)
	{
		// If the response is missing or of another type, the method returns at once. In that case
		// m_isStopAutoUpdate stays set and the cached response becomes null.
		m_getGuildChatLogResponse = res.responseObject as GetGuildChatLog.Response;
		if (m_getGuildChatLogResponse == null)
		{
			return;
		}

		//エラーチェック
		if (m_getGuildChatLogResponse.status == (int)ErrorCode.StatusCode.OK)
		{
			// The coroutine runs on the ApplicationCore singleton, which drives CoSetup across
			// frames.
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoSetup());
		}
		else
		{
			// If the status is not OK, auto refresh stays paused until the user closes the error
			// dialog. When the status is EGuildOwnerIsAlreadySecession, closing the dialog also
			// closes this window with GoToMain.
			m_isStopAutoUpdate = true;

			//ステータスチェックエラー時は表示できない
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)m_getGuildChatLogResponse.status,
				(SystemDialogManager.Button s) => {
					// BBSシーンに戻る
					if (m_getGuildChatLogResponse.status == (int)ErrorCode.StatusCode.EGuildOwnerIsAlreadySecession)
					{
						Close(CloseStatus.GoToMain);
					}
					m_isStopAutoUpdate = false;
				}, false);
		}
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	Windowの初期化
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	IEnumerator CoSetup()
	{
		// This method applies the cached response to the UI: the counters, the button states,
		// auto-refresh settings and the rebuilt list. Then it waits a frame and fixes the scroll
		// position.
		BBSSceneManager scene = (BBSSceneManager)ParentScene;

		if (scene != null)
		{
			m_stampWindow = scene.GetWindow(BBSSceneManager.WindowType.Stamp);
			m_drumRollWindow = scene.GetWindow(BBSSceneManager.WindowType.DrumRoll);
		}

		// コメント文字数を設定
		SetCommentCountLabel(m_commentInput.GetLength(true));

		// プレゼントポイントラベル設定
		if (m_getGuildChatLogResponse.treasureBoxPoint <= 0)
		{
			m_pointLabel.gameObject.SetActive(false);
		}
		else
		{
			m_pointLabel.gameObject.SetActive(true);
			Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>()
			{
				{ TextWildCard.GUILD_CHAT_COMMENT_INCENTIVE_REPLACE, m_getGuildChatLogResponse.treasureBoxPoint.ToString() },
			};
			m_pointLabel.Text = GetText(TextId.GUILD_CHAT_COMMENT_INCENTIVE, wc);
		}

		// 更新ボタンの設定
		m_updateButtonTimer = m_guildSpec.ChatSendInterval;
		m_updateButton.Enabled = false;

 		// スタンプボタン設定
		if (m_sendButtonTimer > 0.0f)
		{
			m_stampButton.Enabled = false;
			SetCommentSendButtonEnable();
		}
		else
		{
			m_stampButton.Enabled = true;
			SetCommentSendButtonEnable();
		}

		// AutoUpdateの有効状態によるAutoUpdateタイマー設定
		if (m_getGuildChatLogResponse.ttl > 0)
		{
			m_autoUpdateToggle.gameObject.SetActive(true);

			m_autoUpdateToggle.Set(MonoBehaviourSingleton<PrefsManager>.Instance.OwnerGuildChatAutoUpdate);

			m_autoUpdateLimitTime = m_getGuildChatLogResponse.disableAutoRefreshTime;
		}
		else
		{
			m_autoUpdateToggle.gameObject.SetActive(false);

			m_autoUpdateToggle.Set(false);

			m_autoUpdateTimer = 0.0f;
			m_autoUpdateLimitTime = m_getGuildChatLogResponse.disableAutoRefreshTime;
		}

		// The unread index is stored for OnOpen, which uses it only on the first show.
		m_unreadItemIndex = SetCommentList();

		// Waits one frame between rebuilding the list and the scroll calls below.
		yield return null;

		// On a reload of an open window, the view either jumps to the bottom after a send, or
		// returns to the saved top message.
		if (m_isOpened)
		{
			// メッセージ描画の最下端スクロール位置
			if (m_toScrollBottom && m_scrollView.IsEnabledScrollBar())
			{
				m_scrollView.BottomScrollPosition();
				m_scrollView.AdjustScrollPosition();
			}
			else
			{
				// 一番上に表示されていたコメント位置に移動
				// 一番上に表示されていたコメントがなくなった場合は、一番したに設定
				GuildChatLog targetLog = m_getGuildChatLogResponse.logs.Find(s => { return s.id == m_topMessageId; });
				// If the saved top message is gone (for example it was deleted, or the id is 0 on
				// a first load), the view goes to the scroll view's reset position.
				if (targetLog == null)
				{
					m_scrollView.ResetScrollPosition();
					m_scrollView.AdjustScrollPosition();
				}
				else
				{
					// 表示状態を保持
					for (int i = 0; i < m_getGuildChatLogResponse.logs.Count; ++i)
					{
						GuildChatLog log = m_getGuildChatLogResponse.logs[i];
						if ((log.id == m_topMessageId) && m_scrollView.IsEnabledScrollBar())
						{
							m_scrollView.SetScrollOffset(i);
							m_scrollView.AdjustScrollPosition();
							break;
						}
					}
				}
			}
		}

		// コメント送信ボタンの設定
		SetCommentSendButtonEnable();
		// base.Open runs only once per Open call. Later reloads leave the visibility alone.
		if (!m_isOpened)
		{
			m_isOpened = true;
			base.Open();
		}

		// This clears the pause set by RequestGetGuildChatLog, so Update can auto refresh again.
		m_isStopAutoUpdate = false;
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	コメント送信ボタンの有効無効の設定
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void SetCommentSendButtonEnable()
	{
		// Posting needs both a non-empty input and an expired send cooldown. For example, with
		// text typed but 3.2 seconds of cooldown left, the button stays disabled.
		if ((m_commentInput.GetLength(true) > 0) && (m_sendButtonTimer <= 0.0f))
		{
			// 送信できる
			m_commentSendButton.Enabled = true;
		}
		else
		{
			// 送信できない
			m_commentSendButton.Enabled = false;
		}
	}

    //----------------------------------------------------------------------------
    /*!
	@brief	コメントリスト描画
    @retval		未読表示インデックス(未読の無い場合は-1)
    */
    //----------------------------------------------------------------------------
	private int SetCommentList()
    {
		// GuildChatListを削除する
		m_scrollView.RemoveAll();

		m_uiGuildChatLogList = new List<UIGuildChatLog>();

		bool	isUnread = false;
		int		viewIndex = 0;
		int		unreadItemIndex = -1;

		foreach (GuildChatLog guildChatLog in m_getGuildChatLogResponse.logs)
		{
			// Logs excluded by the filter toggle are skipped before the unread check. They do not
			// count toward viewIndex and cannot place the unread marker.
			if (guildChatLog.IsExcluded(messageFilterToggle.value))
			{
				continue;
			}
			// 未読チェック
			if (!isUnread)
			{
				if (guildChatLog.unreadFlag == 1)
				{
					isUnread = true;

					// 未読のプレファブを追加
					BBSSceneManager scene = (BBSSceneManager)ParentScene;
					GameObject goPrefab = scene.GetPrefabFromName("unread");
					m_scrollView.AddItem(goPrefab, false);

					// 未読メッセージ位置からスクロール位置に反映
					unreadItemIndex = viewIndex;
				}
			}

			// 通常のメッセージ
			if (guildChatLog.stampId == 0 || guildChatLog.deletedFlag != (int)BBSTopWindow.DeleteStatus.None)
			{
				AddComment(guildChatLog);
			}
			else
			{
				AddStamp(guildChatLog);
			}

			// viewIndex counts shown logs only; it does not count the marker row.
			viewIndex++;
		}

		// ScrollView開始
		m_scrollView.Open(true);
        return unreadItemIndex;
    }

	//----------------------------------------------------------------------------
	/*!
	@brief	コメントリスト追加
	@param[in]	guildChatLog		ギルドチャットログ情報
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void AddComment(GuildChatLog guildChatLog)
	{

		// Builds one text row. If the needed prefab or item cannot be created, the method returns
		// early and the log gets no entry in m_uiGuildChatLogList.
		UIGuildChatLog uiGuildChatLog = new UIGuildChatLog();
		uiGuildChatLog.m_guildChatLog = guildChatLog;

		string commentText = guildChatLog.message;
		// Deleted messages show fixed text in place of their content: the spec's ChatDeleteComment
		// for a normal delete, or the leader-delete text for a leader delete.
		if (guildChatLog.deletedFlag == (int)BBSTopWindow.DeleteStatus.Delete)
		{
			// 削除済みメッセージ
			commentText = GetText(m_guildSpec.ChatDeleteComment);
		}
		else if (guildChatLog.deletedFlag == (int)BBSTopWindow.DeleteStatus.LeaderDelete)
		{
			// リーダーにより削除された
			commentText = GetText(TextId.GUILD_CHAT_COMMON_DELETE_LEADER);
		}

		BBSSceneManager scene = (BBSSceneManager)ParentScene;
		GameObject goPrefab = null;
		bool	isSelfChat = false;

		// 自分かどうか
		if ((guildChatLog.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) &&
			(guildChatLog.senderType == 1))
		{
			isSelfChat = true;

			goPrefab = scene.GetPrefabFromName("comment_self");
			if (goPrefab == null)
			{
				return;
			}
		}
		else
		{
			goPrefab = scene.GetPrefabFromName("comment_member");
			if (goPrefab == null)
			{
				return;
			}
		}

		GameObject goCommentPrefab = m_scrollView.AddItem(goPrefab, false);
		if (goCommentPrefab == null)
		{
			return ;
		}

		GameObject go;

		// For other senders, senderType 1 gets the team logo and hides the secretary. Any other
		// senderType shows the secretary and hides the logo.
		if (!isSelfChat)
		{
			if (guildChatLog.senderType == 1)
			{
				// ClanLogo
				if ((go = goCommentPrefab.FindChildPath("Owner/Team_Logo")) != null)
				{
					UITexture uiTexture = go.GetComponent<UITexture>();

					if (uiTexture != null)
					{
						MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( uiTexture, guildChatLog.teamIcon);
					}
				}

				if (guildChatLog.teamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
				{
					// 秘書を非表示
					if ((go = goCommentPrefab.FindChildPath("Owner/Secretary")) != null)
					{
						go.SetActive(false);
					}
				}
			}
			else
			{
				// 秘書
				if ((go = goCommentPrefab.FindChildPath("Owner/Secretary")) != null)
				{
					go.SetActive(true);
				}

				// ClanLogo
				if ((go = goCommentPrefab.FindChildPath("Owner/Team_Logo")) != null)
				{
					go.SetActive(false);
				}
			}
		}

		// コメント本文
		if ((go = goCommentPrefab.FindChildPath("Comment/Label_Comment")) != null)
		{
			UILabel uiLabel = go.GetComponent<UILabel>();
			if (uiLabel != null)
			{
				// Content height grows with the text, so long messages make a taller row instead
				// of being cut off.
				uiLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
				uiLabel.text = commentText;

				// Any deleted state is drawn in BBSSceneManager's delete color.
				if (guildChatLog.deletedFlag != (int)BBSTopWindow.DeleteStatus.None)
				{
					uiLabel.color = BBSSceneManager.m_deleteColor;
				}
			}

			UILocalizeCustom uiLocalizeCustom = go.GetComponent<UILocalizeCustom>();
			if (uiLocalizeCustom != null)
			{
				uiLocalizeCustom.enabled = false;
			}
		}

		// システムメッセージの場合はコメント背景を変更
		if ((guildChatLog.senderType != 1))
		{
			if ((go = goCommentPrefab.FindChildPath("Comment/Comment_Area")) != null)
			{
				UISprite uiSprite = go.GetComponent<UISprite>();
				if (uiSprite != null)
				{
					uiSprite.color = m_colorSystemMessage;
				}
			}
		}

		if (!isSelfChat)
		{
			// 一般チームの名前
			if ((go = goCommentPrefab.FindChildPath("Owner/Label_Owner_Name")) != null)
			{
				if (guildChatLog.senderType == 1)
				{
					// Prefabのデフォルト名を上書きする場合
					UITeamName uiTeamName = go.AddComponent<UITeamName>();
					if (uiTeamName != null)
					{
						uiTeamName.Set(guildChatLog.teamName, guildChatLog.teamId, true);
					}
				}
				else
				{
					// シートからシステムを取得
					UILabel uiLabel = go.GetComponent<UILabel>();
					if (uiLabel != null)
					{
						uiLabel.text = GetText(TextId.GUILD_CHAT_SYSTEM_NAME);
					}
				}

				UILocalizeCustom uiLocalizeCustom = go.GetComponent<UILocalizeCustom>();
				if (uiLocalizeCustom != null)
				{
					uiLocalizeCustom.enabled = false;
				}
			}
		}

		// コメント作成時間
		if ((go = goCommentPrefab.FindChildPath("Owner/Label_Time")) != null)
		{
			UILabel uiLabel = go.GetComponent<UILabel>();
			if (uiLabel != null)
			{
				// The timestamp is converted through BBSSceneManager.GetUniversalTime and shown as
				// month/day and hours:minutes:seconds.
				DateTime utcTime = BBSSceneManager.GetUniversalTime(guildChatLog.timestamp);
				uiLabel.text = utcTime.ToString("MM/dd HH:mm:ss");
			}

			UILocalizeCustom uiLocalizeCustom = go.GetComponent<UILocalizeCustom>();
			if (uiLocalizeCustom != null)
			{
				uiLocalizeCustom.enabled = false;
			}
		}

		// 削除ボタン
		if ((go = goCommentPrefab.FindChildPath("Comment/Button_Delete")) != null)
		{
			// The delete button appears only for the player's own messages, or for any message
			// when the player's team leads the guild. Among text rows, it also requires the row to
			// be undeleted with senderType 1.
			if ((guildChatLog.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) || (m_guildInfo.leaderTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId))
			{
				if ((guildChatLog.deletedFlag == (int)BBSTopWindow.DeleteStatus.None) && (guildChatLog.senderType == 1))
				{
					// 削除ボタン
					AppUIButton btn = new AppUIButton(go);
					if (btn != null)
					{
						btn.onClick += OnClickDeleteButton;
						// The button is stored with the log so OnClickDeleteButton can match
						// clicks by button identity.
						uiGuildChatLog.m_btn = btn;
					}
				}
				else
				{
					// 削除不可能なものは非表示
					go.SetActive(false);
				}
			}
			else
			{
				// 削除不可能なものは非表示
				go.SetActive(false);
			}
		}

		// プレゼント
		if ((go = goCommentPrefab.FindChildPath("Treasure_Box")) != null)
		{
			// A treasure box is shown when the log's treasureBoxPoint is above zero. All three
			// variants are first hidden, and then only the bronze one is turned on.
			if (guildChatLog.treasureBoxPoint > 0)
			{
				go.SetActive(true);

				GameObject goBronze = go.FindChildPath("Treasure_Box_Bronze");
				GameObject goSilver = go.FindChildPath("Treasure_Box_Silver");
				GameObject goGold = go.FindChildPath("Treasure_Box_Gold");
				goBronze.SetActive(false);
				goSilver.SetActive(false);
				goGold.SetActive(false);

				goBronze.SetActive(true);

				GameObject goGain = go.FindChildPath("Label_Plus");
				if (goGain != null)
				{
					UILabel uiLabel = goGain.GetComponent<UILabel>();
					if (uiLabel != null)
					{
						uiLabel.text = "10";
					}
				}
			}
			else
			{
				go.SetActive(false);
			}
		}

		// 情報を保持
		m_uiGuildChatLogList.Add(uiGuildChatLog);
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	コメント呟き削除ボタン
	@param[in]	sender		イベントの送信者
	@param[in]	args		イベントの引数
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnClickDeleteButton(System.Object sender, System.Object args)
	{
		// The clicked button must be an AppUIButton that is stored in the current row list.
		// Otherwise the click is ignored.
		AppUIButton btn = sender as AppUIButton;
		if (btn == null)
		{
			return;
		}

		// ボタンから情報を引き当てる
		UIGuildChatLog uiGuildChatLog = m_uiGuildChatLogList.Find(s => { return (s.m_btn == btn); });
		if (uiGuildChatLog == null)
		{
			return;
		}

		// Auto refresh is paused while the confirmation dialog is open, so a reload cannot rebuild
		// the list under it.
		m_isStopAutoUpdate = true;

		//削除の確認ダイアログ
		string title = GetText(TextId.COMM_CONFIRM);
		string message = GetText(TextId.GUILD_CHAT_REMOVE_COMMENT_DIALOG_MSG);
		string yes = GetText(TextId.COMM_OK);
		string no = GetText(TextId.COMM_CANCEL);

		MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title,
			message, yes, no, (SystemDialogManager.Button s) => {
				// The Left button is taken as confirmation. The request names the message id and
				// the sender's team, and also sends the chat origin.
				if (s == SystemDialogManager.Button.Left)
				{
					DeleteGuildChatMessage profReq = new DeleteGuildChatMessage();
					profReq.request.id = uiGuildChatLog.m_guildChatLog.id;
					profReq.request.targetTeamId = uiGuildChatLog.m_guildChatLog.teamId;
					profReq.request.from = (int)m_guildChatFrom;

					profReq.onReceiveResponse += OnReceiveDeleteGuildChatMessage;

					ProtocolManager.Request(profReq);
				}
			}, false);
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	コメント呟き削除情報のレスポンス
	@param[in]	res		受信データ
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnReceiveDeleteGuildChatMessage(ProtocolServiceBase res)
	{
		// On success, an info dialog is shown, and its callback reloads the log, which clears the
		// auto-refresh pause again. On failure, the error dialog callback clears the pause, and
		// closes the window with GoToMain when the status is EGuildOwnerIsAlreadySecession.
		DeleteGuildChatMessage.Response	 deleteGuildChatMessageResponse = res.responseObject as DeleteGuildChatMessage.Response;

		if (deleteGuildChatMessageResponse.status == (int)ErrorCode.StatusCode.OK)
		{
			// 削除しました
			string title = GetText(TextId.COMM_CONFIRM);
			string message = GetText(TextId.GUILD_CHAT_COMMENT_DELETE);
			string yes = GetText(TextId.COMM_OK);

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title,
				message, yes, (SystemDialogManager.Button s) => {
					RequestGetGuildChatLog(false);
				}, false);
		}
		else
		{
			//ステータスチェックエラー時は表示できない
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)deleteGuildChatMessageResponse.status,
				(SystemDialogManager.Button s) => {
					// BBSシーンに戻る
					if (deleteGuildChatMessageResponse.status == (int)ErrorCode.StatusCode.EGuildOwnerIsAlreadySecession)
					{
						Close(CloseStatus.GoToMain);
					}
					m_isStopAutoUpdate = false;
				}, false);
		}
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	スタンプリスト追加
	@param[in]	guildChatLog		ギルドチャットログ情報
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void AddStamp(GuildChatLog guildChatLog)
	{
		// Builds one stamp row. Unlike AddComment, ownership is decided by team id alone, and
		// there is no system-sender layout.
		UIGuildChatLog uiGuildChatLog = new UIGuildChatLog();
		uiGuildChatLog.m_guildChatLog = guildChatLog;

		BBSSceneManager scene = (BBSSceneManager)ParentScene;
		GameObject goPrefab = null;
		bool	isSelfChat = false;

		// 自分かどうか
		if (guildChatLog.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
		{
			isSelfChat = true;

			goPrefab = scene.GetPrefabFromName("comment_self_stamp");
			if (goPrefab == null)
			{
				return;
			}
		}
		else
		{
			goPrefab = scene.GetPrefabFromName("comment_member_stamp");
			if (goPrefab == null)
			{
				return;
			}
		}

		GameObject goCommentPrefab = m_scrollView.AddItem(goPrefab, false);
		if (goCommentPrefab == null)
		{
			return ;
		}

		GameObject go;

		if (!isSelfChat)
		{
			// ClanLogo
			if ((go = goCommentPrefab.FindChildPath("Owner/Team_Logo")) != null)
			{
				UITexture uiTexture = go.GetComponent<UITexture>();

				if (uiTexture != null)
				{
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(uiTexture, guildChatLog.teamIcon);
				}
			}
		}

		if (!isSelfChat)
		{
			// スタンプの名前
			if ((go = goCommentPrefab.FindChildPath("Owner/Label_Owner_Name")) != null)
			{
				// Prefabのデフォルト名を上書きする場合
				UITeamName uiTeamName = go.AddComponent<UITeamName>();
				if (uiTeamName != null)
				{
					uiTeamName.Set(guildChatLog.teamName, guildChatLog.teamId, true);
				}

				UILocalizeCustom uiLocalizeCustom = go.GetComponent<UILocalizeCustom>();
				if (uiLocalizeCustom != null)
				{
					uiLocalizeCustom.enabled = false;
				}
			}
		}

		// スタンプ作成時間
		if ((go = goCommentPrefab.FindChildPath("Owner/Label_Time")) != null)
		{
			UILabel uiLabel = go.GetComponent<UILabel>();
			if (uiLabel != null)
			{
				DateTime utcTime = BBSSceneManager.GetUniversalTime(guildChatLog.timestamp);
				uiLabel.text = utcTime.ToString("MM/dd HH:mm:ss");
			}

			UILocalizeCustom uiLocalizeCustom = go.GetComponent<UILocalizeCustom>();
			if (uiLocalizeCustom != null)
			{
				uiLocalizeCustom.enabled = false;
			}
		}

		// 削除ボタン
		if ((go = goCommentPrefab.FindChildPath("Comment/Button_Delete")) != null)
		{
			// Stamp rows get a delete button under the ownership or leader rule only; there is no
			// deleted or senderType check.
			if ((guildChatLog.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) || (m_guildInfo.leaderTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId))
			{
				AppUIButton btn = new AppUIButton(go);
				if (btn != null)
				{
					btn.onClick += OnClickDeleteButton;
					uiGuildChatLog.m_btn = btn;
				}
			}
			else
			{
				// 削除不可能なものは非表示
				go.SetActive(false);
			}
		}

		// スタンプ設置
		if ((go = goCommentPrefab.FindChildPath("Comment/Stamp")) != null)
		{
			UISprite uiSprite = go.GetComponent<UISprite>();
			if (uiSprite != null)
			{
				// The stamp sprite is looked up by stampId. If there is no spec for it, the
				// prefab's default sprite is kept.
				GuildChatStampSpec guildChatStampSpec = ApplicationModel.Instance.GetGuildChatStmpSpec(guildChatLog.stampId);
				if (guildChatStampSpec != null)
				{
					uiSprite.spriteName = guildChatStampSpec.AssetName;
				}
			}
		}

		// プレゼント
		if ((go = goCommentPrefab.FindChildPath("Treasure_Box")) != null)
		{
			if (guildChatLog.treasureBoxPoint > 0)
			{
				go.SetActive(true);

				GameObject goBronze = go.FindChildPath("Treasure_Box_Bronze");
				GameObject goSilver = go.FindChildPath("Treasure_Box_Silver");
				GameObject goGold = go.FindChildPath("Treasure_Box_Gold");
				goBronze.SetActive(false);
				goSilver.SetActive(false);
				goGold.SetActive(false);

				goBronze.SetActive(true);

				GameObject goGain = go.FindChildPath("Label_Plus");
				if (goGain != null)
				{
					UILabel uiLabel = goGain.GetComponent<UILabel>();
					if (uiLabel != null)
					{
						uiLabel.text = "10";
					}
				}
			}
			else
			{
				go.SetActive(false);
			}
		}

		// 情報を保持
		m_uiGuildChatLogList.Add(uiGuildChatLog);
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	コメントメッセージ文字数表示ラベル
	@param[in]	count		文字数
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	public void SetCommentCountLabel(int count)
	{
		// Fills the counter text with the current and maximum character counts. The label switches
		// to the warning color when count is at least 100.
		if (m_commentCountLabel != null)
		{
			Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>()
			{
				{ TextWildCard.GUILD_CHAT_TEXT_WORD_COUNT_REPLACE,			count.ToString()						},
				{ TextWildCard.GUILD_CHAT_TEXT_WORD_COUNT_MAX_REPLACE,		m_guildSpec.ChatMaxChar.ToString()		},
			};
			m_commentCountLabel.Text = GetText(TextId.GUILD_CHAT_TEXT_WORD_COUNT, wc);

			if (count >= 100)
			{
				m_commentCountLabel.SetColor(m_colorWarning);
			}
			else
			{
				m_commentCountLabel.SetColor(m_colorDefault);
			}
		}
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	デフォルトのスクロール位置を設定
	@param[in]	sender		イベントの送信者
	@param[in]	args		イベントの引数
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnOpen(System.Object sender, System.Object args)
	{
		// Runs on the first show. It scrolls to the unread marker position, or to the bottom when
		// nothing is unread, but only when the list is long enough to enable the scroll bar.
		if (m_scrollView.IsEnabledScrollBar())
		{
			if (m_unreadItemIndex < 0)
			{
				m_scrollView.BottomScrollPosition();
			}
			else
			{
				m_scrollView.SetScrollOffset(m_unreadItemIndex);
			}

			m_scrollView.AdjustScrollPosition();
		}

		// 初回説明
		if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.BBS_LIST))
		{
			FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.BBS_LIST, null);
		}
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	Window終了時処理
	@param[in]	sender		イベントの送信者
	@param[in]	args		イベントの引数
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnClose(System.Object sender, System.Object args)
	{
		// 自動更新の保存
		MonoBehaviourSingleton<PrefsManager>.Instance.OwnerGuildChatAutoUpdate = m_autoUpdateToggle.value;
		// メッセージフィルターの保存
		MonoBehaviourSingleton<PrefsManager>.Instance.MessageFilterEnabled = messageFilterToggle.value;
		MonoBehaviourSingleton<PrefsManager>.Instance.Save();
	}


	//----------------------------------------------------------------------------
	/*!
	@brief	コメント情報の送信のレスポンス
	@param[in]	res		受信データ
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnReceiveSendGuildChatMessage(ProtocolServiceBase res)
	{
		SendGuildChatMessage.Response sendGuildChatMessageResponse = res.responseObject as SendGuildChatMessage.Response;
		// A successful post starts the send cooldown and reloads the log with a bottom scroll. On
		// failure, the error dialog callback clears the auto-refresh pause, and closes the window
		// on EGuildOwnerIsAlreadySecession.
		if (sendGuildChatMessageResponse.status == (int)ErrorCode.StatusCode.OK)
		{
			m_sendButtonTimer = (float)m_guildSpec.ChatSendInterval;
			RequestGetGuildChatLog(true);
		}
		else
		{
			//ステータスチェックエラー時は表示できない
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)sendGuildChatMessageResponse.status,
				(SystemDialogManager.Button s) => {
					// BBSシーンに戻る
					if (sendGuildChatMessageResponse.status == (int)ErrorCode.StatusCode.EGuildOwnerIsAlreadySecession)
					{
						Close(CloseStatus.GoToMain);
					}
					m_isStopAutoUpdate = false;
				}, false);
		}
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	スタンプウインドウの結果を受け取る
	@param[in]	sender		イベントの送信者
	@param[in]	args		イベントの引数(スタンプID)
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnCloseStampWidnwo(System.Object sender, System.Object args)
	{
		if (m_stampWindow != null)
		{
			// The handler unsubscribes itself, because OnClickStamp subscribes again on each open
			// of the shared stamp window.
			m_stampWindow.onClose -= OnCloseStampWidnwo;
		}

		// args must be a boxed int. A stamp id above zero posts that stamp with empty text;
		// anything else counts as cancelled and resumes auto refresh.
		int stampId = (int)args;

		if (stampId > 0)
		{
			m_isStopAutoUpdate = true;

			SendGuildChatMessage profReq = new SendGuildChatMessage();
			profReq.request.message = string.Empty;
			profReq.request.stampId = stampId;
			profReq.request.from = (int)m_guildChatFrom;

			profReq.onReceiveResponse += OnReceiveSendGuildChatMessage;

			ProtocolManager.Request(profReq);
		}
		else
		{
			m_isStopAutoUpdate = false;
		}
	}

    //----------------------------------------------------------------------------
    /*!
	@brief	タップメッセージスタンプウインドウの結果を受け取る
    @param[in]  sender	未定
    @param[in]  args	パラメータ(現状、使用無し)
    @retval     なし
    */
    //----------------------------------------------------------------------------
    private void OnCloseTemplateDrumRoll(System.Object sender, System.Object args)
    {
		if (m_drumRollWindow != null)
		{
			// The handler unsubscribes itself, because each OnClickTemplate call adds it again.
			m_drumRollWindow.onClose -= OnCloseTemplateDrumRoll;
		}

		// args must be an object array holding the drum roll CloseStatus first and the selected
		// key second. Only OK changes the input; other statuses leave it unchanged.
		object[] param = (object[])args;

		// ウインドウの処理結果
		OwnerGuildDrumRollWindow.CloseStatus result = (OwnerGuildDrumRollWindow.CloseStatus)param[0];

		switch (result)
		{
			case OwnerGuildDrumRollWindow.CloseStatus.OK:
				{
					// 選ばれた定型文を入力フィールドにセットする
					int selectIndex = (int)param[1];

					// GetGuildChatFixedTextSpec(selectIndex)==定型文
					GuildChatFixedTextSpec guildChatFixedTextSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildChatFixedTextSpec(selectIndex);

					if (guildChatFixedTextSpec != null)
					{
						// 定型文を追加
						m_commentInput.SetString(GetText(guildChatFixedTextSpec.Text));
						m_commentInput.Selected = true;
					}
				}
				break;
		}
    }


	//============================================================
	//UI
	//----------------------------------------------------------------------------
	/*!
	@brief	閉じるボタンタップ
	@param[in]	sender		イベントの送信者
	@param[in]	args		イベントの引数
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnClickClose(System.Object sender, System.Object args)
	{
		// Auto refresh is paused first, so no log request starts while the window is closing.
		m_isStopAutoUpdate = true;

		Close(CloseStatus.Normal);
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	スタンプボタンタップ
	@param[in]	sender		イベントの送信者
	@param[in]	args		イベントの引数
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnClickStamp(System.Object sender, System.Object args)
	{
		if (m_stampWindow != null)
		{
			// Auto refresh stays paused until OnCloseStampWidnwo either sends the stamp or resumes
			// on cancel.
			m_isStopAutoUpdate = true;

			m_stampWindow.onClose += OnCloseStampWidnwo;
			m_stampWindow.Open((object)null);
		}
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	定型文ボタンタップ
	@param[in]	sender		イベントの送信者
	@param[in]	args		イベントの引数
	@retval		なし
	*/
	//----------------------------------------------------------------------------
    private void OnClickTemplate(System.Object sender, System.Object args)
    {
		if (m_drumRollWindow != null)
		{
			// Builds a FixedTextId-to-text map for the drum roll. The spec list must be non-empty,
			// because the first entry becomes the preselected item. Duplicate FixedTextIds would
			// make Dictionary.Add throw.
			List<GuildChatFixedTextSpec> guildChatFixedTextSpecList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildChatFixedTextSpecList();

			OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
			param.m_titleString = GetText(TextId.GUILD_CHAT_PHRASE_DIALOG_MSG);
			param.m_itemDic = new Dictionary<int, string>();

			foreach (GuildChatFixedTextSpec guildChatFixedTextSpec in guildChatFixedTextSpecList)
			{
				param.m_itemDic.Add(guildChatFixedTextSpec.FixedTextId, GetText(guildChatFixedTextSpec.Text));
			}

			param.m_selectIndex = guildChatFixedTextSpecList[0].FixedTextId;
			param.m_useTextManager = false;

			m_drumRollWindow.onClose += OnCloseTemplateDrumRoll;
			m_drumRollWindow.Open(param);
		}
    }

	//----------------------------------------------------------------------------
	/*!
	@brief	発信ボタンタップ
	@param[in]	sender		イベントの送信者
	@param[in]	args		イベントの引数
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnClickCommentSend(System.Object sender, System.Object args)
	{
		// The input text is sent, and the input is cleared right after the request is issued,
		// before the reply arrives.
		m_isStopAutoUpdate = true;

		SendGuildChatMessage profReq = new SendGuildChatMessage();
		profReq.request.message = m_commentInput.GetString();
		profReq.request.stampId = 0;
		profReq.request.from = (int)m_guildChatFrom;

		profReq.onReceiveResponse += OnReceiveSendGuildChatMessage;

		ProtocolManager.Request(profReq);

		// 入力欄をクリア
		m_commentInput.SetString(string.Empty);
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	更新ボタンタップ
	@param[in]	sender		イベントの送信者
	@param[in]	args		イベントの引数
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnClickUpdate(System.Object sender, System.Object args)
	{
		// A manual refresh disables the refresh button for ChatSendInterval seconds and resets the
		// auto-refresh timer through the request.
		m_updateButtonTimer = (float)m_guildSpec.ChatSendInterval;
		m_updateButton.Enabled = false;

		RequestGetGuildChatLog(false);
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	コメント入力欄の内容変更
	@param[in]	sender		イベントの送信者
	@param[in]	args		イベントの引数
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnChangeComment(System.Object sender, System.Object args)
	{
		// 入力文字数を設定
		SetCommentCountLabel(m_commentInput.GetLength(true));

		// 送信ボタン制御
		SetCommentSendButtonEnable();
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	AutoUpdateをPrefsManagerに保存する
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnChangeAutoUpdate()
	{
		// 自動更新の保存
		MonoBehaviourSingleton<PrefsManager>.Instance.OwnerGuildChatAutoUpdate = m_autoUpdateToggle.value;
	}

	//----------------------------------------------------------------------------
	/*!
	@brief	MessageFilterをPrefsManagerに保存する
	@retval		なし
	*/
	//----------------------------------------------------------------------------
	private void OnChangeMessageFilter()
	{
		// save the value
		MonoBehaviourSingleton<PrefsManager>.Instance.MessageFilterEnabled = messageFilterToggle.value;
		// The list is rebuilt from the cached response without a server request, and the view then
		// jumps to the bottom. Before the first response arrives, only the preference changes.
		if (m_getGuildChatLogResponse != null)
		{
			// Recalc with the current list.
			SetCommentList();
			m_scrollView.BottomScrollPosition();
		}
	}
}
}
