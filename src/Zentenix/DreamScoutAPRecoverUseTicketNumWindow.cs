/*
 * Lets the player choose, on a drum-roll selector, how many AP recoveries to pay for with tickets
 * or with the other currency. Open unpacks the caller's arguments and runs Setup to fill the drum
 * with choices capped by what the player holds. It then opens the window, which fires OnOpen to
 * scroll the drum to the current value. OK closes with the drum's selected id, and Cancel closes
 * with the value passed in.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class DreamScoutAPRecoverUseTicketNumWindow : AppUIWindow
{
		// ボタン定義
		private AppUIButton m_okButton;
		private AppUIButton m_cancelButton;

		private UIDrumrollWindow			m_drumRoll;

		// データ定義
		private DreamScoutAPRecoverWindow.OpenInfo m_openInfo;
		private int m_useNum;
		private DreamScoutAPRecoverWindow.PayType m_payType;

		public DreamScoutAPRecoverUseTicketNumWindow(AppUIControl parent, GameObject go)
			: base(parent, go, AppUIWindow.Type.None, true, true)
		{
			this.InitializeUI();
		}

		// 各UIアイテムなどの初期化です。
		public void InitializeUI()
		{
			EventDreamScoutSceneWorker assetDreamScoutSceneWorker = SceneManager.FindWorker<EventDreamScoutSceneWorker>();

			// The drum-roll component is added to the panel root here, so the drum exists before
			// Setup fills it on each Open.
			m_drumRoll = PanelRoot.AddComponent<UIDrumrollWindow>();

			UILabel		label = GetNGUILabel("Panel_Common_DreamScout_Drumroll/Label");
			GameObject	drumrollBase = GetGameObjectFromPath("Panel_Common_DreamScout_Drumroll/Scroll View");
			m_drumRoll.Initialize(label, drumrollBase);
			m_drumRoll.SetPanel(PanelRoot.GetComponent<UIPanel>());
			m_drumRoll.DrumrollListPrefab = assetDreamScoutSceneWorker.GetSelectTicketNumDrummRollItemPrefab();

			m_okButton = GetButton("Panel_Common_DreamScout_Drumroll/Button_OK");
			if (m_okButton != null)
			{
				m_okButton.onClick += this.OnClickOK;
			}

			m_cancelButton = GetButton("Panel_Common_DreamScout_Drumroll/Button_Cancel");
			if (m_cancelButton != null) 
			{
				m_cancelButton.onClick += this.OnClickCancel;
			}

			this.onOpen += OnOpen;
		}

		public override void Open(object args)
		{
			// Args must be an object[] of at least three entries: the OpenInfo, a boxed int use
			// value, and a pay type boxed as an int that is then cast to PayType.
			object[] dummyargs = (object[])args;

			m_openInfo	= dummyargs[0] as DreamScoutAPRecoverWindow.OpenInfo;
			m_useNum	= (int)dummyargs[1];
			m_payType	= (DreamScoutAPRecoverWindow.PayType)(int)dummyargs[2];

			// Setup runs before the base Open so the entries already exist when the onOpen handler
			// moves the drum.
			this.Setup();

			this.Open();
		}

		// ウインドウを開いたとき
		private void OnOpen(object sender, object args)
		{
			// In ticket mode the drum ids are counts, and in the other mode they are amounts, so
			// m_useNum must be given in the same unit as the ids.
			m_drumRoll.SetTarget(m_useNum, 0);
			m_drumRoll.SetSelectedId(m_useNum, 0);
		}

		// 設定
		private void Setup()
		{
			List<DrumrollElementInfo> drumrollElements = new List<DrumrollElementInfo>();
			int MaxSelectableRecoverCnt = 10;		// 最大選択可能回数

			// ガチャチケットor金塊購入時で分岐
			if(m_payType == DreamScoutAPRecoverWindow.PayType.GachaTicket)
			{
				// The ticket cap is the smaller of 10 and the tickets held: 4 tickets give entries
				// 1 to 4, and 25 tickets give 1 to 10.
				if(MaxSelectableRecoverCnt > m_openInfo.m_aPRecoverTicketNum)
				{
					MaxSelectableRecoverCnt = m_openInfo.m_aPRecoverTicketNum;
				}

				for(int i = 1; i <= MaxSelectableRecoverCnt; ++i) 
				{
					drumrollElements.Add(new DrumrollElementInfo(i, i.ToString()));
				}
			}
			else
			{
				// Integer division gives the whole recoveries affordable: holding 250 with a cost
				// of 30 gives 8, so the entries are 30, 60 … 240.
				if(MaxSelectableRecoverCnt > m_openInfo.m_tsukuroTamaNum/m_openInfo.m_aPRecoverNeedTsukuroTamaNum)
				{
					MaxSelectableRecoverCnt = m_openInfo.m_tsukuroTamaNum/m_openInfo.m_aPRecoverNeedTsukuroTamaNum;
				}

				// 1回消費量の倍数で表示
				for(int i = 1; i <= MaxSelectableRecoverCnt; ++i) 
				{
					// The id and the label both hold the total amount, so OK returns an amount
					// here rather than a count.
					drumrollElements.Add(new DrumrollElementInfo(i * m_openInfo.m_aPRecoverNeedTsukuroTamaNum, (i * m_openInfo.m_aPRecoverNeedTsukuroTamaNum).ToString()));
				}
			}

			GameObject		useTypeLabelObj;
			if( ( useTypeLabelObj = GetGameObjectFromPath("Panel_Common_DreamScout_Drumroll/Label") ) != null )
			{
				UILabel	useTypeLabel= useTypeLabelObj.GetComponent<UILabel>();

				if(useTypeLabel != null)
				{
					if(m_payType == DreamScoutAPRecoverWindow.PayType.GachaTicket)
					{
						useTypeLabel.text = GetText(TextId.EVENT_DREAMSCOUT_AP_USE_TICKET_NUM);
					}
					else
					{
						useTypeLabel.text = GetText(TextId.EVENT_DREAMSCOUT_AP_USE_YC_NUM);
					}
				}
			}

			m_drumRoll.GetDrum(0).GetComponent<UIGrid>().enabled = true;
			// m_useNum is passed as the initial selection.
			m_drumRoll.SetDrumrollList (drumrollElements, m_useNum);	// 初期値
		}

		// ボタンコールバック
		private void OnClickOK(object sender, object args)
		{
			m_useNum = (int)m_drumRoll.GetSelectedID(0);
			Close(m_useNum);
		}

		private void OnClickCancel(object sender, object args)
		{
			// Cancel hands back the value received in Open.
			Close(m_useNum);
		}
}
}
