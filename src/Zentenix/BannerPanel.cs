/*
 * Handles a click on one banner. It can first report the click to the server, then it opens the
 * screen, web page or flow the banner points to. Setup stores the target transition, its sub id,
 * the destination URL and the value reported as the banner URL. Start wires the button click to
 * OnClick, which starts CoBannerClick. OnHover keeps isMouseOver current so the horizontal strip
 * can pause while the pointer is over a banner.
 */
using UnityEngine;
using System.Collections;
using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class BannerPanel : UIElement
	{
		/// <summary>
		/// BannerHorizonalPanel.Update reads this; while it is true, that panel's auto-scroll stays
		/// stopped.
		/// </summary>
		public bool isMouseOver = false;

		/// <summary>
		/// Holds the fourth Setup argument; both banner panels pass the banner's path there. When
		/// it is null no click report is sent.
		/// </summary>
		string bannerURL;
		CommonDefine.Transition sceneId;
		/// <summary>
		/// Sub id for the transition: the Tournament scene receives it, and for URL it selects the
		/// opening mode from SubIdWebView.
		/// </summary>
		int subId;
		string url;

		enum SubIdWebView
		{
			WebView = 0,
			Browser = 1,
			WebViewWithSessionId = 2,
		}

		void Start()
		{
			UIButton button = GetComponent<UIButton> ();
			if (button != null) {
				EventDelegate.Add (button.onClick, OnClick);
			}
		}

		public void Setup(CommonDefine.Transition _sceneId, int _subId = 0, string _url = "", string bannerUrl = null)
		{
			bannerURL = bannerUrl;
			sceneId = _sceneId;
			subId = _subId;
			url = _url;
		}

		public void OnClick()
		{
			// Clicks whose current button is not this banner's own button are ignored, so one
			// banner does not react to another's event.
			if (UIButton.current != GetComponent<UIButton> ()) {
				//無効タッチ
				return;
			}
			StartCoroutine (CoBannerClick ());
		}

		IEnumerator CoBannerClick()
		{
			// The request is yielded on before the switch, so the transition happens only after
			// the click report completes; a null url is sent as an empty string.
			if (bannerURL != null) {
				SendClickBannerURL service = new SendClickBannerURL ();
				service.request.bannerURL = string.Empty;
				if (bannerURL != null) {
					service.request.bannerURL = bannerURL;
				}
				service.request.transtionID = (int)sceneId;
				service.request.destinationURL = string.Empty;
				if (url != null) {
					service.request.destinationURL = url;
				}
				yield return ProtocolManager.Request (service);
			}

			switch (sceneId) {
			// These two transitions take no action here after the report.
			case CommonDefine.Transition.CardGacha:
			case CommonDefine.Transition.boostShop:
				break;

			case CommonDefine.Transition.Tournament:
				// Most screen transitions add their scene on top and then post LeaveTopScreen and
				// ClosePowerUpMenu to the main menu; only Tournament passes subId on.
				SceneManager.AddScene (ScenePattern.Tournament, CommonDefine.Transition.Tournament, subId);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.CompositeCard:
				SceneManager.AddScene (ScenePattern.Shop, sceneId);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.CardList:
				SceneManager.AddScene (ScenePattern.Shop, sceneId);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.CardEvolution:
				SceneManager.AddScene (ScenePattern.Shop, sceneId);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.TalentGacha:
				SceneManager.AddScene (ScenePattern.Scout_New, CommonDefine.Transition.TalentGacha);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.TalentGachaSelect:
				SceneManager.AddScene (ScenePattern.Scout_New, CommonDefine.Transition.TalentGachaSelect);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.StudyAbroad:
				SceneManager.AddScene (ScenePattern.StudyAbroad_New);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.Evolution:
				SceneManager.AddScene (ScenePattern.Skill, sceneId);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.SkillDevelop:
				SceneManager.AddScene (ScenePattern.Skill, sceneId);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.Support:
				SceneManager.AddScene (ScenePattern.SupportCenter_New);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.OrgPlayer:
				SceneManager.AddScene (ScenePattern.OriginalPlayer_New);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.Contract:
				SceneManager.AddScene (ScenePattern.Contract_New);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.Friends:
				SceneManager.AddScene (ScenePattern.FanClub_New);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.Gate:
				// Gate differs: it switches the top bar to HomeTown mode when that worker exists
				// and replaces the current scene instead of adding one, posting no cues.
				TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker> ();
				if (topBar != null) {
					topBar.ChangeMode (TopBarSceneWorker.Mode.HomeTown, false);
				}
				SceneManager.ChangeScene (ScenePattern.HomeTown_UI);
				break;

			case CommonDefine.Transition.Kvs:
				SceneManager.AddScene (ScenePattern.ExciteMatch);
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
				PostCue (new MainMenuCue (Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
				break;

			case CommonDefine.Transition.URL:
				// subId 0 and 1 call Open with true and false as its second argument. subId 2
				// first requests a session id and opens the page in OnReceiveGetSessionIdResponse.
				// Any other subId does nothing.
				if (subId == (int)SubIdWebView.WebView) {
					WebViewHelper.Open (url, true, null, false);
				} else if (subId == (int)SubIdWebView.Browser) {
					WebViewHelper.Open (url, false, null, false);
				} else if (subId == (int)SubIdWebView.WebViewWithSessionId) {
					WebViewHelper.GetSessionIdResponse (OnReceiveGetSessionIdResponse);
				}
				break;

			case CommonDefine.Transition.TrainingCamp:
				// The coroutine runs on the ApplicationCore singleton, so it keeps running if this
				// banner is disabled or destroyed.
				MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine (HomeTownUISceneWorker.GoToTrainingCamp (false));
				break;
			}
		}

		void OnReceiveGetSessionIdResponse(ProtocolServiceBase response)
		{
			var sessionResponse = response.responseObject as GetWebSessionId.Response;
			// On an OK status the page opens with the returned session id; otherwise the status
			// goes to the server error dialog. Close(null) runs in both cases.
			if (sessionResponse.status == (int)ErrorCode.StatusCode.OK) {
				WebViewHelper.OpenWithSessionId (url, sessionResponse.sessionId, null);
			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError (sessionResponse.status);
			}
			Close (null);
		}

		void OnHover(bool isOver)
		{
			// NGUI calls this with true when the pointer enters and false when it leaves.
			isMouseOver = isOver;
		}
	}
}
