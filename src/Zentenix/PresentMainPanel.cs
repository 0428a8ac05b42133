/*
 * Drives a gift-box screen that lists received items or player cards one page at a time and lets
 * the user claim the checked rows or everything in the current tab. Start wires the buttons, tabs
 * and a spin-style page control, registers for Present cues, and loads a mini card prefab
 * asynchronously. Cue handlers wait for that prefab, then rebuild the rows from the shared
 * PresentInfo model and refresh paging, badges, period text and empty labels. Page and tab changes
 * write currentTab and currentPage into the model and may post a MovingPage cue. Claims post a
 * PresentRecieve cue carrying the chosen ids; claiming all cards first fetches them from the
 * server in batches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
/// <summary>
/// プレゼントメインパネル
/// </summary>
public class PresentMainPanel : UIElement, ICueReceiverBase, ICueReceiver<PresentCue>
{
#region memberAccrisor

	//リスト1アイテムの高さ
	private const int ListItemHeight  = 112;
	
	/// <summary>
	/// One-based page index. Tab switches reset it to 1, and the page-adjust cue clamps it into
	/// 1..maxPage.
	/// </summary>
	private int currentPage = 1;
	/// <summary>
	/// Chooses whether the item or the card box is shown, and with it which count, period and empty
	/// label the refresh methods use.
	/// </summary>
	private CommonDefine.PresentBoxType currentTab = CommonDefine.PresentBoxType.ITEM;
	
	/// <summary>
	/// Detail component of each row built by the last ListOpen call. It is cleared and refilled on
	/// every rebuild and is the only source of checked state for the Get button.
	/// </summary>
	private List<PresentItemDetailValues> PresentItemList = new List<PresentItemDetailValues>();
	
	// プレゼントリストアニメーションの表示枚数
	private const int ListMaxNum = 4;
	// プレゼントリストアニメーションの前置遅延
	private const float ListAnimationDeley  = 0.1f;
	
	/// <summary>
	/// Filled in the inspector. Start overwrites buttonGetAll when Footer/Button_Get_All is found.
	/// </summary>
	[Serializable]
	public class WidgetCollection
	{
		public UIButton buttonMain;
		public UIButton buttonBack;
		public UIButton buttonNext;
		public UIButton buttonAllCheck;
		public UIButton buttonGet;
		public UIButton buttonGetAll;
		public UILabel pageLabel;
		public GameObject noPresent;
	}

	[SerializeField]
	public GameObject OpenWindowObject;

	[SerializeField]
	public WidgetCollection widget;

	[SerializeField]
	public GameObject itemListPrefab;

	[SerializeField]
	public UIScrollView itemScrollView;

	[SerializeField]
	public GameObject cameraObject;

	/// <summary>
	/// Built lazily on the first cue received.
	/// </summary>
	Cue.CallBackTable<PresentCue> callBackTable;

	/// <summary>
	/// Taken from the first FirstUpdate cue's parameter and kept afterwards. Most handlers
	/// dereference it, so it must be set before paging, tab or claim actions run.
	/// </summary>
	private PresentInfo Present;
	/// <summary>
	/// Flipped by OnClickAllCheckButton. The update handler sets it to false and then calls that
	/// method, so a non-empty list ends with every row checked.
	/// </summary>
	private bool allCheck = false;
	
	// ページ遷移ボタン類
	AppUISpinButton         spinButton;
	
	/// <summary>
	/// Null until LoadAsync's callback assigns it. WaitForMiniCardLoaded polls it, and ListOpen
	/// hands it to every row.
	/// </summary>
	private GameObject minicardPrefab;
	/// <summary>
	/// Check-all toggle under Footer/Button_Check_All. ListOpen and SetSelectToggleState use it
	/// without a null check.
	/// </summary>
	private UIToggle buttonSelect;
	private UILabel selectButtonLabel;
	
	// 選択ボタンのスクリプト起因による当たり判定をSkipさせるフラグ
	bool dontFunctionExecute = false;

#endregion

#region override functions

	/// <summary>
	/// AutoAllowInput is cleared before base.Awake runs, so input stays off while the open
	/// animation plays.
	/// </summary>
	public override void Awake()
	{
		//アニメーション途中でボタンがおしてこないように
		this.AutoAllowInput = false;
		
		base.Awake();
	}

	// Use this for initialization
	IEnumerator Start()
	{
		//最初にリスト内のgameobjectを削除しておくようにする
		this.itemScrollView.GetComponent<UIScrollContent> ().ClearAll ();
		
		// 自分のCue受付登録。
		this.AddCueReceiver(Cue.Stream.Present, this);
		
		// OPEN演出開始にリセットしておく
		this.OpenWindowObject.gameObject.ResetToBeginning();
		
		EventDelegate.Add(this.widget.buttonMain.onClick, this.OnClickGoToMain);
		// The button passes true so a sound plays. Internal refreshes call the same method with
		// false.
		EventDelegate.Add(this.widget.buttonAllCheck.onClick, () => { OnClickAllCheckButton(true); });
		EventDelegate.Add(this.widget.buttonGet.onClick, this.OnClickGetButton);
		
		// ページ遷移ボタン類
		spinButton = new AppUISpinButton(widget.buttonBack.gameObject, widget.buttonNext.gameObject, 1, 1, 10, true);
		// Starts with a range of 1..10. PagingButtonSet later resets the range to 1..maxPage.
		spinButton.onChanged      += this.onChanged;
		spinButton.onSelected += this.onSelected;
		
		var go = gameObject.FindChildPath("Tab/Toggle_Item");
		if(go != null)
		{
			var btn = go.GetComponent<UIButton>();
			if (btn != null)
			{
				EventDelegate.Add(btn.onClick, this.OnClickTabItem);
			}
			var toggle = go.GetComponent<UIToggle>();
			// In the tutorial the item toggle is turned off and the player toggle on, matching
			// FirstUpdate's switch of currentTab to CARD.
			if (toggle != null && MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				//チュートリアルの時はプレイヤーのプレゼント開くようにする
				toggle.value = false;
			}
		}
		go = gameObject.FindChildPath("Tab/Toggle_Player");
		if(go != null)
		{
			var btn = go.GetComponent<UIButton>();
			if (btn != null)
			{
				EventDelegate.Add(btn.onClick, this.OnClickTabCard);
			}
			var toggle = go.GetComponent<UIToggle>();
			if (toggle != null && MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				//チュートリアルの時はプレイヤーのプレゼント開くようにする
				toggle.value = true;
			}
		}
		go = gameObject.FindChildPath("Footer/Button_Get_All");
		if(go != null)
		{
			widget.buttonGetAll = go.GetComponent<UIButton>();
			if(widget.buttonGetAll != null)
			{
				EventDelegate.Add(widget.buttonGetAll.onClick, this.OnClickGetAllButton);
			}
		}
		// Both claim buttons start disabled. buttonGetAll is dereferenced here whether or not the
		// lookup above found it.
		widget.buttonGet.isEnabled = false;
		widget.buttonGetAll.isEnabled = false;

		go = gameObject.FindChildPath("Footer/Button_Check_All");
		if(go != null)
		{
			buttonSelect = go.GetComponent<UIToggle>();
			if(buttonSelect != null)
			{
				EventDelegate.Add(buttonSelect.onChange, this.OnSelectChange);
			}
		}
		go = gameObject.FindChildPath("Footer/Button_Check_All/Label2");
		if(go != null)
		{
			selectButtonLabel = go.GetComponent<UILabel>();
		}
		
		// Cues that arrive before this load finishes are held in WaitForMiniCardLoaded until
		// minicardPrefab is assigned.
		yield return MiniCardUtility.LoadAsync (x => minicardPrefab = x);
		
		yield break;
	}
	
	/// <summary>
	/// The spin button is stepped once per frame with the frame's delta time.
	/// </summary>
	void Update()
	{
		var deltaTime = Time.deltaTime;
		// ページ遷移ボタン類
		spinButton.Update(deltaTime);
	}
	
	public override void OnDestroy()
	{
		// ページ遷移ボタン類
		spinButton.Finalize();
		// The reference is dropped after Finalize, so an Update call after destruction would fail.
		spinButton = null;

		this.RemoveCueReceiver(this);
		base.OnDestroy();
	}
	
	public void OnReceivedCue(PresentCue cue)
	{
		if (callBackTable == null) {
			// Maps each cue id to its handler. PresentResultBack only re-requests the current
			// page.
			callBackTable = new Cue.CallBackTable<PresentCue> () {				
				{ PresentCue.Id.FirstUpdate, this.OnReceivedCue_FirstUpdate },
				{ PresentCue.Id.MainPanelUpdate, this.OnReceivedCue_Update },
				{ PresentCue.Id.PresentResultBack, this.OnReceivedCue_CurrentPage },
				{ PresentCue.Id.PresentRecievePageAdjust, this.OnReceivedCue_PresentRecievePageAdjust },
			};
		}
		callBackTable.Execute(cue);
	}

	/// <summary>
	/// キューコールバック処理 初回取得
	/// </summary>
	/// <param name="cue">キュー</param>
	public void OnReceivedCue_FirstUpdate(PresentCue cue)
	{
		// MiniCard読み込み完了待ち
		StartCoroutine(WaitForMiniCardLoaded(() =>
		{
			// Only the first cue's parameter is stored; later FirstUpdate cues keep the existing
			// model.
			if (Present == null)
			{
				Present = (PresentInfo)cue.parameter;
			}
			// MovingPage(false) writes the card tab and the current page into the model without
			// posting a MovingPage cue.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				// チュートリアル中はプレイヤータブを開く
				this.currentTab = CommonDefine.PresentBoxType.CARD;
				MovingPage(false);

				CheckGetButtonEnable();
			}

			//リスト更新
			ListOpen(this.Present.presentBoxInfo, false);
			PagingButtonSet();
			BadgeSet();
			PeriodTextSet();
			EmptyTextSet();
			// allCheck starts false, so this call flips it to true and checks every row. On an
			// empty list it only refreshes the claim buttons.
			OnClickAllCheckButton(false);
		
			// 自パネル開く処理
			StartCoroutine(CoOpen());
		
			//チュートリアル対応
			TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.TUTORIAL_PRESENT_01_STEP01, widget.buttonMain.gameObject);
		}));
	}

	/// <summary>
	/// キューコールバック処理 更新
	/// </summary>
	/// <param name="cue">キュー</param>
	public void OnReceivedCue_Update(PresentCue cue)
	{
		// MiniCard読み込み完了待ち
		StartCoroutine(WaitForMiniCardLoaded(() =>
		{
			// 選択トグルの状態も初期化する
			allCheck = false;

			//リスト更新
			ListOpen(this.Present.presentBoxInfo, true);
			PagingButtonSet();
			BadgeSet();
			PeriodTextSet();
			EmptyTextSet();
			OnClickAllCheckButton(false);
		}));
	}

	/// <summary>
	/// Yields one frame at a time until the prefab exists, then runs the action once. The action is
	/// optional, so CoOpen uses this purely as a wait.
	/// </summary>
	IEnumerator WaitForMiniCardLoaded(System.Action action = null)
	{
		// MiniCard読み込み完了待ち
		while (minicardPrefab == null)
		{
			yield return null;
		}
		if (action != null)
		{
			action();
		}
	}

	public void OnReceivedCue_FirstPage(PresentCue cue)
	{
		this.currentPage = 1;
		MovingPage();
	}

	public void OnReceivedCue_CurrentPage(PresentCue cue)
	{
		MovingPage();
	}

	public void OnReceivedCue_PresentRecievePageAdjust(PresentCue cue)
	{
		// The cue parameter is an int offset passed to GetMaxPage. Example: currentPage 5 with
		// maxPage 4 becomes 4; with maxPage 0 it becomes 0, and the second check then raises it to
		// 1.
		var offset = (int)cue.parameter;
		var maxPage = this.Present.GetMaxPage(offset);
		if (this.currentPage > maxPage)
		{
			this.currentPage = maxPage;
		}
		if (this.currentPage <= 0)
		{
			this.currentPage = 1;
		}
	}

	// パネル開く処理
	private IEnumerator CoOpen()
	{
		// MiniCard読み込み完了待ち
		yield return StartCoroutine(WaitForMiniCardLoaded());

		// 0.2秒待って開く
		yield return new WaitForSeconds(0.2f);
		
		// 直接パネルオープンアニメーションをする
		var playTweens = OpenWindowObject.GetComponents<UIPlayTween>();
		// Plays every UIPlayTween on the window forward after a 0.2 second delay. Start reset
		// these tweens to their beginning, so the open animation runs from the start.
		foreach (var tween in playTweens)
		{
			tween.Play(true);
		}

		// カメラ演出開始
		cameraObject.SetActive(true);

		//ガイド表示
		TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.TUTORIAL_PRESENT_00_STEP02);
		// Each notify call covers one tutorial guide step; the last one also passes the Get
		// button.
		TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.TUTORIAL_PRESENT_01_STEP04);
		TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.TUTORIAL_PRESENT_01_STEP05, widget.buttonGet.gameObject);
	}

	/// <summary>
	/// すべてのプレゼントを選択状態にする
	/// </summary>
	private void OnClickAllCheckButton(bool sound)
	{
		EmptyTextSet();
		// With no rows nothing is flipped, but the claim buttons are still re-evaluated.
		if (PresentItemList.Count <= 0)
		{
			CheckGetButtonEnable();
			return;
		}
		
		allCheck = !allCheck;

		foreach(var p in PresentItemList)
		{
			p.presentItem.checkToggle.value = allCheck;
			p.SetToggle(allCheck);
		}
		
		if (sound)
		{
			SeHandler.Instance.Play(0);
		}
		
		CheckGetButtonEnable();
	}
	
	/// <summary>
	/// 選択状態でボタン押下可能制御を行う
	/// </summary>
	private void CheckGetButtonEnable()
	{
		// Get is enabled when at least one row is checked. Get All is enabled when the model's
		// count for the current tab is above zero, so it can be enabled even when the page has no
		// visible rows.
		var selectCounter = PresentItemList.Count(p => p.checkBox);
		widget.buttonGet.isEnabled = false;
		widget.buttonGetAll.isEnabled = false;
		if (this.currentTab == CommonDefine.PresentBoxType.ITEM)
		{
			// The Get All button is activated for both tabs.
			widget.buttonGetAll.gameObject.SetActive(true);
		}
		if (this.currentTab == CommonDefine.PresentBoxType.CARD)
		{
			widget.buttonGetAll.gameObject.SetActive(true);
		}
		if (selectCounter > 0)
		{
			widget.buttonGet.isEnabled = true;
		}
		// 0件は除く
		if (this.currentTab == CommonDefine.PresentBoxType.ITEM &&
			Present != null &&
			Present.presentItemNum > 0)
		{
			widget.buttonGetAll.isEnabled = true;
		}
		// 0件は除く
		if (this.currentTab == CommonDefine.PresentBoxType.CARD &&
			Present != null &&
			Present.presentCardNum > 0)
		{
			widget.buttonGetAll.isEnabled = true;
		}

		// When nothing is checked, the select toggle is forced to true. SetSelectToggleState
		// suppresses the row loop in OnSelectChange, so only the label changes.
		if (selectCounter <= 0)
		{
			SetSelectToggleState( true );
		}
	}
	
	/// <summary>
	/// 選択状態で受取処理を行う
	/// </summary>
	private void OnClickGetButton()
	{
		// ボタン無効化
		widget.buttonGet.isEnabled = false;
		widget.buttonGetAll.isEnabled = false;
		
		// Ids of the checked rows, in list order. If none are checked, both buttons stay disabled
		// until something re-evaluates them.
		var recievePresentBox = PresentItemList.Where(p => p.checkBox).Select(p => p.presentId).ToList();
		if (recievePresentBox.Count <= 0)
		{
			return;
		}
		
		// The model receives the id list before the cue carrying the same ids is posted.
		Present.SetRecievePresentBoxList( recievePresentBox );
		
		StartCoroutine(this.CoPostCuePresentRecieve(recievePresentBox, this.currentTab));
	}
	
	/// <summary>
	/// 全て受取処理を行う
	/// </summary>
	private void OnClickGetAllButton()
	{
		// ボタン無効化
		widget.buttonGet.isEnabled = false;
		widget.buttonGetAll.isEnabled = false;
		
		// On the item tab with no full list in the model, the method returns and leaves both
		// buttons disabled.
		if (this.currentTab == CommonDefine.PresentBoxType.ITEM &&
			this.Present.presentBoxInfoItemAll == null)
		{
			return;
		}
		
		if (this.currentTab == CommonDefine.PresentBoxType.ITEM &&
			this.Present.presentItemNum > 0)
		{
			var recievePresentBox = this.Present.presentBoxInfoItemAll.Select(p => p.presentId).ToList();
			if (recievePresentBox.Count <= 0)
			{
				return;
			}
			Present.SetRecievePresentBoxListItemAll( recievePresentBox );
			StartCoroutine(this.CoPostCuePresentRecieve(recievePresentBox, this.currentTab));
		}
		else if(this.currentTab == CommonDefine.PresentBoxType.CARD &&
			this.Present.presentCardNum > 0)
		{
			// Cards are not taken from the model's list. They are confirmed with the user and
			// fetched from the server first.
			StartCoroutine(this.CoRecieveAllPlayers());
		}
	}

	private IEnumerator CoRecieveAllPlayers()
	{
		// The card count is set as a wildcard before the message text is fetched.
		string title   = GetText( TextId.PRESENT_RECIEVE_ALERT );
		SetWildCard( TextWildCard.PRESENT_MAX_NUMBER, this.Present.presentCardNum.ToString() );
		string message = GetText( TextId.PRESENT_RECIEVE_ALERT_TEXT );
		string btn1    = GetText( TextId.PRESENT_RECIEVE_ALL_YES );
		string btn2    = GetText( TextId.PRESENT_RECIEVE_ALL_NO );

		// Polled each frame. The left button confirms; the right button confirms and marks the
		// action as cancelled.
		bool isBusy = true;
		bool isCancel = false;
		MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, btn1, btn2, (SystemDialogManager.Button button) =>
		{
			if (button == SystemDialogManager.Button.Left)
			{
				isBusy = false;
			}
			else if (button == SystemDialogManager.Button.Right)
			{
				isBusy = false;
				isCancel = true;
			}
		});

		while (isBusy)
		{
			yield return null;
		}

		if (isCancel)
		{
			// The buttons were disabled on click, so a cancel re-evaluates them here.
			CheckGetButtonEnable();
			yield break;
		}
		List<Zentenix.ProtocolService.Param.PresentBoxInfo> presentBoxInfoList = new List<Zentenix.ProtocolService.Param.PresentBoxInfo>();
		int NUM_GET_CARD_INFO = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPresentboxInfoGetInfoLimitNum();
		// Ceiling of presentCardNum / limit, so the limit must be positive. Example: 250 cards
		// with a limit of 100 gives 249/100+1 = 3 requests. They start at 1, 101 and 201, with
		// view counts 100, 100 and 50.
		int loopNum = ((this.Present.presentCardNum - 1) / (NUM_GET_CARD_INFO)) + 1;
		bool isAborted = false;
		for (int i = 0; i < loopNum; ++i)
		{
			// An error sets isAborted inside the response callback. The check here stops the next
			// request.
			if (isAborted)
			{
				yield break;
			}

			var service = new Zentenix.ProtocolService.GetPresentBoxInfo();
			service.request.startViewOrder = ((i * NUM_GET_CARD_INFO) + 1);
			service.request.viewCount = Mathf.Min((this.Present.presentCardNum - (i * NUM_GET_CARD_INFO)), NUM_GET_CARD_INFO);
			service.request.firstView = 0;
			service.request.presentBoxType = (int)CommonDefine.PresentBoxType.CARD;
			service.onReceiveResponse += (s)=>
			{
				var resService = (s.responseObject as Zentenix.ProtocolService.GetPresentBoxInfo.Response);
				// Status 0 appends this batch. Any other status shows an error dialog, clears
				// everything gathered and aborts.
				if (resService.status == 0)
				{
					presentBoxInfoList.AddRange(resService.presentBox);
				}
				else
				{
					// エラーが発生した場合
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)resService.status);
					presentBoxInfoList.Clear();
					isAborted = true;
				}
			};
			// Requests run one after another, each awaited before the next batch is built.
			yield return ProtocolManager.Request (service);
		}
		// An empty list means either an abort or a server that returned no entries; in both cases
		// nothing is claimed.
		if (presentBoxInfoList.Count > 0)
		{
			var itemIds = presentBoxInfoList.Select(p => p.presentId).ToList();
			if (itemIds.Count <= 0)
			{
				yield break;
			}
			// The model receives the full card list before the claim cue is posted with
			// scoutAnimationSkipped set to true.
			Present.SetRecievePresentBoxListCardAll( presentBoxInfoList );
			yield return StartCoroutine(CoPostCuePresentRecieve(itemIds, this.currentTab, scoutAnimetionSkipped:true));
        }
    }

	private IEnumerator CoPostCuePresentRecieve(List<long> itemIds, CommonDefine.PresentBoxType itemType, bool scoutAnimetionSkipped = false)
	{
		// Input is blocked for 0.3 seconds while the sound plays, then the Data-category cue with
		// the claim info is posted and input is restored.
		Basic.AllowInput = false;
		SeHandler.Instance.Play(0);
		yield return new WaitForSeconds(0.3f);

		Zentenix.Present.PresentRecieveInfo info = new Zentenix.Present.PresentRecieveInfo();
		info.itemIds = itemIds;
		info.itemType = itemType;
		info.scoutAnimationSkipped = scoutAnimetionSkipped;
		PostCue(new PresentCue(Cue.Category.Data, PresentCue.Id.PresentRecieve).With(info));
		Basic.AllowInput = true;
	}
	
	/// <summary>
	/// トップに戻る
	/// </summary>
	private void OnClickGoToMain()
	{
		// SE再生
		SeHandler.Instance.Play( 1 );
		
		// Leaving the screen is signalled only by this UI cue.
		PostCue(new PresentCue(Cue.Category.UI, PresentCue.Id.PresentPanelEnd));
	}
	
	/// <summary>
	/// Disables both claim buttons, then writes the tab and page into the model. getParam false
	/// skips the MovingPage cue, for callers that only need the model updated.
	/// </summary>
	private void MovingPage(bool getParam = true)
	{
		// ボタン無効化
		widget.buttonGet.isEnabled = false;
		widget.buttonGetAll.isEnabled = false;
		
		Present.PresentBoxTypeUpdate(this.currentTab);
		Present.OffSetUpdate(this.currentPage);
		
		if (getParam)
		{
			PostCue(new PresentCue(Cue.Category.UI, PresentCue.Id.MovingPage));
		}
	}
	
	/// <summary>
	/// ページ移行スピンボタン
	/// </summary>
	private void onChanged( object sender, object args )
	{
		// A spin change only updates the label and the model. onSelected is the path that posts
		// the page request and plays a sound.
		var button = (AppUISpinButton) sender;
		this.currentPage = button.CurrentValue;
		widget.pageLabel.text = currentPage + GetText(TextId.COMM_SLASH) + Present.maxPage;
		
		MovingPage(false);
	}
	
	private void onSelected( object sender, object args )
	{
		var button = (AppUISpinButton) sender;
		if( button != null ) 
		{
			this.currentPage = button.CurrentValue;
		}
		
		// SE再生
		SeHandler.Instance.Play( 0 );
		
		MovingPage();
	}

	private void OnClickBackButton()
	{
		// Bounded below by page 1, as OnClickNextButton is bounded above by maxPage.
		if(currentPage <= 1)
		{
			return;
		}

		currentPage--;

		// SE再生
		SeHandler.Instance.Play( 0 );

		MovingPage();
	}

	private void OnClickNextButton()
	{
		if(currentPage >= Present.maxPage)
		{
			return;
		}

		currentPage++;

		// SE再生
		SeHandler.Instance.Play( 0 );

		MovingPage();
	}
	
	private void OnClickTabItem()
	{
		// A click is ignored when that tab is already showing page 1. Otherwise the page resets to
		// 1 and the new tab is requested.
		if( !(currentTab == CommonDefine.PresentBoxType.ITEM && currentPage == 1) )
		{
			currentPage = 1;
			currentTab = CommonDefine.PresentBoxType.ITEM;

			// SE再生
			SeHandler.Instance.Play( SystemSeID.TabSwitch );
		
			MovingPage();
		}
	}

	private void OnClickTabCard()
	{
		if( !(currentTab == CommonDefine.PresentBoxType.CARD && currentPage == 1) )
		{
			currentPage = 1;
			currentTab = CommonDefine.PresentBoxType.CARD;

			// SE再生
			SeHandler.Instance.Play( SystemSeID.TabSwitch );

			MovingPage();
		}
		
	}	
	
	private void PagingButtonSet()
	{
		// ページ遷移ボタン類
		this.spinButton.SetControlValueInfo(currentPage, 1, Present.maxPage, true);

		//ページング有効無効
		if (Present.maxPage <= 1)
		{
			widget.buttonBack.isEnabled = false;
			widget.buttonNext.isEnabled = false;
		}
		else
		{
			widget.buttonBack.isEnabled = true;
			widget.buttonNext.isEnabled = true;
		}

		widget.pageLabel.text = currentPage + GetText(TextId.COMM_SLASH) + Present.maxPage;
	}
	
	private void BadgeSet()
	{
		var badgeObj = gameObject.FindChildPath("Tab/Badge_Item");
		if(badgeObj != null)
		{
			// Each badge is hidden at zero and shows the count up to 99. Above 99 it shows a fixed
			// text, so 100 displays PRESENT_ITEM_99OVER instead of "100".
			if( Present.presentItemNum <= 0 )
			{
				badgeObj.SetActive(false);
			}
			else
			{
				badgeObj.SetActive(true);
				var badgeLabel = badgeObj.GetComponentInChildren<UILabel>();
				if(badgeLabel != null)
				{
					if(Present.presentItemNum > 99)
					{
						//リミット超えた時は文字を変えるように
						badgeLabel.text = GetText(TextId.PRESENT_ITEM_99OVER);
					}
					else
					{
						badgeLabel.text = Present.presentItemNum.ToString();
					}
				}
			}
		}

		var badgeCardObj = gameObject.FindChildPath("Tab/Badge_Player");
		if(badgeCardObj != null)
		{
			if( Present.presentCardNum <= 0 )
			{
				badgeCardObj.SetActive(false);
			}
			else
			{
				badgeCardObj.SetActive(true);
				var badgeCardLabel = badgeCardObj.GetComponentInChildren<UILabel>();
				if(badgeCardLabel != null)
				{
					if(Present.presentCardNum > 99)
					{
						//リミット超えた時は文字を変えるように
						badgeCardLabel.text = GetText(TextId.PRESENT_ITEM_99OVER);
					}
					else
					{
						badgeCardLabel.text = Present.presentCardNum.ToString();
					}
				}
			}
		}
	}

	private void PeriodTextSet()
	{
		var perioObj = gameObject.FindChildPath("Header/Label_30days");
		if(perioObj != null)
		{
			var perioLabel = perioObj.GetComponentInChildren<UILabel>();
			if(perioLabel != null)
			{
				int periodDate = 0;
			
				// The period shown follows the current tab and is substituted into the validity
				// text.
				if(this.currentTab == CommonDefine.PresentBoxType.ITEM)
				{
					periodDate = this.Present.presentItemPeriod;
				}
				else
				{
					periodDate = this.Present.presentCardPeriod;
				}
			
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>();
				wildCard.Add (TextWildCard.PRESENT_PERIOD_DATE, periodDate.ToString());
				perioLabel.text = GetText(TextId.PRESENT_VALIDATION_DATE, wildCard);
			}
		}
	}
	
	private void EmptyTextSet()
	{
		// If either label is missing, neither is changed. Otherwise the current tab's label is
		// shown only when the page has no rows, and the other tab's label is always hidden.
		var emptyObj = gameObject.FindChildPath("Label_Present_Nothing");
		if (emptyObj == null)
		{
			return;
		}

		var emptyBonusObj = gameObject.FindChildPath("Label_Present_Nothing_Player");
		if (emptyBonusObj == null)
		{
			return;
		}

		if (this.currentTab == CommonDefine.PresentBoxType.ITEM)
		{
			if (PresentItemList.Count <= 0)
			{
				emptyObj.SetActive(true);
			}
			else
			{
				emptyObj.SetActive(false);
			}
			emptyBonusObj.SetActive(false);
		}
		else
		{
			if (PresentItemList.Count <= 0)
			{
				emptyBonusObj.SetActive(true);
			}
			else
			{
				emptyBonusObj.SetActive(false);
			}
			emptyObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// プレゼントリストを開きます
	/// </summary>
	private void ListOpen(List<Zentenix.ProtocolService.Param.PresentBoxInfo> presentBoxInfo, bool noAnimation = false)
	{
		//リスト内のgameobjectを削除しておくようにする
		this.itemScrollView.GetComponent<UIScrollContent> ().ClearAll ();

		//生成したリストアイテムオブジェクト格納用
		List<GameObject> createItems = new List<GameObject>();
		
		// Cleared before rebuilding, so checked state and the Get button only reflect the new
		// rows.
		PresentItemList.Clear();
		
		if( presentBoxInfo.Count <= 0 )
		{
			widget.buttonAllCheck.isEnabled = false;
		}
		else
		{
			widget.buttonAllCheck.isEnabled = true;
		}
		
		// The select toggle's button is enabled only when there are rows. Both branches reset the
		// toggle to false.
		if (presentBoxInfo.Count > 0)
		{
			buttonSelect.GetComponent<UIButton>().isEnabled = true;
			SetSelectToggleState( false );
		}
		else
		{
			buttonSelect.GetComponent<UIButton>().isEnabled = false;
			SetSelectToggleState( false );
		}

		for (int i = 0; i < presentBoxInfo.Count; i++)
		{
			// Each row is created under the scroll view and set up with the mini card prefab. Rows
			// with possesionPlayer above 0 get an owner mark, and each row's check button
			// re-evaluates the claim buttons.
			GameObject itemsObj = NGUITools.AddChild(itemScrollView.gameObject, itemListPrefab);
			createItems.Add(itemsObj);

			PresentItemDetailValues presentValues = itemsObj.GetComponent<PresentItemDetailValues>();
			presentValues.Setup(presentBoxInfo[i], this.minicardPrefab);
			PresentItemList.Add(presentValues);
			if(presentBoxInfo[i].possesionPlayer > 0)
			{
				presentValues.SetOwnerMark();
			}
			EventDelegate.Add(presentValues.presentItem.checkButton.onClick, this.CheckGetButtonEnable);
		}
		
		if( noAnimation )
		{
			// 通常のリスト並べ替え
			itemScrollView.GetComponent<UIScrollContent>().SortSimple();

			for ( int j = 0; j < createItems.Count; j++ )
			{
				GameObject obj = createItems[j].gameObject;
				// Rows are stacked 112 units apart, so the fourth row (j = 3) sits at y = -336.
				obj.transform.localPosition = new Vector3( 0, -ListItemHeight * j, 0 );
			}
			itemScrollView.ResetPosition();
		}
		else
		{
			// リスト並べ替えと、ティーンの付与処理
			itemScrollView.GetComponent<UIScrollContent>().SortSimple();
			// At most 4 rows animate, with a 0.2 second start delay and 0.1 seconds more per row.
			SetupListAnimation(itemScrollView, createItems, ListItemHeight, ListMaxNum, 0.2f, ListAnimationDeley);
		}
	}

	private void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay)
	{
		// 最初に非表示も含めた全要素をあるべき位置に整列させる
		for (int i = 0; i < itemList.Count; ++i)
		{
			GameObject obj = itemList[i].gameObject;
			obj.transform.localPosition = new Vector3( 0, -itemHeight * i, 0 );
		}
		scrollView.ResetPosition();
		// Only the first min(count, itemCountInPage) rows animate; they slide up from one panel
		// height below the origin.
		int tweenCount = Math.Min(itemList.Count, itemCountInPage);
		float offset = -scrollView.panel.height;
		
		// アニメーションの設定
		TweenPosition tpLast = null;
		for (int i = 0; i < tweenCount; ++i)
		{
			GameObject item   = itemList[i].gameObject;
			TweenPosition tp = item.GetComponent<TweenPosition>();
			tp.from     = new Vector3( 0, offset, 0 );
			tp.to       = new Vector3( 0, -itemHeight * i, 0 );
			// With the caller's values the delays are 0.2, 0.3, 0.4 and 0.5 seconds for rows 0 to
			// 3.
			tp.delay    = startDelay + incrementalDelay * i;
			
			// 開始位置に移動しておかないとチラつく
			item.transform.localPosition = new Vector3( 0, offset, 0 );
			tpLast = tp;
		}
		// あるべき位置に配置して終わる
		for (int i = tweenCount; i < itemList.Count; ++i)
		{
			GameObject item = itemList[i];
			
			// The tween is removed so rows beyond the animated ones stay at their final position.
			Destroy(item.GetComponent<TweenPosition>());
			item.transform.localPosition = new Vector3( 0, -itemHeight * i, 0 );
		}

		// 最後のTweenが再生終了したら、移動バー周りなどを調整
		if (tpLast != null)
		{
			// After the last animated row lands, scrollbars and scroll position are refreshed. The
			// handler then clears itself so it runs once.
			tpLast.SetOnFinished(()=>
			{
				scrollView.UpdateScrollbars();
				scrollView.ResetPosition();
				tpLast.onFinished.Clear();
			});
		}
	}
	
	private void SetSelectToggleState( bool active )
	{
		// The flag is raised only when the value actually changes, so the onChange callback that
		// follows consumes it and skips the row loop.
		if (buttonSelect.value != active)
		{
			dontFunctionExecute = true;
			buttonSelect.Set( active );
		}
	}
	
	private void OnSelectChange()
	{
		// The label follows the toggle on every change, including script-driven ones.
		if (UIToggle.current.value)
		{
			selectButtonLabel.text = GetText(TextId.PRESENT_SELECT);
		}
		else
		{
			selectButtonLabel.text = GetText(TextId.PRESENT_DESELECT);
		}

		if (dontFunctionExecute)
		{
			dontFunctionExecute = false;
			return;
		}
		
		foreach(var p in PresentItemList)
		{
			// Rows take the inverse of the toggle, so a toggle set to true unchecks every row. The
			// Get button is then enabled only if some row remains checked.
			p.SetToggle(!UIToggle.current.value);
		}
		
		widget.buttonGet.isEnabled = PresentItemList.Any(x => x.checkBox == true);
	}
	
#endregion
}
}
