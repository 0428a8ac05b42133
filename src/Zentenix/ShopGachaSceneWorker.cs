/*
 * Runs the gacha result scene. Start waits for app data and assets, then takes the PlayGacha
 * response, the GachaInfo and a retry flag from the scene parameters. It plays the opening tweens
 * and gives the result list to the event panel. Afterwards, ShopCue messages are dispatched
 * through a table built on the first cue: GachaResultOpen shows a result by index; past the last
 * index it opens the YP bonus panel when giftYP > 0, otherwise the result list. RePlayGacha and
 * CloseGacha both end the scene, and the skip button jumps straight to the list.
 */
using UnityEngine;
using System.Collections;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class ShopGachaSceneWorker : SceneWorker, ICueReceiver<ShopCue> {
		public ShopGachaEventPanel panelEvent;
		public ShopGachaResultPanel panelResult;
		public ShopGachaYPBonusPanel panelYPBonus;
		public ShopGachaListPanel panelList;
		public UIButton buttonSkip;
		public UICamera cameraUITop;
		public UICamera cameraUI;

		/// <summary>
		/// Built on the first received cue, not in Start.
		/// </summary>
		private Cue.CallBackTable<ShopCue> callBackTable;

		private Zentenix.ProtocolService.PlayGacha.Response playGachaRes;
		private GachaInfo gachaInfo;
		private bool retryButtonEnabled;

		private IEnumerator Start()
		{
			// 全てのアニメーションを無効にする
			UIPlayTween[] play_list = GetComponents<UIPlayTween>();
			foreach(UIPlayTween play in play_list) {
				play.ResetToBeginning();
			}

			this.AddCueReceiver(Cue.Stream.Shop, this);

			// プレイヤースペックのデータを待つ.
			while (!ApplicationCore.dataReady)
			{
				yield return null;
			}

			yield return WaitForLoadAsset();

			cameraUITop.gameObject.SetActive(true);
			cameraUI.gameObject.SetActive(true);

			object[] param = SceneManager.GetParameter(ScenePattern.ShopGacha);
			// パラメタチェック
			if (param == null || param.Length <= 0)
			{
				PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.CloseGacha));
				yield break;
			}
			playGachaRes = param[0] as Zentenix.ProtocolService.PlayGacha.Response;
			if (playGachaRes == null)
			{
				PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.CloseGacha));
				yield break; ;
			}
			gachaInfo = param[1] as GachaInfo;
			if (gachaInfo == null)
			{
				PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.CloseGacha));
				yield break; ;
			}
			PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateTsukuroTama).With(playGachaRes.pointInfo.vm));
			// Retry is turned off when the current vm points cannot pay playInfo[0].price; 200
			// points against a price of 300 turns it off.
			retryButtonEnabled = (bool)param[2];
			if (retryButtonEnabled == true && ApplicationModel.Instance.pointInfo.vm < gachaInfo.playInfo[0].price ) {
				retryButtonEnabled = false;
			}

			// ガチャアニメーションスタート
			foreach(UIPlayTween play in play_list) {
				play.Play(true);
			}

			panelEvent.Open(playGachaRes.resultList);

			buttonSkip.isEnabled = true;
			// Skip is hidden during the tutorial, so every result has to be stepped through.
			NGUITools.SetActive(buttonSkip.gameObject, !ApplicationModel.Instance.IsTutorial);
			buttonSkip.onClick.Add(new EventDelegate(this.OnClickSkip));
			yield return null;
		}

		/// <summary> 破棄. </summary>
		public override void OnDestroy() {
			panelEvent = null;
			panelResult = null;
			panelYPBonus = null;
			panelList = null;
			buttonSkip = null;
			cameraUITop = null;
			cameraUI = null;

			this.RemoveCueReceiver(this);
			base.OnDestroy();
		}

		private void OnClickSkip()
		{
			SeHandler.Play(0);
			// Stops three sound ids and hides the event, result and bonus panels, whichever was
			// showing, before opening the list.
			SeHandler.Instance.Stop(160);
			SeHandler.Instance.Stop(161);
			SeHandler.Instance.Stop(162);

			panelEvent.gameObject.SetActive(false);
			panelResult.gameObject.SetActive(false);
			panelYPBonus.gameObject.SetActive(false);
			panelList.gameObject.SetActive(true);

			PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.GachaResultListOpen));
		}

		public void OnReceivedCue(ShopCue cue)
		{
			if (callBackTable == null) {
				callBackTable = new Cue.CallBackTable<ShopCue> {
					{ ShopCue.Id.CloseGacha, OnReceivedCue_CloseGacha },
					{ ShopCue.Id.RePlayGacha, OnReceivedCue_RePlayGacha },
					{ ShopCue.Id.GachaResultOpen, c => OnReceivedCue_GachaResultOpen(c, (int)c.parameter ) },
					{ ShopCue.Id.GachaResultListOpen, OnReceivedCue_ResultListOpen }
				};
			}
			callBackTable.Execute(cue);
		}

		private void OnReceivedCue_GachaResultOpen(ShopCue cue,int index)
		{
			// A null list or an index at or past the end ends the per-result stage; with 10
			// results, index 10 lands here.
			if (playGachaRes.resultList == null || playGachaRes.resultList.Count <= index)
			{
				panelResult.gameObject.SetActive(false);
				if (playGachaRes.giftYP > 0)
				{
					panelYPBonus.Open(playGachaRes.giftYP);
				}
				else
				{
					PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.GachaResultListOpen));
				}
			}
			else
			{
				panelResult.Open(playGachaRes.resultList[index], index);
			}

		}

		private void OnReceivedCue_ResultListOpen(ShopCue cue)
		{
			buttonSkip.gameObject.SetActive(false);
			panelYPBonus.gameObject.SetActive(false);
			// Passes the first gachaInfo.playInfo entry, the same one used for the price check in
			// Start.
			panelList.Open(playGachaRes.resultList, playGachaRes.giftYP, playGachaRes.pointInfo.ap, gachaInfo.playInfo[0], retryButtonEnabled);


		}

		private void OnReceivedCue_RePlayGacha(ShopCue cue)
		{
			// Posts PlayGacha with the same gachaInfo, then ends this scene.
			PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.PlayGacha).With(gachaInfo));

			// 終了
			TerminateScene();
		}

		private void OnReceivedCue_CloseGacha(ShopCue cue)
		{
			// 終了
			TerminateScene();

			// ReopenGacha is called after TerminateScene.
			ShopPanel.ReopenGacha();
		}
	}
}
