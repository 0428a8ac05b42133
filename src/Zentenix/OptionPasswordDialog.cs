/*
 * Manages the takeover screen showing the customer code and takeover password. SetParameter fills
 * both labels and shows either the issue or the reissue button depending on whether a password
 * exists; with no password it also plays an intro dialog. Issuing, or a confirmed reissue, runs
 * GetOptionNewPassword. That sends the GetOptionNewPassword protocol and shows a success, ban or
 * server-error dialog according to the status. It then stores the returned password, swaps the
 * buttons and starts the option worker's refresh. Sub-dialogs close through PanelClose, which runs
 * a tween and then deactivates either the whole panel or the given child.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class OptionPasswordDialog : UIElement
	{
		// 顧客コード
		public UILabel CustomerCode;

		// 引継ぎパスワード
		public UILabel DataPassword;

		// 新規引継ぎコードの発行
		public GameObject IntroDialogAnime;

		public GameObject IntroDialog;

		// 引継ぎパスワード
		public GameObject CopyDialog;

		// 引継ぎパスワード再取得
		public GameObject ResetPasswordDialog;

		// 利用停止
		public GameObject BanErrorDialog;

		// 完了
		public GameObject SuccessDialog;

		// 顧客コードのコピーボタン
		public UIButtonCustom CustomerCodeCopyButton;

		// 引継ぎパスワードのコピーボタン
		public UIButtonCustom PasswordCopyButton;
		
		// 引継ぎパスワードを発行するボタン
		public UIButtonCustom GetButton;
		
		// 引継ぎパスワードを再発行するボタン
		public UIButtonCustom ReGetButton;
		
		// 右上の閉じるボタン
		public UIButtonCustom CloseButton;

		// 新規引継ぎコードの発行で決定するボタン
		public UIButtonCustom NewDecideButton;

		// 新規引継ぎコードの発行でキャンセルするボタン
		public UIButtonCustom NewCancelButton;

		// 引継ぎパスワードのコピーで決定するボタン
		public UIButtonCustom CopyDecideButton;

		// 引継ぎパスワードの再発行で決定するボタン
		public UIButtonCustom ResetDecideButton;

		// 引継ぎパスワードの再発行でキャンセルするボタン
		public UIButtonCustom ResetCancelButton;

		// 利用停止で決定するボタン
		public UIButtonCustom BanDecideButton;

		// 完了で決定するボタン
		public UIButtonCustom SuccessDecideButton;
				
		/// <summary>
		/// An empty value means no password has been issued; SetParameter shows the issue button in
		/// that case.
		/// </summary>
		private string dataPassword = string.Empty;

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－
		
		//スタート
		private void Start()
		{
			// 各ボタン処理作成
			EventDelegate.Add(CustomerCodeCopyButton.onClick, this.OnCopy);
			// Both copy buttons share OnCopy, and both get buttons share OnPassGet; each handler
			// tells its buttons apart through UIButton.current.
			EventDelegate.Add(PasswordCopyButton.onClick, this.OnCopy);
			EventDelegate.Add(GetButton.onClick, this.OnPassGet);
			EventDelegate.Add(ReGetButton.onClick, this.OnPassGet);
			EventDelegate.Add(CloseButton.onClick, this.OnClose);
			EventDelegate.Add(NewDecideButton.onClick, this.OnNewDecide);
			EventDelegate.Add(NewCancelButton.onClick, this.OnNewCancel);
			EventDelegate.Add(CopyDecideButton.onClick, this.OnCopyDecide);
			EventDelegate.Add(BanDecideButton.onClick, this.OnBanDecide);
			EventDelegate.Add(SuccessDecideButton.onClick, this.OnSuccess);
			Basic.AllowInput = true;
		}
		
		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－
		
		// パネルクローズ
		private IEnumerator PanelClose(GameObject obj, GameObject parentObj = null)
		{
			// Tweens the pressed button's object first, then deactivates parentObj, or the whole
			// dialog when parentObj is null.
			yield return StartCoroutine(CoActionTween(obj));
			
			// 非アクティヴ終了
			NGUITools.SetActive(parentObj == null ? gameObject : parentObj, false);
			
			yield return new WaitForEndOfFrame();
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－
		
		/// <summary>
		/// パラメータ設定
		/// </summary>
		public void SetParameter(long customerCode, string password)
		{
			this.dataPassword = password;
			// The custom format zero-pads to twelve digits in groups of four, so 123456789 becomes
			// 0001-2345-6789.
			SetWildCard(TextWildCard.CUSTOMER_CODE, customerCode.ToString("0000-0000-0000"));

			CustomerCode.text = GetText(TextId.OPTION_CUSTOMERCODE_CODE);
			// With no password, shows the none text, offers only the issue button, and plays the
			// intro by retargeting IntroDialogAnime's tween at IntroDialog.
			if (dataPassword == string.Empty)
			{
				DataPassword.text = GetText(TextId.OPTION_TAKEOVER_CUSTOMERPASS_CODE_NONE);
				
				GetButton.gameObject.SetActive(true);
				ReGetButton.gameObject.SetActive(false);

				IntroDialog.SetActive(true);
				var playTween = IntroDialogAnime.GetComponent<UIPlayTween>();
				playTween.tweenTarget = IntroDialog;
				StartCoroutine(CoActionTween(IntroDialogAnime));
			}
			else
			{
				// The password wildcard is set only when a password exists.
				SetWildCard(TextWildCard.CUSTOMER_PASSWORD, password);
				DataPassword.text = GetText(TextId.OPTION_TAKEOVER_CUSTOMERPASS_CODE);

				GetButton.gameObject.SetActive(false);
				ReGetButton.gameObject.SetActive(true);
			}
			
			//戻るボタン設定を行う
			TopBarSceneWorker info = SceneManager.FindWorker<TopBarSceneWorker>();
			
			if (info != null)
			{
				// Pushed here and popped in OnClose.
				info.HelpButton.Push(UnifiedUrl.Id.Null);
				
				//ヘルプ/お知らせ
				info.HelpButton.SetSceneId(UnifiedUrl.Id.AppTopInfo1);
			}
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－

		//引継ぎパスワードの取得
		private IEnumerator GetOptionNewPassword()
		{
			// The response callback sets dataPassword and then isLoaded; the loop below polls once
			// per frame until that happens.
			var isLoaded = false;

			//リクエストを送信
			RequestUpdateOptionPushSetting((Zentenix.ProtocolService.GetOptionNewPassword.Response response) =>
			{
				this.dataPassword = response.password;
				isLoaded = true;
			});

			while(!isLoaded) yield return null;

			SetWildCard(TextWildCard.CUSTOMER_PASSWORD, dataPassword);
			DataPassword.text = GetText(TextId.OPTION_TAKEOVER_CUSTOMERPASS_CODE);
			
			GetButton.gameObject.SetActive(false);
			ReGetButton.gameObject.SetActive(true);

			var option = SceneManager.FindWorker<OptionSceneWorker>();
			if(option != null)
			{
				// Starts the option worker's refresh coroutine, but only when that worker is
				// present.
				StartCoroutine(option.RefleshOptionSetting());
			}
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－

		//プロトコル呼び出し
		private void RequestUpdateOptionPushSetting(Action<Zentenix.ProtocolService.GetOptionNewPassword.Response> onAction)
		{
			var protocol = new Zentenix.ProtocolService.GetOptionNewPassword();
			ProtocolManager.Request(protocol);
			protocol.onReceiveResponse += (ProtocolServiceBase p) =>
			{
				// The status picks the dialog. 0 retargets the shared IntroDialogAnime tween at
				// SuccessDialog, the ban code retargets it at BanErrorDialog, and any other value
				// goes to the system server-error dialog.
				var response = p.responseObject as Zentenix.ProtocolService.GetOptionNewPassword.Response;
				if (response.status == 0)
				{
					SuccessDialog.SetActive(true);

					//プレイ起動
					UIPlayTween playTween = IntroDialogAnime.GetComponent<UIPlayTween>();
					playTween.tweenTarget = SuccessDialog;
					StartCoroutine(CoActionTween(IntroDialogAnime));
				}
				else if(response.status == (int)ErrorCode.StatusCode.DorbetorCode_Ban)
				{
					BanErrorDialog.SetActive(true);
					
					//プレイ起動
					var playTween = IntroDialogAnime.GetComponent<UIPlayTween>();
					playTween.tweenTarget = BanErrorDialog;
					StartCoroutine(CoActionTween(IntroDialogAnime));
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				
				// The callback runs for every status, after the dialog has been chosen, so the
				// caller's password assignment happens whatever the result.
				if (onAction != null)
				{
					onAction(response);
				}
			};
		}
		
		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－

		//共通エラーダイアログ処理（呼び出し元で使うときよう）  
		private IEnumerator CoErrorDialog(string titleId, string messageId , Action<int> onAction = null)
		{
			// Set by the dialog's button callback and polled once per frame below.
			bool isDialogEnd = false;
			int buttonStatus = 0;
			
			var dialog = MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton(
				GetText(titleId), GetText(messageId),
				GetText(TextId.COMM_OK),
				GetText(TextId.COMM_CANCEL),
				(SystemDialogManager.Button button) =>
				{
					// The button enum is passed on as an int; OnPassGet treats Left as confirm.
					buttonStatus = (int)button;
					isDialogEnd = true;
				});
			
			//ダイアログ終了まで待つ
			while (!isDialogEnd)
			{
				yield return null;
			}
			if (onAction != null)
			{
				onAction.Call(buttonStatus);
			}
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－

		//コピー
		private void OnCopy()
		{
			// Copies the label text as displayed, which is the localized string with the value
			// substituted, then shows the copy notice.
			if(UIButton.current == CustomerCodeCopyButton)
			{
				Binding.Instance.CopyClipboard(CustomerCode.text);
				CopyDialog.SetActive(true);
				StartCoroutine(CoActionTween(this.CustomerCodeCopyButton.gameObject));
				SeHandler.Instance.Play(SystemSeID.Click);
			}
			else if(UIButton.current == PasswordCopyButton)
			{
				Binding.Instance.CopyClipboard(DataPassword.text);
				CopyDialog.SetActive(true);
				StartCoroutine(CoActionTween(this.PasswordCopyButton.gameObject));
				SeHandler.Instance.Play(SystemSeID.Click);
			}
		}
		
		//引継ぎパスワード取得、再取得
		private void OnPassGet()
		{
			// The get button issues a password directly. The reget button first asks for
			// confirmation through CoErrorDialog, where Left confirms and any other button
			// cancels.
			if(UIButton.current == GetButton)
			{
				StartCoroutine(GetOptionNewPassword());
				SeHandler.Instance.Play(SystemSeID.Click);
			}
			else if(UIButton.current == ReGetButton)
			{
				//再取得のダイアログを表示
				StartCoroutine(CoErrorDialog(TextId.OPTION_TAKEOVER_DIALOG_ATTENTION_TITLE,
				                           TextId.OPTION_TAKEOVER_DIALOG_ATTENTION_TEXT,
				                           (int button) =>
				                           {
												if(button == (int)SystemDialogManager.Button.Left) {
													OnResetDecide();
												}
												else {
													OnResetCancel();
												}
				                           }));
				SeHandler.Instance.Play(SystemSeID.Click);
			}
		}
		
		//クローズ
		private void OnClose()
		{
			StartCoroutine(PanelClose(CloseButton.gameObject));

			// 効果音
			SeHandler.Instance.Play(SystemSeID.Cancel);

			//戻るボタン
			TopBarSceneWorker info = SceneManager.FindWorker<TopBarSceneWorker>();
			
			if(info != null)
			{
				info.HelpButton.Pop();
			}
		}
		
		//新規引継ぎコードの発行決定
		private void OnNewDecide()
		{
			// Closes only the intro dialog, leaving the takeover panel open.
			StartCoroutine(PanelClose(NewDecideButton.gameObject, IntroDialog));
			SeHandler.Instance.Play(SystemSeID.Click);
		}
		
		//新規引継ぎコードの発行キャンセル
		private void OnNewCancel()
		{
			// Closes the intro dialog and the whole panel, each with its own tween.
			StartCoroutine(PanelClose(NewDecideButton.gameObject, IntroDialog));
			StartCoroutine(PanelClose(CloseButton.gameObject));
			SeHandler.Instance.Play(SystemSeID.Cancel);
		}
		
		//引継ぎパスワードのコピーで決定
		private void OnCopyDecide()
		{
			StartCoroutine(PanelClose(CopyDecideButton.gameObject, CopyDialog));
			SeHandler.Instance.Play(SystemSeID.Cancel);
		}
		
		//引継ぎパスワードの再発行決定
		private void OnResetDecide()
		{
			StartCoroutine(GetOptionNewPassword());
		}

		//引継ぎパスワードの再発行キャンセル
		private void OnResetCancel()
		{
		}
		
		//利用停止決定
		private void OnBanDecide()
		{
			// A banned account is sent back to the login scene.
			SceneManager.ResetScene(ScenePattern.Login);
			SeHandler.Instance.Play(SystemSeID.Click);
		}

		//完了
		private void OnSuccess()
		{
			StartCoroutine(PanelClose(SuccessDecideButton.gameObject, SuccessDialog));
			SeHandler.Instance.Play(SystemSeID.Click);
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－
	}
}
