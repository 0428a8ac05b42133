/*
 * Drives the present-box scene: it fetches box pages, sends receive requests and answers the
 * panel's cues. Start waits for assets, creates the shared PresentInfo, fetches the first page and
 * posts FirstUpdate with it. Receive cues send either one request (items) or batched requests
 * (scouts). Each outcome is reported as a result cue and a page-adjust cue, or, when the present
 * was already received, as a dialog followed by a PresentTimeOut that refetches the box. The
 * worker also opens the big-card scene for drawn cards, and for a player card it passes along the
 * player info once the card has loaded.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Present;

namespace Zentenix
{
	public class PresentSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<PresentCue>
	{
		public PresentInfo Present;

		private Cue.CallBackTable<PresentCue> callBackTable;   // コールバックステートテーブル

		/// <summary>
		/// Sent as firstView with every box-info request. CoReStart sets it after its own fetch, so
		/// the new value goes out with the next request.
		/// </summary>
		int firstView;

		bool timerCounter;
		//残り時間
		System.TimeSpan limitTime;
		//初めに受け取った時間
		System.TimeSpan timeSpanFirst;
		/// <summary>
		/// Set only while a player big card is the one being opened. OnAddedWorker checks it to
		/// decide whether to push the player info into the new BigCard worker.
		/// </summary>
		HitPlayerInfo playerInfo = null;

		/// <summary>
		/// シーン追加時に１回呼ばれるメソッドです
		/// シーン開始に伴う何かがあったらここに
		/// </summary>
		/// <returns></returns>
		private IEnumerator Start()
		{
			yield return WaitForLoadAsset();

			Present = new PresentInfo();

			// In preview runs a TopBar scene is added when none exists, so the top-bar calls below
			// have a target.
			if (isPreview) {
				var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (null == topBar) {
					SceneManager.AddScene(ScenePattern.TopBar);
				}
			}

			WindowManager.ChangeTopBarDepth(20, false);
			AddCueReceiver(Cue.Stream.Present, this);

			firstView = 1;
			// The first page must be loaded before FirstUpdate hands Present to the panel.
			yield return StartCoroutine(CoGetPresentBox());
			PostCue(new PresentCue(Cue.Category.Data, PresentCue.Id.FirstUpdate).With(Present));

			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera) {
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
			}
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot) {
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
			}
		}

		/// <summary>
		/// シーン終了時に１回呼ばれるメソッドです
		/// シーン終了に伴うクリーンナップがあったらここに
		/// </summary>
		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			base.OnDestroy();
			// Leaving this scene always moves to the Top scene, after the receiver is removed and
			// base cleanup runs.
			SceneManager.ChangeScene(ScenePattern.Top);
		}

		/// <summary>
		/// Cueから呼び出されるメソッド
		/// </summary>
		/// <param name="cue">Cueの種類</param>
		/// <return>なし</return>
		public void OnReceivedCue(PresentCue cue)
		{
			if (null == callBackTable)
				// ステートに応じて呼び出すメソッドの振り分けを登録する
				callBackTable =
					new Cue.CallBackTable<PresentCue>()
					{
						{ PresentCue.Id.PresentPanelEnd,				OnReceivedCue_PresentEnd },
						{ PresentCue.Id.MovingPage,						OnReceivedCue_MovingPage },
						{ PresentCue.Id.PresentRecieve,					OnReceivedCue_RecievePresent },
						{ PresentCue.Id.ManagerBigCardInfo,				OnReceivedCue_OpenBigManagerCard },
						{ PresentCue.Id.PlayerBigCardInfo,				OnReceivedCue_OpenBigPlayerCard },
						{ PresentCue.Id.PresentTimeOut,					OnReceivedCue_PresentTimeOut },
					};

			callBackTable.Execute(cue);
		}

		/// <summary>
		/// プレゼントボックスデータ取得
		/// </summary>
		/// <returns>コルーチン</returns>
		private IEnumerator CoGetPresentBox()
		{
			int offset = Present.offset;
			int count = Present.getCount;
			// The item box keeps its own paging offset and count apart from the scout box.
			if (CommonDefine.PresentBoxType.ITEM == Present.presentBoxType) {
				offset = Present.offsetItem;
				count = Present.getCountItem;
			}

			// チュートリアルの場合スカウト固定
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				// Runs after the offset and count were picked, so the tutorial forces the SCOUT
				// request type but keeps the paging values chosen above.
				Present.presentBoxType = CommonDefine.PresentBoxType.SCOUT;
			}

			bool isFinish = false;
			RequestGetPresentBoxInfo(
				Present.presentBoxType,
				offset,
				count,
				(response) => {
					Present.SetPresentBoxList(response, Present.offset, Present.offsetItem);
					isFinish = true;
				});

			// Polls once per frame until the response callback has stored the list.
			while (!isFinish) {
				yield return null;
			}
		}

		/// <summary>
		/// ボタン処理とかの後に呼ぶ画面を書き換える処理
		/// </summary>
		/// <param name="resetPresentBox">Presentboxを初期化するかどうか</param>
		/// <returns>コルーチン</returns>
		private IEnumerator CoReStart(bool resetPresentBox = false)
		{
			// Refetches from the server when PresentInfo says so; otherwise the list is rebuilt
			// from data already held.
			if (Present.IsNeedGetPresentBoxInfo()) {
				yield return StartCoroutine(CoGetPresentBox());
			} else {
				Present.UpdatePresentBoxList();
			}

			if (!resetPresentBox) {
				firstView = (int)CommonDefine.FirstView.NotFirst;
			} else {
				firstView = (int)CommonDefine.FirstView.First;
			}

			// Tells the main panel to redraw from the updated PresentInfo.
			PostCue(new PresentCue(Cue.Category.UI, PresentCue.Id.MainPanelUpdate));
		}

		/// <summary>
		/// プレゼントボックスの受取
		/// </summary>
		/// <param name="presentIds">プレゼントボックスid</param>
		/// <param name="presentType">プレゼントボックスの種類</param>
		/// <param name="scoutAnimationSkipped">スカウトアニメを無効にするかどうか</param>
		/// <returns>コルーチン</returns>
		private IEnumerator CoReceivedPresentBox(List<long> presentIds, CommonDefine.PresentBoxType presentType, bool scoutAnimationSkipped)
		{
			bool isFinish = false;
			// タイマー渡されないため
			timerCounter = false;
			PointInfo pointInfo = null;
			bool noError = false;
			// Blocks input while receiving. The request methods release it once they are done or
			// have aborted.
			WindowManager.InputGuard(true);
			switch (presentType) {
			case CommonDefine.PresentBoxType.ITEM:
				RequestRecievePresentBox(
					presentIds,
					(response) => {
						pointInfo = response.pointInfo;
						Present.CardInfomationSet(response.hitInfo);

						// プレゼントボックスの有効期限が切れてた
						if (response.status == (int)ErrorCode.StatusCode.PRESENT_BOX_ALREADY_RECEIVED) {
							MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
								(ErrorCode.StatusCode)response.status,
								(ok) => {
									Present.ClearPresentBoxInfoItemAll();
									PostCue(new PresentCue(Cue.Category.UI, PresentCue.Id.PresentTimeOut));
								}
							);
						} else {
							noError = true;
							var result = new PresentRecieveResponse();
							result.response = response;
							result.scoutAnimationSkipped = scoutAnimationSkipped;
							// The panel builds its list from this result. The page-adjust cue
							// carries the number of over-possession ids.
							PostCue(new PresentCue(Cue.Category.Data, PresentCue.Id.PresentRecieveResult)
								.With(result)
							);
							PostCue(new PresentCue(Cue.Category.Data, PresentCue.Id.PresentRecievePageAdjust)
								.With(response.overPossesion.Count)
							);
						}

						isFinish = true;
					}
				);

				break;

			case CommonDefine.PresentBoxType.SCOUT:
				// Scout receives go through the batched request coroutine. It reports one merged
				// response to the same handling as the item path.
				StartCoroutine(RequestRecievePresentBoxCard(
					presentIds,
					(response) => {
						pointInfo = response.pointInfo;
						Present.CardInfomationSet(response.hitInfo);

						// プレゼントボックスの有効期限が切れてた
						if (response.status == (int)ErrorCode.StatusCode.PRESENT_BOX_ALREADY_RECEIVED) {
							MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
								(ErrorCode.StatusCode)response.status,
								(ok) => {
									Present.ClearPresentBoxInfoItemAll();
									PostCue(new PresentCue(Cue.Category.UI, PresentCue.Id.PresentTimeOut));
								}
							);
						} else {
							noError = true;
							var result = new PresentRecieveResponse();
							result.response = response;
							result.scoutAnimationSkipped = scoutAnimationSkipped;
							PostCue(new PresentCue(Cue.Category.Data, PresentCue.Id.PresentRecieveResult)
								.With(result)
							);
							PostCue(new PresentCue(Cue.Category.Data, PresentCue.Id.PresentRecievePageAdjust)
								.With(response.overPossesion.Count)
							);
						}

						isFinish = true;
					}
					));
				break;
			}

			// PresentBoxInfoItemの送信完了まで待つ
			while (!isFinish) {
				yield return null;
			}

			// Points are updated only after a normal receive, and the coroutine waits until the
			// top bar's cache update task finishes.
			if (noError) {
				// カウント更新
				var task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(pointInfo));
				// キャッシュが更新されるのを待つ。
				yield return WaitTask(task);
			}
		}

		public void OnReceivedCue_PresentEnd(PresentCue cue)
		{
			WindowManager.UndoTopBarDepth();
			// Restores the top bar depth raised in Start before the scene ends.
			TerminateScene();
		}

		public void OnReceivedCue_MovingPage(PresentCue cue)
		{
			StartCoroutine(CoReStart(false));
		}

		public void OnReceivedCue_PresentTimeOut(PresentCue cue)
		{
			StartCoroutine(CoReStart(true));
		}

		public void OnReceivedCue_RecievePresent(PresentCue cue)
		{
			var presentBoxInfo = (PresentRecieveInfo)cue.parameter;
			StartCoroutine(CoReceivedPresentBox(
				presentBoxInfo.itemIds,
				presentBoxInfo.itemType,
				presentBoxInfo.scoutAnimationSkipped
			    ));
		}

		/// <summary>
		/// 表示モード３(第２期スカウト画面)
		/// </summary>
		private void OnReceivedCue_OpenBigManagerCard(PresentCue cue)
		{
			ManagerCard managerCard = (ManagerCard)cue.parameter;
			OpenBigCard(managerCard);
		}
		/// <summary>
		/// 表示モード４(第２期スカウト画面)
		/// </summary>
		private void OnReceivedCue_OpenBigPlayerCard(PresentCue cue)
		{
			playerInfo = (HitPlayerInfo)cue.parameter;
			OpenBigCard(playerInfo);
		}

		/// <summary>
		/// 選手カードを表示する
		/// </summary>
		/// <param name="info">選手情報</param>
		public void OpenBigCard(HitPlayerInfo info)
		{
			playerInfo = info;
			SceneManager.AddScene(ScenePattern.BigCard, info.evolutionPlayer);
		}

		public override void OnAddedWorker(SceneWorker addedWorker)
		{
			base.OnAddedWorker(addedWorker);
			// Only a player big card needs the extra parameters, and opening a manager card clears
			// playerInfo first.
			if (addedWorker is BigCardSceneWorker && playerInfo != null) {
				var bigCard = addedWorker as BigCardSceneWorker;
				StartCoroutine(CoSetDiffParameter(bigCard));
			}
		}

		public override void OnRemovedWorker(SceneWorker removedWorker)
		{
			base.OnRemovedWorker(removedWorker);
			if (removedWorker is BigCardSceneWorker) {
				playerInfo = null;
			}
		}

		IEnumerator CoSetDiffParameter(BigCardSceneWorker bigCard)
		{
			// Waits each frame until the big card reports its player data as loaded, since
			// SetDiffParameter needs it.
			while (!bigCard.playerInfoLoadCard) {
				yield return null;
			}

			bigCard.SetDiffParameter(playerInfo);
		}

		/// <summary>
		/// 監督カードを表示する
		/// </summary>
		/// <param name="info">マネージャー情報</param>
		public void OpenBigCard(ManagerCard info)
		{
			playerInfo = null;
			SceneManager.AddScene(ScenePattern.BigCard, info);
		}

		/// <summary>
		/// プレゼントボックスの情報を取得する
		/// </summary>
		/// <param name ="offset">取得する位置</param>
		/// <param name ="count">取得数</param>
		public void RequestGetPresentBoxInfo(CommonDefine.PresentBoxType presentBoxtype, int offset, int count, System.Action<GetPresentBoxInfo.Response> onAction)
		{
			var service = new GetPresentBoxInfo();
			service.request.presentBoxType = (int)presentBoxtype;
			service.request.startViewOrder = offset;
			service.request.viewCount = count;
			service.request.firstView = firstView;
			// The response handler is attached after Request returns, and input is released right
			// away rather than in the handler.
			ProtocolManager.Request(service, -1f);

			service.onReceiveResponse += delegate(ProtocolServiceBase s) {
				var response = s.responseObject as GetPresentBoxInfo.Response;
				// On a non-normal status only the server error dialog is shown and onAction is not
				// called.
				if (response.status == (int)ErrorCode.StatusCode.NORMAL) {
					if (onAction != null) {
						onAction(response);
					}
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
			WindowManager.InputGuard(false);
		}

		/// <summary>
		/// プレゼントボックスのスカウト及び報酬受取
		/// cardの受取数が多くても50枚くらいなので、分割処理は行わない
		/// </summary>
		/// <param name ="presentIds">プレゼントボックスid</param>
		public void RequestRecievePresentBox(List<long> presentIds, System.Action<RecievePresentBox.Response> onAction)
		{
			var service = new RecievePresentBox();
			service.request.presentIds = presentIds;
			ProtocolManager.Request(service, -1f);

			service.onReceiveResponse += delegate(ProtocolServiceBase s) {
				var response = s.responseObject as RecievePresentBox.Response;
				// Already-received is passed to onAction as well, so the caller can show its own
				// dialog for it.
				if (response.status == (int)ErrorCode.StatusCode.NORMAL ||
				    response.status == (int)ErrorCode.StatusCode.PRESENT_BOX_ALREADY_RECEIVED) {    //有効期限切れ.
					if (onAction != null) {
						onAction(response);
					}
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
			WindowManager.InputGuard(false);
		}

		/// <summary>
		/// プレゼントボックスのスカウト及び報酬受取
		/// cardの受取数が200枚を超える可能性があるので分割処理で行う
		/// </summary>
		/// <param name ="presentIds">プレゼントボックスid</param>
		IEnumerator RequestRecievePresentBoxCard(List<long> presentIds, System.Action<RecievePresentBox.Response> onAction)
		{
			//一度で送るprotocolの数
			int NUM_RECIVE_CARD = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPresentboxInfoGetCardLimitNum();

			//分割protocolの送る総回数
			int loopNum = (presentIds.Count - 1) / NUM_RECIVE_CARD + 1;
			bool isAborted = false;

			//UIのコール用
			var responseAll = new RecievePresentBox.Response();
			responseAll.hitInfo = new HitInfo();
			responseAll.hitInfo.hitManagerInfo = new List<HitManagerInfo>();
			responseAll.hitInfo.hitPlayerInfo = new List<HitPlayerInfo>();
			responseAll.overPossesion = new List<long>();

			//分割処理でプロトコルを送る
			for (int i = 0; i < loopNum; i++) {
				// Stops before the next batch once a batch returned an error. Batches already
				// received stay received.
				if (isAborted) {
					WindowManager.InputGuard(false);
					yield break;
				}
				//スカウト受取protocol呼び出し
				var service = new RecievePresentBox();
				int ReceiveNum = Mathf.Min(presentIds.Count - i * NUM_RECIVE_CARD, NUM_RECIVE_CARD);
				//protocolにわたすパラメータを作る   リストの分割処理
				service.request.presentIds = presentIds.GetRange(i * NUM_RECIVE_CARD, ReceiveNum);
				service.onReceiveResponse += delegate(ProtocolServiceBase s) {
					var response = s.responseObject as RecievePresentBox.Response;
					if (response.status == (int)ErrorCode.StatusCode.NORMAL ||
					    response.status == (int)ErrorCode.StatusCode.PRESENT_BOX_ALREADY_RECEIVED) {    //有効期限切れ.
						//有効期限切れの場合hitInfoが返ってこない
						if (response.hitInfo.hitManagerInfo.Count != 0) {
							responseAll.hitInfo.hitManagerInfo.AddRange(response.hitInfo.hitManagerInfo);
						}
						if (response.hitInfo.hitPlayerInfo.Count != 0) {
							responseAll.hitInfo.hitPlayerInfo.AddRange(response.hitInfo.hitPlayerInfo);
						}
						// Each batch overwrites pointInfo, so the merged response keeps the latest
						// batch's values.
						responseAll.pointInfo = response.pointInfo;
						responseAll.overPossesion.AddRange(response.overPossesion);
						// An already-received status in any batch is kept in the merged response,
						// which makes the caller take the dialog path.
						if (response.status != (int)ErrorCode.StatusCode.NORMAL) {
							responseAll.status = response.status;
						}
					} else {
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
						isAborted = true;
					}
				};
				// Yielding on each request sends the batches one after another.
				yield return ProtocolManager.Request(service, -1f);
			}
			if (isAborted) {
				WindowManager.InputGuard(false);
				yield break;
			}

			// onAction runs once, with the merged result, and only if no batch failed.
			if (onAction != null) {
				//スカウト受取protocolのデータだけを返す
				onAction(responseAll);
			}
			WindowManager.InputGuard(false);
		}
	}
}
