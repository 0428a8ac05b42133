/*
 * Shows the platinum membership page of the shop and runs its purchase, cancel and trial-ticket
 * flows. CoOpen stores the GetShopPlatinum.Response it receives in cachedResponse. UpdateWidgets
 * then uses Application.isMobilePlatform to choose the desktop or mobile widget groups, shows the
 * panel that matches response.type, and fills in the labels, the trial ticket area, the present
 * marker and the banner. The click handlers play a sound and start coroutines that read
 * cachedResponse, ask for confirmation, send a request through ProtocolManager, and on success
 * open PlatinumConfirmWindow or call ShopPanel.ReopenPlatinum. Start registers the handlers and
 * builds the trial-ticket window, and OnDestroy disposes it.
 */
using System.Collections;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class ShopPlatinumPanel : UIElement
	{
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton BuyMember;
			public UIButton BuyAutomaticRenewal;
			public UIButton StopAutomaticRenewal;
		}
		
		[System.Serializable]
		public class PanelGroup
		{
			public GameObject Member;
			public GameObject AutomaticRenewal;
			public GameObject NotMember;
		}
		
		[System.Serializable]
		public class LabelGroup
		{
			public UILabel RestDay;
			public UILabel RestDate;
			public UILabel AutoRestDate;
			public UILabel Price;
			public UILabel Caption;
		}
		
		/// <summary>
		/// These values are compared with response.type in UpdateWidgets and passed to
		/// SetMemberPanels. A type outside 0..2 matches no case, so the member panels keep whatever
		/// state they already had.
		/// </summary>
		public const int MemberType_NotMember = 0;
		public const int MemberType_Member = 1;
		public const int MemberType_AutomaticRenewal = 2;

		/// <summary>
		/// Item id looked up in UpdateWidgets to get the trial ticket's display name, with "Ticket"
		/// used when no spec is found.
		/// </summary>
		public const int PlatinumSampleTicketId = 60001;

		// general
		public ButtonGroup ButtonsNotMember;
		/// <summary>
		/// Start registers click handlers for all six groups. A button left null in a group is
		/// skipped, so a layout can leave out buttons it does not use.
		/// </summary>
		public ButtonGroup ButtonsMember;
		public ButtonGroup ButtonsAutomaticRenewal;
	
		// mobile
		public ButtonGroup ButtonsNotMemberMobile;
		public ButtonGroup ButtonsMemberMobile;
		public ButtonGroup ButtonsAutomaticRenewalMobile;

		// panel
		public PanelGroup Panels;
		public PanelGroup PanelsMobile;

		public LabelGroup Labels;
		public LabelGroup LabelsMobile;
		
		// top buttons and panel
		public GameObject ButtonsTop;
		public GameObject ButtonsTopMobile;
		
		public UIButton Help;

		public UIElement PlatinumConfirmWindow;
		public GameObject TrialPanel;
		public UIButton ButtonTrialTicket;
		public UILabel TrialTicketLabel;
		/// <summary>
		/// Start sets this to the first UILabel under ButtonTrialTicket. UpdateWidgets writes to
		/// it, so it relies on Start having already run.
		/// </summary>
		private UILabel ButtonTrialLabel;

		/// <summary>
		/// Set from response.ticketCount on each UpdateWidgets call. It is used for the trial
		/// panel's visibility and in the trial confirmation message.
		/// </summary>
		private int trialTicketNum;
		private string trialTicketName;

		[SerializeField]
		private GameObject presentBalloon;

		private GameObject memberPresent;
		private UITexture platinumBanner;

		/// <summary>
		/// Set only by CoOpen. The buy and trial coroutines read canPurchase, sc, remainingDays and
		/// ticketDays from it, so they depend on an earlier successful open.
		/// </summary>
		private GetShopPlatinum.Response cachedResponse;

		/// <summary>
		/// Created in InitializeUI and disposed and cleared in FinalizeUI. CoUseTrialTicket does
		/// nothing while it is null.
		/// </summary>
		private ShopUsePlatinumWindow	appUIUsePlatinumWindow	= null;

		void Awake()
		{
			// May be null. UpdateWidgets checks for null before it toggles this object.
			memberPresent = UnityExtention.FindChild(gameObject, "PC/Present", true);

			platinumBanner = UnityExtention.FindChild(gameObject, "Banner_Platinum", true).GetComponent<UITexture>();
		}

		/// <summary>
		/// Handlers are registered before InitializeUI runs, so the trial window exists by the time
		/// a trial click can open it.
		/// </summary>
		void Start()
		{
			SetEventDelegate(ButtonsNotMember);
			SetEventDelegate(ButtonsMember);
			SetEventDelegate(ButtonsAutomaticRenewal);
			SetEventDelegate(ButtonsNotMemberMobile);
			SetEventDelegate(ButtonsMemberMobile);
			SetEventDelegate(ButtonsAutomaticRenewalMobile);

			EventDelegate.Add(Help.onClick, OnClickHelp);

			EventDelegate.Add(ButtonTrialTicket.onClick, OnClickTrial);

			ButtonTrialLabel = ButtonTrialTicket.gameObject.GetComponentInChildren<UILabel>();
			
			InitializeUI();
		}

		void OnDestroy()
		{
			FinalizeUI();
		}

		void Update()
		{

		}
		
		/// <summary>
		/// When SystemSetting.isPurchaseActive is false, both buy buttons are disabled. The
		/// stop-renewal button gets its handler but its enabled state is left unchanged here.
		/// UpdateWidgets may later disable more buttons in the auto-renewal groups.
		/// </summary>
		void SetEventDelegate(ButtonGroup buttonGroup)
		{
			if (buttonGroup.BuyMember != null)
			{
				EventDelegate.Add(buttonGroup.BuyMember.onClick, OnClickBuyMember);

				// 購入無効
				buttonGroup.BuyMember.isEnabled = (MonoBehaviourSingleton<SystemSetting>.Instance.isPurchaseActive);
			}
			
			if (buttonGroup.BuyAutomaticRenewal != null)
			{
				EventDelegate.Add(buttonGroup.BuyAutomaticRenewal.onClick, OnClickBuyAutomaticRenewal);
	
				// 購入無効
				buttonGroup.BuyAutomaticRenewal.isEnabled = (MonoBehaviourSingleton<SystemSetting>.Instance.isPurchaseActive);
			}

			if (buttonGroup.StopAutomaticRenewal != null)
			{
				EventDelegate.Add(buttonGroup.StopAutomaticRenewal.onClick, OnClickStopAutomaticRenewal);
			}
		}

		// つくたま購入
		public void OnClickBuyMember()
		{
			SeHandler.Instance.Play(SeId.COMM_DECIDE);

			StartCoroutine(CoBuyMemberByTsukutama());
		}
		
		// 自動更新購入
		public void OnClickBuyAutomaticRenewal()
		{
			SeHandler.Instance.Play(SeId.COMM_DECIDE);

			StartCoroutine(CoBuyAutomaticRenewal());
		}
		
		// 自動更新解除
		public void OnClickStopAutomaticRenewal()
		{
			SeHandler.Instance.Play(SeId.COMM_DECIDE);

			StartCoroutine(CoStopAutomaticRenewal());
		}
		
		public void OnClickHelp()
		{
			SeHandler.Instance.Play(SeId.COMM_DECIDE);

			WebViewHelper.Open(Define.UnifiedUrl.Id.HELP_PLATINUM_GUIDE);
		}

		public void OnClickTrial()
		{
			SeHandler.Instance.Play(SeId.COMM_DECIDE);

			StartCoroutine(CoUseTrialTicket());
		}

		/// <summary>
		/// The argument is cast with `as`. A null or a value of another type sends the user back to
		/// the gacha page through ShopPanel.ReopenGacha and ends before base.CoOpen runs, so this
		/// panel is never opened. The first-time description runs only after the base open has
		/// finished.
		/// </summary>
		protected override IEnumerator CoOpen(object o)
		{
			cachedResponse = (o as GetShopPlatinum.Response);
			
			if (cachedResponse != null)
				UpdateWidgets(cachedResponse);
			else
			{
				ShopPanel.ReopenGacha();
				yield break;
			}

			yield return StartCoroutine(base.CoOpen(o));

			// 説明ヘルパー
			if (FirstDescriptionHelper.FirstDescriptionCheck(Define.CommonDefine.SecretaryDescription.PLATINUM))
				FirstDescriptionHelper.FirstDescriptionStart(Define.CommonDefine.SecretaryDescription.PLATINUM, null);
		}

		void UpdateWidgets(Zentenix.ProtocolService.GetShopPlatinum.Response response)
		{
			// Desktop and mobile widget sets live side by side. Every choice below follows this
			// one flag, so only one set is shown and filled.
			bool isMobile = Application.isMobilePlatform;
			ButtonsTop.SetActive(!isMobile);
			ButtonsTopMobile.SetActive(isMobile);


			// For example, type 2 shows only the AutomaticRenewal panel of the chosen PanelGroup,
			// and the other two panels are hidden.
			int type = response.type;
			switch(type)
			{
			case MemberType_NotMember:
				SetMemberPanels(isMobile ? PanelsMobile : Panels, MemberType_NotMember);
				break;
			case MemberType_Member:
				SetMemberPanels(isMobile ? PanelsMobile : Panels, MemberType_Member);
				break;
			case MemberType_AutomaticRenewal:
				SetMemberPanels(isMobile ? PanelsMobile : Panels, MemberType_AutomaticRenewal);
				break;
			}

			SetMemberLabel(isMobile ? LabelsMobile : Labels, response);

			// SPはつくたまで入会できないので入会ボタン消しとく
			if (isMobile)
			{
				// These assignments run after SetEventDelegate and override it. On mobile every
				// button in the auto-renewal group is disabled. On desktop only BuyMember in that
				// group is disabled.
				if (ButtonsAutomaticRenewalMobile.BuyMember != null)
					ButtonsAutomaticRenewalMobile.BuyMember.isEnabled = false;
				if (ButtonsAutomaticRenewalMobile.BuyAutomaticRenewal != null)
					ButtonsAutomaticRenewalMobile.BuyAutomaticRenewal.isEnabled = false;
				if (ButtonsAutomaticRenewalMobile.StopAutomaticRenewal != null)
					ButtonsAutomaticRenewalMobile.StopAutomaticRenewal.isEnabled = false;
			}
			else
			{
				if (ButtonsAutomaticRenewal.BuyMember != null)
					ButtonsAutomaticRenewal.BuyMember.isEnabled = false;
			}

			// The ticket name is worked out here so that the trial button label and the trial
			// dialogs use the same text.
			ItemSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(PlatinumSampleTicketId);

			if (spec != null)
			{
				trialTicketName = spec.Name;
			}
			else
			{
				trialTicketName = "Ticket";
			}

			// プラチナチケット試用ボタン
			trialTicketNum = response.ticketCount;
			// The trial panel is hidden when the count is zero or less. Its labels are still
			// filled in either way.
			TrialPanel.SetActive(trialTicketNum > 0);
			ButtonTrialLabel.text = GetText(TextId.SHOP_PLATINUM_SAMPLE_USE_BUTTON, new Dictionary<TextWildCard, string> () { { TextWildCard.Name, trialTicketName } });
			TrialTicketLabel.text = GetText(TextId.SHOP_PLATINUM_SAMPLE_CURRENT, new Dictionary<TextWildCard, string> () { { TextWildCard.Num, trialTicketNum.ToString() } });

			// プレゼント
			if (memberPresent != null)
				memberPresent.SetActive(!isMobile && (type != MemberType_AutomaticRenewal));

			// The banner is loaded only when both the texture and a non-empty URL are present.
			// Otherwise the texture keeps whatever it already showed.
			if (platinumBanner != null && !string.IsNullOrEmpty(response.bannerUrl))
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(platinumBanner, BannerManager.Scene.Shop, response.bannerUrl);
		}

		/// <summary>
		/// Makes exactly one of the three panels active for a known member type. Any other value
		/// does nothing.
		/// </summary>
		void SetMemberPanels(PanelGroup panels, int memberType)
		{
			switch(memberType)
			{
			case MemberType_Member:
				panels.Member.SetActive(true);
				panels.AutomaticRenewal.SetActive(false);
				panels.NotMember.SetActive(false);
				break;
			case MemberType_AutomaticRenewal:
				panels.Member.SetActive(false);
				panels.AutomaticRenewal.SetActive(true);
				panels.NotMember.SetActive(false);
				break;
			case MemberType_NotMember:
				panels.Member.SetActive(false);
				panels.AutomaticRenewal.SetActive(false);
				panels.NotMember.SetActive(true);
				break;
			default:
				break;
			}
		}
		
		// つくたま購入、自動更新購入ボタン
		void SetBuyButtonActive(ButtonGroup group, bool canPurchase)
		{
			// Sets both buy buttons to the same state and skips any that are null. The
			// stop-renewal button is not affected.
			if (group.BuyMember != null) group.BuyMember.isEnabled = canPurchase;
			if (group.BuyAutomaticRenewal != null) group.BuyAutomaticRenewal.isEnabled = canPurchase;
		}
		
		/// <summary>
		/// Fills either the desktop or the mobile labels from the response. If expiredDate does not
		/// parse, dateStr stays empty and both date labels get the template with an empty time. The
		/// price and caption are hidden, but still filled, when purchases are inactive.
		/// </summary>
		void SetMemberLabel(LabelGroup labels, Zentenix.ProtocolService.GetShopPlatinum.Response response)
		{
			int ball = response.sc;
			int restDays = response.remainingDays;
			
			string dateStr = string.Empty;
			System.DateTime date;
			if (System.DateTime.TryParse(response.expiredDate, out date)) {
				//submit時に時間が必要とのこと。
				dateStr = TimeUtility.DateToStr (TimeUtility.DateToStrFormat.yyyyMMddHHmm, date );
			}

			labels.RestDay.text = GetText(TextId.SHOP_REST_DAY, new Dictionary<TextWildCard, string>(){{TextWildCard.Day, restDays.ToString()}});
			labels.RestDate.text = GetText(TextId.SHOP_REST_DATE, new Dictionary<TextWildCard, string>(){{TextWildCard.TIME, dateStr}});
			labels.AutoRestDate.text = GetText(TextId.SHOP_REST_DATE, new Dictionary<TextWildCard, string>(){{TextWildCard.TIME, dateStr}});

			labels.Price.text = GetText(TextId.SHOP_BUY_MEMBERSHIP_TSUKUBALL, new Dictionary<TextWildCard, string>(){{TextWildCard.Price, ball.ToString()}});
			labels.Price.gameObject.SetActive(MonoBehaviourSingleton<SystemSetting>.Instance.isPurchaseActive);
			labels.Caption.gameObject.SetActive(MonoBehaviourSingleton<SystemSetting>.Instance.isPurchaseActive);
		}
		
		/// <summary>
		/// Stops with the cannot-purchase dialog when canPurchase is 0. Otherwise it sends
		/// BuyShopPlatinum with platinumType 2. The response handler runs when the reply arrives:
		/// on success it opens any returned URL in a web view and then opens the confirm window in
		/// payment mode, and on failure it shows the error dialog for the status.
		/// </summary>
		IEnumerator CoBuyAutomaticRenewal()
		{
			if (cachedResponse.canPurchase == 0)
			{
				OpenCannotPurchaseMemebershipDialog();
				yield break;
			}

			BuyShopPlatinum service = new BuyShopPlatinum();
			service.request.platinumType = 2;
			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as BuyShopPlatinum.Response;
				if(response.status == (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS)
				{
					// WebView
					if(!string.IsNullOrEmpty(response.url))
					{
						WebViewHelper.Open(response.url);
					}

					PlatinumConfirmWindow.Open(ShopPlatinumWindow.WindowTypePayment);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
				}
			};
			
			yield return ProtocolManager.Request(service);
		}
		
		/// <summary>
		/// Works like CoBuyAutomaticRenewal with platinumType 3, but does not check canPurchase. On
		/// success it opens the confirm window in cancel mode.
		/// </summary>
		IEnumerator CoStopAutomaticRenewal()
		{
			BuyShopPlatinum service = new BuyShopPlatinum();
			service.request.platinumType = 3;
			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as BuyShopPlatinum.Response;
				if(response.status == (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS)
				{
					// WebView
					if(!string.IsNullOrEmpty(response.url))
					{
						WebViewHelper.Open(response.url);
					}

					PlatinumConfirmWindow.Open(ShopPlatinumWindow.WindowTypeCancel);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
				}
			};
			
			yield return ProtocolManager.Request(service);
		}

		/// <summary>
		/// Hands the cached response to the trial window. It does not send a request itself.
		/// </summary>
		IEnumerator CoUseTrialTicket()
		{
			if	( appUIUsePlatinumWindow != null )
			{
				appUIUsePlatinumWindow.Open(cachedResponse);
			}

			yield break;
		}

		/// <summary>
		/// Shows the period before and after the ticket. For example, remainingDays 10 and
		/// ticketDays 7 give 10 and 17. It waits frame by frame until the dialog callback clears
		/// isBusy. Only the left (OK) button continues, and any other result cancels. On success it
		/// shows a result dialog and calls ReopenPlatinum at once, without waiting for the user to
		/// close that dialog.
		/// </summary>
		IEnumerator CoUseTrialTicketOk()
		{
			string	title			= GetText(TextId.SHOP_PLATINUM_SAMPLE_USE_BUTTON, new Dictionary<TextWildCard, string> () { { TextWildCard.Name, trialTicketName } });
			int		platinumPeriod	= cachedResponse.remainingDays;
			int		platinumPeriodAfter = cachedResponse.remainingDays + cachedResponse.ticketDays;

			StringBuilder	sb;
			sb = new StringBuilder();
			sb.Append(GetText(TextId.SHOP_PLATINUM_SAMPLE_USE_MSG, new Dictionary<TextWildCard, string> () { { TextWildCard.Name, trialTicketName } }));
			sb.AppendLine();
			sb.Append(GetText(TextId.SHOP_PLATINUM_SAMPLE_POSSESSING, new Dictionary<TextWildCard, string> () { { TextWildCard.Num, trialTicketNum.ToString() } }));
			sb.AppendLine();
			sb.AppendLine();
			sb.Append(GetText(TextId.SHOP_PLATINUM_REST_DATE_CHANGE, new Dictionary<TextWildCard, string> () { { TextWildCard.Day, platinumPeriod.ToString() }, { TextWildCard.ADD_DAY, platinumPeriodAfter.ToString() } }));
			string	message			= sb.ToString();

			string leftButtonStr	= GetText(TextId.COMM_OK);
			string rightButtonStr	= GetText(TextId.COMM_CANCEL);

			bool isBusy				= true;
			bool	isCancel		= false;
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
				title,
				message,
				leftButtonStr,
				rightButtonStr,
				(result) =>
				{
					isCancel = (result != SystemDialogManager.Button.Left);
					isBusy = false;
				});

			while (isBusy )
			{
				yield return null;
			}

			if( isCancel == true )
			{
				yield break;
			}

			UseShopPlatinumTicket	service = new UseShopPlatinumTicket();
			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as UseShopPlatinumTicket.Response;
				if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS)
				{
					message = GetText(TextId.SHOP_PLATINUM_SAMPLE_RESULT_MSG, new Dictionary<TextWildCard, string> () { { TextWildCard.Name, trialTicketName }, { TextWildCard.ADD_DAY, platinumPeriodAfter.ToString() } });

					string leftButtonStr2 = GetText(TextId.COMM_OK);
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
						title,
						message,
						leftButtonStr2,
						null);

					ShopPanel.ReopenPlatinum();
				} else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
				}
			};
			
			yield return ProtocolManager.Request(service);
		}

		/// <summary>
		/// Shows a single-button notice built from the ticket name. It returns immediately and does
		/// not wait for the dialog to close.
		/// </summary>
		IEnumerator CoUseTrialTicketError()
		{
			string	title			= GetText(TextId.SHOP_PLATINUM_SAMPLE_USE_BUTTON, new Dictionary<TextWildCard, string> () { { TextWildCard.Name, trialTicketName } });
			string	message			= GetText(TextId.SHOP_PLATINUM_SAMPLE_UNABLE_MSG, new Dictionary<TextWildCard, string> () { { TextWildCard.Name, trialTicketName } });

			string leftButtonStr	= GetText(TextId.COMM_OK);

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
				title,
				message,
				leftButtonStr,
				null);
			yield break;
		}


		// つくたま購入
		IEnumerator CoBuyMemberByTsukutama()
		{

			//The user cannot purchase the membership if a platinum is a v card periodic fixed-amount payment by the user
			if (cachedResponse.canPurchase == 0)
			{
				// The canPurchase check comes before the balance check, so a blocked user sees the
				// cannot-purchase dialog even when the balance is too low.
				OpenCannotPurchaseMemebershipDialog();
				yield break;
			}

	
			//取得したつくたま数と現在のつくたま数を比較して足りていなかったらつくたま購入ボタンにつくろう！
			if(cachedResponse.sc > ShopSceneWorker.AmountOfTsukutama)
			{
		
				// Runs when the price is greater than the current balance. For example, sc 500
				// with a balance of 300 lands here, while equal values go on to purchase. The left
				// button opens ShopTsukutamaHelper, and in every case the coroutine ends without
				// buying.
				string title =  GetText(TextId.COMM_CONFIRM);
				StringBuilder sb  = new StringBuilder();
				

				// One dictionary feeds all three texts. Each text template uses only the wildcards
				// it contains.
				System.Collections.Generic.Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>()
				{
					//必要なつくたま数(プラチナ購入時
					{ TextWildCard.TsukutamaNum, cachedResponse.sc.ToString() },  
					//現在のつくたま数
					{ TextWildCard.BuyTama, ShopSceneWorker.AmountOfTsukutama.ToString() },
					//現在の残り日数
					{ TextWildCard.Day, cachedResponse.remainingDays.ToString() },
				}; 

				sb.Append(GetText(TextId.SHOP_PLATINUM_PLUTINUM_TEXT, wc));  // つくたま {0} 個でプラチナ会員になることができます。
				sb.Append("\n");
				sb.Append(GetText(TextId.SHOP_GACHA_CONFIRM_BALL_NUM, wc));
				sb.Append("\n");
				sb.Append(GetText(TextId.SHOP_PLATINUM_PLUTINUM_REST_DATE_CHANGE, wc));
				sb.Append("\n");
				sb.Append(GetText(TextId.SHOP_PLATINUM_PLUTINUM_TEXT_2));

				string leftButtonStr	=GetText(TextId.SHOP_BUY_BALL);
				
				string rightButtonStr	= GetText(TextId.COMM_CANCEL);  //キャンセル

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
					title,
					sb.ToString(),
					leftButtonStr,
					rightButtonStr,
					(button =>
					{
						if(button == SystemDialogManager.Button.Left){
							MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((result)=>{ });
						}
					}));

				yield break;
			}

			// 購入
			bool isBusy = true;
			// The dialog callback sets isBusy and isCancel, and the loop below polls them once per
			// frame. Here only the right button cancels, so any other result goes on to the
			// purchase.
			bool isCancel = false;
	
	
			{
				string   title = GetText(TextId.SHOP_PLATINUM_PLUTINUM_TITLE);  //「プラチナチケット(プラチナ)」を購入しますか？
				StringBuilder sb  = new StringBuilder();

				{
					System.Collections.Generic.Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>()
					{
						//必要なつくたま数(プラチナ購入時
						{ TextWildCard.TsukutamaNum, cachedResponse.sc.ToString() },  
						//現在のつくたま数
						{ TextWildCard.BuyTama, ShopSceneWorker.AmountOfTsukutama.ToString() },
						//現在の残り日数
						{ TextWildCard.Day, cachedResponse.remainingDays.ToString() },
					}; 

					sb.Append(GetText(TextId.SHOP_PLATINUM_PLUTINUM_TEXT, wc));  // つくたま {0} 個でプラチナ会員になることができます。
					sb.Append("\n");
					sb.Append(GetText(TextId.SHOP_GACHA_CONFIRM_BALL_NUM, wc));
					sb.Append("\n");
					sb.Append(GetText(TextId.SHOP_PLATINUM_PLUTINUM_REST_DATE_CHANGE, wc));
				}
				sb.Append("\n");
				sb.Append(GetText(TextId.SHOP_PLATINUM_PLUTINUM_TEXT_2));
				
				{
					string leftButtonStr	= GetText(TextId.COMM_OK);  //オーケー
					
					string rightButtonStr	= GetText(TextId.COMM_CANCEL);  //キャンセル

					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
						title,
						sb.ToString(),
						leftButtonStr,
						rightButtonStr,
						(button =>
						{
							if(button == SystemDialogManager.Button.Right)
							{
								isCancel = true;
							}

							isBusy = false;
						}));
				}
			}
	
	
			while (isBusy)
			{
				yield return null;
			}
	
			if(isCancel)
			{
				yield break;
			}

	
	
			// つくたま購入
			BuyShopScPlatinum service = new BuyShopScPlatinum();

			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as BuyShopScPlatinum.Response;
				// On success the top bar gets response.sc through an UpdateTsukuroTama cue. The
				// result dialog shows response.remainingDays, and ReopenPlatinum runs only when
				// that dialog's button is pressed.
				if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS)
				{
					// つくたま更新
					PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateTsukuroTama).With(response.sc));
	
	
					//「プラチナチケット(プラチナ)」購入成功しましたよ！
					string title =  GetText(TextId.SHOP_PLATINUM_PLUTINUM_TITLE);
			
					System.Collections.Generic.Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>()
					{
						//残り日数
						{ TextWildCard.ADD_DAY, response.remainingDays.ToString() },
					}; 
			
				
					string message	= GetText(TextId.SHOP_PLATINUM_PLUTINUM_AFTER, wc);
					string leftButtonStr = GetText(TextId.COMM_CLOSE);
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
						title,
						message,
						leftButtonStr,
						(button =>
						{
							ShopPanel.ReopenPlatinum();
						}));
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
				}
			};

			yield return ProtocolManager.Request(service);
		}

		/// <summary>
		/// Used by both buy flows when canPurchase is 0. The dialog callback does nothing, so
		/// closing it leaves the page as it was.
		/// </summary>
		private void OpenCannotPurchaseMemebershipDialog() 
		{
			string title = GetText(TextId.SHOP_PLATINUM_PLUTINUM_TITLE);
			string message = GetText(TextId.SHOP_PLATINUM_UNABLE_MSG);
			string leftButtonStr = GetText(TextId.COMM_CLOSE);

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, message, leftButtonStr, (button) => { });
		}

		/// <summary>
		/// The trial window's parent is searched for from the scene root, not under this panel. The
		/// balloon follows the same purchase switch that controls the buy buttons and the price
		/// labels.
		/// </summary>
		private void InitializeUI()
		{
			GameObject parent	= UnityExtention.FindChild(transform.root.gameObject, "Panel_Set_Use_Platinum_Ticket_Trial", true);
			appUIUsePlatinumWindow = new ShopUsePlatinumWindow(null, parent);

			appUIUsePlatinumWindow.onClose	+= (object sender, object args) => {
			};

			presentBalloon.SetActive(MonoBehaviourSingleton<SystemSetting>.Instance.isPurchaseActive);
		}

		/// <summary>
		/// The field is set to null after Dispose, so a second call does nothing.
		/// </summary>
		private void FinalizeUI()
		{
			if	( appUIUsePlatinumWindow != null )
			{
				appUIUsePlatinumWindow.Dispose();
				appUIUsePlatinumWindow	= null;
			}
		}
	}
}
