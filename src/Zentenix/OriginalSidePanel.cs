/*
 * Drives the tab column of a four-tab screen: each of four tab buttons switches the highlighted
 * tab through a ButtonColorController added at start-up, and a fifth button closes the element.
 * Every tab handler runs the same sequence. It highlights the tab by its PanelType index, disables
 * all five buttons, plays the tab's tween, then re-enables every button except the one just
 * chosen. Callers pass update flags through SetParameter to show badge icons, then may open a tab
 * by code through SetActivePanel, which reuses the click handlers with the click sound suppressed.
 */
using Zentenix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Original;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// オリジナルサイドパネル.
	/// </summary>
	public class OriginalSidePanel : UIElement
	{
		#region フィールド
		/// <summary>
		/// Values are cast to int for ButtonColorController.SetEnable and line up by position with
		/// the button names listed in Start: Top is 0 for "Button_Top", Record is 3 for
		/// "Button_Log".
		/// </summary>
		public enum PanelType
		{
			Top = 0,
			Training,
			Cadidate,
			Record,
		}
		/// <summary>
		/// トップボタン.
		/// </summary>
		public UIButtonCustom TopButton;
		/// <summary>
		/// トレーニングボタン.
		/// </summary>
		public UIButtonCustom TrainingButton;
		/// <summary>
		/// 候補ボタン.
		/// </summary>
		public UIButtonCustom CandidateButton;
		/// <summary>
		/// 記録ボタン.
		/// </summary>
		public UIButtonCustom RecordButton;
		/// <summary>
		/// マイページへボタン.
		/// </summary>
		public UIButtonCustom GoToMainButton;
		/// <summary>
		/// トレーニング更新アイコン.
		/// </summary>
		public GameObject TrainingUpdateIcon;
		/// <summary>
		/// 候補更新アイコン.
		/// </summary>
		public GameObject CandidateUpdateIcon;
		/// <summary>
		/// 記録更新アイコン.
		/// </summary>
		public GameObject RecordUpdateIcon;
		/// <summary>
		/// 候補一覧.
		/// </summary>
		public UIScrollView CandidateScrollView;
		/// <summary>
		/// 記録一覧.
		/// </summary>
		public UIScrollView RecordScrollView;
		/// <summary>
		/// ボタン音を鳴らすか否か.
		/// </summary>
		private bool isPlaySe = true;
		#endregion

		#region メソッド
		private void Start()
		{
			// The controller is added here rather than looked up; each click handler later fetches
			// it with GetComponent, and their null checks only skip the highlight.
			var buttonColorController = gameObject.AddComponent<ButtonColorController>();
			if (buttonColorController != null)
			{
				var buttonList = new List<string>()
				{
					"Button_Top" ,
					"Button_Bring_Up" ,
					"Button_List" ,
					"Button_Log" ,
				};
				// "Button_Top" is passed as the starting selection, matching the Top button being
				// disabled below as the tab already shown.
				buttonColorController.SetButtonList("Button_Top", buttonList);
			}

			EventDelegate.Add(TopButton.onClick, OnTopClick);
			EventDelegate.Add(TrainingButton.onClick, OnTrainingClick);
			EventDelegate.Add(CandidateButton.onClick, OnCandidateClick);
			EventDelegate.Add(RecordButton.onClick, OnRecordClick);
			EventDelegate.Add(GoToMainButton.onClick, OnGoToMainClick);

			// Start opens on the top tab: its button stays disabled while the other tabs and the
			// exit button accept clicks.
			TopButton.isEnabled = false;
			TrainingButton.isEnabled = true;
			CandidateButton.isEnabled = true;
			RecordButton.isEnabled = true;
			GoToMainButton.isEnabled = true;

			Basic.AllowInput = true;
		}

		/// <summary>
		/// タブの情報を表示します.
		/// </summary>
		private IEnumerator PlayTagTween(GameObject obj, System.Action onAction = null)
		{
			yield return StartCoroutine(CoActionTween(obj));
			if (onAction != null)
			{
				onAction();
			}
		}

		/// <summary>
		/// トップボタンを押下したとき.
		/// </summary>
		private void OnTopClick()
		{
			var buttonColorController = gameObject.GetComponent<ButtonColorController>();
			if (buttonColorController != null)
			{
				buttonColorController.SetEnable((int)PanelType.Top);
			}

			// All five buttons are locked before the tween starts, so no other tab switch or close
			// can begin while it plays; the callback passed below reopens them.
			TopButton.isEnabled = false;
			TrainingButton.isEnabled = false;
			CandidateButton.isEnabled = false;
			RecordButton.isEnabled = false;
			GoToMainButton.isEnabled = false;
			// Runs after CoActionTween finishes on the button object; it re-enables every button
			// except Top, which stays off while its tab is the current one.
			StartCoroutine(PlayTagTween(TopButton.gameObject, () =>
			{
				TopButton.isEnabled = false;
				TrainingButton.isEnabled = true;
				CandidateButton.isEnabled = true;
				RecordButton.isEnabled = true;
				GoToMainButton.isEnabled = true;
			}));

			// isPlaySe is false only during SetActivePanel, so a tab opened by code skips the
			// click sound but still plays the tab's own sound on the next line.
			if (isPlaySe)
			{
				SeHandler.Instance.Play(SystemSeID.Click);
			}
			// The top tab plays DialogOpen, while the other three tabs play WindowSlideIn.
			SeHandler.Instance.Play(SystemSeID.DialogOpen);

			// Points the top bar's help button at this tab's help page; if no TopBarSceneWorker is
			// found, the help target is left unchanged.
			TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (worker != null)
			{
				worker.HelpButton.SetSceneId(UnifiedUrl.Id.OriginalTop);
			}
		}

		/// <summary>
		/// トレーニングボタンを押下したとき.
		/// </summary>
		private void OnTrainingClick()
		{
			var buttonColorController = gameObject.GetComponent<ButtonColorController>();
			if (buttonColorController != null)
			{
				buttonColorController.SetEnable((int)PanelType.Training);
			}

			TopButton.isEnabled = false;
			TrainingButton.isEnabled = false;
			CandidateButton.isEnabled = false;
			RecordButton.isEnabled = false;
			GoToMainButton.isEnabled = false;
			StartCoroutine(PlayTagTween(TrainingButton.gameObject, () =>
			{
				TopButton.isEnabled = true;
				TrainingButton.isEnabled = false;
				CandidateButton.isEnabled = true;
				RecordButton.isEnabled = true;
				GoToMainButton.isEnabled = true;
			}));
			// Visiting a tab hides its update badge; SetParameter is the only other place the
			// badges change.
			TrainingUpdateIcon.SetActive(false);

			if (isPlaySe)
			{
				SeHandler.Instance.Play(SystemSeID.Click);
			}
			SeHandler.Instance.Play(SystemSeID.WindowSlideIn);

			TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (worker != null)
			{
				worker.HelpButton.SetSceneId(UnifiedUrl.Id.OriginalTraining);
			}
		}

		/// <summary>
		/// 候補ボタンを押下したとき.
		/// </summary>
		private void OnCandidateClick()
		{
			var buttonColorController = gameObject.GetComponent<ButtonColorController>();
			if (buttonColorController != null)
			{
				buttonColorController.SetEnable((int)PanelType.Cadidate);
			}

			TopButton.isEnabled = false;
			TrainingButton.isEnabled = false;
			CandidateButton.isEnabled = false;
			RecordButton.isEnabled = false;
			GoToMainButton.isEnabled = false;
			// The list is scrolled back to its start each time the tab is opened, before its tween
			// begins.
			CandidateScrollView.ResetPosition();
			StartCoroutine(PlayTagTween(CandidateButton.gameObject, () =>
			{
				TopButton.isEnabled = true;
				TrainingButton.isEnabled = true;
				CandidateButton.isEnabled = false;
				RecordButton.isEnabled = true;
				GoToMainButton.isEnabled = true;
			}));
			CandidateUpdateIcon.SetActive(false);

			if (isPlaySe)
			{
				SeHandler.Instance.Play(SystemSeID.Click);
			}
			SeHandler.Instance.Play(SystemSeID.WindowSlideIn);

			TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (worker != null)
			{
				worker.HelpButton.SetSceneId(UnifiedUrl.Id.OriginalCandidate);
			}
		}

		/// <summary>
		/// 記録ボタンを押下したとき.
		/// </summary>
		private void OnRecordClick()
		{
			var buttonColorController = gameObject.GetComponent<ButtonColorController>();
			if (buttonColorController != null)
			{
				buttonColorController.SetEnable((int)PanelType.Record);
			}

			TopButton.isEnabled = false;
			TrainingButton.isEnabled = false;
			CandidateButton.isEnabled = false;
			RecordButton.isEnabled = false;
			GoToMainButton.isEnabled = false;
			RecordScrollView.ResetPosition();
			StartCoroutine(PlayTagTween(RecordButton.gameObject, () =>
			{
				TopButton.isEnabled = true;
				TrainingButton.isEnabled = true;
				CandidateButton.isEnabled = true;
				RecordButton.isEnabled = false;
				GoToMainButton.isEnabled = true;
			}));
			RecordUpdateIcon.SetActive(false);

			if (isPlaySe)
			{
				SeHandler.Instance.Play(SystemSeID.Click);
			}
			SeHandler.Instance.Play(SystemSeID.WindowSlideIn);

			TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (worker != null)
			{
				worker.HelpButton.SetSceneId(UnifiedUrl.Id.OriginalRecord);
			}
		}

		/// <summary>
		/// マイページへボタンを押下したとき.
		/// </summary>
		private void OnGoToMainClick()
		{
			// Plays the cancel sound, then hands off to UIElement.Close; no tween or button
			// locking happens here.
			SeHandler.Instance.Play(SystemSeID.Cancel);
			Close();
		}

		/// <summary>
		/// パラメータを設定します.
		/// </summary>
		public void SetParameter(OriginalPlayerInfomation info)
		{
			// Each flag directly shows or hides one badge; the top tab has no badge.
			TrainingUpdateIcon.SetActive(info.bTrainingUpdate);
			CandidateUpdateIcon.SetActive(info.bCandidateUpdate);
			RecordUpdateIcon.SetActive(info.bRecoardUpdate);
		}

		/// <summary>
		/// <para> 指定したパネルを表示  </para> 　
		/// <para> ※SetParameterの後で実行すること </para>
		/// </summary>
		/// <param name="panelIndex"> パネルのインデックス </param>
		public void SetActivePanel(OriginalSidePanel.PanelType panelIndex)
		{
			// Suppresses the click sound for the handler called below. Because the handlers also
			// hide the chosen tab's badge, calling SetParameter afterwards would show it again,
			// hence the required order.
			isPlaySe = false;

			switch (panelIndex)
			{
				case PanelType.Top:
					OnTopClick();
					break;

				case PanelType.Training:
					OnTrainingClick();
					break;

				case PanelType.Cadidate:
					OnCandidateClick();
					break;

				case PanelType.Record:
					OnRecordClick();
					break;

				// An unknown value switches no tab and only restores the sound flag.
				default:
					break;
			}

			isPlaySe = true;
		}

		#endregion
	}
}
