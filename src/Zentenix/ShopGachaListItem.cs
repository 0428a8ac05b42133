/*
 * Drives one entry of the shop gacha list. UpdateWidgets takes a GachaInfo and lays out the
 * banner, the term text and either the normal or the step-up purchase buttons, filling in price
 * captions and play limits and storing per buttonId whether a retry is allowed. A button tap
 * starts a confirm coroutine picked by gachaType and select bonuses; a confirmed purchase is
 * recorded in lastPlayGachaInfo and posted as a ShopCue instead of being sent straight to the
 * server. The item also listens on the Shop cue stream, where the PlayGacha and PlayStepupGacha
 * handlers send the request and PlayGachaEvent redraws the item and opens the result scene. The
 * lineup button opens a web page or an info scene, chosen by detailOpenStatus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using GachaInfo = Zentenix.ProtocolService.Param.GachaInfo;

namespace Zentenix
{
	/// <summary>
	/// ガチャ表示
	/// </summary>
	public class ShopGachaListItem : MonoBehaviourExtends, ICueReceiverBase,
	ICueReceiver<ShopCue>
	{
		#region Define
		/// <summary>
		/// Inspector-assigned buttons. Start wires every one of them to OnClick, and OnClick tells
		/// them apart by comparing UIButton.current against these references, so each slot needs
		/// its own button.
		/// </summary>
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Buy;
			public UIButton BuyOne;
			public UIButton BuyMulti;
			public UIButton BuyStepupOne;
			public UIButton BuyStepupMulti;
			public UIButton Lineup;
		}

		/// <summary>
		/// Inspector-assigned panels. The shown code only declares Lineup and never reads it.
		/// </summary>
		[System.Serializable]
		public class PanelGroup
		{
			public UIElement Lineup;
		}

		/// <summary>
		/// Inspector-assigned objects whose active state UpdateWidgets switches per layout.
		/// buttonSingle and buttonMulti are used for normal gachas; buttonStepup, buttonStepup1 and
		/// buttonStepup2 are used for step-up gachas.
		/// </summary>
		[System.Serializable]
		public class GachaInfoGroup
		{
			public GameObject bannerObj;
			public UITexture banner;
			public GameObject buttonLineup;
			public GameObject buttonSingle;
			public GameObject buttonMulti;
			public GameObject buttonStepup;
			public GameObject buttonStepup1;
			public GameObject buttonStepup2;
		}

		/// <summary>
		/// Widgets of one normal purchase button, filled by SetGachaPlayInfo. discountObj and
		/// nonDiscountObj are shown one at a time, and limiter only appears when a play limit
		/// applies.
		/// </summary>
		[System.Serializable]
		public class GachaButtonInfoGroup
		{
			public UIButtonCustom button;
			public UILabel label;
			public UILabel caption;
			public GameObject limiter;
			public UILabel limiterLabel;
			public GameObject discountObj;
			public UISprite firstLimited;
			public UISprite dailyLimited;
			public UILabel discountLabel;
			public UISprite discountIcon;
			public GameObject nonDiscountObj;
			public UISprite nonDiscountIcon;
			public UILabel nonDiscountLabel;
		}

		/// <summary>
		/// Widgets of one step-up purchase button, filled by SetStepupGachaPlayInfo. firstLimited
		/// and dailyLimited may be left unassigned, because that method null-checks them before
		/// use.
		/// </summary>
		[System.Serializable]
		public class StepupGachaButtonInfoGroup
		{
			public UILabel label;
			public UILabel caption;
			public GameObject discountObj;
			public UILabel discountLabel;
			public UISprite discountIcon;
			public GameObject normalObj;
			public UILabel normalLabel;
			public UISprite normalIcon;
			public UILabel stepupLabel;
			public UISprite stepupNumber;
			public UISprite firstLimited;
			public UISprite dailyLimited;
		}
		#endregion // class define

		#region Field & Property

		public ButtonGroup Buttons;
		public PanelGroup Panels;
		public GachaInfoGroup GachaInfo;
		public GachaButtonInfoGroup GachaButtonInfoSingle;
		/// <summary>
		/// Two-button layout for normal gachas. UpdateWidgets indexes it with the playInfo index,
		/// so it needs at least two entries whenever the server sends two play options.
		/// </summary>
		public GachaButtonInfoGroup[] GachaButtonInfoMulti;
		/// <summary>
		/// Used by the single-button step-up layout, i.e. when playInfo holds exactly one entry.
		/// </summary>
		public StepupGachaButtonInfoGroup StepupGachaButtonInfo;
		/// <summary>
		/// Two-button step-up layout, indexed by playInfo position just like GachaButtonInfoMulti.
		/// </summary>
		public StepupGachaButtonInfoGroup[] StepupGachaButtonInfoMulti;

		/// <summary>
		/// Built lazily by OnInitCueReceiver on the first received cue. It maps ShopCue ids to
		/// handlers.
		/// </summary>
		private Cue.CallBackTable<ShopCue> callBackTable;
		/// <summary>
		/// The gacha currently shown. UpdateWidgets sets it, and the click handlers, cue handlers
		/// and PlayGachaEvent all read it.
		/// </summary>
		private GachaInfo gachaInfo;
		/// <summary>
		/// A single reusable record of the play the user last confirmed. Every confirm path clears
		/// its playInfo and adds the one chosen entry before posting a cue. The same object is
		/// later handed to the result scene.
		/// </summary>
		private GachaInfo lastPlayGachaInfo;
		/// <summary>
		/// Kept between the GetGachaDetails response and OnInitializedInfoGacha, which starts the
		/// info scene with it once that scene is ready.
		/// </summary>
		private GetGachaDetails.Response getGachaDetailsResponse;
		/// <summary>
		/// Kept between the GetDreamScoutInfo response and OnInitializedInfoEventDreamScout, in the
		/// same way as getGachaDetailsResponse.
		/// </summary>
		private GetDreamScoutInfo.Response getDreamScoutInfoResponse;
		/// <summary>
		/// Whether a retry is offered, keyed by playInfo.buttonId. It is written on every redraw by
		/// SetGachaPlayInfo and SetStepupGachaPlayInfo, and read by PlayGachaEvent, which defaults
		/// to true for a buttonId it has not seen.
		/// </summary>
		private Dictionary<int, bool> retryButtonStatus = new Dictionary<int, bool>();

		// デバッグ表示用
		private UILabel debugLabel;
		GameObject newIcon;
		UILabel termLabel;
		private ShopGachaPanel shopGachaPanel;

		/// <summary>
		/// Makes sure OnRenderNewIcon handles only one render per UpdateWidgets. UpdateWidgets
		/// resets it to false.
		/// </summary>
		private bool cuePosted = false;
		#endregion // Field & Property

		#region MonoBehaviour methods
		/// <summary>
		/// Looks up the child widgets that are not assigned in the inspector. newIcon is
		/// dereferenced without a null check, so the prefab must contain an Icon_New child. The
		/// term label is excluded from localization because UpdateWidgets fills it with formatted
		/// text.
		/// </summary>
		private void Awake()
		{
			// デバッグ用の要素を検索
			this.debugLabel = UnityExtention.FindChild<UILabel>(gameObject, "Label_Debug", true);
			newIcon = UnityExtention.FindChild (gameObject, "Icon_New", true);
			UISprite sprite = newIcon.GetComponent<UISprite>();
			if (sprite != null) {
				// Hooks the render callback so the read-mark cue is only posted once the new icon
				// actually draws.
				sprite.onRender += OnRenderNewIcon;
			}

			GameObject sample = UnityExtention.FindChild (gameObject, "Label_Text_Time", true);
			if (sample != null) {
				termLabel = sample.GetComponent<UILabel>();
				if (termLabel != null) {
					termLabel.NoLocalize();
				}
			}
			
		}

		/// <summary>
		/// Adding UIDragScrollView to each button lets a drag that starts on a button still scroll
		/// the surrounding list. The GetComponent checks stop a second component from being added.
		/// </summary>
		private void Start()
		{
			if (Buttons.Buy.gameObject.GetComponent<UIDragScrollView>() == null) {
				Buttons.Buy.gameObject.AddComponent<UIDragScrollView>();
			}
			if (Buttons.BuyOne.gameObject.GetComponent<UIDragScrollView>() == null) {
				Buttons.BuyOne.gameObject.AddComponent<UIDragScrollView>();
			}
		
			if (Buttons.BuyMulti.gameObject.GetComponent<UIDragScrollView>() == null) {
				Buttons.BuyMulti.gameObject.AddComponent<UIDragScrollView>();
			}
		
			if (Buttons.BuyStepupOne.gameObject.GetComponent<UIDragScrollView>() == null) {
				Buttons.BuyStepupOne.gameObject.AddComponent<UIDragScrollView>();
			}
			if (Buttons.BuyStepupMulti.gameObject.GetComponent<UIDragScrollView>() == null) {
				Buttons.BuyStepupMulti.gameObject.AddComponent<UIDragScrollView>();
			}
		
			if (Buttons.Lineup.gameObject.GetComponent<UIDragScrollView>() == null) {
				Buttons.Lineup.gameObject.AddComponent<UIDragScrollView>();
			}

			// Every button shares the one OnClick handler, which branches on UIButton.current.
			EventDelegate.Add(Buttons.Buy.onClick, OnClick);
			EventDelegate.Add(Buttons.BuyOne.onClick, OnClick);
			EventDelegate.Add(Buttons.BuyMulti.onClick, OnClick);
			EventDelegate.Add(Buttons.BuyStepupOne.onClick, OnClick);
			EventDelegate.Add(Buttons.BuyStepupMulti.onClick, OnClick);
			EventDelegate.Add(Buttons.Lineup.onClick, OnClick);

			// キュー受信登録
			AddCueReceiver(Cue.Stream.Shop, this);
			// Created here with an empty list so the confirm paths can call Clear and Add on
			// playInfo without null checks. A purchase tapped before Start has run would find it
			// null.
			lastPlayGachaInfo = new GachaInfo();
			lastPlayGachaInfo.playInfo = new List<GachaPlayInfo>();
		}

		private void OnDestroy()
		{
			// キュー受信解除
			RemoveCueReceiver(this);
		}

		private void Update()
		{

		}
		#endregion // MonoBehaviour methods

		#region event handler
		/// <summary>
		/// Runs on each render of the new icon. The first render after UpdateWidgets posts
		/// MarkGachaAsRead if readFlag is 0. cuePosted is set even when readFlag is non-zero, so
		/// later renders do nothing until the next UpdateWidgets.
		/// </summary>
		void OnRenderNewIcon( Material mat ) {
			if (gachaInfo != null) {
				if( !cuePosted ) {
					if( gachaInfo.readFlag == 0) {
						PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.MarkGachaAsRead).With(gachaInfo));
					}
				}
				cuePosted = true;
			}
		}

		/// <summary>
		/// Maps the tapped button to a play option. Buy, BuyOne and BuyStepupOne use playInfo[0];
		/// BuyMulti and BuyStepupMulti use playInfo[1], which exists only in the two-option layouts
		/// UpdateWidgets shows.
		/// </summary>
		public void OnClick()
		{
			if (UIButton.current == Buttons.Buy)
			{
				SeHandler.Instance.Play(SeHandler.SeEvent.common_tap_01);
				StartCoroutine(CoBuyConfirm(gachaInfo.gachaId, gachaInfo.playInfo[0]));
			}
			else if (UIButton.current == Buttons.BuyOne)
			{
				SeHandler.Instance.Play(SeHandler.SeEvent.common_tap_01);
				StartCoroutine(CoBuyConfirm(gachaInfo.gachaId, gachaInfo.playInfo[0]));
			}
			else if (UIButton.current == Buttons.BuyMulti)
			{
				SeHandler.Instance.Play(SeHandler.SeEvent.common_tap_01);
				StartCoroutine(CoBuyConfirm(gachaInfo.gachaId, gachaInfo.playInfo[1]));
			}
			else if (UIButton.current == Buttons.BuyStepupOne)
			{
				SeHandler.Instance.Play(SeHandler.SeEvent.common_tap_01);
				StartCoroutine(CoBuyConfirm(gachaInfo.gachaId, gachaInfo.playInfo[0]));
			}
			else if (UIButton.current == Buttons.BuyStepupMulti)
			{
				SeHandler.Instance.Play(SeHandler.SeEvent.common_tap_01);
				StartCoroutine(CoBuyConfirm(gachaInfo.gachaId, gachaInfo.playInfo[1]));
			}
			else if (UIButton.current == Buttons.Lineup)
			{
				SeHandler.Instance.Play(SeHandler.SeEvent.common_tap_01);
				StartCoroutine(OpenLineupWeb(gachaInfo));
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Redraws the whole item for a GachaInfo. It is called from outside with the owning panel,
		/// and again by PlayGachaEvent after a play. Resetting cuePosted lets the new icon post a
		/// read mark again for the new data.
		/// </summary>
		public void UpdateWidgets(GachaInfo gachaInfo, ShopGachaPanel shopGachaPanel)
		{
			cuePosted = false;
			this.gachaInfo = gachaInfo;
			this.shopGachaPanel = shopGachaPanel;
			newIcon.SetActive( gachaInfo.readFlag == 0);
			// endAt is put into the SHOP_GACHA_LIMIT_DETAIL text as given, without date formatting
			// here.
			Dictionary<TextWildCard, string> dic = new Dictionary<TextWildCard, string>{
				{TextWildCard.SHOP_GACHA_LIMIT_TIME, this.gachaInfo.endAt}
			};

			termLabel.text = GetText(TextId.SHOP_GACHA_LIMIT_DETAIL, dic);

			// ステップアップガチャ
			if (this.gachaInfo.stepupGachaId > 0)
			{
				if (gachaInfo.playInfo.Count == 2)
				{
					GachaInfo.buttonSingle.SetActive( false );
					GachaInfo.buttonMulti.SetActive( false );
					GachaInfo.buttonStepup.SetActive( true );
					GachaInfo.buttonStepup1.SetActive( true );
					GachaInfo.buttonStepup2.SetActive( true );

					for (int i = 0; i < gachaInfo.playInfo.Count; i++)
					{
						this.SetStepupGachaPlayInfo(StepupGachaButtonInfoMulti[i], gachaInfo.playInfo[i]);
					}
				}
				else if (gachaInfo.playInfo.Count == 1)
				{
					GachaInfo.buttonSingle.SetActive( false );
					GachaInfo.buttonMulti.SetActive( false );
					GachaInfo.buttonStepup.SetActive( true );
					GachaInfo.buttonStepup1.SetActive( true );
					GachaInfo.buttonStepup2.SetActive( false );
					
					this.SetStepupGachaPlayInfo(StepupGachaButtonInfo, gachaInfo.playInfo[0]);
				}
				else
				{
					Debug.LogError("Invalid GachaInfo.playInfo count.");
				}
			}
			// 通常ガチャ
			else
			{
				if (gachaInfo.playInfo.Count == 2)
				{
					GachaInfo.buttonSingle.SetActive( false );
					GachaInfo.buttonMulti.SetActive( true );
					GachaInfo.buttonStepup.SetActive( false );
					GachaInfo.buttonStepup1.SetActive( false );
					GachaInfo.buttonStepup2.SetActive( false );
					
					// Entry i fills GachaButtonInfoMulti[i]. For example, playInfo [single,
					// ten-pull] fills slot 0 with the single and slot 1 with the ten-pull, which
					// matches the BuyOne and BuyMulti indices in OnClick.
					for (int i = 0; i < gachaInfo.playInfo.Count; i++)
					{
						this.SetGachaPlayInfo(GachaButtonInfoMulti[i], gachaInfo.playInfo[i]);
					}
				}
				else if (gachaInfo.playInfo.Count == 1)
				{
					GachaInfo.buttonSingle.SetActive( true );
					GachaInfo.buttonMulti.SetActive( false );
					GachaInfo.buttonStepup.SetActive( false );
					GachaInfo.buttonStepup1.SetActive( false );
					GachaInfo.buttonStepup2.SetActive( false );
					
					this.SetGachaPlayInfo(GachaButtonInfoSingle, gachaInfo.playInfo[0]);
				}
				else
				{
					Debug.LogError("Invalid GachaInfo.playInfo count.");
				}
			}
			// The banner object is made active first. If bannerUrl is empty, SetGachaBanner(null)
			// then hides it again, so the item shows no stale texture.
			GachaInfo.bannerObj.SetActive( true );
			GachaInfo.buttonLineup.SetActive(true);
			if (!string.IsNullOrEmpty(gachaInfo.bannerUrl))
			{
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(GachaInfo.banner, BannerManager.Scene.Gacha, gachaInfo.bannerUrl);
			}
			else
			{
				this.SetGachaBanner(null);
				Debug.LogError("bannerURL is null.");
			}

			// デバッグログ表示
			if (this.debugLabel != null)
			{
				this.debugLabel.text = string.Empty;
			}
		}


		#endregion

		#region private methods
		/// <summary>
		/// Fills one normal purchase button. campaignType picks the badge: 1 shows the first-time
		/// badge, 2 and 3 show the daily badge, and any other value shows the plain price layout.
		/// Next it writes the price text, the play-limit text and the retry flag for this buttonId.
		/// </summary>
		void SetGachaPlayInfo(GachaButtonInfoGroup gachaButton, ProtocolService.Param.GachaPlayInfo playInfo)
		{
			switch (playInfo.campaignType)
			{
			case 1:
				gachaButton.nonDiscountObj.SetActive(false);
				gachaButton.discountObj.SetActive(true);
				gachaButton.firstLimited.enabled = true;
				gachaButton.dailyLimited.enabled = false;
				break;
			case 2:
				gachaButton.nonDiscountObj.SetActive(false);
				gachaButton.discountObj.SetActive(true);
				gachaButton.firstLimited.enabled = false;
				gachaButton.dailyLimited.enabled = true;
				break;
			case 3:
				gachaButton.nonDiscountObj.SetActive(false);
				gachaButton.discountObj.SetActive(true);
				gachaButton.firstLimited.enabled = false;
				gachaButton.dailyLimited.enabled = true;
				break;
			default:
				gachaButton.discountObj.SetActive(false);
				gachaButton.nonDiscountObj.SetActive(true);
				gachaButton.firstLimited.enabled = false;
				gachaButton.dailyLimited.enabled = false;
				break;
			}

			// Any non-zero campaignType counts as discounted here. This also covers values the
			// switch above sends to the plain layout, and it decides which label SetGachaCurrency
			// writes.
			bool hasDiscount = (playInfo.campaignType != 0);
			this.SetGachaCurrency(
				gachaButton.caption,
				gachaButton.discountLabel,
				gachaButton.nonDiscountLabel,
				gachaButton.discountIcon,
				gachaButton.nonDiscountIcon,
				playInfo,
				hasDiscount
			);

			gachaButton.label.text = GetText
			(
				TextId.SHOP_GACHA_MULTI_TIME,
				new Dictionary<TextWildCard, string>
				{
					{TextWildCard.GACHA_CONFIRM_COUNT, playInfo.gachaCount.ToString()}
				}
			);

			// The button is re-enabled on every redraw, so a limit that ran out earlier only stays
			// disabled if playCount is still 0.
			gachaButton.button.isEnabled = true;
			// A play limit only shows when playMax is above 0. Reset type 1 uses the no-reset text
			// and type 2 uses the periodic-reset text. Both put playCount and playMax into the
			// text and disable the button at playCount 0; for example, 0 and 3 gives a disabled
			// button with both numbers in the limiter label.
			if (playInfo.playCounResetType == 1 && playInfo.playMax > 0)
			{
				gachaButton.limiter.SetActive(true);
				Dictionary<TextWildCard, string> dic = new Dictionary<TextWildCard, string>();
				dic.Add(TextWildCard.GACHA_PLAY_COUNT, playInfo.playCount.ToString());
				dic.Add(TextWildCard.GACHA_PLAY_COUNT_MAX, playInfo.playMax.ToString());
				gachaButton.limiterLabel.text = GetText(TextId.SHOP_GACHA_PLAY_TIME_NO_RESET, dic);
				if (playInfo.playCount == 0)
				{
					gachaButton.button.isEnabled = false;
				}
			}
			else if (playInfo.playCounResetType == 2 && playInfo.playMax > 0)
			{
				gachaButton.limiter.SetActive(true);
				Dictionary<TextWildCard, string> dic = new Dictionary<TextWildCard, string>();
				dic.Add(TextWildCard.GACHA_PLAY_COUNT, playInfo.playCount.ToString());
				dic.Add(TextWildCard.GACHA_PLAY_COUNT_MAX, playInfo.playMax.ToString());
				gachaButton.limiterLabel.text = GetText(TextId.SHOP_GACHA_PLAY_TIME, dic);
				if (playInfo.playCount == 0)
				{
					gachaButton.button.isEnabled = false;
				}
			}
			else
			{
				gachaButton.limiter.SetActive(false);
				gachaButton.limiterLabel.text = string.Empty;
			}

			// A retry is allowed only if there is no discount, playCount is not 1, the option has
			// no select bonuses, and gachaType is 1. For example, a gachaType 1 option without a
			// campaign, with playCount 5 and no bonuses, gets true, while the same option with
			// playCount 1 gets false.
			bool retryButtonStatus = true;
			if (hasDiscount)
			{
				retryButtonStatus = false;
			}
			else
			{
				if (playInfo.playCount == 1)
				{
					retryButtonStatus = false;
				}
				else
				{
					if (playInfo.selectBonusInfo.Count > 0)
					{
						retryButtonStatus = false;
					}
					else
					{
						if (playInfo.gachaType == 1)
						{
							retryButtonStatus = true;
						}
						else
						{
							retryButtonStatus = false;
						}
					}
				}
			}

			// The value is overwritten on every redraw, so PlayGachaEvent always reads the flag
			// from the latest data for that buttonId.
			if (this.retryButtonStatus.ContainsKey(playInfo.buttonId))
			{
				this.retryButtonStatus[playInfo.buttonId] = retryButtonStatus;
			}
			else
			{
				this.retryButtonStatus.Add(playInfo.buttonId, retryButtonStatus);
			}
		}

		/// <summary>
		/// Step-up version of SetGachaPlayInfo. Here campaignType 3 turns both badges off, and
		/// hasDiscount is false only in the default branch. A stepup value of 1 also fills the step
		/// number sprite and the message, and it forces the retry flag to false.
		/// </summary>
		void SetStepupGachaPlayInfo(StepupGachaButtonInfoGroup gachaButton, ProtocolService.Param.GachaPlayInfo playInfo)
		{
			bool hasDiscount = true;

			switch (playInfo.campaignType)
			{
			case 1:
				gachaButton.normalObj.SetActive(false);
				gachaButton.discountObj.SetActive(true);
				if (gachaButton.firstLimited != null) {
					gachaButton.firstLimited.enabled = true;
				}
				if (gachaButton.dailyLimited != null) {
					gachaButton.dailyLimited.enabled = false;
				}
				break;
			case 2:
				gachaButton.normalObj.SetActive(false);
				gachaButton.discountObj.SetActive(true);
				if (gachaButton.firstLimited != null) {
					gachaButton.firstLimited.enabled = false;
				}
				if (gachaButton.dailyLimited != null) {
					gachaButton.dailyLimited.enabled = true;
				}
				break;
			case 3:
				gachaButton.normalObj.SetActive(false);
				gachaButton.discountObj.SetActive(true);
				if (gachaButton.firstLimited != null) {
					gachaButton.firstLimited.enabled = false;
				}
				if (gachaButton.dailyLimited != null) {
					gachaButton.dailyLimited.enabled = false;
				}
				break;
			default:
				gachaButton.discountObj.SetActive(false);
				gachaButton.normalObj.SetActive(true);
				if (gachaButton.firstLimited != null) {
					gachaButton.firstLimited.enabled = false;
				}
				if (gachaButton.dailyLimited != null) {
					gachaButton.dailyLimited.enabled = false;
				}
				hasDiscount = false;
				break;
			}

			if (playInfo.stepup == 1)
			{
				// The sprite name is built from this.gachaInfo.step, so the atlas needs a sprite
				// for every step number the server can send. The field is set by UpdateWidgets
				// before this method runs.
				gachaButton.stepupNumber.spriteName = string.Format("UIParts_step_number_{0}", this.gachaInfo.step);
				gachaButton.stepupLabel.text = playInfo.message;
			}
			this.SetGachaCurrency(
				gachaButton.caption,
				gachaButton.discountLabel,
				gachaButton.normalLabel,
				gachaButton.discountIcon,
				gachaButton.normalIcon,
				playInfo,
				hasDiscount
			);

			if (playInfo.stepup == 1)
			{
				gachaButton.label.text = GetText
				(
					TextId.SHOP_STEP_GACHA_BTN,
					new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.GACHA_CONFIRM_COUNT, playInfo.gachaCount.ToString() }
					}
				);
			}
			else
			{
				gachaButton.label.text = GetText
				(
					TextId.SHOP_GACHA_MULTI_TIME,
					new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.GACHA_CONFIRM_COUNT, playInfo.gachaCount.ToString() }
					}
				);
			}

			// A step-up draw never offers a retry. The other options use the same retry rule as
			// SetGachaPlayInfo.
			if (playInfo.stepup == 1)
			{
				if (this.retryButtonStatus.ContainsKey(playInfo.buttonId))
				{
					this.retryButtonStatus[playInfo.buttonId] = false;
				}
				else
				{
					this.retryButtonStatus.Add(playInfo.buttonId, false);
				}
			}
			else
			{
				bool retryButtonStatus = true;
				if (hasDiscount)
				{
					retryButtonStatus = false;
				}
				else
				{
					if (playInfo.playCount == 1)
					{
						retryButtonStatus = false;
					}
					else
					{
						if (playInfo.selectBonusInfo.Count > 0)
						{
							retryButtonStatus = false;
						}
						else
						{
							if (playInfo.gachaType == 1)
							{
								retryButtonStatus = true;
							}
							else
							{
								retryButtonStatus = false;
							}
						}
					}
				}
				if (this.retryButtonStatus.ContainsKey(playInfo.buttonId))
				{
					this.retryButtonStatus[playInfo.buttonId] = retryButtonStatus;
				}
				else
				{
					this.retryButtonStatus.Add(playInfo.buttonId, retryButtonStatus);
				}
			}
		}

		/// <summary>
		/// Writes the caption, the icon visibility and either the discount label or the plain label
		/// for one play option, chosen by gachaType. Type 1 always shows the ball price. Type 2
		/// shows the ticket price only while ticketAmount is at least ticketCount, and otherwise
		/// falls back to the ball price display. Type 3 always shows the ticket price. Any other
		/// type leaves all widgets unchanged.
		/// </summary>
		void SetGachaCurrency(UILabel labelCaption, UILabel labelDiscount, UILabel labelNonDiscount, UISprite iconDiscount, UISprite iconNonDiscount, ProtocolService.Param.GachaPlayInfo playInfo, bool isDiscount)
		{
			switch (playInfo.gachaType)
			{
			case 1:			//玉
				labelCaption.text = GetText(TextId.SHOP_GACHA_USE_UNIT_NAME);
				iconNonDiscount.enabled = true;
				iconDiscount.enabled = true;
				if (isDiscount)
				{
					// A discounted price of 0 uses the free-sale text with limitPrice. Otherwise
					// both price and limitPrice are put into the text.
					if (playInfo.price == 0)
					{
						labelDiscount.text = GetText
						(
							TextId.SHOP_GACHA_USE_BALL_SALE_FREE,
							new Dictionary<TextWildCard, string>
							{
								{ TextWildCard.GACHA_PRICE, playInfo.limitPrice.ToString() }
							}
						);
					}
					else
					{
						labelDiscount.text = GetText
						(
							TextId.SHOP_GACHA_USE_BALL_SALE,
							new Dictionary<TextWildCard, string>
							{
								{ TextWildCard.GACHA_PRICE, playInfo.price.ToString() },
								{ TextWildCard.GACHA_LIMIT_PRICE, playInfo.limitPrice.ToString() }
							}
						);
					}
				}
				else
				{
					if (playInfo.price == 0)
					{
						labelNonDiscount.text = GetText(TextId.SHOP_GACHA_USE_BALL_FREE);
					}
					else
					{
						labelNonDiscount.text = GetText
						(
							TextId.SHOP_GACHA_USE_BALL,
							new Dictionary<TextWildCard, string>
							{
								{ TextWildCard.GACHA_PRICE, playInfo.price.ToString() }
							}
						);
					}
				}
				break;
			case 2:			//チケット
				// For example, ticketAmount 2 and ticketCount 1 shows the ticket caption with the
				// count held. ticketAmount 0 drops to the ball branch below, which hides the
				// ticket name and shows the ball price.
				if (playInfo.ticketAmount >= playInfo.ticketCount) 
				{
					// The result of GetItemSpec is used without a null check, so ticketId must
					// resolve to an item spec.
					var itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(playInfo.ticketId);
					var ticketGetText = GetText
					(
						TextId.SHOP_GACHA_CONFIRM_ITEM_NUM,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_HAVING_COUNT, playInfo.ticketAmount.ToString() }
						}
					);

					labelCaption.text =  itemSpec.Name + " " + ticketGetText;
					iconNonDiscount.enabled = false;
					iconDiscount.enabled = false;
					if (isDiscount)
					{
						// For tickets, the free case of the discount text is decided by
						// limitTicketCount being 0, and ticketCount is what goes into the text.
						if (playInfo.limitTicketCount == 0)
						{
							labelDiscount.text = GetText
							(
								TextId.SHOP_GACHA_USE_TICKET_SALE_FREE,
								new Dictionary<TextWildCard, string>
								{
									{ TextWildCard.GACHA_PRICE, playInfo.ticketCount.ToString() }
								}
							);
						}
						else
						{
							labelDiscount.text = GetText
							(
								TextId.SHOP_GACHA_USE_TICKET_SALE,
								new Dictionary<TextWildCard, string>
								{
									{ TextWildCard.GACHA_PRICE, playInfo.ticketCount.ToString() },
									{ TextWildCard.GACHA_LIMIT_PRICE, playInfo.limitTicketCount.ToString() }
								}
							);
						}
					}
					else
					{
						if (playInfo.ticketCount == 0)
						{
							labelNonDiscount.text = GetText(TextId.SHOP_GACHA_USE_TICKET_FREE);
						}
						else
						{
							labelNonDiscount.text = GetText
							(
								TextId.SHOP_GACHA_USE_TICKET,
								new Dictionary<TextWildCard, string>
								{
									{ TextWildCard.GACHA_PRICE, playInfo.ticketCount.ToString() }
								}
							);
						}
					}
				} 
				else 
				{
					labelCaption.text = GetText(TextId.SHOP_GACHA_USE_UNIT_NAME);
					iconNonDiscount.enabled = true;
					iconDiscount.enabled = true;
					if (isDiscount)
					{
						if (playInfo.price == 0)
						{
							labelDiscount.text = GetText
							(
								TextId.SHOP_GACHA_USE_BALL_SALE_FREE,
								new Dictionary<TextWildCard, string>
						    	{
									{ TextWildCard.GACHA_PRICE, playInfo.limitPrice.ToString() }
								}
							);
						}
						else
						{
							labelDiscount.text = GetText
							(
								TextId.SHOP_GACHA_USE_BALL_SALE,
								new Dictionary<TextWildCard, string>
								{
									{ TextWildCard.GACHA_PRICE, playInfo.price.ToString() },
									{ TextWildCard.GACHA_LIMIT_PRICE, playInfo.limitPrice.ToString() }
								}
							);
						}
					}
					else
					{
						if (playInfo.price == 0)
						{
							labelNonDiscount.text = GetText(TextId.SHOP_GACHA_USE_BALL_FREE);
						}
						else
						{
							labelNonDiscount.text = GetText
							(
								TextId.SHOP_GACHA_USE_BALL,
								new Dictionary<TextWildCard, string>
								{
									{ TextWildCard.GACHA_PRICE, playInfo.price.ToString() }
								}
							);
						}
					}
				}
				break;
			// Same ticket display as type 2, but with no amount check, so it always shows the
			// ticket caption even when the user has none.
			case 3:			//金玉チケット
				var itemSpec3 = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(playInfo.ticketId);
				var ticketGetText3 = GetText
				(
					TextId.SHOP_GACHA_CONFIRM_ITEM_NUM,
					new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.GACHA_HAVING_COUNT, playInfo.ticketAmount.ToString() }
					}
				);

				labelCaption.text = itemSpec3.Name + " " + ticketGetText3;
				iconNonDiscount.enabled = false;
				iconDiscount.enabled = false;
				if (isDiscount)
				{
					if (playInfo.limitTicketCount == 0)
					{
						labelDiscount.text = GetText
						(
							TextId.SHOP_GACHA_USE_TICKET_SALE_FREE,
							new Dictionary<TextWildCard, string>
							{
								{ TextWildCard.GACHA_PRICE, playInfo.ticketCount.ToString() }
							}
						);
					}
					else
					{
						labelDiscount.text = GetText
						(
							TextId.SHOP_GACHA_USE_TICKET_SALE,
							new Dictionary<TextWildCard, string>
							{
								{ TextWildCard.GACHA_PRICE, playInfo.ticketCount.ToString() },
								{ TextWildCard.GACHA_LIMIT_PRICE, playInfo.limitTicketCount.ToString() }
							}
						);
					}
				}
				else
				{
					if (playInfo.ticketCount == 0)
					{
						labelNonDiscount.text = GetText(TextId.SHOP_GACHA_USE_TICKET_FREE);
					}
					else
					{
						labelNonDiscount.text = GetText
						(
							TextId.SHOP_GACHA_USE_TICKET,
							new Dictionary<TextWildCard, string>
							{
								{ TextWildCard.GACHA_PRICE, playInfo.ticketCount.ToString() }
							}
						);
					}
				}
				break;
			}
		}

		/// <summary>
		/// Shows the given texture, or hides the banner object when the texture is null. The lineup
		/// button is switched on either way.
		/// </summary>
		private void SetGachaBanner(UnityEngine.Texture2D texture)
		{
			if (texture != null)
			{
				GachaInfo.banner.mainTexture = texture;
				GachaInfo.bannerObj.SetActive(true);
			}
			else
			{
				// nullのときは消す。
				this.GachaInfo.bannerObj.SetActive(false);
			}
			GachaInfo.buttonLineup.SetActive(true);
		}

		/// <summary>
		/// Entry point for a purchase tap. A playCount of 0 only shows the limit dialog. Otherwise
		/// gachaType 1 goes to the ball flows and gachaType 3 to the ticket flows, and the
		/// select-bonus variant is used when selectBonusInfo is not empty. Other gachaType values,
		/// including 2, start no coroutine.
		/// </summary>
		IEnumerator CoBuyConfirm(int gachaId, ProtocolService.Param.GachaPlayInfo gachaPlayInfo)
		{
			if (gachaPlayInfo.playCount == 0)
			{
				// 最終購入できない場合のダイアログ
				yield return StartCoroutine(CoCannotBuyConfirm(gachaId, gachaPlayInfo));
			}
			else 
			{
				if (gachaPlayInfo.gachaType == 1)
				{
					if (gachaPlayInfo.selectBonusInfo.Count > 0)
					{
						yield return StartCoroutine(CoBuyStepupGacha(gachaId, gachaPlayInfo));
					}
					else
					{
						yield return StartCoroutine(CoBuyConfirmTsukutama(gachaId, gachaPlayInfo));
					}
				}
				else if (gachaPlayInfo.gachaType == 3)
				{
					if (gachaPlayInfo.selectBonusInfo.Count > 0)
					{
						yield return StartCoroutine(CoBuyStepupGachaTicket(gachaId, gachaPlayInfo));
					}
					else
					{
						yield return StartCoroutine(CoBuyConfirmTicket(gachaId, gachaPlayInfo));
					}
				}
			}
		}

		/// <summary>
		/// 最終購入できないときのダイアログ
		/// </summary>
		IEnumerator CoCannotBuyConfirm(int gachaId, ProtocolService.Param.GachaPlayInfo gachaPlayInfo)
		{
			var title = GetText(TextId.SHOP_GACHA_LIMIT_ERROR);
			var sb = new System.Text.StringBuilder();

			sb.AppendLine(GetText(TextId.SHOP_GACHA_LIMIT_ERROR_TEXT));

			if(!string.IsNullOrEmpty(gachaPlayInfo.resetDate))
			{
				sb.AppendLine();

				var resetDate = GetText
				(
					TextId.SHOP_GACHA_LIMIT_ERROR_TIME,
					new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.LOGIN_RESERVE_DATE, gachaPlayInfo.resetDate }
					}
				);
				sb.AppendLine(resetDate);
			}

			var message = sb.ToString();
			var buttonStr = GetText(TextId.COMM_CLOSE);

			yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, message, buttonStr, null);
		}

		/// <summary>
		/// Confirm flow for a ball purchase. The cost is price without a campaign and limitPrice
		/// with one; for example, price 300 and limitPrice 150 under campaignType 1 costs 150. If
		/// the balance covers it, OK records the play and posts PlayGacha. If not, the dialog
		/// offers to open the ball shop instead.
		/// </summary>
		IEnumerator CoBuyConfirmTsukutama(int gachaId, ProtocolService.Param.GachaPlayInfo gachaPlayInfo)
		{
			int price = (gachaPlayInfo.campaignType == 0) ? gachaPlayInfo.price : gachaPlayInfo.limitPrice;
			int tsukutamaAmount = ShopSceneWorker.AmountOfTsukutama;

			// 確認
			var title = GetText(TextId.SHOP_GACHA_CONFIRM);
			var sb = new System.Text.StringBuilder();

			// A step-up gacha whose chosen option is not the step-up draw (stepup 0) gets a
			// caution text instead of the plain confirmation.
			if ((gachaInfo.stepupGachaId > 0) &&
			    (gachaPlayInfo.stepup == 0))
			{
				if (price == 0)
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_STEPUP_CAUTION_FREE,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }
						}
					));
				}
				else
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_STEPUP_CAUTION,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_PRICE, price.ToString() },
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }
						}
					));
				}
			}
			else
			{
				if (price == 0)
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_CONFIRM_TEXT_BALL_FREE,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }
						}
					));
				}
				else
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_CONFIRM_TEXT_BALL,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_PRICE, price.ToString() },
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }
						}
					));
				}
			}

			sb.AppendLine();

			sb.AppendLine(GetText
			(
				TextId.SHOP_GACHA_CONFIRM_BALL_NUM,
				new Dictionary<TextWildCard, string>
				{
					{ TextWildCard.GACHA_HAVING_COUNT, tsukutamaAmount.ToString() }
				}
			));

			var message = sb.ToString();

			// The comparison uses <=, so a balance exactly equal to the cost can buy. For example,
			// a cost of 150 with 150 balls held shows OK and Cancel.
			if (price <= tsukutamaAmount)
			{
				var leftButtonStr = GetText(TextId.COMM_OK);
				var rightButtonStr = GetText(TextId.COMM_CANCEL);
				bool isClick = false;
				SystemDialogManager.Button clickedButton = SystemDialogManager.Button.None;
				// This dialog is not yielded on. The coroutine keeps running so the tutorial code
				// below can reposition the dialog, and it then waits through the isClick loop.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton
				(
					title, message, leftButtonStr, rightButtonStr,
					(button) =>
					{
						isClick = true;
						clickedButton = button;
					}
				);
				TutorialSceneWorker worker = null;
				int tempDepth = 0;
				// During the tutorial, the guide is pointed at the dialog's TwoRed button, and the
				// tutorial main panel is raised 50 above the dialog's UIPanel depth, or 30050 if
				// the dialog has no UIPanel. For example, a dialog depth of 100 gives the main
				// panel 150. The old depth is stored and restored after the click.
				if ( ApplicationModel.Instance.IsTutorial ) {
					// ダイアログ最前面になるように
					var dialog = UIElement.FindElement<SystemErrorDialog>();
					if( dialog != null ) {
						TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.GUIDE_30_9_4, dialog.Buttons.TwoRed.gameObject );
						worker = SceneManager.FindWorker<TutorialSceneWorker>();
						if( worker != null && tempDepth == 0 ) {
							tempDepth = worker.Widgets.MainPanel.depth;
							var dialogPanel = dialog.gameObject.GetComponent<UIPanel>();
							int dialogDepth = (dialogPanel != null)? dialogPanel.depth: 30000;
							worker.Widgets.MainPanel.depth = dialogDepth + 50;
						}
					}
				}

				while(!isClick) {
					yield return null;
				}

				// Only the left (OK) button buys. The play is sent by the PlayGacha cue handler,
				// which gets lastPlayGachaInfo and uses its playInfo[0].
				if (clickedButton == SystemDialogManager.Button.Left)
				{
					lastPlayGachaInfo.gachaId = gachaId;
					lastPlayGachaInfo.playInfo.Clear();
					lastPlayGachaInfo.playInfo.Add(gachaPlayInfo);
					PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.PlayGacha).With(lastPlayGachaInfo));
				}

				// チュートリアルダイアログの深度反映ここから---
				if ( ApplicationModel.Instance.IsTutorial && worker != null && tempDepth != 0) {
					worker.Widgets.MainPanel.depth = tempDepth;
				}
				// チュートリアルダイアログの深度反映ここまで---
			}
			else
			{
				var leftButtonStr = GetText(TextId.SHOP_BUY_BALL);
				var rightButtonStr = GetText(TextId.COMM_CANCEL);
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton
				(
					title, message, leftButtonStr, rightButtonStr,
					(button) =>
					{
						if (button == SystemDialogManager.Button.Left)
						{
							MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(null);
						}
					}
				);
			}

			yield break;
		}

		/// <summary>
		/// Ball flow for an option with select bonuses. If IsSoldout is true, a warning dialog
		/// comes first. Confirming it buys directly when the balance covers the cost, and otherwise
		/// shows a second dialog that leads to the ball shop. If bonuses remain, it posts
		/// GachaStepupSelectOpen with a GachaInfo holding only this option, and the purchase goes
		/// on through the PrePlayStepupGacha cue.
		/// </summary>
		IEnumerator CoBuyStepupGacha(int gachaId, ProtocolService.Param.GachaPlayInfo gachaPlayInfo)
		{
			int price = (gachaPlayInfo.campaignType == 0) ? gachaPlayInfo.price : gachaPlayInfo.limitPrice;
			int tsukutamaAmount = ShopSceneWorker.AmountOfTsukutama;

			if (this.IsSoldout(gachaPlayInfo) == true)
			{
				var title = GetText(TextId.SHOP_STEPUP_SOLDOUT_TITLE);
				var message = GetText(TextId.SHOP_STEPUP_SOLDOUT_TEXT);
				var leftButtonStr = GetText(TextId.COMM_OK);
				var rightButtonStr = GetText(TextId.COMM_CANCEL);
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton
				(
					title, message, leftButtonStr, rightButtonStr,
					(button) =>
					{
						if (button == SystemDialogManager.Button.Left)
						{
							// The balance check runs inside the button callback, using the cost
							// and balance read when the coroutine started.
							if (price > tsukutamaAmount)
							{
								var title2 = GetText(TextId.SHOP_GACHA_CONFIRM);
								var sb = new System.Text.StringBuilder();

								if (gachaPlayInfo.stepup == 1)
								{
									if (price == 0)
									{
										sb.AppendLine(GetText
										(
											TextId.SHOP_GACHA_CONFIRM_TEXT_BALL_FREE,
											new Dictionary<TextWildCard, string>
											{
												{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }
											}
										));
									}
									else
									{
										sb.AppendLine(GetText
										(
											TextId.SHOP_GACHA_CONFIRM_TEXT_BALL,
											new Dictionary<TextWildCard, string>
											{
												{ TextWildCard.GACHA_PRICE, price.ToString() },
												{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }	
											}
										));
									}
								}
								else
								{
									if (price == 0)
									{
										sb.AppendLine(GetText
										(
											TextId.SHOP_GACHA_STEPUP_CAUTION_FREE,
											new Dictionary<TextWildCard, string>
											{
												{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }	
											}
										));
									}
									else
									{
										sb.AppendLine(GetText
										(
											TextId.SHOP_GACHA_STEPUP_CAUTION,
											new Dictionary<TextWildCard, string>
											{
												{ TextWildCard.GACHA_PRICE, price.ToString() },
												{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }	
											}
										));
									}
								}

								sb.AppendLine();

								sb.AppendLine(GetText
								(
									TextId.SHOP_GACHA_CONFIRM_BALL_NUM,
									new Dictionary<TextWildCard, string>
									{
										{ TextWildCard.GACHA_HAVING_COUNT, tsukutamaAmount.ToString() }
									}
								));

								var message2 = sb.ToString();
								var leftButtonStr2 = GetText(TextId.SHOP_BUY_BALL);
								var rightButtonStr2 = GetText(TextId.COMM_CANCEL);
								MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton
								(
									title2, message2, leftButtonStr2, rightButtonStr2,
									(button2) =>
									{
										if (button2 == SystemDialogManager.Button.Left)
										{
											MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(null);
										}
									}
								);
							}
							else 
							{
								lastPlayGachaInfo.gachaId = gachaId;
								lastPlayGachaInfo.playInfo.Clear();
								lastPlayGachaInfo.playInfo.Add(gachaPlayInfo);
								PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.PlayGacha).With(lastPlayGachaInfo));
							}
						}
					}
				);
			}
			else
			{
				// The info is built with DeepCopyUtils.DeepCopy, and its playInfo is replaced by a
				// one-entry list with the chosen option. That way the select screen only sees the
				// option that was tapped.
				var info = new GachaInfo();
				info = (GachaInfo)DeepCopyUtils.DeepCopy(this.gachaInfo);
				info.playInfo = new List<GachaPlayInfo>();
				info.playInfo.Add((GachaPlayInfo)DeepCopyUtils.DeepCopy(gachaPlayInfo));
				PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.GachaStepupSelectOpen).With(info));
			}

			yield break;
		}

		/// <summary>
		/// Same confirmation as CoBuyConfirmTsukutama, but OK calls onAction instead of posting
		/// PlayGacha. It is reached from the PrePlayStepupGacha cue after a bonus was chosen, and
		/// the onAction given there posts PlayStepupGacha.
		/// </summary>
		IEnumerator CoBuyStepupGachaConfirm(int gachaId, ProtocolService.Param.GachaPlayInfo gachaPlayInfo, System.Action onAction)
		{
			int price = (gachaPlayInfo.campaignType == 0) ? gachaPlayInfo.price : gachaPlayInfo.limitPrice;
			int tsukutamaAmount = ShopSceneWorker.AmountOfTsukutama;

			// 確認
			var title = GetText(TextId.SHOP_GACHA_CONFIRM);
			var sb = new System.Text.StringBuilder();
			if ((gachaInfo.stepupGachaId > 0) &&
			    (gachaPlayInfo.stepup == 0))
			{
				if (price == 0)
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_STEPUP_CAUTION_FREE,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }	
						}
					));
				}
				else
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_STEPUP_CAUTION,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_PRICE, price.ToString() },
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }	
						}
					));
				}
			}
			else
			{
				if (price == 0)
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_CONFIRM_TEXT_BALL_FREE,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }
						}
					));
				}
				else
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_CONFIRM_TEXT_BALL,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_PRICE, price.ToString() },
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }
						}
					));
				}
			}

			sb.AppendLine();

			sb.AppendLine(GetText
			(
				TextId.SHOP_GACHA_CONFIRM_BALL_NUM,
				new Dictionary<TextWildCard, string>
				{
					{ TextWildCard.GACHA_HAVING_COUNT, tsukutamaAmount.ToString() }
				}
			));

			var message = sb.ToString();

			if (price <= tsukutamaAmount)
			{
				var leftButtonStr = GetText(TextId.COMM_OK);
				var rightButtonStr = GetText(TextId.COMM_CANCEL);
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton
				(
					title, message, leftButtonStr, rightButtonStr,
					(button) =>
					{
						if (button == SystemDialogManager.Button.Left)
						{
							if (onAction != null)
							{
								onAction();
							}
						}
					}
				);
			}
			else
			{
				var leftButtonStr = GetText(TextId.SHOP_BUY_BALL);
				var rightButtonStr = GetText(TextId.COMM_CANCEL);
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton
				(
					title, message, leftButtonStr, rightButtonStr,
					(button) =>
					{
						if (button == SystemDialogManager.Button.Left)
						{
							MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(null);
						}
					}
				);
			}
		}

		/// <summary>
		/// Confirm flow for a ticket purchase. If ticketId has no item spec, it ends without any
		/// dialog. The cost is ticketCount without a campaign and limitTicketCount with one. The
		/// number held comes from playInfo.ticketAmount as received, not from a fresh inventory
		/// query.
		/// </summary>
		IEnumerator CoBuyConfirmTicket(int gachaId, ProtocolService.Param.GachaPlayInfo playInfo)
		{
			var itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(playInfo.ticketId);

			if (itemSpec == null)
			{
				yield break;
			}

			int ticket = (playInfo.campaignType == 0) ? playInfo.ticketCount : playInfo.limitTicketCount;
			int ticketNum = playInfo.ticketAmount;

			var title = GetText(TextId.SHOP_GACHA_CONFIRM);

			// If the tickets held cover the cost, an OK/Cancel confirmation follows, and OK
			// records the play and posts PlayGacha. If not, a one-button shortage dialog names the
			// ticket; there is no shop link as in the ball flow.
			if (ticket <= ticketNum)
			{
				var sb = new System.Text.StringBuilder();

				if ((gachaInfo.stepupGachaId > 0) &&
				    (playInfo.stepup == 0))
				{
					if (ticket == 0)
					{
						sb.AppendLine(GetText
						(
							TextId.SHOP_GACHA_TICKET_STEPUP_CAUTION_FREE,
							new Dictionary<TextWildCard, string>
							{
								{ TextWildCard.GACHA_CONFIRM_COUNT, playInfo.gachaCount.ToString() }	
							}
						));
					}
					else
					{
						sb.AppendLine(GetText
						(
							TextId.SHOP_GACHA_TICKET_STEPUP_CAUTION,
							new Dictionary<TextWildCard, string>
							{
								{ TextWildCard.GACHA_TICKET_NAME, itemSpec.Name },
								{ TextWildCard.GACHA_CONFIRM_TICKET, ticket.ToString() },
								{ TextWildCard.GACHA_CONFIRM_COUNT, playInfo.gachaCount.ToString() }	
							}
						));
					}
				}
				else
				{
					if (ticket == 0)
					{
						sb.AppendLine(GetText
						(
							TextId.SHOP_GACHA_CONFIRM_TEXT_TICKET_FREE,
							new Dictionary<TextWildCard, string>
							{
								{ TextWildCard.GACHA_CONFIRM_COUNT, playInfo.gachaCount.ToString() }
							}
						));
					}
					else
					{
						sb.AppendLine(GetText
						(
							TextId.SHOP_GACHA_CONFIRM_TEXT_ITEM,
							new Dictionary<TextWildCard, string>
							{
								{ TextWildCard.GACHA_TICKET_NAME, itemSpec.Name },
								{ TextWildCard.GACHA_CONFIRM_TICKET, ticket.ToString() },
								{ TextWildCard.GACHA_CONFIRM_COUNT, playInfo.gachaCount.ToString() }
							}
						));
					}
				}

				sb.AppendLine();

				sb.AppendLine(GetText
				(
					TextId.SHOP_GACHA_CONFIRM_ITEM_NUM,
					new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.GACHA_HAVING_COUNT, ticketNum.ToString() }
					}
				));

				var message = sb.ToString();
				var leftButtonStr = GetText(TextId.COMM_OK);
				var rightButtonStr = GetText(TextId.COMM_CANCEL);
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton
				(
					title, message, leftButtonStr, rightButtonStr,
					(button) =>
					{
						if (button == SystemDialogManager.Button.Left)
						{
							lastPlayGachaInfo.gachaId = gachaId;
							lastPlayGachaInfo.playInfo.Clear();
							lastPlayGachaInfo.playInfo.Add(playInfo);
							PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.PlayGacha).With(lastPlayGachaInfo));
						}
					}
				);
			}
			else
			{
				var sb = new System.Text.StringBuilder();
				sb.AppendLine(GetText
				(
					TextId.SHOP_GACHA_ITEM_SHORTAGE,
					new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.GACHA_TICKET_NAME, itemSpec.Name }
					}
				));
				var message = sb.ToString();
				var buttonStr = GetText(TextId.COMM_CLOSE);

				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, message, buttonStr, null);
			}

			yield break;
		}

		/// <summary>
		/// Ticket version of CoBuyStepupGacha. When sold out, confirming checks the ticket count
		/// and either shows the shortage dialog or posts PlayGacha. Otherwise it posts
		/// GachaStepupSelectOpen with only the chosen option.
		/// </summary>
		IEnumerator CoBuyStepupGachaTicket(int gachaId, ProtocolService.Param.GachaPlayInfo gachaPlayInfo)
		{
			var itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(gachaPlayInfo.ticketId);
			
			if (itemSpec == null)
			{
				yield break;
			}
			
			int price = (gachaPlayInfo.campaignType == 0) ? gachaPlayInfo.ticketCount : gachaPlayInfo.limitTicketCount;
			int ticketAmount = gachaPlayInfo.ticketAmount;

			if (this.IsSoldout(gachaPlayInfo) == true)
			{
				var title = GetText(TextId.SHOP_STEPUP_SOLDOUT_TITLE);
				var message = GetText(TextId.SHOP_STEPUP_SOLDOUT_TEXT);
				var leftButtonStr = GetText(TextId.COMM_OK);
				var rightButtonStr = GetText(TextId.COMM_CANCEL);
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton
				(
					title, message, leftButtonStr, rightButtonStr,
					(button) =>
					{
						if (button == SystemDialogManager.Button.Left)
						{
							if (price > ticketAmount)
							{
								var title2 = GetText(TextId.SHOP_GACHA_CONFIRM);
								var sb = new System.Text.StringBuilder();

								sb.AppendLine(GetText
								(
									TextId.SHOP_GACHA_ITEM_SHORTAGE,
									new Dictionary<TextWildCard, string>
									{
										{ TextWildCard.GACHA_TICKET_NAME, itemSpec.Name }
									}
								));
								var message2 = sb.ToString();
								var buttonStr = GetText(TextId.COMM_CLOSE);

								MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title2, message2, buttonStr, null);
							}
							else 
							{
								lastPlayGachaInfo.gachaId = gachaId;
								lastPlayGachaInfo.playInfo.Clear();
								lastPlayGachaInfo.playInfo.Add(gachaPlayInfo);
								PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.PlayGacha).With(lastPlayGachaInfo));
							}
						}
					}
				);
			}
			else
			{
				var info = new GachaInfo();
				info = (GachaInfo)DeepCopyUtils.DeepCopy(this.gachaInfo);
				info.playInfo = new List<GachaPlayInfo>();
				info.playInfo.Add((GachaPlayInfo)DeepCopyUtils.DeepCopy(gachaPlayInfo));
				PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.GachaStepupSelectOpen).With(info));
			}
			
			yield break;
		}

		/// <summary>
		/// Ticket version of CoBuyStepupGachaConfirm. OK calls onAction. When tickets are short,
		/// the already built confirmation text is replaced by the shortage text, which is shown in
		/// a one-button dialog.
		/// </summary>
		IEnumerator CoBuyStepupGachTicketConfirm(int gachaId, ProtocolService.Param.GachaPlayInfo gachaPlayInfo, System.Action onAction)
		{
			var itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(gachaPlayInfo.ticketId);
			
			if (itemSpec == null)
			{
				yield break;
			}
			
			int price = (gachaPlayInfo.campaignType == 0) ? gachaPlayInfo.ticketCount : gachaPlayInfo.limitTicketCount;
			int ticketAmount = gachaPlayInfo.ticketAmount;
			
			var title = GetText(TextId.SHOP_GACHA_CONFIRM);
			var sb = new System.Text.StringBuilder();
			if ((gachaInfo.stepupGachaId > 0) &&
			    (gachaPlayInfo.stepup == 0))
			{
				if (price == 0)
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_TICKET_STEPUP_CAUTION_FREE,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }	
						}
					));
				}
				else
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_TICKET_STEPUP_CAUTION,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_TICKET_NAME, itemSpec.Name },
							{ TextWildCard.GACHA_CONFIRM_TICKET, price.ToString() },
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }
						}
					));
				}
			}
			else
			{
				if (price == 0)
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_CONFIRM_TEXT_TICKET_FREE,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }
						}
					));
				}
				else
				{
					sb.AppendLine(GetText
					(
						TextId.SHOP_GACHA_CONFIRM_TEXT_ITEM,
						new Dictionary<TextWildCard, string>
						{
							{ TextWildCard.GACHA_TICKET_NAME, itemSpec.Name },
							{ TextWildCard.GACHA_CONFIRM_TICKET, price.ToString() },
							{ TextWildCard.GACHA_CONFIRM_COUNT, gachaPlayInfo.gachaCount.ToString() }
						}
					));
				}
			}
			
			sb.AppendLine();
			
			sb.AppendLine(GetText
			(
				TextId.SHOP_GACHA_CONFIRM_ITEM_NUM,
				new Dictionary<TextWildCard, string>
				{
					{ TextWildCard.GACHA_HAVING_COUNT, ticketAmount.ToString() }
				}
			));
			
			var message = sb.ToString();
			
			if (price <= ticketAmount)
			{
				var leftButtonStr = GetText(TextId.COMM_OK);
				var rightButtonStr = GetText(TextId.COMM_CANCEL);
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton
				(
					title, message, leftButtonStr, rightButtonStr,
					(button) =>
					{
						if (button == SystemDialogManager.Button.Left)
						{
							if (onAction != null)
							{
								onAction();
							}
						}
					}
				);
			}
			else
			{
				sb = new System.Text.StringBuilder();
				sb.AppendLine(GetText
				(
					TextId.SHOP_GACHA_ITEM_SHORTAGE,
					new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.GACHA_TICKET_NAME, itemSpec.Name }
					}
				));
				message = sb.ToString();
				var buttonStr = GetText(TextId.COMM_CLOSE);
				
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, message, buttonStr, null);
			}
		}

		/// <summary>
		/// Sends PlayGacha with ids from the shown gachaInfo and the chosen option. bonusId is 0
		/// unless it comes from the step-up select flow. An OK status passes the response on to
		/// PlayGachaEvent; any other status shows the standard error dialog. The coroutine ends
		/// when the request finishes.
		/// </summary>
		IEnumerator CoPlayGacha(ProtocolService.Param.GachaPlayInfo playInfo, int bonusId = 0)
		{
			var service = new PlayGacha();
			service.request.gachaId = this.gachaInfo.gachaId;
			service.request.stepupGachaId = this.gachaInfo.stepupGachaId;
			service.request.gachaType = playInfo.gachaType;
			service.request.buttonId = playInfo.buttonId;
			service.request.bonusId = bonusId;
			service.request.gachaNo = this.gachaInfo.gachaNo;

			service.onReceiveResponse += (protocolServiceBase) =>
			{
				var response = protocolServiceBase.responseObject as PlayGacha.Response;

				if (response.status == (int)ErrorCode.StatusCode.OK)
				{
					this.PlayGachaEvent(response, playInfo);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status);
				}
			};

			yield return ProtocolManager.Request(service);
		}

		/// <summary>
		/// The tutorial request carries no gacha ids. An OK response is copied into a
		/// PlayGacha.Response (results and point info only), so PlayGachaEvent can handle it like a
		/// normal play after the guide step is signalled.
		/// </summary>
		IEnumerator CoPlayTutorialGacha(ProtocolService.Param.GachaPlayInfo playInfo)
		{
			var service = new PlayTutorialGacha();
			
			service.onReceiveResponse += (protocolServiceBase) =>
			{
				var response = protocolServiceBase.responseObject as PlayTutorialGacha.Response;
				
				if (response.status == (int)ErrorCode.StatusCode.OK)
				{

					PlayGacha.Response newRes = new PlayGacha.Response();
					newRes.resultList = response.gachaResults;
					newRes.pointInfo = response.pointInfo;

					TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.GUIDE_30_9_6, null);
					this.PlayGachaEvent(newRes, playInfo);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status);
				}
			};
			
			yield return ProtocolManager.Request(service);
		}

		/// <summary>
		/// True only if every select bonus has a non-zero limitCount that getCount has reached. For
		/// example, limits {3, 2} with counts {3, 1} give false, and counts {3, 2} give true. A
		/// limitCount of 0 counts as unlimited and returns false, and an empty list returns true.
		/// </summary>
		private bool IsSoldout(ProtocolService.Param.GachaPlayInfo gachaPlayInfo)
		{
			foreach (GachaSelectBonusInfo selectBonusInfo in gachaPlayInfo.selectBonusInfo)
			{
				if (selectBonusInfo.limitCount != 0)
				{
					if (selectBonusInfo.getCount < selectBonusInfo.limitCount)
					{
						return false;
					}
				}
				else 
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The retry flag is read before UpdateWidgets runs, because that redraw writes the flag
		/// for this buttonId again. playCount is lowered locally (never below 0) so a limited
		/// button reflects the play at once. Then the panel is told the last played ids, the item
		/// is redrawn, and the result scene gets the response, lastPlayGachaInfo and the retry
		/// flag.
		/// </summary>
		private void PlayGachaEvent(PlayGacha.Response response, ProtocolService.Param.GachaPlayInfo playInfo)
		{
			var retry = retryButtonStatus.ContainsKey(playInfo.buttonId) ? retryButtonStatus[playInfo.buttonId] : true;

			if (playInfo.playCount > 0)
			{
				playInfo.playCount--;
			}
			shopGachaPanel.SetLastPlayGachaID(this.gachaInfo.stepupGachaId, this.gachaInfo.gachaId);
			this.UpdateWidgets(this.gachaInfo, shopGachaPanel);
			SceneManager.AddScene(ScenePattern.ShopGacha, response, lastPlayGachaInfo, retry);
		}

		/// <summary>
		/// Chooses what the lineup button opens. detailOpenStatus 1 opens the rate URL from
		/// GetGachaLineupInfo in a web view. Status 2 opens the gacha info scene with
		/// GetGachaDetails. Status 3 opens dream-scout info. Any other value does nothing.
		/// </summary>
		IEnumerator OpenLineupWeb(GachaInfo gachaInfo)
		{
			if (gachaInfo.detailOpenStatus == 1)
			{
				var service = new GetGachaLineupInfo();
				service.request.gachaId = gachaInfo.gachaId;
				service.onReceiveResponse += (protocolServiceBase) =>
				{
					var response = protocolServiceBase.responseObject as GetGachaLineupInfo.Response;
					if (response.status == (int)ErrorCode.StatusCode.OK)
					{
						WebViewHelper.Open(response.rateURL);
					}
					else
					{
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status);
					}
				};
				yield return ProtocolManager.Request(service);
			}
			else if (gachaInfo.detailOpenStatus == 2)
			{
				var service = new GetGachaDetails();
				service.request.gachaId = gachaInfo.gachaId;
				service.request.stepupGachaId = gachaInfo.stepupGachaId;
				service.request.step = gachaInfo.step;
				service.onReceiveResponse += (protocolServiceBase) =>
				{
					getGachaDetailsResponse = protocolServiceBase.responseObject as GetGachaDetails.Response;
					if (getGachaDetailsResponse.status == (int)ErrorCode.StatusCode.OK)
					{
						AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
						if (appUISystem != null)
						{
							// Input is blocked until the new scene reports it is initialized.
							// OnInitializedInfoGacha then unblocks it and starts the scene with
							// the stored response.
							WindowManager.InputGuard(true);
							var sceneManager = InfoGachaSceneManager.CreateSceneManager(null);
							appUISystem.AddUIScene(sceneManager);
							sceneManager.onInitialized += OnInitializedInfoGacha;
							sceneManager.onClosed += OnClosedInfoGacha;
						}
					}
					else
					{
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)getGachaDetailsResponse.status);
					}
				};
				yield return ProtocolManager.Request(service);
			}
			else if (gachaInfo.detailOpenStatus == 3)
			{
				// The request is sent only when a dream-scout summary exists with a positive
				// delayEndTime. Otherwise the event-end dialog is shown without any network call.
				if (MonoBehaviourSingleton<ApplicationModel>.Instance.dreamScoutSummary != null &&
				    MonoBehaviourSingleton<ApplicationModel>.Instance.dreamScoutSummary.delayEndTime > 0)
				{
					var service = new GetDreamScoutInfo();
					service.onReceiveResponse += (protocolServiceBase) =>
					{
						getDreamScoutInfoResponse = protocolServiceBase.responseObject as GetDreamScoutInfo.Response;
						// Status 3401 is handled like OK. A detailOpenStatus of 0 opens the in-app
						// info scene, and any other value opens detailURL in a web view. Status
						// 3402 shows the event-end dialog instead of the generic error.
						if (getDreamScoutInfoResponse.status == (int)ErrorCode.StatusCode.OK
						    || getDreamScoutInfoResponse.status == 3401)
						{
							if (getDreamScoutInfoResponse.detailOpenStatus == 0)
							{
								AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
								if (appUISystem != null)
								{
									WindowManager.InputGuard(true);
									var sceneManager = InfoEventDreamScoutSceneManager.CreateSceneManager(
													   null, InfoEventDreamScoutTopWindow.ActiveInfoTab.Overview);
									appUISystem.AddUIScene(sceneManager);
									sceneManager.onInitialized += OnInitializedInfoEventDreamScout;
									sceneManager.onClosed += OnClosedInfoEventDreamScout;
								}
							}
							else
							{
								WebViewHelper.Open(getDreamScoutInfoResponse.detailURL);
							}
						}
						else if (getDreamScoutInfoResponse.status == 3402)
						{
							MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton
							(
								GetText(TextId.COMM_CONFIRM),
								GetText(TextId.EVENT_DREAMSCOUT_EVENT_END),
								GetText(TextId.COMM_OK)
							);
						}
						else
						{
							MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)getDreamScoutInfoResponse.status);
						}
					};
					yield return ProtocolManager.Request(service);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton
					(
						GetText(TextId.COMM_CONFIRM),
						GetText(TextId.EVENT_DREAMSCOUT_EVENT_END),
						GetText(TextId.COMM_OK)
					);
					yield break;
				}
			}
		}

		/// <summary>
		/// The info scene is found through GetUIScene, not captured from OpenLineupWeb.
		/// getGachaDetailsResponse has to be set before this runs, and it is assigned in the
		/// response callback before the scene is added.
		/// </summary>
		void OnInitializedInfoGacha(object sender, object args)
		{
			WindowManager.InputGuard(false);
			var sceneManager = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoGachaSceneManager>();
			sceneManager.Start(getGachaDetailsResponse);
		}
		
		void OnClosedInfoGacha(object sender, object args)
		{
			
		}
		
		/// <summary>
		/// Dream-scout version of OnInitializedInfoGacha, using getDreamScoutInfoResponse.
		/// </summary>
		void OnInitializedInfoEventDreamScout(object sender, object args)
		{
			WindowManager.InputGuard(false);
			var sceneManager = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoEventDreamScoutSceneManager>();
			sceneManager.Start(getDreamScoutInfoResponse);
		}
		
		void OnClosedInfoEventDreamScout(object sender, object args)
		{
		}

		#region cue event handler
		/// <summary>
		/// キュー受信通知
		/// </summary>
		/// <param name="cue">キュー情報</param>
		public void OnReceivedCue(ShopCue cue)
		{
			// The table is built on the first cue instead of in Start. Any cue id missing from the
			// table is handed to Execute unchanged.
			if (callBackTable == null)
			{
				OnInitCueReceiver();
			}

			callBackTable.Execute(cue);
		}

		//---------------------------------------------------------------------
		void OnInitCueReceiver()
		{
			// Only PlayGacha, PrePlayStepupGacha and PlayStepupGacha are handled. The cue
			// parameter is cast with as, so a parameter of another type arrives as null.
			callBackTable = new Cue.CallBackTable<ShopCue>()
			{
				{ (int)ShopCue.Id.PlayGacha,			c => OnReceivedCue_PlayGacha(c, c.parameter as GachaInfo)},
				{ (int)ShopCue.Id.PrePlayStepupGacha,	c => OnReceivedCue_PrePlayStepupGacha(c, c.parameter as ShopStepupGachaSelectedItem)},
				{ (int)ShopCue.Id.PlayStepupGacha,		c => OnReceivedCue_PlayStepupGacha(c, c.parameter as ShopStepupGachaSelectedItem)},
			};
		}

		/// <summary>
		/// Ignored until UpdateWidgets has set gachaInfo. During the tutorial it starts the
		/// tutorial gacha without checking the gachaId. Otherwise it only plays when the posted
		/// gachaId equals this item's, so only the item showing that gacha sends the request.
		/// </summary>
		void OnReceivedCue_PlayGacha(ShopCue cue, GachaInfo param)
		{
			if (this.gachaInfo == null)
			{
				return;
			}

			if( ApplicationModel.Instance.IsTutorial ) {
				StartCoroutine(this.CoPlayTutorialGacha(param.playInfo[0]));
				return;
			}

			if (param.gachaId == gachaInfo.gachaId)
			{
				StartCoroutine(this.CoPlayGacha(param.playInfo[0], 0));
			}
		}

		/// <summary>
		/// Handles the option and bonus chosen on the step-up select screen for this item's gacha.
		/// gachaType 1 uses the ball confirmation and any other type uses the ticket confirmation.
		/// On OK, the callback records the play in lastPlayGachaInfo and posts PlayStepupGacha with
		/// the same selection.
		/// </summary>
		void OnReceivedCue_PrePlayStepupGacha(ShopCue cue, ShopStepupGachaSelectedItem param)
		{
			if (this.gachaInfo == null)
			{
				return;
			}

			if (param.gachaInfo.gachaId == gachaInfo.gachaId)
			{
				if (param.gachaInfo.playInfo[0].gachaType == 1)
				{
					StartCoroutine(CoBuyStepupGachaConfirm(param.gachaInfo.gachaId, param.gachaInfo.playInfo[0], () =>
					{
						lastPlayGachaInfo.gachaId = param.gachaInfo.gachaId;
						lastPlayGachaInfo.playInfo.Clear();
						lastPlayGachaInfo.playInfo.Add(param.gachaInfo.playInfo[0]);
						PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.PlayStepupGacha).With(param));
					}));
				}
				else
				{
					StartCoroutine(CoBuyStepupGachTicketConfirm(param.gachaInfo.gachaId, param.gachaInfo.playInfo[0], () =>
					{
						lastPlayGachaInfo.gachaId = param.gachaInfo.gachaId;
						lastPlayGachaInfo.playInfo.Clear();
						lastPlayGachaInfo.playInfo.Add(param.gachaInfo.playInfo[0]);
						PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.PlayStepupGacha).With(param));
					}));					
				}
			}
		}

		/// <summary>
		/// Last step of the select-bonus flow. It sends the play with the chosen bonusId, but only
		/// for the item whose gachaId matches the selection.
		/// </summary>
		void OnReceivedCue_PlayStepupGacha(ShopCue cue, ShopStepupGachaSelectedItem param)
		{
			if (this.gachaInfo == null)
			{
				return;
			}

			if (param.gachaInfo.gachaId == gachaInfo.gachaId)
			{
				StartCoroutine(this.CoPlayGacha(param.gachaInfo.playInfo[0], param.bonusId));
			}
		}
		#endregion // callbacks

		#endregion private methods
	}
}
