/*
 * Builds and runs the options window. Start resets the opening tweens and waits for app data and
 * assets. It then fetches the option settings from the server, fills a scrolling list with one
 * entry per option available on this build, and plays the open animation. Clicking an entry routes
 * through OnClick, which opens the matching dialog, web page or scene. optionProperty holds the
 * server reply and is read by both Start and OnClick. The help button pushed onto the top bar in
 * Start is popped again in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.Define.Option;
using static Zentenix.Define.UnifiedUrl;
using static Zentenix.Define.ErrorCode;

using Zentenix.ProtocolService;
using CommonStatus = Zentenix.ProtocolCommon.CommonStatus;

namespace Zentenix
{
	public class OptionSceneWorker : SceneWorker
	{
		public GameObject OpenWindowObject;
		public GameObject CustomerCodeRoot;
		public UILabel CustomerCode;

		public UIScrollView ScrollView;
		public GameObject ListItemRoot;
		public GameObject OptionListItem;

		public List<GameObject> SettingDialogs;
		public UIButtonCustom CloseButton;

		private Zentenix.Define.Option.OptionDataProperty optionProperty;
		private List<GameObject> itemObjList;

		private UILabel dataPasswordCaption;
		private UILabel dataPasswordIntroCaption;

		private void Awake()
		{
			base.Awake();

			// The lookups may fail when a path is absent, which leaves the label null; Start
			// checks for null before writing either caption.
			GameObject objDataPwCaption = UnityExtention.FindChildPath(Root.gameObject, "Option/Panel_DataPassword/Caution/Label_CautionText");
			if (objDataPwCaption != null) {dataPasswordCaption = objDataPwCaption.GetComponent<UILabel>();}

			GameObject objDataPwIntroCaption = UnityExtention.FindChildPath(Root.gameObject, "Option/Panel_DataPassword_Intro/Label_Text_1");
			if (objDataPwIntroCaption != null) {dataPasswordIntroCaption = objDataPwIntroCaption.GetComponent<UILabel>();}
		}

		private IEnumerator Start()
		{
			// Resetting every UIPlayTween first makes the later CoActionTween open the window from
			// its starting pose.
			var tweens = OpenWindowObject.GetComponents<UIPlayTween>();
			foreach (UIPlayTween tween in tweens)
			{
				tween.ResetToBeginning(tween.tweenTarget, tween.tweenGroup);
			}
			while (!ApplicationCore.dataReady) { yield return null; }
			yield return WaitForLoadAsset();

			{
				TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBar != null)
				{
					// Pushes a help entry that OnDestroy pops, so every push here needs that
					// matching pop.
					topBar.HelpButton.Push(UnifiedUrl.Id.HELP);
					topBar.HelpButton.SetSceneId(UnifiedUrl.Id.GAMEPLAY_OPTION);
				}
			}

			bool isLoaded = false;
			// The callback runs on both success and error, so this wait always ends once any
			// response arrives.
			RequestGetOptionSetting((response) => { isLoaded = true; });
			while (!isLoaded) { yield return null; }
			// optionProperty is set only on an Ok status, so a failed first load leaves it null
			// and closes the window.
			if (optionProperty == null)
			{
				OnClose();
				yield break;
			}

			if (isPreview)
			{
				ProtocolManager.QuickLogin();
				while (QuickLoginTask.IsWorking) { yield return null; }

				TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBar == null)
				{
					SceneManager.AddScene(ScenePattern.TopBar);
				}
			}

			EventDelegate.Add(CloseButton.onClick, OnClose);
			if (!SystemSetting.IsAppleVersion)
			{
				CustomerCodeRoot.SetActive(true);
				// The custom numeric format fills digits from the right, e.g. 123456789012 becomes
				// "1234-5678-9012" and 42 becomes "0000-0000-0042".
				SetWildCard(TextWildCard.OPTION_CUSTOMER_CODE, optionProperty.customerCode.ToString("0000-0000-0000"));
				CustomerCode.text = GetText(TextId.OPTION_CUSTOMERCODE_CODE);
			}

			// The order added here is the display order, and each int is later used as an index
			// into SettingDialogs.
			List<int> optionList = new List<int>();
			optionList.Add((int)OptionType.DataPassword);
			if (!SystemSetting.IsAppleVersion)
			{
				optionList.Add((int)OptionType.CustomerCode);
			}
			optionList.Add((int)OptionType.License);
			if (!SystemSetting.IsCBTVersion)
			{
				optionList.Add((int)OptionType.Support);
			}
			optionList.Add((int)OptionType.Sound);
			if (optionProperty.campaignButtonEnable > 0)
			{
				optionList.Add((int)OptionType.CampaignReward);
			}
			if (UnityEngine.Application.isMobilePlatform)
			{
				optionList.Add((int)OptionType.GraphicsSettings);
			}
			CreateOptionList(optionList);

			if (SystemSetting.IsAppleVersion)
			{
				if (dataPasswordCaption != null) {dataPasswordCaption.text = GetText(TextId.OPTION_TAKEOVER_CAUTION_TEXT_IOS);}
				if (dataPasswordIntroCaption != null) {dataPasswordIntroCaption.text = GetText(TextId.OPTION_TAKEOVER_DIALOG_INTRO_TEXT_IOS);}
			}
			else
			{
				if (dataPasswordCaption != null) {dataPasswordCaption.text = GetText(TextId.OPTION_TAKEOVER_CAUTION_TEXT);}
				if (dataPasswordIntroCaption != null) {dataPasswordIntroCaption.text = GetText(TextId.OPTION_TAKEOVER_DIALOG_INTRO_TEXT);}
			}

			SeHandler.Play(SystemSeID.DialogOpen);
			yield return StartCoroutine(CoActionTween(OpenWindowObject));

			// 高評価促し判定条件チェック
			if (!SystemSetting.IsAppleVersion && FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.REHEARSE_END_HYOUKATOUSI))
			{
				FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.REHEARSE_END_HYOUKATOUSI, () =>
				{
				});
			}
		}

		public override void OnDestroy()
		{
			// The list is null until CreateOptionList runs, hence the null-or-empty check.
			if (!PrimitiveExtension.IsNullOrEmpty(itemObjList))
			{
				itemObjList.Clear();
			}
			TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBar != null)
			{
				topBar.HelpButton.Pop();
			}
			base.OnDestroy();
		}

		private void OnCloseFinish(UIElement element, object arg)
		{
			SceneManager.ResetScene(ScenePattern.Option);
		}

		/// <summary>
		/// Re-fetches settings for callers outside Start; on a failed reply optionProperty keeps
		/// its previous values.
		/// </summary>
		public IEnumerator RefleshOptionSetting()
		{
			bool isLoaded = false;
			RequestGetOptionSetting((response) => { isLoaded = true; });
			while (!isLoaded) { yield return null; }
		}

		private void RequestGetOptionSetting(System.Action<GetOptionSetting.Response> onAction )
		{
			GetOptionSetting req = new GetOptionSetting();
			ProtocolManager.Request(req);
			req.onReceiveResponse += (response) =>
			{
				GetOptionSetting.Response res = response.responseObject as GetOptionSetting.Response;

				// Only an Ok status replaces optionProperty; any other status shows an error
				// dialog but still calls onAction.
				if (res.status == (int)CommonStatus.Ok)
				{
					optionProperty = new OptionDataProperty();
					optionProperty.customerCode = res.customerCode;
					optionProperty.pcSupportUrl = res.pcSupportURL;
					optionProperty.mobileSupportUrl = res.mobileSupportURL;
					optionProperty.pushInfos = res.push;
					optionProperty.takeOverPassword = res.password;
					optionProperty.passwordButtonEnable = res.isEnablePasswordButton;
					optionProperty.campaignButtonEnable = res.isEnableCampaignButton;
					optionProperty.isYto2ItemStatus = res.isYto2ItemStatus;
					optionProperty.isYtsItemStatus = res.isYtsItemStatus;
					optionProperty.consumptionYc = res.consumptionYc;
					optionProperty.acquisitionYc = res.acquisitionYc;
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)res.status, null);
				}

				if (onAction != null)
				{
					onAction(res);
				}
			};
		}

		private void ClearItems()
		{
			List<Transform> list = ListItemRoot.GetComponent<UIGrid>().GetChildList();
			foreach (Transform t in list)
			{
				// Destroy is deferred to the end of the frame, so detaching first keeps the child
				// out of the grid's next Reposition.
				t.parent = null;
				Destroy(t.gameObject);
			}
		}
		
		private void CreateOptionList(List<int> options)
		{
			ClearItems();
			itemObjList = new List<GameObject>();
			foreach (int option in options)
			{
				GameObject item = NGUITools.AddChild(ListItemRoot, OptionListItem);
				item.GetComponent<OptionListItem>().SetData(option);
				item.GetComponent<OptionListItem>().OnActionClick = OnClick;
				itemObjList.Add(item);
			}
			ListItemRoot.GetComponent<UIGrid>().Reposition();
			ScrollView.ResetPosition();

			// Only the first four rows slide in. Each starts just below the panel (fromY = -panel
			// height) and ends at y = -85·i. Delays are 0.3 + 0.1·(i+1): row 0 starts at 0.4 s and
			// reaches y 0, and row 3 starts at 0.7 s and reaches y -255.
			const int maxDispCount = 4;
			const float height = 85.0f;
			const float delay = 0.1f;

			int dispCount = System.Math.Min(itemObjList.Count, maxDispCount);
			float fromY = -ScrollView.panel.height;
			// 表示する数までトゥイーンさせる
			for(int i = 0; i < dispCount; ++i)
			{
				GameObject go = itemObjList[i];
				TweenPosition posTween = go.GetComponent<TweenPosition>();
				posTween.from = new Vector3(0.0f, fromY, 0.0f);
				posTween.to = new Vector3(0.0f, -height * i, 0.0f);
				posTween.delay = 0.3f + delay * (i + 1);
			}
			// 表示数以上は座標設定のみ
			for(int i = dispCount; i < itemObjList.Count; ++i)
			{
				GameObject go = itemObjList[i];
				// Rows past the fourth lose their tween and are placed directly, e.g. row 5 at y
				// -425.
				Destroy(go.GetComponent<TweenPosition>());
				go.transform.localPosition = new Vector3(0.0f, - height * i, 0);
			}
		}

		/// <summary>
		/// Callback for the web session request. On Ok it opens the support page with the returned
		/// session id; otherwise it shows the server error.
		/// </summary>
		void OnReceiveResponse(ProtocolServiceBase response)
		{
			GetWebSessionId.Response res =
				response.responseObject as GetWebSessionId.Response;
			if (res.status == (int)CommonStatus.Ok)
			{
				WebViewHelper.OpenWithSessionId(UnifiedUrl.Id.OPTION_TO_SUPPORT, res.sessionId, null);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(res.status);
			}
		}

		/// <summary>
		/// Drops the blur, ends the scene and plays the cancel sound.
		/// </summary>
		private void OnClose()
		{
			WindowManager.ForceBlur(false);
			TerminateScene();
			SeHandler.Instance.Play(SystemSeID.Cancel);
		}

		private void OnClick(GameObject obj, int type)
		{
			// Indexing happens before the switch, so SettingDialogs needs an element at every
			// clicked type's index, even for Support and GraphicsSettings, which never use it.
			GameObject dialogObj = SettingDialogs[type];
			switch((OptionType)type)
			{
				case OptionType.Sound:
					// 音量調整
					dialogObj.SetActive(true);
					OptionSoundDialog sound_dialogElement = dialogObj.GetComponent<OptionSoundDialog>();
					sound_dialogElement.SetParameter();
					SeHandler.Play(SystemSeID.DialogOpen);
					var sound_tween = obj.GetComponent<UIPlayTween>();
					// The clicked row's tween is pointed at the dialog so that CoActionTween on
					// the row animates the dialog in.
					sound_tween.tweenTarget = dialogObj;
					StartCoroutine(CoActionTween(obj));
					break;
				case OptionType.Support:
					// サポートURL
					if (SystemSetting.IsSupportActive) {
						WebViewHelper.GetSessionIdResponse(OnReceiveResponse);
					} else {
						WebViewHelper.Open(UnifiedUrl.Id.SUPPORT, null);
					}
					break;
				case OptionType.Push:
					// 通知設定
					dialogObj.SetActive(true);
					OptionPushDialog push_dialogElement = dialogObj.GetComponent<OptionPushDialog>();
					push_dialogElement.SetParameter(optionProperty.pushInfos);
					var push_tween = obj.GetComponent<UIPlayTween>();
					push_tween.tweenTarget = dialogObj;
					StartCoroutine(CoActionTween(obj));
					break;
				case OptionType.DataPassword:
					// データ引き継ぎ
					dialogObj.SetActive(true);
					OptionPasswordDialog dataPass_dialogElement = dialogObj.GetComponent<OptionPasswordDialog>();
					dataPass_dialogElement.SetParameter(optionProperty.customerCode, optionProperty.takeOverPassword);
					SeHandler.Play(SystemSeID.DialogOpen);
					var dataPass_tween = obj.GetComponent<UIPlayTween>();
					dataPass_tween.tweenTarget = dialogObj;
					StartCoroutine(CoActionTween(obj));
					break;
				case OptionType.License:
					// 利用規約
					dialogObj.SetActive(true);
					SeHandler.Play(SystemSeID.DialogOpen);
					OptionLicenseDialog license_dialogElement = dialogObj.GetComponent<OptionLicenseDialog>();
					// The tween waits until the license dialog's SetParameter coroutine invokes
					// this callback.
					StartCoroutine(license_dialogElement.SetParameter(() =>
						{
							var license_tween = obj.GetComponent<UIPlayTween>();
							license_tween.tweenTarget = dialogObj;
							StartCoroutine(CoActionTween(obj));
						}
					));
					break;
				case OptionType.CampaignReward:
					// キャンペーン報酬
					dialogObj.SetActive(true);
					OptionRewardDialog reward_dialogElement = dialogObj.GetComponent<OptionRewardDialog>();
					reward_dialogElement.SetParameter(optionProperty.isYto2ItemStatus, optionProperty.isYtsItemStatus, optionProperty.consumptionYc, optionProperty.acquisitionYc, "https://www.google.co.jp/");
					// This dialog opens through its own Open call instead of the row tween.
					reward_dialogElement.Open();
					break;
				case OptionType.GraphicsSettings:
					SceneManager.AddScene(ScenePattern.GraphicsSettings);
					break;
			}
		}
	}
}
