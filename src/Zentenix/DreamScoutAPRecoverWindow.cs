/*
 * Shows a dialog for recovering DreamScout AP, paid with recovery tickets or with TsukuroTama, and
 * sends the chosen amount to the server. Open stores an OpenInfo snapshot and, the first time
 * only, asks the server for the TsukuroTama cost per recovery. Setup then shows one of three
 * panels: choose a ticket count, choose a TsukuroTama count, or a shortfall panel that offers a
 * purchase. The count panel shares m_useNum and m_currentPayType with the Max button, the separate
 * count-picker window and the OK button. A successful recovery refreshes OpenInfo, then either
 * shows the chooser again or closes, handing back items, AP and a back-to-top flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.Define;

namespace Zentenix
{
public class DreamScoutAPRecoverWindow : AppUIWindow
{
	/// <summary>
	/// Short marks an opening caused by AP below m_aPNeed: after a successful recovery the window
	/// stays open while m_aPRemain is still below m_aPNeed, whereas Recover closes after any
	/// success.
	/// </summary>
	public enum OpenMode
	{
		Recover = 0,
		Short = 1,
	}

	/// <summary>
	/// Holds the AP and wallet values the window reads and Update rewrites after each recovery; the
	/// ticket fields are filled from m_recoverItemInfos, not passed in.
	/// </summary>
	public class OpenInfo
	{
		public DreamScoutAPRecoverWindow.OpenMode m_openMode;
		public int m_aPNeed;
		public int m_aPRemain;
		public int m_aPMax;
		public int m_aPRecoverTicketId;
		public int m_aPRecoverTicketNum;
		public int m_aPRecoverTicketValue;
		public int m_aPRecoverNeedTsukuroTamaNum;
		public int m_aPRecoverNeedTsukuroTamaValue;
		public int m_tsukuroTamaNum;
		public List<Zentenix.ProtocolService.Param.RecoverItemInfo> m_recoverItemInfos;

		public OpenInfo(OpenMode opnMode, int aPNeed,int aPRemain, int aPMax, List<Zentenix.ProtocolService.Param.RecoverItemInfo> recoberItemInfos,int tsukuroTamaNum)
		{
			this.m_openMode = opnMode;
			this.m_aPNeed = aPNeed;
			this.m_aPRemain = aPRemain;
			this.m_aPMax = aPMax;
			this.m_tsukuroTamaNum = tsukuroTamaNum;
			// Fixed amount added to m_aPRemain in the preview labels for each TsukuroTama
			// recovery; m_aPRecoverNeedTsukuroTamaNum stays 0 here until Setup copies the server
			// value in.
			this.m_aPRecoverNeedTsukuroTamaValue = 5;
			this.m_recoverItemInfos = recoberItemInfos;
			UpdateRecoverItemInfo();
		}
		public void Update(List<Zentenix.ProtocolService.Param.RecoverItemInfo> recoberItemInfos,int tsukuroTamaNum,int aPRemain)
		{
			this.m_aPRemain = aPRemain;
			this.m_tsukuroTamaNum = tsukuroTamaNum;
			this.m_recoverItemInfos = recoberItemInfos;
			this.UpdateRecoverItemInfo();
		}

		/// <summary>
		/// Picks the ticket entry whose recoverPoint equals 5; if several match, the last one in
		/// list order wins. If none match, the previous ticket values are kept, so a ticket count
		/// from an earlier list can survive an update. A null list leaves everything unchanged.
		/// </summary>
		private void UpdateRecoverItemInfo()
		{
			if(m_recoverItemInfos != null)
			{
				foreach(var item in this.m_recoverItemInfos)
				{
					if(item.recoverPoint == 5)
					{
						this.m_aPRecoverTicketId = item.itemInfo.itemId;
						this.m_aPRecoverTicketNum = item.itemInfo.itemNum;
						this.m_aPRecoverTicketValue = item.recoverPoint;
					}
				}
			}
		}
	}	

	public enum PayType
	{
		Ticket = 0,
		TsukuroTama = 1,
		GachaTicket = Ticket,	// チケット払い (Ticket の別名)
	}	

	/// <summary>
	/// Cap on one request: at most 10 tickets, or 10 TsukuroTama recoveries (10 × cost in
	/// TsukuroTama units).
	/// </summary>
	public const int USE_MAX = 10;
	
	private AppUIButton m_shortTsukuroTamaBuyButton;
	private AppUIButton m_shortTsukuroTamaCancelButton;
	private AppUIButton m_selectUseNumOKButton;
	private AppUIButton m_selectUseNumCancelButton;
	private AppUIButton m_selectUseNumSelectButton;
	private AppUIButton m_selectUseNumMaxButton;
	
	private GameObject m_shortAPObject;
	private GameObject m_fullRecoverObject;
	private GameObject m_selectTicketObject;
	private GameObject m_useTsukuroTamaObject;
	private GameObject m_shortTsukuroTamaObject;
	private GameObject m_selectUseNumObject;
	
	/// <summary>
	/// Amount currently selected on panel 6: a ticket count in Ticket mode, but a TsukuroTama
	/// amount (a multiple of the per-recovery cost) in TsukuroTama mode.
	/// </summary>
	private int m_useNum; 
	/// <summary>
	/// Cost per recovery from GetUseSCCount; 0 means not fetched yet, so Open only calls the server
	/// while it is 0.
	/// </summary>
	private int m_needTsukuroTamaNum; 
	private DreamScoutAPRecoverWindow.PayType m_currentPayType;

	private DreamScoutAPRecoverWindow.OpenInfo m_openInfo;

	public DreamScoutAPRecoverWindow(AppUIControl parent, GameObject go)
			: base(parent, go)
	{
		this.InitializeUI();
	}

	public void InitializeUI()
	{
		this.m_shortAPObject = this.GetGameObjectFromPath("Panel_Common_DreamScout_AP/1");
		this.m_fullRecoverObject = this.GetGameObjectFromPath("Panel_Common_DreamScout_AP/2");
		this.m_selectTicketObject = this.GetGameObjectFromPath("Panel_Common_DreamScout_AP/3");
		this.m_useTsukuroTamaObject = this.GetGameObjectFromPath("Panel_Common_DreamScout_AP/4");
		this.m_shortTsukuroTamaObject = this.GetGameObjectFromPath("Panel_Common_DreamScout_AP/5");
		this.m_selectUseNumObject = this.GetGameObjectFromPath("Panel_Common_DreamScout_AP/6");

		// Panels 5 and 6 are not hidden here; Setup hides all six through AllObjectNonActive
		// before it shows one.
		m_shortAPObject.SetActive(false);
		m_fullRecoverObject.SetActive(false);
		m_selectTicketObject.SetActive(false);
		m_useTsukuroTamaObject.SetActive(false);

		m_shortTsukuroTamaBuyButton = GetButton("Panel_Common_DreamScout_AP/5/Button_Buy");
		if(m_shortTsukuroTamaBuyButton != null)
		{
			m_shortTsukuroTamaBuyButton.onClick += OnClickShortTsukuroTamaBuy;
		}

		m_shortTsukuroTamaCancelButton = GetButton("Panel_Common_DreamScout_AP/5/Button_Cancel");
		if(m_shortTsukuroTamaCancelButton != null)
		{
			m_shortTsukuroTamaCancelButton.onClick += OnClickShortTsukuroTamaCancel;
		}

		m_selectUseNumOKButton = GetButton("Panel_Common_DreamScout_AP/6/Button_OK");
		if(m_selectUseNumOKButton != null)
		{
			m_selectUseNumOKButton.onClick += OnClickSelectUseNumOK;
		}

		m_selectUseNumCancelButton = GetButton("Panel_Common_DreamScout_AP/6/Button_Cancel");
		if(m_selectUseNumCancelButton != null)
		{
			m_selectUseNumCancelButton.onClick += OnClickSelectUseNumCancel;
		}

		m_selectUseNumSelectButton = GetButton("Panel_Common_DreamScout_AP/6/Select/Button_Select");
		if(m_selectUseNumSelectButton != null)
		{
			m_selectUseNumSelectButton.onClick += OnClickSelectUseNumSelect;
		}

		m_selectUseNumMaxButton = GetButton("Panel_Common_DreamScout_AP/6/Select/Button_Max");
		if(m_selectUseNumMaxButton != null)
		{
			m_selectUseNumMaxButton.onClick += OnClickSelectUseNumMax;
		}

		m_needTsukuroTamaNum = 0;
	}

	/// <summary>
	/// Either path ends in Setup followed by the parameterless Open; the server path does it later,
	/// in OnReceive, so the window only appears once the cost is known.
	/// </summary>
	public override void Open(object args)
	{
		this.m_openInfo = args as DreamScoutAPRecoverWindow.OpenInfo;
		
		if(m_needTsukuroTamaNum == 0)
		{
			var send = new GetUseSCCount();

			send.request.effectType = 9;
			send.onReceiveResponse += this.OnReceive;

			ProtocolManager.Request(send);
		}
		else 
		{
			Setup();
			Open();	
		}
	}

	private void CloseWindow(bool backToTop)
	{
		// The array order (item list, remaining AP, backToTop flag) is what the close listeners
		// get as args.
		object args = new object[3]{m_openInfo.m_recoverItemInfos,m_openInfo.m_aPRemain,backToTop};
		this.Close(args);
	}

	private void RequestAPRecovery(DreamScoutAPRecoverWindow.PayType payType,int itemId,int useNum)
	{
		var send = new DreamScoutRecoveryAP();

		// Ticket sends 0 and TsukuroTama sends 1, the PayType values.
		send.request.type = (int)payType;
		send.request.itemId = itemId;
		send.request.useNum = useNum;
		
		// In TsukuroTama mode useNum arrives in TsukuroTama units and is turned into a count of
		// recoveries, e.g. 12 with a cost of 3 sends 4.
		if(payType == PayType.TsukuroTama)
		{
			send.request.useNum = useNum / m_openInfo.m_aPRecoverNeedTsukuroTamaNum;
		}
		
		send.onReceiveResponse += this.OnReseiveAPRecover;

		ProtocolManager.Request(send);
	}
	
	private void OnReseiveAPRecover(ProtocolService.ProtocolServiceBase res)
	{
		var response = res.responseObject as DreamScoutRecoveryAP.Response;
		
		if(response.status == (int)ErrorCode.StatusCode.OK)
		{
			// The new TsukuroTama balance goes out to the top bar first, then into m_openInfo
			// through Update.
			MonoBehaviourSingleton<CueManager>.Instance.Post((new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateTsukuroTama)).With(response.sc));
			
			m_openInfo.Update(response.recoverTicketInfos,response.sc,response.currentAP);
			
			DreamScoutSceneManager parent = (DreamScoutSceneManager)this.ParentScene;
			if(parent != null)
			{
				parent.UpdateTopWindow();
			}
			
			// After a success in Short mode the chooser is rebuilt without calling Setup, using
			// the same order: tickets first, then TsukuroTama if at least one recovery is
			// affordable, otherwise the shortfall panel.
			if(m_openInfo.m_openMode == OpenMode.Short)
			{
				if(m_openInfo.m_aPRemain < m_openInfo.m_aPNeed)
				{
					if(m_openInfo.m_aPRecoverTicketNum > 0)
					{
						SetSelectUseTicketNumObject();
					}
					else
					{
						if(m_openInfo.m_tsukuroTamaNum >= m_openInfo.m_aPRecoverNeedTsukuroTamaNum)
						{
							SetSelectUseTsukuroTamaNumObject();
						}
						else
						{
							SetShortTsukuroTamatObject();
						}
					}
					
					this.Open();	
				}
				else
				{
					CloseWindow(false);
				}
			}
			else
			{
				CloseWindow(false);
			}
		}
		else
		{
			// The status checks run inside the dialog callback, so the scene change or close
			// happens only after the user dismisses the dialog. A status other than the two below
			// only shows the dialog and leaves the window as it is.
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status,(SystemDialogManager.Button s) => {	

												if(response.status == (int)ErrorCode.StatusCode.NOT_EXIST_EVENT)
												{
													DreamScoutSceneManager manager = (DreamScoutSceneManager)this.ParentScene;

													if(manager != null)
													{
														manager.GoToMain();
													}													
												}
										 		else if(response.status == (int)ErrorCode.StatusCode.USE_MONEY_POINT_SHORT)
										 		{
													DreamScoutSceneManager parent = (DreamScoutSceneManager)this.ParentScene;
													if(parent != null)
													{
														parent.UpdateTopWindow();
													}
													// Closes with backToTop set to true, the only path
													// in this class that sets it.
													CloseWindow(true);
												}
			});
		}
	}

	private void OnReceive(ProtocolService.ProtocolServiceBase res)
	{
		var response = res.responseObject as GetUseSCCount.Response;
		
		if(response.status == (int)ErrorCode.StatusCode.OK)
		{
			m_needTsukuroTamaNum = response.useSC;
			Setup();
			this.Open();
		}
		else
		{
			// If the cost lookup fails the window closes without having been shown, and
			// m_needTsukuroTamaNum stays 0, so the next Open asks again.
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status,null);
			CloseWindow(false);
		}
	}

	/// <summary>
	/// Must run after m_needTsukuroTamaNum is set, because it copies that cost into m_openInfo
	/// before the affordability check. Tickets take priority over TsukuroTama whenever any are
	/// held.
	/// </summary>
	private void Setup()
	{
		m_openInfo.m_aPRecoverNeedTsukuroTamaNum = m_needTsukuroTamaNum;

		AllObjectNonActive();
		
		if(m_openInfo.m_aPRecoverTicketNum > 0)
		{
			SetSelectUseTicketNumObject();
		}
		else
		{
			if(m_openInfo.m_aPRecoverNeedTsukuroTamaNum <= m_openInfo.m_tsukuroTamaNum)
			{
				SetSelectUseTsukuroTamaNumObject();
			}
			else
			{
				SetShortTsukuroTamatObject();
			}
		}
	}
	
	private void AllObjectNonActive()
	{
		m_shortAPObject.SetActive(false);
		m_fullRecoverObject.SetActive(false);
		m_selectTicketObject.SetActive(false);
		m_useTsukuroTamaObject.SetActive(false);
		m_shortTsukuroTamaObject.SetActive(false);
		m_selectUseNumObject.SetActive(false);
	}
	
	private void SetSelectUseTicketNumObject()
	{
		AllObjectNonActive();
		
		// The pay type has to be set before SetSelectUseNum, which reads it to work out the
		// maximum.
		m_currentPayType = DreamScoutAPRecoverWindow.PayType.Ticket;
		
		AppUILabel label = null;
		label = GetLabel("Panel_Common_DreamScout_AP/6/Label_Caption");
		
		if(label != null)
		{
			label.Text = base.GetText(TextId.EVENT_DREAMSCOUT_AP_USE_TICKET_FULL_DIALOG_MES);
		}

		label = GetLabel("Panel_Common_DreamScout_AP/6/Label_Count");
		
		if(label != null)
		{
			Dictionary<TextWildCard, string> countWildCards;

			countWildCards = new Dictionary<TextWildCard,string>()
			{
				{ TextWildCard.Num, m_openInfo.m_aPRecoverTicketNum.ToString()}
			};
			label.Text = GetText(TextId.EVENT_DREAMSCOUT_AP_USE_TICKET_1_DIALOG_NUM, countWildCards);
		}
		
		// Starts at one ticket, so the preview is remaining AP plus one ticket's value.
		SetSelectUseNum(1,m_openInfo.m_aPRecoverTicketValue);

		m_selectUseNumObject.SetActive(true);
	}

	private void SetSelectUseTsukuroTamaNumObject()
	{
		AllObjectNonActive();
		
		m_currentPayType = DreamScoutAPRecoverWindow.PayType.TsukuroTama;
		
		AppUILabel label = null;
		label = GetLabel("Panel_Common_DreamScout_AP/6/Label_Caption");
		
		if(label != null)
		{
			Dictionary<TextWildCard, string> dictionary;

			dictionary = new Dictionary<TextWildCard,string>()
			{
				{ TextWildCard.DreamScoutAPRecoverTsukuroNum, m_openInfo.m_aPRecoverNeedTsukuroTamaNum.ToString()}
			};
			label.Text = GetText(TextId.EVENT_DREAMSCOUT_AP_RECOVER_DIALOG_YC_MES, dictionary);
		}

		label = GetLabel("Panel_Common_DreamScout_AP/6/Label_Count");
		
		if(label != null)
		{
			Dictionary<TextWildCard, string> countWildCards;

			countWildCards = new Dictionary<TextWildCard,string>()
			{
				{ TextWildCard.DreamScoutTsukuroTamaNum, m_openInfo.m_tsukuroTamaNum.ToString()}
			};
			label.Text = GetText(TextId.EVENT_DREAMSCOUT_AP_RECOVER_DIALOG_YC_NUM, countWildCards);
		}
		
		// Starts at one recovery: the amount is the cost in TsukuroTama units and the preview adds
		// one m_aPRecoverNeedTsukuroTamaValue.
		SetSelectUseNum(m_openInfo.m_aPRecoverNeedTsukuroTamaNum,m_openInfo.m_aPRecoverNeedTsukuroTamaValue);

		m_selectUseNumObject.SetActive(true);
	}

	/// <summary>
	/// Shown when there are no tickets and fewer TsukuroTama than one recovery costs. The AP label
	/// previews a single recovery, and the panel's buttons lead to the shop or close.
	/// </summary>
	private void SetShortTsukuroTamatObject()
	{
		AllObjectNonActive();
		
		AppUILabel label = null;
		label = GetLabel("Panel_Common_DreamScout_AP/5/Label_Caption");
		
		if(label != null)
		{
			Dictionary<TextWildCard, string> dictionary;
			
			dictionary = new Dictionary<TextWildCard,string>()
			{
				{ TextWildCard.DreamScoutAPRecoverTsukuroNum, m_openInfo.m_aPRecoverNeedTsukuroTamaNum.ToString()}
			};
			label.Text = GetText(TextId.EVENT_DREAMSCOUT_AP_RECOVER_DIALOG_YC_MES, dictionary);
		}
		
		label = GetLabel("Panel_Common_DreamScout_AP/5/Label_Count");
		
		if(label != null)
		{
			Dictionary<TextWildCard, string> countWildCards;
			
			countWildCards = new Dictionary<TextWildCard,string>()
			{
				{ TextWildCard.DreamScoutTsukuroTamaNum, m_openInfo.m_tsukuroTamaNum.ToString()}
			};
			label.Text = GetText(TextId.EVENT_DREAMSCOUT_AP_RECOVER_DIALOG_YC_NUM, countWildCards);
		}
		
		label = GetLabel("Panel_Common_DreamScout_AP/5/Label_AP");
		
		if(label != null)
		{
			Dictionary<TextWildCard, string> apWildCards;
			
			apWildCards = new Dictionary<TextWildCard,string>()
			{
				{ TextWildCard.DreamScoutCurrentAP, m_openInfo.m_aPRemain.ToString()},
				{ TextWildCard.DreamScoutMaxAP, m_openInfo.m_aPMax.ToString()},
				{ TextWildCard.DreamScoutRecoverdAP, (m_openInfo.m_aPRemain + m_openInfo.m_aPRecoverNeedTsukuroTamaValue).ToString()},
				{ TextWildCard.DreamScoutRecoverdMaxAP, m_openInfo.m_aPMax.ToString()},
			};
			label.Text = GetText(TextId.EVENT_DREAMSCOUT_AP_RECOVER_DIALOG_AP_CHANGE, apWildCards);
		}	
		
		m_shortTsukuroTamaObject.SetActive(true);
	}
	
	/// <summary>
	/// num is the amount to show and value is the AP it would add, already worked out by the
	/// caller. The maximum is computed here only to decide whether the Max button is enabled.
	/// </summary>
	private void SetSelectUseNum(int num,int value)
	{
		m_useNum = num;

		AppUILabel label = null;

		int maxNum = 0;
		
		if(m_currentPayType == PayType.Ticket)
		{
			maxNum = USE_MAX;
			if(m_openInfo.m_aPRecoverTicketNum < maxNum)
			{
				maxNum = m_openInfo.m_aPRecoverTicketNum;
			}
		}
		else if(m_currentPayType == PayType.TsukuroTama)
		{
			maxNum = USE_MAX * m_openInfo.m_aPRecoverNeedTsukuroTamaNum;
			
			if(m_openInfo.m_tsukuroTamaNum < maxNum)
			{
				// Rounds the balance down to a whole multiple of the cost: cost 3 and balance 14
				// gives i = 0, 3, 6, 9, 12, so maxNum is 12. When the balance reaches 10 × cost
				// the cap of 30 is kept.
				for(int i=0 ; i <= m_openInfo.m_tsukuroTamaNum; i += m_openInfo.m_aPRecoverNeedTsukuroTamaNum)
				{
					maxNum = i;
				}
			}
		}
		
		label = GetLabel("Panel_Common_DreamScout_AP/6/Select/Label_Count");
		
		if(label != null)
		{
			Dictionary<TextWildCard, string> countWildCards;
			
			countWildCards = new Dictionary<TextWildCard,string>()
			{
				{ TextWildCard.DreamScoutAPUseNUm, m_useNum.ToString()}
			};
			label.Text = GetText(TextId.EVENT_DREAMSCOUT_AP_USE_TICKET_1_DIALOG_USE_NUM, countWildCards);
		}
		
		label = GetLabel("Panel_Common_DreamScout_AP/6/Label_AP");
		
		if(label != null)
		{
			Dictionary<TextWildCard, string> apWildCards;
			
			apWildCards = new Dictionary<TextWildCard,string>()
			{
				{ TextWildCard.DreamScoutCurrentAP, m_openInfo.m_aPRemain.ToString()},
				{ TextWildCard.DreamScoutMaxAP, m_openInfo.m_aPMax.ToString()},
				{ TextWildCard.DreamScoutRecoverdAP, (m_openInfo.m_aPRemain + value).ToString()},
				{ TextWildCard.DreamScoutRecoverdMaxAP, m_openInfo.m_aPMax.ToString()},
			};
			label.Text = GetText(TextId.EVENT_DREAMSCOUT_AP_RECOVER_DIALOG_AP_CHANGE, apWildCards);
		}	

		// The Max button is disabled when the current amount is already the maximum, and enabled
		// again for any other amount.
		if(num == maxNum)
		{
			m_selectUseNumMaxButton.Enabled = false;
		}
		else
		{
			m_selectUseNumMaxButton.Enabled = true;
		}
	}

	void OnClickShortTsukuroTamaBuy(object sender, object args)
	{			
		MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((bool resultOk) => {	

			if(resultOk)
			{
				// After a purchase the new balance is read from the application model, but the
				// window closes rather than rebuilding the panels.
				m_openInfo.m_tsukuroTamaNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
				CloseWindow(false);
			}
		});
	}

	void OnClickShortTsukuroTamaCancel(object sender, object args)
	{	
		CloseWindow(false);
	}
	
	void OnClickSelectUseNumOK(object sender, object args)
	{	
		// The ticket id is sent whatever the pay type; in TsukuroTama mode RequestAPRecovery
		// divides m_useNum into a recovery count.
		RequestAPRecovery(m_currentPayType,m_openInfo.m_aPRecoverTicketId,m_useNum);
	}

	void OnClickSelectUseNumCancel(object sender, object args)
	{	
		CloseWindow(false);
	}
	
	void OnClickSelectUseNumSelect(object sender, object args)
	{			
		DreamScoutSceneManager parent = (DreamScoutSceneManager)this.ParentScene;
		
		if(parent != null)
		{
			var window = parent.GetWindow(DreamScoutSceneManager.WindowType.APRecoverUseTicktNum);
			
			if(window != null)
			{
				// The picker window gets OpenInfo, the current amount and the pay type, in that
				// order, and sends the chosen amount back as an int when it closes.
				object windowArgs = new object[3] {m_openInfo,m_useNum,m_currentPayType} ;

				window.onClose += this.OnCloseAPRecoverUseNumWindow;
				window.Open(windowArgs);
			}
		}
	}

	void OnClickSelectUseNumMax(object sender, object args)
	{	
		if(m_currentPayType == PayType.Ticket)
		{
			int max = USE_MAX;
			
			if(max > m_openInfo.m_aPRecoverTicketNum)
			{
				max = m_openInfo.m_aPRecoverTicketNum;
			}
			
			int value = m_openInfo.m_aPRecoverTicketValue;
			
			// For tickets the preview is count × ticket value, e.g. 4 tickets worth 5 each add 20.
			SetSelectUseNum(max,max * value);
		}
		else
		{
			// Applies the same rounding-down cap as SetSelectUseNum, so the amount passed in
			// equals maxNum and the Max button turns off.
			int max = USE_MAX * m_openInfo.m_aPRecoverNeedTsukuroTamaNum;
			
			if(max > m_openInfo.m_tsukuroTamaNum)
			{
				for(int i=0 ; i <= m_openInfo.m_tsukuroTamaNum; i += m_openInfo.m_aPRecoverNeedTsukuroTamaNum)
				{
					max = i;
				}
			}
			
			int value = m_openInfo.m_aPRecoverNeedTsukuroTamaValue;
			
			// Converts the TsukuroTama amount back to recoveries before scaling, e.g. 12 / 3 × 5 =
			// 20 AP.
			SetSelectUseNum(max,max / m_openInfo.m_aPRecoverNeedTsukuroTamaNum * value);
		}
	}
	
	
	/// <summary>
	/// args must be a boxed int; the returned amount is in the same units as m_useNum for the
	/// current pay type, so the TsukuroTama branch divides by the cost before multiplying by the AP
	/// value.
	/// </summary>
	void OnCloseAPRecoverUseNumWindow(object sender, object args)
	{	
		int num = (int)args;

		if(m_currentPayType == PayType.Ticket)
		{			
			int value = m_openInfo.m_aPRecoverTicketValue;
			
			SetSelectUseNum(num,num * value);
		}
		else
		{
			int value = m_openInfo.m_aPRecoverNeedTsukuroTamaValue;
			
			SetSelectUseNum(num,num / m_openInfo.m_aPRecoverNeedTsukuroTamaNum * value);
		}
	}
	
}
}
