/*
 * Runs the top screen of the excite-match scene. It shows the player's BP count and recovery
 * countdowns, a campaign banner and a dream-match block, and it switches between the order-match,
 * medal-exchange and ranking sub-panels. Start resolves child objects by path, sends every button
 * to OnClick and asks the server for event info; that response is cached both here and on
 * ExciteMatchSceneWorker, so the fighting-event button can read continue state later. SetTopWindow
 * fills the display from an ExciteTopReceiver and then either plays the opening tweens or only
 * resets them. EventFinished and ResetTop set RankingEventFinished, and the tween-group-1
 * animations decide when it becomes true.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;

namespace Zentenix 
{
/// <summary>
/// Unity component for the top panel; its public and SerializeField members are serialized, so they
/// are assigned on the scene object rather than in code, except for the FightingEventInfo button,
/// which Start may replace with a child it finds.
/// </summary>
public class ExciteMatchScenePanel : MonoBehaviourExtends
{
	/// <summary>
	/// Tracks which sub-panel is active. The OrderMatchMode setter and the three Shift methods
	/// write it.
	/// </summary>
	[SerializeField]
	public OrderMode mode = OrderMode.None;
	Color32 NormalColor = new Color32(255, 255, 255, 255);
	/// <summary>
	/// Orange used for the max-BP label when the receiver reports platinum BP; NormalColor (white)
	/// is used otherwise.
	/// </summary>
	Color32 PlatinumColor = new Color32(0xF5, 0x85, 0x00, 255);

	/// <summary>
	/// None is the top window; Match, Medal and Rank match the versus, medal-exchange and ranking
	/// tabs chosen in the Shift methods.
	/// </summary>
	public enum OrderMode
	{
		None,
		Match,
		Medal,
		Rank,
	}

	/// <summary>
	/// Widgets on the order-match button that SetTopWindow fills; Start hides LockButton,
	/// MaskButton and BannerCampaign until then.
	/// </summary>
	[System.Serializable]
	public class OrderMatchButton
	{
		public UILabel QualificationLabel;	//!< 出場回数制限回数表示
		public UILabel NumeratorLabel;		//!< BPコイン表示
		public UILabel DenominatorLabel;	//!< BPコイン表示
		public UILabel TimeLabel;			//!< 回復時間表示
		public GameObject LockButton;		//!< 制限までロックボタン
		public GameObject MaskButton;		//!< 次のイベントまで見れないボタン

		public GameObject BannerCampaign;	//!< バナーキャンペーン
	}

	/// <summary>
	/// Mask is toggled from ExciteTopReceiver.MaskNPB in SetTopWindow.
	/// </summary>
	[System.Serializable]
	public class NPBMatchButtonGroup
	{
		public GameObject Mask;
		public List<UISprite> Logos;	// NPBチーム数分
	}

	/// <summary>
	/// Data passed into SetTopWindow. userTicket may be larger than maxTicket, and the count then
	/// shows in yellow. qualification and timeLimit are joined into one wildcard value, and bpTime
	/// must be in a format System.TimeSpan.Parse accepts.
	/// </summary>
	public class ExciteTopReceiver{
		public int maxTicket;		//!< 最大BP数
		public int userTicket;		//!< 今のBPコイン数
		public string qualification;//!< 出場回数
		public string timeLimit;	//!< 出場回数の制限値
		public string bpTime;		//!< BP回復時間
		public bool LockOrder;		//!< 制限までロック中
		public bool MaskOrder;		//!< 次のイベントまで見れない
		public bool MaskNPB;		//!< 12球団マッチまで見れない
		public bool Campaign;       //!< キャンペーン中
		public bool Platinum;       //!< プラチナBP
		public List<SpecialMedalCampaign> CampaignInfo;//!< キャンペーン情報
		public ExciteMatchSeriesSimpleInfo DreamMatchInfo;	//ドリームスターマッチ情報
	}


	/// <summary>
	/// Every button here is registered to OnClick in Start, which tells them apart by comparing
	/// UIButton.current against these fields.
	/// </summary>
	[System.Serializable]
	public class ButtonGroup
	{
		public UIButton ReturnMain;				//!< スレナビ戻るボタン
		public UIButton OpenOrder;				//!< オーダー編成ボタン
		public UIButton OpenNPB;				//!< 12球団マッチ開設ボタン
		public UIButton TeamOrganizationTop;	//!< 編成ボタン(OrderPanelのやつ)
		public UIButton TeamOrganization;		//!< ボタン(OrderPanelのやつ)
		public UIButton Versus;					//!< オーダー対戦選手ボタン
		public UIButton MedalExchange;			//!< メダルエクスチェンジボタン
		public UIButton Ranking;				//!< メダルランキングボタン
		public UIButton FightingEvent;			//!< 剛腕ジャパンイベントへのボタン
		public UIButton FightingEventInfo;		//!< 剛腕ジャパンイベント解説へのボタン
		public UIButton Return;
	}

	/// <summary>
	/// The gameObjects of these panels are the tween targets that WaitButtonClick looks for on the
	/// tab buttons.
	/// </summary>
	[System.Serializable]
	public class OrderMatchItems
	{
		public OrderMatchGamePanel Game;		//!< オーダー対戦画面
		public MedalExchangeMainPanel Medal;	//!< メダル交換画面
		public RankingPanel Ranking;            //!< メダルランキング画面
	}


	public ExciteMatchResultPanel ExciteResult;
	public UIButton OpenWindow;                 //!< トップ画面を開く(アニメーション制御用)
	public OrderMatchButton OrderMatchDisplay;
	public NPBMatchButtonGroup NPBMatchButton;
	public ExciteMatchOrderPanel OrderPanel;
	public ExciteMatchRankingCaption RankingCaption;
	public ButtonGroup Buttons;
	public GameObject ExciteMatchPanel;
	public GameObject BgPanel;
	public GameObject ButtonParent;
	public GameObject VersusCover;
	public GameObject ExchangeCover;
	public GameObject RankingCover;
    public OrderMatchItems Orders;
	/// <summary>
	/// False while an open animation or a ranking caption is running; EventFinished and ResetTop
	/// set it back to true.
	/// </summary>
	public bool RankingEventFinished;
	bool ordermatchmode = false;
	/// <summary>
	/// Holds the inverse of the last VisibleWindow argument, so it is true while the common panel
	/// is hidden.
	/// </summary>
	public bool EventFlag = false;
	List<string> bannerUrls;
	public UIPanel CommonPanel;
	public UIPanel SharedPanel;
	public GameObject NpbMark;
	public GameObject BonusMark;
	public GameObject CameraObject;
	public GameObject BgObject;

	public bool TopOrganization = false;

	int userBp = 0;
	int maxBp = 0;

	/// <summary>
	/// Setting true puts mode on Match, and setting false puts it on None, whatever tab was active
	/// before.
	/// </summary>
	public bool OrderMatchMode{
		set{
			ordermatchmode = value;
			mode = ordermatchmode ? OrderMode.Match : OrderMode.None;
		}
		get{ return ordermatchmode;}
	}

	//イベント情報
	private GetExciteMatchEventInfo.Response gekitoJapanInfoResponse = null;

	//12球団マッチ/ドリームマッチ
	GameObject NpbTeamMatchLogo;
    /// <summary>
    /// Widgets of the dream-match block, resolved in Start by child paths; any field whose path is
    /// missing stays null.
    /// </summary>
    class DreamMatchItems{
		public UISprite teamLogo;		
		public UILabel teamNameLabel;
		public GameObject teamNameMask;

		public UITexture pickupPlayerCard;

		public UILabel qualificationLabel;

        public GameObject VSIcon;
	}
	DreamMatchItems dreamMatches = new DreamMatchItems();

	UILabel BonusTimeLabel;

	/// <summary>
	/// Each lookup assigns only when the path and component are found. The event-detail button is
	/// resolved before the button array is built, so the found button is the one registered to
	/// OnClick.
	/// </summary>
	void Start () {
		// イベント解説ボタンの取り出し
		GameObject target = UnityExtention.FindChildPath(this.gameObject,"Button_EventDetail");
		if(target != null)
		{
			UIButton btn = target.GetComponent<UIButton>();
			if(btn != null)
			{
				this.Buttons.FightingEventInfo = btn;
			}
		}

		target = UnityExtention.FindChildPath(this.gameObject,"Button_12teams_Match/Set_12Team");
		if(target != null)
		{
			this.NpbTeamMatchLogo = target;
		}

		GameObject dreamRoot = UnityExtention.FindChildPath(this.gameObject,"Button_12teams_Match/Set_DreamMatch");
		// The qualification label, the card texture, the VS icon and the title lookups all sit
		// inside this block, so none of them are resolved when Set_DreamMatch is absent, although
		// the qualification and title paths do not start at dreamRoot.
		if(dreamRoot != null)
		{
			// ドリームマッチロゴ
			GameObject dreamTarget = UnityExtention.FindChildPath(dreamRoot, "DreamMatch_TeamLogo/TeamLogo");
			if(dreamTarget != null)
			{
				UISprite teamLogoSprite = dreamTarget.GetComponent<UISprite>();
				if(teamLogoSprite != null)
				{
					this.dreamMatches.teamLogo = teamLogoSprite;					
				}
			}		

			//チーム名マスク
			dreamTarget = UnityExtention.FindChildPath(dreamRoot, "Card_Set/mask1");
			if(dreamTarget != null)
			{
				this.dreamMatches.teamNameMask = dreamTarget;
			}
			
			//チーム名テキスト			
			dreamTarget = UnityExtention.FindChildPath(dreamRoot, "Panel_TeamName/Label_TeamName");
			if(dreamTarget != null)
			{
				UILabel teamNameLabel = dreamTarget.GetComponent<UILabel>();
				if(teamNameLabel != null)
				{
					this.dreamMatches.teamNameLabel = teamNameLabel;
				}
			}
			
			//開催期間期間テキスト
			target = UnityExtention.FindChildPath(this.gameObject,"Button_12teams_Match/Label_Qualification");
			if(target != null)
			{
				UILabel qualificationLabel = target.GetComponent<UILabel>();
				if(qualificationLabel != null)
				{
					this.dreamMatches.qualificationLabel = qualificationLabel;
				}
			}				
			
			//ピックアッププレイヤーカードテクスチャ
			dreamTarget = UnityExtention.FindChildPath(dreamRoot, "Card_Set/Card");
			if(dreamTarget != null)
			{
				UITexture tex = dreamTarget.GetComponent<UITexture>();
				if(tex != null)
				{
					this.dreamMatches.pickupPlayerCard = tex;
				}
			}

			// VSアニメーション
			dreamTarget = UnityExtention.FindChildPath(dreamRoot, "Card_Set/Icon_VS");
            if (dreamTarget != null)
            {
                this.dreamMatches.VSIcon = dreamTarget;
            }

			// ドリームマッチタイトルラベルの設定
			GameObject dreamTitleTarget = UnityExtention.FindChildPath(this.gameObject, "Button_12teams_Match/Label_Title_DreamMatch");
			if(dreamTitleTarget != null)
			{
				UILabel label = dreamTitleTarget.GetComponent<UILabel>();
				if(label != null)
				{
					label.text = GetText(TextId.EXCITE_TOP_DREAMMATCH_TITLE);
					label.NoLocalize();
				}
			}
		}

		// The order of the array does not matter, since OnClick compares the current button
		// against each field.
		UIButton[] btns = new[]{
			this.Buttons.ReturnMain, this.Buttons.OpenOrder, this.Buttons.OpenNPB,
			this.Buttons.TeamOrganizationTop,
			this.Buttons.TeamOrganization,
			this.Buttons.Versus,
			this.Buttons.MedalExchange,
			this.Buttons.Ranking,
            this.Buttons.FightingEvent,
            this.Buttons.FightingEventInfo,
			this.Buttons.Return
		};
		UIButtonDelegater.DelegateAddAll(OnClick, btns);
		// The group-1 tween on the ranking caption calls EventFinished when it ends, and this is
		// what sets RankingEventFinished back to true after each caption.
		var tween = System.Array.Find(RankingCaption.GetComponents<UITweener>(), x => x.tweenGroup == 1);
		EventDelegate.Add(tween.onFinished, EventFinished);

		// Lock, mask, NPB mask and campaign banner start hidden, and SetTopWindow shows them from
		// the receiver.
		NGUITools.SetActive(this.OrderMatchDisplay.LockButton, false);
		NGUITools.SetActive(this.OrderMatchDisplay.MaskButton, false);
		NGUITools.SetActive(this.NPBMatchButton.Mask, false);
		NGUITools.SetActive(this.OrderMatchDisplay.BannerCampaign, false);

		// Returning here also skips the bonus label lookup and the event-info request below.
		if (ButtonParent == null) {
			return;
		}
		// Adds a fresh controller over the three tab buttons, with Button_Battle as the first
		// entry.
		var control = ButtonParent.AddComponent<ButtonColorController>();
		if (control != null) {
			var list = new List<string>() {"Button_Battle", "Button_Exchange", "Button_Ranking"};
			control.SetButtonList("Button_Battle", list);
		}

		// Assigns inside the condition, so BonusTimeLabel stays null when BonusMark has no Label
		// child.
		if((target = UnityExtention.FindChildPath(BonusMark,"Label")) != null) {
			BonusTimeLabel = target.GetComponent<UILabel>();
			BonusTimeLabel.NoLocalize();
		}
		// 開催中かどうか
		var req = new GetExciteMatchEventInfo();
		req.onReceiveResponse += OnReceiveResponseEventInfo;
		ProtocolManager.Request(req);
	}

	public override void Awake() {
		base.Awake();
	}

	void Update () {
	}

    /// <summary>イベント中かどうか結果を受け取り</summary>
	void OnReceiveResponseEventInfo(Zentenix.ProtocolService.ProtocolServiceBase res) {
		gekitoJapanInfoResponse = res.responseObject as GetExciteMatchEventInfo.Response;

		ExciteMatchSceneWorker scpn = SceneManager.FindWorker<ExciteMatchSceneWorker>();
		if(scpn != null) { scpn.EventInfo = gekitoJapanInfoResponse; } // コンテニュー情報の保持

		if(gekitoJapanInfoResponse != null) {
			if(gekitoJapanInfoResponse.status != 0) {
				if(Buttons.FightingEventInfo != null) NGUITools.SetActive(Buttons.FightingEventInfo.gameObject, false);
				return;
			}
		} else {
			return;
		}

		//イベント中かどうかで、解説ボタンをオンオフ
		if(Buttons.FightingEventInfo != null) {
			if(gekitoJapanInfoResponse.eventInfo.eventId != 0 && gekitoJapanInfoResponse != null) {
				NGUITools.SetActive(Buttons.FightingEventInfo.gameObject, true);
				ExciteMatchSceneWorker.SetWhileGekito(true);
			} else {
				NGUITools.SetActive(Buttons.FightingEventInfo.gameObject, false);
			}
		}
	}

	/// <summary>
	/// Plays the cancel sound for the two return buttons and the OK sound for all other buttons,
	/// then branches on UIButton.current.
	/// </summary>
	void OnClick() {
        if (SeHandler.Instance != null)
        {
            if (UIButton.current == Buttons.ReturnMain || UIButton.current == Buttons.Return)
            {
                SeHandler.Instance.Play(SoundDefine.SE_UI_CANCEL);
            }
            else
            {
                SeHandler.Instance.Play(SoundDefine.SE_UI_COMMON_OK_2);
            }
        }
		if(UIButton.current == Buttons.ReturnMain) {
			// スレナビに戻る
			PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseScene));
		}
		else if (UIButton.current == Buttons.OpenOrder) {
			// Setting the mode first matters: ShiftOrderMatch returns early when the tab state
			// already matches, and mode would then keep its old value.
			OrderMatchMode = true;
			// The target is this panel, and useful is true, so the button is enabled again once
			// the matching tween has played.
			StartCoroutine(WaitButtonClick(UIButton.current, gameObject, true));
			ShiftOrderMatch();
			PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch));
		}
		else if (UIButton.current == Buttons.OpenNPB) {
			OrderMatchMode = false;
			// Clears the team and dream-match selection so the NPB panel opens with nothing
			// chosen.
			NPBTeamMatchPanel.SelectedTeamNumber = 0;
			MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel = -1;
			StartCoroutine(WaitButtonClick(UIButton.current, gameObject, true));
			PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNPBMatch));
		}
		else if (UIButton.current == Buttons.TeamOrganization) {
			PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenTeamOrganization));
		}
		else if (UIButton.current == Buttons.TeamOrganizationTop) {
			TopOrganization = true;
			// With(true) marks that organization was opened from the top window, which
			// TopOrganization also records.
			PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenTeamOrganization).With(true));
		}
		else if (UIButton.current == Buttons.Versus) {
			// useful is false, so the versus tab stays disabled after its tween; ShiftOrderMatch
			// keeps it disabled as the active tab.
			StartCoroutine(WaitButtonClick(UIButton.current, Orders.Game.gameObject, false));
			ShiftOrderMatch();
			PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch));
		}
		else if (UIButton.current == Buttons.MedalExchange) {
			// Leaving the order match is signalled before the tab switch and the help-link change.
			PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.LeaveOrderMatch));
			StartCoroutine(WaitButtonClick(UIButton.current, Orders.Medal.gameObject, false));
			ShiftExchange();
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With(Zentenix.Define.UnifiedUrl.Id.COLISEUM_PRIZELIST));
			PostCue(new MedalCue(Cue.Category.UI, MedalCue.Id.FirstUpdate));
		}
		else if (UIButton.current == Buttons.Ranking) {
			PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.LeaveOrderMatch));
			// Because the target is the ranking panel, WaitButtonClick first posts
			// ExchangeMedalClose.
			StartCoroutine(WaitButtonClick(UIButton.current, Orders.Ranking.gameObject, false));
			ShiftRanking();
			PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With(Zentenix.Define.UnifiedUrl.Id.COLISEUM_EXCHANGELIST));
			PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectRanking));
		}
		else if(UIButton.current == Buttons.Return) {
			OrderMatchMode = false;
			PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ReturnTopWindow).With(true));
		}
        else if(UIButton.current == Buttons.FightingEvent) {
			//イベントへ
  			var scpn = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
			GekitoJapanSceneManager GekitoManager = null;
			if(scpn != null) { GekitoManager = scpn.GetSceneManager(); }

			ExciteMatchSceneWorker scpn2 = SceneManager.FindWorker<ExciteMatchSceneWorker>();
			// Takes the response cached on the worker, which may be newer than this field.
			if(scpn2 != null) { this.gekitoJapanInfoResponse = scpn2.EventInfo; }// コンテニュー情報の取り出し

			//連勝ストップ
			if(this.gekitoJapanInfoResponse != null && this.gekitoJapanInfoResponse.isVictoryRoadContinue == 1 && GekitoManager != null) {
				// Positional array: window type, the vm point value, victoryRoadSC,
				// victoryRoadRate, true and the event id.
				object[] param = {GekitoJapanContinueWindow.ContinueWindowType.CoutinueCheck,
					MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm,
					this.gekitoJapanInfoResponse.victoryRoadSC,
					this.gekitoJapanInfoResponse.victoryRoadRate,
					true,
					this.gekitoJapanInfoResponse.eventInfo.eventId
				};
				GekitoManager.GetWindow(GekitoJapanSceneManager.WindowType.Continue).Open(param);
				return;
			}
			else if(this.gekitoJapanInfoResponse != null && this.gekitoJapanInfoResponse.isVictoryRoadContinue == 2 && GekitoManager != null) {
				// The same layout as the check case, with zeros in the point, SC and rate slots.
				object[] param = {GekitoJapanContinueWindow.ContinueWindowType.WinAfter,0,0,0d,true,this.gekitoJapanInfoResponse.eventInfo.eventId};//勝ち上がり後のコンテニュー確認
				GekitoManager.GetWindow(GekitoJapanSceneManager.WindowType.Continue).Open(param);
				return;
			}
			else{
				PostCueNR (new ExciteMatchCue (Cue.Category.UI, ExciteMatchCue.Id.OpenFightingScene));
			}

		}
        else if (UIButton.current == Buttons.FightingEventInfo)
        {
			OnOpenFightingInfo();
			return;
		}
	}

	/// <summary>イベント情報の獲得して剛腕解説を開く</summary>
	private void OnOpenFightingInfo()
	{
		// イベント解説
		GetExciteMatchEventInfo req = new GetExciteMatchEventInfo ();
		req.onReceiveResponse += (res) => {
			gekitoJapanInfoResponse = res.responseObject as GetExciteMatchEventInfo.Response;


			if(gekitoJapanInfoResponse.status != 0) {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(gekitoJapanInfoResponse.status);
				return;
			}


			ExciteMatchSceneWorker scpn = SceneManager.FindWorker<ExciteMatchSceneWorker>();
			if(scpn != null) { scpn.EventInfo = gekitoJapanInfoResponse; } // コンテニュー情報の保持

			if(gekitoJapanInfoResponse.eventInfo.detailOpenStatus == 1) {
				WebViewHelper.Open(gekitoJapanInfoResponse.eventInfo.webUrl, true);
			}
			else if(gekitoJapanInfoResponse.eventInfo.detailOpenStatus == 2) {
				AppUISystem uiSystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
				if (uiSystem != null)  {
					InfoEventGekitoJapanSceneManager scene = InfoEventGekitoJapanSceneManager.CreateSceneManager(null,InfoEventGekitoJapanTopWindow.ActiveInfoTab.Overview);
					uiSystem.AddUIScene(scene);
					scene.onInitialized +=(sender,args)=>{
						InfoEventGekitoJapanSceneManager u = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoEventGekitoJapanSceneManager>();  
						u.Start(gekitoJapanInfoResponse); };
				}
			}
		};
		ProtocolManager.Request(req);
	}

	/// <summary>
	/// Fades by alpha instead of deactivating the object; the existing comment says deactivating it
	/// breaks the display.
	/// </summary>
	public void VisibleWindow(bool visible) {
		//表示にハマると粉々になるので、これで逃げる
		if(visible) {
			CommonPanel.alpha = 1f;
		}
		else {
			CommonPanel.alpha = 0f;
		}
		EventFlag = !visible;
	}

    public void VisibleCamera(bool visible){
        NGUITools.SetActive(CameraObject, visible);
    }

	public void VisibleShareWindow(bool visible) {
		//メダルSNSの吹き出しのみ共通エリアに設置中
		if(visible) {
			SharedPanel.alpha = 1f;
		}
		else {
			SharedPanel.alpha = 0f;
		}
	}
	/// <summary>トップの表示にセット</summary>
	public void SetTopWindow(ExciteTopReceiver receiver, System.Action onAction = null, bool goToOrder = false){
		RankingEventFinished = false;
		OrderMatchDisplay.NumeratorLabel.text = receiver.userTicket.ToString();
		OrderMatchDisplay.DenominatorLabel.text = receiver.maxTicket.ToString();
		OrderMatchDisplay.DenominatorLabel.color = receiver.Platinum ? PlatinumColor : NormalColor;
		OrderMatchDisplay.NumeratorLabel.color = receiver.userTicket <= receiver.maxTicket ? new Color32(0xFF, 0xFF, 0xFF, 255) : new Color32(0xFE, 0xF0, 0x54, 255);
		NGUITools.SetActive(OrderMatchDisplay.LockButton, receiver.LockOrder);
		NGUITools.SetActive(OrderMatchDisplay.MaskButton, receiver.MaskOrder);
		NGUITools.SetActive(NPBMatchButton.Mask, receiver.MaskNPB);
		NGUITools.SetActive(OrderMatchDisplay.BannerCampaign, receiver.Campaign);
		// Banners are used only when the first campaign's URL is non-empty; cached banners not in
		// the list are dropped, and only the first URL is shown.
		if (receiver.Campaign && !receiver.CampaignInfo.IsNullOrEmpty() && receiver.CampaignInfo[0].bannerUrl.Length > 0) {
			bannerUrls = new List<string>(receiver.CampaignInfo.Select(x => x.bannerUrl).ToList());
			MonoBehaviourSingleton<BannerManager>.Instance.DeleteBannerNotInList(BannerManager.Scene.ExciteMatch, bannerUrls);
			var batex = OrderMatchDisplay.BannerCampaign.GetComponent<UITexture>();
			if (batex != null && !bannerUrls.IsNullOrEmpty()) {
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(batex, BannerManager.Scene.ExciteMatch, bannerUrls[0]);
			}
		}

		// 残り時間のカウントダウン
		CountDownTimer ct = OrderMatchDisplay.TimeLabel.GetComponent<CountDownTimer>();
		ct.Clear();
		Buttons.OpenOrder.GetComponent<CountDownTimer>().Clear();

		userBp = receiver.userTicket;
		maxBp = receiver.maxTicket;
		OrderMatchDisplay.TimeLabel.text = string.Empty;
		// A locked or masked order match hides the qualification label and starts neither
		// countdown.
		if (!receiver.LockOrder && !receiver.MaskOrder) {
			NGUITools.SetActive(OrderMatchDisplay.QualificationLabel.gameObject, true);
			OrderMatchDisplay.QualificationLabel.text = GetText(TextId.EXCITE_TIME_LIMIT_WC, new Dictionary<TextWildCard,string>()
			{{ TextWildCard.EXCITE_TIME_LIMIT, receiver.qualification + receiver.timeLimit}});
			if(receiver.bpTime != null && receiver.bpTime.Length > 0) {
				// 残り時間が0より大きければカウントダウンを開始する
				System.TimeSpan span = System.TimeSpan.Parse(receiver.bpTime);
				if(span.TotalSeconds > 0) {
					// The label counts down the whole span in minutes, and when it ends the label
					// is cleared.
					ct.SetCountDownWildCard(TextId.EXCITE_BP_RECOVER_COUNT_TOP_WC, TextWildCard.TIME);
					ct.noUseSeconds = true;
					ct.SetEndTime(span.ToString(), false, false, true);
					ct.SetFinishCallback(()=> {
						ct.Clear();
						OrderMatchDisplay.TimeLabel.text = string.Empty;
						});
					// Hours are dropped, and BpRecover minutes are subtracted once. With BpRecover
					// at 10 minutes: a span of 00:27:30 gives 17:30, a span of 01:05:20 gives 5:20
					// (below 10 minutes, so no change), and a span of 00:10:00 gives 0:00, which
					// then falls back to a full 10:00.
					System.TimeSpan fastTime = new System.TimeSpan(0, span.Minutes, span.Seconds); 
					if(fastTime.Minutes >= ExciteMatchSceneWorker.BpRecover.Minutes) {
						fastTime = new System.TimeSpan(0, span.Minutes - ExciteMatchSceneWorker.BpRecover.Minutes, span.Seconds) ; 
					}
					if(fastTime.TotalSeconds <= 0) {
						fastTime = ExciteMatchSceneWorker.BpRecover;
					}

					// When the button timer ends, UpdateOrderMatchButton adds one BP and re-arms
					// the timer.
					Buttons.OpenOrder.GetComponent<CountDownTimer>().SetEndTime(fastTime.ToString(), false, false, true);
					Buttons.OpenOrder.GetComponent<CountDownTimer>().SetFinishCallback(()=> {
						UpdateOrderMatchButton();
						});
				}
			}
		}
		else {
			NGUITools.SetActive(OrderMatchDisplay.QualificationLabel.gameObject, false);
		}
		//ドリームマッチ情報の表示
		if(receiver.DreamMatchInfo != null)
		{
			NGUITools.SetActive(this.dreamMatches.teamLogo.gameObject, true);
			NGUITools.SetActive(this.dreamMatches.teamNameLabel.gameObject, true);
			NGUITools.SetActive(this.dreamMatches.teamNameMask, true);
			NGUITools.SetActive(this.dreamMatches.pickupPlayerCard.gameObject, true);
			NGUITools.SetActive(this.dreamMatches.VSIcon, true);
			if(MonoBehaviourSingleton<TeamLogoManager>.IsExist)
			{
				if(receiver.DreamMatchInfo.npbTeamId > -1)
				{
					//ファンタジスタチームID
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetNpbTeamLogoWidget(this.dreamMatches.teamLogo, (Zentenix.Define.Player.TeamNo)receiver.DreamMatchInfo.npbTeamId);
				}
				else{
					//スターチームID
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.dreamMatches.teamLogo,receiver.DreamMatchInfo.logoId, false, null);
				}
			}
			MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(this.dreamMatches.pickupPlayerCard,BannerManager.Scene.ExciteMatch, receiver.DreamMatchInfo.bannerUrl);
			this.dreamMatches.teamNameLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_APPEAR, new Dictionary<TextWildCard,string>(){{TextWildCard.EXCITE_DREAM_MATCH_TEAM,receiver.DreamMatchInfo.teamName}});
			this.dreamMatches.teamNameLabel.NoLocalize();
			this.dreamMatches.qualificationLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_APPEAR_END,new Dictionary<TextWildCard, string>(){{TextWildCard.COMMON,receiver.DreamMatchInfo.endAt}});
			this.dreamMatches.qualificationLabel.NoLocalize();
			NGUITools.SetActive(this.NpbTeamMatchLogo, false);
		}
		//ドリームマッチ情報は無しの場合
		else
		{
			NGUITools.SetActive(this.dreamMatches.teamLogo.gameObject, false);
			NGUITools.SetActive(this.dreamMatches.teamNameLabel.gameObject, false);
			NGUITools.SetActive(this.dreamMatches.teamNameMask, false);
			NGUITools.SetActive(this.dreamMatches.pickupPlayerCard.gameObject, false);
			NGUITools.SetActive(this.dreamMatches.VSIcon, false);
			this.dreamMatches.qualificationLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_COMING_SOON);
			this.dreamMatches.qualificationLabel.NoLocalize();
			NGUITools.SetActive(this.NpbTeamMatchLogo, true);

		}
		//必要に応じて数値をセットする
		if(onAction != null)
			onAction();
		//初回説明文表示が終わっていないなら、オーダーマッチは開かない
		if(!FirstDescriptionHelper.FirstDescriptionCheck(Zentenix.Define.CommonDefine.SecretaryDescription.AFTER_GEKITOJAPAN) && !goToOrder)
		{
			OpenMethod();
		}else{
			//初回説明文表示がおわっていないなら、表示を初期化するので、もっかいここで呼ぶ。
			ResetTop();
		}
	}

	// BPを1加算する
	void UpdateOrderMatchButton() {
		userBp++;

		OrderMatchDisplay.NumeratorLabel.text = userBp.ToString();
		OrderMatchDisplay.NumeratorLabel.color = userBp <= maxBp ? new Color32(0xFF, 0xFF, 0xFF, 255) : new Color32(0xFE, 0xF0, 0x54, 255);
		if (userBp < maxBp) {
			Buttons.OpenOrder.GetComponent<CountDownTimer>().Clear();
			Buttons.OpenOrder.GetComponent<CountDownTimer>().SetEndTime(ExciteMatchSceneWorker.BpRecover.ToString(), false, false, true);
			Buttons.OpenOrder.GetComponent<CountDownTimer>().SetFinishCallback(()=> {
				UpdateOrderMatchButton();
			});
		}
		else {
			Buttons.OpenOrder.GetComponent<CountDownTimer>().Clear();
			OrderMatchDisplay.TimeLabel.text = string.Empty;
		}

	}
	/// <summary>
	/// ResetTop runs first so the group-1 tweens replay from their start; bg picks the
	/// background-only animation.
	/// </summary>
	public void OpenMethod(bool bg = false) {
		ResetTop();
		if( bg == false ) {
			StartCoroutine(CoOpen(OpenWindow));
		}
		else {
			StartCoroutine(CoOpenBg());
		}
	}

	/// <summary>
	/// After 0.2 s, the last UIPlayTween's onFinished is replaced with EventFinished, so
	/// RankingEventFinished becomes true when that tween ends. Every play tween then runs forward.
	/// </summary>
	IEnumerator CoOpen(UIButton AnimationButton) {
		yield return new WaitForSeconds(0.2f);
		var playTweens = AnimationButton.GetComponents<UIPlayTween>();
		var lastTween = System.Array.FindLast(playTweens, x => x != null);
		if (lastTween != null) {
			lastTween.onFinished.Clear();
			EventDelegate.Add(lastTween.onFinished, EventFinished);
		}
		foreach (var tween in playTweens) {
			tween.Play(true);
		}
	}

	/// <summary>
	/// Same as CoOpen, but only group-1 UITweeners on BgPanel are used, and they are played forward
	/// directly.
	/// </summary>
	IEnumerator CoOpenBg() {
		yield return new WaitForSeconds(0.2f);
		var playTweens = BgPanel.GetComponents<UITweener>();
		var lastTween = System.Array.FindLast(playTweens, x => x != null && x.tweenGroup == 1);
		if (lastTween != null) {
			lastTween.onFinished.Clear();
			EventDelegate.Add(lastTween.onFinished, EventFinished);
		}
		foreach (var tween in playTweens) {
			if (tween.tweenGroup == 1) {
				tween.PlayForward();
			}
		}
	}

	/// <summary>
	/// Only group-1 tweeners in this panel and in BgObject go back to their start; other groups are
	/// left alone. RankingEventFinished is set true even though nothing has played yet.
	/// </summary>
	public void ResetTop(){
		// トップウィンドウの回転系を戻す(Openで再生する前提)
		// 上をGetComponentsしないのは、他の回転を中止するため
		var components = GetComponentsInChildren<UITweener>();
		foreach (var comp in components) {
			if (comp.tweenGroup != 1) continue;
			comp.ResetToBeginning();
		}
		// 背景の表示系も戻す
		var bgComponents = BgObject.GetComponentsInChildren<UITweener>();
		foreach (var comp in bgComponents) {
			if (comp.tweenGroup != 1) continue;
			comp.ResetToBeginning();
		}

		RankingEventFinished = true;
	}

	//ゲーム画面に移行するときにしまうので
	public void ChangeGameSceneMode() {
		ExciteMatchPanel.ResetToBeginningWithPlay(4);
		BgPanel.ResetToBeginningWithPlay(4);
	}
	//ゲーム画面から、もどるとき
	public void ReturnGameSceneMode() {
		ExciteMatchPanel.ResetToBeginningWithPlay(3);
		BgPanel.ResetToBeginningWithPlay(3);
	}


	/// <summary>
	/// Coroutine that shows one caption per entry and waits, frame by frame, until the caption sets
	/// Finished. Entries with a negative rank are skipped. This coroutine never sets
	/// RankingEventFinished back to true; EventFinished does that through the caption's group-1
	/// tween.
	/// </summary>
	public IEnumerator StartRankingCaption(List<ExciteMatchInfo> infoList) {
		RankingEventFinished = false;
		foreach (var info in infoList) {
			if (info.rank < 0) {
				continue;
			}
			RankingCaption.Finished = false;
			RankingCaption.SetRankingCaption(info);
			while (!RankingCaption.Finished) {
				yield return null;
			}
		}
	}
	public void EventFinished() {
		RankingEventFinished = true;
	}
	/// <summary>
	/// Disables the object's button for the delay plus duration of its group-10 tween, or for zero
	/// seconds when there is none.
	/// </summary>
	IEnumerator WaitButtonClick(GameObject go) {
		var btn = go.GetComponent<UIButton>();
		if(btn == null) yield break;
		btn.isEnabled = false;
		var tween = System.Array.Find(go.GetComponents<UITweener>(), x => x.tweenGroup == 10);
		var waitTime = 0.0f;
		if (tween != null) {
			waitTime = tween.delay + tween.duration;
		}
		yield return new WaitForSeconds(waitTime);
		btn.isEnabled = true;
	}

	/// <summary>
	/// Looks for the play tween on btn that targets target; when none exists, it returns before
	/// disabling anything. After the matching tween's delay plus duration, the button is set to
	/// useful, so false keeps it disabled.
	/// </summary>
	IEnumerator WaitButtonClick(UIButton btn, GameObject target, bool useful = true) {
		if (target == Orders.Ranking.gameObject) {
			PostCue(new MedalCue(Cue.Category.UI, MedalCue.Id.ExchangeMedalClose));
		}
		var pt = System.Array.Find(btn.gameObject.GetComponents<UIPlayTween>(), x => x.tweenTarget == target);
		if(pt == null)  yield break;
		btn.isEnabled = false;
		var tween = System.Array.Find(pt.tweenTarget.GetComponents<UITweener>(), x => x.tweenGroup == pt.tweenGroup);
		var waitTime = 0.0f;
		if (tween != null) {
			waitTime = tween.delay + tween.duration;
		}
		yield return new WaitForSeconds(waitTime);
		btn.isEnabled = useful;
	}

	/// <summary>
	/// Each Shift method returns early when its tab is already the only disabled one. Otherwise it
	/// sets mode, disables that tab, enables the other two and hides all three covers.
	/// </summary>
	public void ShiftOrderMatch() {
		//　オーダー対戦のButton有効
		if (!Buttons.Versus.isEnabled && Buttons.MedalExchange.isEnabled && Buttons.Ranking.isEnabled) {
			return;
		}
		mode = OrderMode.Match;
		Buttons.Versus.isEnabled = false;
		Buttons.MedalExchange.isEnabled = true;
		Buttons.Ranking.isEnabled = true;
		NGUITools.SetActive(VersusCover, false);
		NGUITools.SetActive(RankingCover, false);
		NGUITools.SetActive(ExchangeCover, false);
	}
	public void ShiftExchange() {
		//　メダルエクスチェンジボタン有効
		if (Buttons.Versus.isEnabled && !Buttons.MedalExchange.isEnabled && Buttons.Ranking.isEnabled) {
			return;
		}
		mode = OrderMode.Medal;
		Buttons.Versus.isEnabled = true;
		Buttons.MedalExchange.isEnabled = false;
		Buttons.Ranking.isEnabled = true;
		NGUITools.SetActive(VersusCover, false);
		NGUITools.SetActive(RankingCover, false);
		NGUITools.SetActive(ExchangeCover, false);
	}
	public void ShiftRanking() {
		//　メダルランキングボタン有効
		if (Buttons.Versus.isEnabled && Buttons.MedalExchange.isEnabled && !Buttons.Ranking.isEnabled) {
			return;
		}
		mode = OrderMode.Rank;
		Buttons.Versus.isEnabled = true;
		Buttons.MedalExchange.isEnabled = true;
		Buttons.Ranking.isEnabled = false;
		NGUITools.SetActive(VersusCover, false);
		NGUITools.SetActive(RankingCover, false);
		NGUITools.SetActive(ExchangeCover, false);
	}

	/// <summary>
	/// Does nothing unless the ButtonColorController added in Start is present.
	/// </summary>
	public void SetDefaultButtonColor() {	// トップに帰投したときに呼ぶ
		if (ButtonParent == null) {
			return;
		}
		var controller = ButtonParent.GetComponent<ButtonColorController>();
		if (controller != null) {
			controller.SetEnable(0);
		}
	}

    /// <summary>イベント中か</summary>
    public void SetEventButton(int eventId, int eventNpbTeamId, int eventBonusTimeRemainingSec, bool isVictory) {
		NGUITools.SetActive(BonusMark, false);
		NGUITools.SetActive(NpbMark, false);

		if(eventId == 0) {
			NGUITools.SetActive(Buttons.FightingEvent.gameObject, false);
			return;
		}

		NGUITools.SetActive(Buttons.FightingEvent.gameObject, true);

		if(isVictory) {
			NGUITools.SetActive(BonusMark, true);
			BonusTimeLabel.text = GetText(TextId.EVENT_FIGHTING_APPEAR_VICTORYROAD);
		} else if(eventBonusTimeRemainingSec > 0) {
			NGUITools.SetActive(BonusMark, true);
			BonusTimeLabel.text = GetText(TextId.EXCITE_APPEAR_BONUS);
		} else if(eventNpbTeamId >= 0) {
			NGUITools.SetActive(NpbMark, true);
		}
	}
};
};
