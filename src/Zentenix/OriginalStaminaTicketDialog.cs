/*
 * Shows a five-state stamina recovery dialog whose states are child panels named "1" to "5", one
 * per DialogType. Each public setup method activates its panel, hides the other four, draws the
 * three-segment gauge and stores the player id and stamina in fields that survive later panel
 * swaps. OnDecide branches on the stored type. With no ticket it fetches the tsukutama cost from
 * the server and switches to panel 3 or 4, and the shop can lead back to that switch. Using a
 * ticket or tsukutama may first ask for confirmation, then sends the recovery request, refreshes
 * player data and shows the result panel.
 */
using Zentenix;
using Zentenix.Define;
using Zentenix.Define.Original;
using Zentenix.ProtocolService;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// オリジナルスタミナ回復券ダイアログ.
	/// </summary>
	public class OriginalStaminaTicketDialog : UIElement
	{
		#region Enum定義
		/// <summary>
		/// ダイアログの種類.
		/// </summary>
		public enum DialogType
		{
			HoldTicket = 0,   //　回復券を持っている
			AnHoldTicket = 1, //　回復券を持っていない
			HoldTukutama = 2, //　作りたまを持っている
			AnHoldTukutama = 3, //　作りたまを持っていない
			Result = 4,         // 回復後のダイアログ
		}

		/// <summary>
		/// 回復するタイプ.
		/// </summary>
		private enum RecoverType
		{
			/// <summary>
			/// These values are sent to the server unchanged as the request's consumeType, and
			/// UseTukutama also triggers the top bar balance update.
			/// </summary>
			UseTicket = 0, //　回復券
			UseTukutama = 1 //　作りたま
		}
		#endregion

		#region フィールド
		//  ダイアログのプレハブ
		private GameObject dialogPrefab;

		//  決定ボタン
		private UIButtonCustom DecideButton = null;
		//  取消ボタン
		private UIButtonCustom CancelButton = null;

		//  ダイアログの種類
		private DialogType dialogType = DialogType.HoldTicket;

		//  オリジナルプレイヤーID
		private long originalPlayerId = 0;
		//  スタミナ
		private int beforeValue = 0;
		/// <summary>
		/// Written only by a successful recovery response and read when the result panel is built.
		/// </summary>
		private int afterValue = 0;
		//  残りトレーニング回数
		private int restTrainingNum = 0;
		//オーバーしているかどうか
		private bool isOverTrainingNum = false;
		#endregion

		#region メソッド
		private void Start()
		{
			Basic.AllowInput = true;
		}

		/// <summary>
		/// パネルを閉じます.
		/// </summary>
		private IEnumerator PanelClose(GameObject obj)
		{
			// Plays the close tween on obj, then deactivates the whole dialog; the caller chooses
			// which object carries the tween.
			yield return StartCoroutine(CoActionTween(obj));
			NGUITools.SetActive(gameObject, false);
			yield return new WaitForEndOfFrame();
		}

		/// <summary>
		/// 決定ボタンが押された時.
		/// </summary>
		private void OnDecide()
		{
			SeHandler.Instance.Play(SystemSeID.Click);

			//  所持状態により、処理を分ける
			switch (dialogType)
			{
				case DialogType.HoldTicket:
					//  回復券を使う
					StartCoroutine(OnUseStaminaTicket((int)RecoverType.UseTicket));

					break;

				case DialogType.AnHoldTicket:
					//  作りたまの購入画面へ
					StartCoroutine(OnChangeTukutamaDialog());

					break;

				case DialogType.HoldTukutama:
					//  作りたまを使う
					StartCoroutine(OnUseStaminaTicket((int)RecoverType.UseTukutama));

					break;

				case DialogType.AnHoldTukutama:
					//  購入確認へ
					MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((bool resultOk) =>
					{
						// resultOk comes from the shop; on true the cost is fetched again and,
						// with a positive pointInfo.vm, panel 3 replaces panel 4; on false the buy
						// panel stays as it is.
						if (resultOk)
						{
							StartCoroutine(OnChangeTukutamaDialog());
						}
					});
					break;

				case DialogType.Result:
					//  画面を閉じる
					StartCoroutine(PanelClose(FindChild(gameObject, "Close")));

					break;
			}
		}

		/// <summary>
		/// The child of parent named name, at any depth (UnityExtention.FindChild).
		/// </summary>
		private static GameObject FindChild(GameObject parent, string name)
		{
			return UnityExtention.FindChild(parent, name);
		}

		/// <summary>
		/// Generic form returning the component T on the named child, used for the caption labels.
		/// </summary>
		private static T FindChild<T>(GameObject parent, string name) where T : Component
		{
			return UnityExtention.FindChild<T>(parent, name);
		}

		/// <summary>
		/// 取消ボタンが押された時.
		/// </summary>
		private void OnCancel()
		{
			SeHandler.Instance.Play(SystemSeID.Cancel);
			// The "Close" child carries the close tween used by the normal exit paths.
			StartCoroutine(PanelClose(FindChild(gameObject, "Close")));
		}

		/// <summary>
		///  スタミナ回復券を持っているとき
		/// </summary>
		public void HoldTicketDialog(long playerId, int nowStamina, int restTicket, int restTraining)
		{
			dialogType = DialogType.HoldTicket;
			originalPlayerId = playerId;
			beforeValue = nowStamina;
			restTrainingNum = restTraining;

			// The panel is activated before the gauge lookups below because GameObject.Find only
			// returns active objects.
			var holdTicketDialog = FindChild(gameObject, "1");
			holdTicketDialog.SetActive(true);

			FindChild(gameObject, "2").SetActive(false);
			FindChild(gameObject, "3").SetActive(false);
			FindChild(gameObject, "4").SetActive(false);
			FindChild(gameObject, "5").SetActive(false);

			//  スタミナゲージ.
			List<UISprite> sprite = new List<UISprite>();
			sprite.Add(GameObject.Find("1/Ticket_Use/Stamina_Gauge_Before/Gauge_1").GetComponent<UISprite>());
			sprite.Add(GameObject.Find("1/Ticket_Use/Stamina_Gauge_Before/Gauge_2").GetComponent<UISprite>());
			sprite.Add(GameObject.Find("1/Ticket_Use/Stamina_Gauge_Before/Gauge_3").GetComponent<UISprite>());
			// Segment i uses key 1 of StaminaGaugeImageNameDict when i is below the stamina and
			// key 0 otherwise; with stamina 2, Gauge_1 and Gauge_2 get key 1 and Gauge_3 gets key
			// 0.
			for (int i = 0; i < 3; i++)
			{
				sprite[i].spriteName = OriginalDefines.StaminaGaugeImageNameDict[i < nowStamina ? 1 : 0];
			}

			//  回復分の取得.
			int addValue = nowStamina + OriginalDefines.StaminaRecoverNum - OriginalDefines.StaminaDefaultMax;
			// addValue is the stamina the recovery would add beyond StaminaDefaultMax. For
			// example, with stamina 2, a recovery of 3 and a maximum of 3, it is 2 and the plus
			// label shows it. At 0 or below the label is hidden.
			UILabel addLabel = FindChild(holdTicketDialog, "Label_Plus").GetComponent<UILabel>();
			SetWildCard(TextWildCard.IntID, addValue.ToString());
			addLabel.text = GetText(TextId.ORIGINAL_TRAINING_LIMITOVER_WC);
			addLabel.gameObject.SetActive(addValue > 0);

			//  残り回復券の表示
			UILabel ticketLabel = FindChild(holdTicketDialog, "Label_Count").GetComponent<UILabel>();
			SetWildCard(TextWildCard.Value, restTicket.ToString());
			ticketLabel.text = GetText(TextId.TICKET_ORIGINAL_RECOVER_TICKET_NUM);
			// True when the recovered stamina would exceed the remaining training runs. For
			// example, 2 runs left with stamina 1 and a recovery of 3 gives 2 < 4, so
			// OnUseStaminaTicket asks for confirmation first.
			isOverTrainingNum = (restTraining < (nowStamina + OriginalDefines.StaminaRecoverNum));

			//決定ボタン部とキャンセルボタン部のオブジェクトを取得	
			DecideButton = FindChild(holdTicketDialog, "Button_OK").GetComponent<UIButtonCustom>();
			CancelButton = FindChild(holdTicketDialog, "Button_Cancel").GetComponent<UIButtonCustom>();
			//決定ボタンが押された時と、キャンセルボタンが押されたときのイベントを登録.
			EventDelegate.Set(DecideButton.onClick, OnDecide);
			EventDelegate.Set(CancelButton.onClick, OnCancel);
			// Use is only possible with training runs left and stamina below StaminaDefaultMax; if
			// either condition fails the button stays disabled.
			DecideButton.isEnabled = (restTraining > 0 && nowStamina < OriginalDefines.StaminaDefaultMax);
		}

		/// <summary>
		///  スタミナ回復券を持っていないとき
		/// </summary>
		public void AnHoldTicketDialog(long playerId, int nowStamina, int restTraining)
		{
			dialogType = DialogType.AnHoldTicket;
			originalPlayerId = playerId;
			beforeValue = nowStamina;
			// restTrainingNum is stored here because OnChangeTukutamaDialog passes it on to
			// HoldTukutamaDialog.
			restTrainingNum = restTraining;

			var anHoldTicketDialog = FindChild(gameObject, "2");
			anHoldTicketDialog.SetActive(true);

			FindChild(gameObject, "1").SetActive(false);
			FindChild(gameObject, "3").SetActive(false);
			FindChild(gameObject, "4").SetActive(false);
			FindChild(gameObject, "5").SetActive(false);

			//  スタミナゲージ.
			List<UISprite> sprite = new List<UISprite>();
			sprite.Add(GameObject.Find("2/Ticket_Use/Stamina_Gauge_Before/Gauge_1").GetComponent<UISprite>());
			sprite.Add(GameObject.Find("2/Ticket_Use/Stamina_Gauge_Before/Gauge_2").GetComponent<UISprite>());
			sprite.Add(GameObject.Find("2/Ticket_Use/Stamina_Gauge_Before/Gauge_3").GetComponent<UISprite>());
			for (int i = 0; i < 3; i++)
			{
				sprite[i].spriteName = OriginalDefines.StaminaGaugeImageNameDict[i < nowStamina ? 1 : 0];
			}

			//  回復分の取得.
			int addValue = nowStamina + OriginalDefines.StaminaRecoverNum - OriginalDefines.StaminaDefaultMax;
			UILabel addLabel = FindChild(anHoldTicketDialog, "Label_Plus").GetComponent<UILabel>();
			SetWildCard(TextWildCard.IntID, addValue.ToString());
			addLabel.text = GetText(TextId.ORIGINAL_TRAINING_LIMITOVER_WC);
			addLabel.gameObject.SetActive(addValue > 0);

			//  残り回復券の表示
			UILabel ticketLabel = FindChild(anHoldTicketDialog, "Label_Count").GetComponent<UILabel>();
			// The ticket count is fixed at zero on this panel.
			SetWildCard(TextWildCard.Value, "0");
			ticketLabel.text = GetText(TextId.TICKET_ORIGINAL_RECOVER_TICKET_NUM);

			//決定ボタン部とキャンセルボタン部のオブジェクトを取得	
			DecideButton = FindChild(anHoldTicketDialog, "Button_Use").GetComponent<UIButtonCustom>();
			CancelButton = FindChild(anHoldTicketDialog, "Button_Cancel").GetComponent<UIButtonCustom>();
			//決定ボタンが押された時と、キャンセルボタンが押されたときのイベントを登録.
			EventDelegate.Set(DecideButton.onClick, OnDecide);
			EventDelegate.Set(CancelButton.onClick, OnCancel);
		}

		/// <summary>
		///  スタミナ回復作りたまを持っているとき
		/// </summary>
		public void HoldTukutamaDialog(long playerId, int nowStamina, int restTraining, int useBallNum)
		{
			dialogType = DialogType.HoldTukutama;
			originalPlayerId = playerId;
			beforeValue = nowStamina;
			restTrainingNum = restTraining;

			var holdTukutamaDialog = FindChild(gameObject, "3");
			holdTukutamaDialog.SetActive(true);

			FindChild(gameObject, "1").SetActive(false);
			FindChild(gameObject, "2").SetActive(false);
			FindChild(gameObject, "4").SetActive(false);
			FindChild(gameObject, "5").SetActive(false);

			//  スタミナゲージ.
			List<UISprite> sprite = new List<UISprite>();
			sprite.Add(GameObject.Find("3/Ticket_Use/Stamina_Gauge_Before/Gauge_1").GetComponent<UISprite>());
			sprite.Add(GameObject.Find("3/Ticket_Use/Stamina_Gauge_Before/Gauge_2").GetComponent<UISprite>());
			sprite.Add(GameObject.Find("3/Ticket_Use/Stamina_Gauge_Before/Gauge_3").GetComponent<UISprite>());
			for (int i = 0; i < 3; i++)
			{
				sprite[i].spriteName = OriginalDefines.StaminaGaugeImageNameDict[i < nowStamina ? 1 : 0];
			}

			//  回復分の取得.
			int addValue = nowStamina + OriginalDefines.StaminaRecoverNum - OriginalDefines.StaminaDefaultMax;
			UILabel addLabel = FindChild(holdTukutamaDialog, "Label_Plus").GetComponent<UILabel>();
			SetWildCard(TextWildCard.IntID, addValue.ToString());
			addLabel.text = GetText(TextId.ORIGINAL_TRAINING_LIMITOVER_WC);
			addLabel.gameObject.SetActive(addValue > 0);

			//  残り回復券の表示
			UILabel ticketLabel = FindChild<UILabel>(holdTukutamaDialog, "Label_Caption");
			// 数値を埋め込んで置き換える.
			SetWildCard(TextWildCard.UseCount, useBallNum.ToString());
			// useBallNum is the server-reported cost from OnChangeTukutamaDialog, embedded in the
			// confirmation caption.
			ticketLabel.NoLocalize().text = GetText(TextId.TICKET_ORIGINAL_RECOVER_BALL_CONFIRM);

			UILabel countLabel = FindChild(holdTukutamaDialog, "Label_Count").GetComponent<UILabel>();
			// The balance shown is the current pointInfo.vm value, the same value
			// OnChangeTukutamaDialog tests to pick this panel.
			SetWildCard(TextWildCard.Num, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm.ToString());
			countLabel.text = GetText(TextId.TICKET_BALL_NUM);
			isOverTrainingNum = ((restTraining < (nowStamina + OriginalDefines.StaminaRecoverNum)));

			//決定ボタン部とキャンセルボタン部のオブジェクトを取得	
			DecideButton = FindChild(holdTukutamaDialog, "Button_OK").GetComponent<UIButtonCustom>();
			CancelButton = FindChild(holdTukutamaDialog, "Button_Cancel").GetComponent<UIButtonCustom>();

			//決定ボタンが押された時と、キャンセルボタンが押されたときのイベントを登録.
			EventDelegate.Set(DecideButton.onClick, OnDecide);
			EventDelegate.Set(CancelButton.onClick, OnCancel);

			DecideButton.isEnabled = (restTraining > 0 && nowStamina < OriginalDefines.StaminaDefaultMax);
		}

		/// <summary>
		///  スタミナ回復作りたまを持っていないとき
		/// </summary>
		public void AnHoldTukutamaDialog(long playerId, int nowStamina, int useBallNum)
		{
			// No training count is passed in, so restTrainingNum and isOverTrainingNum keep
			// whatever earlier setup methods stored.
			dialogType = DialogType.AnHoldTukutama;
			originalPlayerId = playerId;
			beforeValue = nowStamina;

			var anHoldTukutamaDialog = FindChild(gameObject, "4");
			anHoldTukutamaDialog.SetActive(true);

			FindChild(gameObject, "1").SetActive(false);
			FindChild(gameObject, "2").SetActive(false);
			FindChild(gameObject, "3").SetActive(false);
			FindChild(gameObject, "5").SetActive(false);

			//  スタミナゲージ.
			List<UISprite> sprite = new List<UISprite>();
			sprite.Add(GameObject.Find("4/Ticket_Use/Stamina_Gauge_Before/Gauge_1").GetComponent<UISprite>());
			sprite.Add(GameObject.Find("4/Ticket_Use/Stamina_Gauge_Before/Gauge_2").GetComponent<UISprite>());
			sprite.Add(GameObject.Find("4/Ticket_Use/Stamina_Gauge_Before/Gauge_3").GetComponent<UISprite>());
			for (int i = 0; i < 3; i++)
			{
				sprite[i].spriteName = OriginalDefines.StaminaGaugeImageNameDict[i < nowStamina ? 1 : 0];
			}

			//  回復分の取得.
			int addValue = nowStamina + OriginalDefines.StaminaRecoverNum - OriginalDefines.StaminaDefaultMax;
			UILabel addLabel = FindChild(anHoldTukutamaDialog, "Label_Plus").GetComponent<UILabel>();
			SetWildCard(TextWildCard.IntID, addValue.ToString());
			addLabel.text = GetText(TextId.ORIGINAL_TRAINING_LIMITOVER_WC);
			addLabel.gameObject.SetActive(addValue > 0);

			//  残り回復券の表示
			UILabel ticketLabel = FindChild<UILabel>(anHoldTukutamaDialog, "Label_Caption");
			// 数値を埋め込んで置き換える.
			SetWildCard(TextWildCard.UseCount, useBallNum.ToString());
			ticketLabel.NoLocalize().text = GetText(TextId.TICKET_ORIGINAL_RECOVER_BALL_CONFIRM);

			UILabel countLabel = FindChild(anHoldTukutamaDialog, "Label_Count").GetComponent<UILabel>();
			SetWildCard(TextWildCard.Num, "0");
			countLabel.text = GetText(TextId.TICKET_BALL_NUM);

			//決定ボタン部とキャンセルボタン部のオブジェクトを取得	
			DecideButton = FindChild(anHoldTukutamaDialog, "Button_Buy").GetComponent<UIButtonCustom>();
			CancelButton = FindChild(anHoldTukutamaDialog, "Button_Cancel").GetComponent<UIButtonCustom>();

			//決定ボタンが押された時と、キャンセルボタンが押されたときのイベントを登録.	
			EventDelegate.Set(DecideButton.onClick, OnDecide);
			EventDelegate.Set(CancelButton.onClick, OnCancel);
		}

		/// <summary>
		///  スタミナ回復後のダイアログ
		/// </summary>
		public void ResultDialog(long playerId, int beforeStamina, int afterStamina)
		{
			dialogType = DialogType.Result;
			originalPlayerId = playerId;
			beforeValue = beforeStamina;
			afterValue = afterStamina;

			var resultDialog = FindChild(gameObject, "5");
			resultDialog.SetActive(true); ;

			FindChild(gameObject, "1").SetActive(false);
			FindChild(gameObject, "2").SetActive(false);
			FindChild(gameObject, "3").SetActive(false);
			FindChild(gameObject, "4").SetActive(false);

			//  スタミナゲージ.
			List<UISprite> sprite = new List<UISprite>();
			sprite.Add(GameObject.Find("5/Ticket_Use/Stamina_Gauge_Before/Gauge_1").GetComponent<UISprite>());
			sprite.Add(GameObject.Find("5/Ticket_Use/Stamina_Gauge_Before/Gauge_2").GetComponent<UISprite>());
			sprite.Add(GameObject.Find("5/Ticket_Use/Stamina_Gauge_Before/Gauge_3").GetComponent<UISprite>());
			for (int i = 0; i < 3; i++)
			{
				// The result gauge is drawn from the stamina before recovery, not from
				// afterStamina.
				sprite[i].spriteName = OriginalDefines.StaminaGaugeImageNameDict[i < beforeStamina ? 1 : 0];
			}

			//  回復分の取得.
			int addValue = afterStamina - OriginalDefines.StaminaDefaultMax;
			// Here the surplus is afterStamina minus StaminaDefaultMax: a server value of 4
			// against a maximum of 3 shows 1.
			UILabel addLabel = FindChild(resultDialog, "Label_Plus").GetComponent<UILabel>();
			SetWildCard(TextWildCard.IntID, addValue.ToString());
			addLabel.text = GetText(TextId.ORIGINAL_TRAINING_LIMITOVER_WC);
			addLabel.gameObject.SetActive(addValue > 0);

			//決定ボタン部のオブジェクトを取得
			DecideButton = FindChild(resultDialog, "Button_OK").GetComponent<UIButtonCustom>();

			//決定ボタンが押された時のイベントを登録.
			EventDelegate.Set(DecideButton.onClick, OnDecide);
		}

		/// <summary>
		/// 作りたま購入画面へ
		/// </summary>
		private IEnumerator OnChangeTukutamaDialog()
		{
			// The panel is rebuilt between the close tween awaited here and the open tween started
			// at the end.
			var closeAnimation = FindChild(gameObject, "Close");
			yield return StartCoroutine(CoActionTween(closeAnimation));

			//  消費予定数を取得
			var service = ProtocolCommon.RequestGetUseSCCount(CommonDefine.ConsumptionSce.OriginalRecover);
			// プロトコルの処理が終わるまで待つ.
			yield return WaitTask(service);
			//  エラー処理
			if (!service.isSuccess)
			{
				// On a failed request the coroutine ends after the close tween, with no new panel
				// set up and no open tween.
				yield break;
			}

			// A positive pointInfo.vm selects the panel that spends tsukutama; zero or less
			// selects the purchase panel.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm > 0)
			{
				HoldTukutamaDialog(originalPlayerId, beforeValue, restTrainingNum, service.response.useSC);
			}
			else
			{
				AnHoldTukutamaDialog(originalPlayerId, beforeValue, service.response.useSC);
			}

			var OpenAnimation = FindChild(gameObject, "Open");
			// The open tween is started without waiting, and the sound plays at once.
			StartCoroutine(CoActionTween(OpenAnimation));

			SeHandler.Instance.Play(SystemSeID.DialogOpen);

		}

		/// <summary>
		/// スタミナ回復券を使います.
		/// </summary>
		private IEnumerator OnUseStaminaTicket(int recoverType = (int)RecoverType.UseTicket)
		{
			//  トレーニング残り回数を超える時は確認.
			if (isOverTrainingNum)
			{
				// Both flags are set by the dialog callback and polled each frame, turning the
				// callback into a wait inside this coroutine.
				bool isDialogEnd = false;
				bool isCancel = false;
				Coroutine dialog = MonoBehaviourSingleton<SystemDialogManager>.Instance
										.ShowErrorDialog_TwoButton(GetText(TextId.ORIGINAL_FITNESS_RECOVERY),
								MonoBehaviourSingleton<TextManager>.Instance.GetTextWithTag(TextId.ORIGINAL_FITNESS_RECOVERY_WARNING, null, false)
								, GetText(TextId.COMM_OK)
								, GetText(TextId.COMM_CANCEL)
								, (button) =>
								{
									// Right is the cancel choice, matching COMM_CANCEL as the
									// second button label.
									if (button == SystemDialogManager.Button.Right)
									{
										isCancel = true;
									}
									isDialogEnd = true;
								}, false);

				while (!isDialogEnd)
				{
					yield return null;
				}

				if (isCancel)
				{
					SeHandler.Instance.Play(SystemSeID.Cancel);
					// Cancelling the warning closes the whole dialog, using the cancel button's
					// object as the tween target instead of "Close".
					yield return StartCoroutine(PanelClose(CancelButton.gameObject));
					yield break;
				}
			}

			//  通信
			bool isLoaded = false;
			bool isRecovered = false;
			// The callback runs on both success and failure; after an error status the flow
			// stops here without the refresh and result dialog.
			RequestRecoverOriginalPlayerStamina(originalPlayerId, recoverType, (response) =>
			{
				isRecovered = (response.status == 0);
				isLoaded = true;
			});
			while (!isLoaded)
			{
				yield return null;
			}
			if (!isRecovered)
			{
				yield break;
			}

			// Player data is refreshed before the result panel opens, and the refresh callback
			// starts OnResultDialog; without an OriginalSceneWorker no result panel appears.
			OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
			if (sceneWorker != null)
			{
				yield return StartCoroutine(sceneWorker.RefleshOriginalPlayerDevelopmentInfo((res) =>
				{
					StartCoroutine(OnResultDialog());
				}));
			}
		}

		/// <summary>
		/// 結果ダイアログに移動する
		/// </summary>
		private IEnumerator OnResultDialog()
		{
			// Same close, rebuild and open sequence as OnChangeTukutamaDialog, here rebuilt from
			// the stored before and after stamina.
			var closeAnimation = FindChild(gameObject, "Close");
			yield return StartCoroutine(CoActionTween(closeAnimation));

			ResultDialog(originalPlayerId, beforeValue, afterValue);

			var OpenAnimation = FindChild(gameObject, "Open");
			StartCoroutine(CoActionTween(OpenAnimation));

			SeHandler.Instance.Play(SystemSeID.DialogOpen);
		}

		/// <summary>
		/// スタミナ回復通信.
		/// </summary>
		private void RequestRecoverOriginalPlayerStamina(long playerId, int recoverType, System.Action<RecoverOriginalPlayerStamina.Response> onAction)
		{
			// The request carries the player id and the RecoverType value as consumeType.
			RecoverOriginalPlayerStamina service = new RecoverOriginalPlayerStamina();
			service.request.originalPlayerId = playerId;
			service.request.consumeType = recoverType;

			ProtocolManager.Request(service);
			service.onReceiveResponse += (s) =>
			{
				RecoverOriginalPlayerStamina.Response response = s.responseObject as RecoverOriginalPlayerStamina.Response;

				// Status 0 is success. afterValue is stored before onAction runs, so the result
				// panel built later reads the recovered stamina.
				if (response.status == 0)
				{
					//  回復後のスタミナを保存しておく
					afterValue = response.recoveredStamina;
					//ヘッダーに作りたま使用後の数値返す.
					if ((int)RecoverType.UseTukutama == recoverType)
					{
						// Tsukutama use posts the returned balance to the top bar through
						// CueManager; ticket use posts nothing.
						Cue topBarCue = new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateTsukuroTama).With(response.balance);
						MonoBehaviourSingleton<CueManager>.Instance.Post(topBarCue);
					}
				}
				else
				{
					// Any other status shows the error dialog for that code, and onAction still
					// runs below.
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status);
				}

				// A null onAction is skipped.
				if (onAction != null)
				{
					onAction(response);
				}
			};
		}
		#endregion
	}
}
