/*
 * Builds a menu window of web-link buttons whose captions come from the text table, and opens the
 * chosen page in a web view. The constructor looks up each button by child path and wires its
 * click handler. The Q&A and bulletin-board buttons are shown and wired only when their
 * SystemSetting flags are on. The official-site button opens its page at once. The other two first
 * store their target in currentUrlId and request a session ID, and OnReceiveResponse later reads
 * that field to open the page with the session ID. Every path ends in Close, whether it starts
 * from one of the three link buttons or from the close button.
 */
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class InformationInformationWindow : AppUIWindow
	{
        private UILabel m_TitleLabel;

        private AppUIButton m_OfficialButton;
        private UILabel m_OfficiaButtonLabel;

        private AppUIButton m_PearlsButton;
        private UILabel m_PearlsButtonLabel;
        private AppUIButton m_BulletinButton;
        private UILabel m_BulletinButtonLabel;
        private AppUIButton m_CloseButton;
        private UILabel	m_CloseButtonLabel;
        
        private GetWebSessionId.Response responseSessionID;

        private UnifiedUrl.Id currentUrlId;

		public InformationInformationWindow(AppUIControl parent, GameObject go, Type type = Type.None)
            : base(parent, go, AppUIWindow.Type.None, true, true)
		{
            // InitializeUI runs here, so all path lookups, captions and click wiring happen once,
            // at construction, and are never repeated on later opens.
            InitializeUI();
		}

		private void Start()
        {
		}
        	
		private void Update()
		{
		}
		
		public override void Open()
		{
			base.Open();
		}

		//閉じる直前に一度だけ呼ばれる
		public override void Close()
		{
			base.Close ();
		}
		
		//開いてる間、特定秒間隔でアップデートを呼ぶ
		public override void Update(float elapsedTime)
		{
			base.Update (elapsedTime);
		}
		
		public override void Dispose()
		{
            base.Dispose ();
		}

        /// <summary>
        /// UI を設定値で初期化
        /// </summary>
        private void InitializeUI()
        {
            // 各ボタンをUIに登録する

            m_TitleLabel = GetNGUILabel("Panel_Information/Header/Label_Caption");
            // Each lookup is null-checked, so a prefab that lacks a path just leaves that element
            // unconfigured, with no caption and no handler.
            if ( m_TitleLabel != null )
            {
                m_TitleLabel.text = GetText( TextId.MAIN_OFFICIAL_WEB_TITLE );
            }

            m_OfficialButton = GetButton("Panel_Information/Button_Official_Site");
            if ( m_OfficialButton != null )
            {
                m_OfficialButton.onClick += OnClickOfficialButton;
                m_OfficiaButtonLabel = GetNGUILabel("Panel_Information/Button_Official_Site/Label");
                if ( m_OfficiaButtonLabel != null )
                {
                    m_OfficiaButtonLabel.text = GetText( TextId.MAIN_OFFICIAL_WEB_SITE );
                }
            }

            m_PearlsButton = GetButton("Panel_Information/Button_Pearls_Of_Wisdom");
            if ( m_PearlsButton != null )
            {
                // With the flag off, the button is hidden and never gets a click handler or
                // caption, so it cannot start a session request.
                if ( SystemSetting.IsChiebukuroActive == true )
                {
                    m_PearlsButton.gameObject.SetActive(true);
                    m_PearlsButton.onClick += OnClickPearlsButton;
                    m_PearlsButtonLabel = GetNGUILabel("Panel_Information/Button_Pearls_Of_Wisdom/Label");
                    if ( m_PearlsButtonLabel != null )
                    {
                        m_PearlsButtonLabel.text = GetText( TextId.MAIN_OFFICIAL_WEB_QNA );
                    }
                }
                else
                {
                    m_PearlsButton.gameObject.SetActive(false);
                }
            }

            // 掲示板ボタンは表示非表示制御が必要
            m_BulletinButton = GetButton("Panel_Information/Button_Bulletin_Board");
            if ( m_BulletinButton != null )
            {
                // This button is shown only when its own flag is on. It also moves when the Q&A
                // button is hidden, so that both buttons do not leave a gap.
                if ( SystemSetting.IsBulletinBoardActive == true )
                {
                    m_BulletinButton.gameObject.SetActive(true);
                    m_BulletinButton.onClick += OnClickBulletinButton;
                    m_BulletinButtonLabel = GetNGUILabel("Panel_Information/Button_Bulletin_Board/Label");
                    if ( m_BulletinButtonLabel != null )
                    {
                        m_BulletinButtonLabel.text = GetText( TextId.MAIN_OFFICIAL_WEB_BBS );
                    }

                    // Chiebukuroボタンが非表示になるので、座標置き換えで表示調整を行う
                    if ( ( m_PearlsButton != null ) && ( SystemSetting.IsChiebukuroActive == false ) )
                    {
                        // When the Q&A button exists but is hidden, the bulletin button takes its
                        // world position and fills the slot. If both flags are on, both keep the
                        // positions laid out in the prefab.
                        m_BulletinButton.gameObject.transform.position = m_PearlsButton.gameObject.transform.position;
                    }
                }
                else
                {
                    m_BulletinButton.gameObject.SetActive(false);
                }
            }

            m_CloseButton = GetButton("Panel_Information/Button_Close");
            if ( m_CloseButton != null )
            {
                m_CloseButton.onClick += OnClickCloseButton;
                m_CloseButtonLabel = GetNGUILabel("Panel_Information/Button_Close/Label");
                if ( m_CloseButtonLabel != null )
                {
                    m_CloseButtonLabel.text = GetText( TextId.MAIN_OFFICIAL_WEB_CLOSE );
                }
            }
        }

        /// <summary>
        /// sessionID取得.
        /// </summary>
        private void OnLoadSessionID()
        {
        }

        /// <summary>
        /// 公式サイトボタンのタップ.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        private void OnClickOfficialButton(object sender, object args)
        {
            // WebViewを開く
            WebViewHelper.Open(UnifiedUrl.Id.OfficialWeb, null);
            // 局面を閉じる
            Close();
        }

        /// <summary>
        /// Pearlsボタンのタップ.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        private void OnClickPearlsButton(object sender, object args)
        {
            // WebViewを開く
            currentUrlId = UnifiedUrl.Id.Sp_Official_Qna;
            // currentUrlId must be set before the request, because OnReceiveResponse reads it to
            // decide which page to open once the session ID arrives.
            WebViewHelper.GetSessionIdResponse(OnReceiveResponse);
        }

        /// <summary>
        /// 掲示板ボタンのタップ.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        private void OnClickBulletinButton(object sender, object args)
        {
            // WebViewを開く
            currentUrlId = UnifiedUrl.Id.Sp_Official_Bbs;
            // This follows the same flow as the Q&A button and differs only in the URL id stored
            // for the response handler.
            WebViewHelper.GetSessionIdResponse(OnReceiveResponse);
        }

        /// <summary>
        /// Closeボタンのタップ.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        private void OnClickCloseButton(object sender, object args)
        {
            // 局面を閉じる
            Close();
        }
         /// <summary>
        /// リクエストレスポンス.
        /// </summary>
        /// <param name="response">Protocol Response.</param>
        private void OnReceiveResponse(ProtocolServiceBase response)
        {
            var responseSessionId = response.responseObject as GetWebSessionId.Response;
            // A reply with the Success status opens the stored page with the returned session ID.
            // Any other status is passed unchanged to the server error dialog. Either way the
            // window closes afterwards.
            if (responseSessionId.status == (int)ErrorCode.StatusCode.Success)
            {
                // WebViewを開く
                WebViewHelper.OpenWithSessionId(currentUrlId, responseSessionId.sessionId, null);
            }
            else
            {
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseSessionId.status);
            }
            // 局面を閉じる
            Close();
        }

	}
}
