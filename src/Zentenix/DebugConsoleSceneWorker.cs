/*
 * Runs a debug console scene. Awake attaches a UIPlayTween aimed at ConsolePanel, and Start waits
 * for asset loading, plays the open tween group, clears the FreeSpace table and sets isStarted.
 * Finish plays the close tween group, and OnCloseAnimationFinish ends the scene. The Add* helpers
 * clone the prefab templates in Parts as children of FreeSpace. The click handlers flip or cycle
 * values on the shared DebugSetting singleton and rewrite their own button's label to match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class DebugConsoleSceneWorker : SceneWorker
	{
		/// <summary>
		/// Tween group numbers passed to CoAnimationPlay; the open and close animations on
		/// ConsolePanel are told apart only by these values.
		/// </summary>
		private const int TweenGroupOpen = 3;
		private const int TweenGroupClose = 4;

		/// <summary>
		/// Prefab templates; AddButton, AddLabel, AddSpace and AddInput clone one of these under
		/// FreeSpace for each added row.
		/// </summary>
		[System.Serializable]
		public class PartsGroup
		{
			public GameObject Button;
			public GameObject Label;
			public GameObject Space;
			public GameObject Input;
		}

		// 編集可能フィールド
		public PartsGroup Parts;
		public UIPanel ConsolePanel;
		public UITable FreeSpace;
		public UIToggle LogCutToggle;
		public UIToggle CommunicationElapsedToggle;
		public UIToggle EventIgnore;
		public UIToggle EventNotConsume;
		public UIToggle Skip;
		public UIToggle BlurToggle;
		public UIToggle GUIConsoleToggle;
		public UIToggle Profiler;
		public UIToggle StopWatch;
		public UIToggle ChangeAssetBundleDomain;
		public UIInput InputAssetBundleDomain;
		public UIToggle ChangeConnectDomain;
		public UIInput InputChangeConnectDomain;
		public UIToggle OverwriteResponseJson;
		public UIToggle HomeTownSceneChangeActiveCamera;
		public UIToggle HomeTownSceneChangeActiveRoot;

		private UIPlayTween	playTween;
		/// <summary>
		/// Set only at the end of Start; OnChange ignores every toggle event until then.
		/// </summary>
		private bool		isStarted;

		private UIButton	looksTypeButton;
		/// <summary>
		/// Kept in 0..3: 0 turns the looks override off, and 1, 2 and 3 select LooksType None,
		/// UnCertifiedImage and DummyImage in UpdateLooksType.
		/// </summary>
		private int			looksTypeCount;

		private UIButton useDummyItemImageButton;

		private UIButton teamOrganizedLogButton;

		private UIButton secretarySelectButton;

		private static Dictionary<string, int> dim = null;
		private static Dictionary<string, int> din = null;

		public override void Awake()
		{
			base.Awake();

			// The tween component is created at runtime. EnableThenPlay activates a disabled panel
			// before animating, and resetOnPlay restarts the tweens from their start on each play,
			// so open and close can both run on the same target.
			playTween				= gameObject.AddComponent<UIPlayTween>();
			playTween.tweenTarget	= ConsolePanel.gameObject;
			playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
			playTween.includeChildren	= true;
			playTween.resetOnPlay		= true;
		}

		/// <summary>
		/// Runs as a coroutine so the console opens only after WaitForLoadAsset completes.
		/// </summary>
		IEnumerator Start()
		{
			// 一時停止
			yield return WaitForLoadAsset();

			// 開く
			StartCoroutine(playTween.CoAnimationPlay(ConsolePanel.gameObject, TweenGroupOpen, null));

			// StartCoroutine runs the tween up to its first yield and returns, so the table is
			// filled while the open animation plays.
			SetupFreeSpace();

			isStarted = true;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		public void OnClickButton()
		{
			// Dispatch is by the sender GameObject's name, so renaming a button in the scene stops
			// its case from matching.
			switch(UIButton.current.name)
			{
			case "Button_Close":
				break;
			}
		}

		public void OnChange()
		{
			if ( ! isStarted ) { return; }

			// Also matched by GameObject name, with the NGUI current toggle as sender.
			switch(UIToggle.current.name)
			{
			case "Toggle_LogCut":
				break;
			case "Toggle_CommunicationElapsed":
				break;
			case "Toggle_EventIgnore":
				break;
			case "Toggle_EventNotConsume":
				break;
			case "Toggle_Skip":
				break;
			case "Toggle_Blur":
				break;
			case "Toggle_GUIConsole":
				break;
			case "Toggle_Profiler":
				break;
			case "Toggle_StopWatch":
				break;
			case "Toggle_ChangeAssetBundleDomain":
				break;
			case "Toggle_ChangeConnectDomain":
				break;
			case "Toggle_OverwriteResponseJson":
				break;
			case "Toggle_HomeTownSceneChangeActiveCamera":
				break;
			case "Toggle_HomeTownSceneChangeActiveRoot":
				break;
			}
		}

		public void Finish()
		{
			// This only starts the close animation; the scene is ended in OnCloseAnimationFinish,
			// not here.
			StartCoroutine(playTween.CoAnimationPlay(ConsolePanel.gameObject, TweenGroupClose, null));
		}

		public void OnCloseAnimationFinish()
		{
			TerminateScene();
		}

		private void SetupFreeSpace()
		{
			// Old children are destroyed first so Reposition lays out only the entries that are
			// current.
			CleanSpace();

			//----------------------------------------
			// FreeSpace 更新
			//----------------------------------------
			FreeSpace.Reposition();
		}

		/// <summary>
		/// Clones the button template and adds callback to onClick. The text goes to the first
		/// UILabel found in its children. A UIDragScrollView is added when missing, so a drag that
		/// starts on the button still scrolls the list.
		/// </summary>
		private UIButton AddButton(string text, EventDelegate.Callback callback)
		{
			GameObject go = NGUITools.AddChild( FreeSpace.gameObject, Parts.Button.gameObject );
			UIButton button = go.GetComponent<UIButton>();
			EventDelegate.Add(button.onClick, callback);
			UILabel label = go.GetComponentInChildren<UILabel>();
			label.text = text;

			// ドラッグスクロールビューコンポーネントを付与してスクロールを可能にする
			if (go.GetComponent<UIDragScrollView>() == null)
			{
				go.AddComponent<UIDragScrollView>();
			}

			return button;
		}

		private void AddLabel(string text)
		{
			// The text goes to the first UILabel in the clone's children, not necessarily one on
			// the root object.
			GameObject go = NGUITools.AddChild( FreeSpace.gameObject, Parts.Label.gameObject );
			UILabel label = go.GetComponentInChildren<UILabel>();
			label.text = text;
		}

		private void AddSpace()
		{
			NGUITools.AddChild( FreeSpace.gameObject, Parts.Space.gameObject );
		}

		private void CleanSpace()
		{
			UnityExtention.DestroyChildren(FreeSpace.gameObject);
		}

		private UIInput AddInput(string text, EventDelegate.Callback callback)
		{
			GameObject go = NGUITools.AddChild( FreeSpace.gameObject, Parts.Input.gameObject );
			UIInput input = go.GetComponent<UIInput>();
			// The text is set as defaultText, the text shown while the input is empty, and
			// callback runs on every onChange.
			input.defaultText = text;
			EventDelegate.Add(input.onChange, callback);

			return input;
		}

		/// <summary>
		/// Waits one frame before each step: release inactive draw calls, unload unused assets,
		/// then collect every loaded Texture2D, including inactive ones.
		/// </summary>
		IEnumerator CoWriteConsoleTextureName()
		{
			yield return null;
			UIDrawCall.ReleaseInactive();
			yield return null;
			Resources.UnloadUnusedAssets();
			yield return null;
			Texture2D[] textures = Resources.FindObjectsOfTypeAll<Texture2D>();
			foreach (Texture2D tex in textures)
			{

			}
		}

		/// <summary>
		/// Waits one frame before and one frame after UnloadUnusedAssets.
		/// </summary>
		IEnumerator CoUnloadUnusedAssets()
		{
			yield return null;
			Resources.UnloadUnusedAssets();
			yield return null;
		}

		private void OnClickLooksType()
		{
			// Acts only when the clicked button is looksTypeButton. The count cycles 0→1→2→3→0,
			// and the count 4 wraps back to 0.
			if (UIButton.current == looksTypeButton)
			{
				looksTypeCount++;
				if (looksTypeCount > 3)
				{
					looksTypeCount = 0;
				}
				UpdateLooksType();
			}
		}

		/// <summary>
		/// Rebuilds the counter from the current DebugSetting. If the override is off, or LooksType
		/// is none of the three listed values, the counter stays 0.
		/// </summary>
		private void SetDefaultLooksType()
		{
			looksTypeCount = 0;

			if (MonoBehaviourSingleton<DebugSetting>.Instance.OverwriteLooksType)
			{
				switch(MonoBehaviourSingleton<DebugSetting>.Instance.LooksType)
				{
				case Define.Player.LooksType.None:
					looksTypeCount = 1;
					break;
				case Define.Player.LooksType.UnCertifiedImage:
					looksTypeCount = 2;
					break;
				case Define.Player.LooksType.DummyImage:
					looksTypeCount = 3;
					break;
				default:
					break;
				}
			}
		}

		private void UpdateLooksType()
		{
			// Writes the chosen state into DebugSetting and labels the button. Any count outside
			// 1..3 turns the override off and resets LooksType to None.
			switch (looksTypeCount)
			{
			case 1:
				MonoBehaviourSingleton<DebugSetting>.Instance.OverwriteLooksType = true;
				MonoBehaviourSingleton<DebugSetting>.Instance.LooksType = Define.Player.LooksType.None;
				looksTypeButton.GetComponentInChildren<UILabel>().text = "見た目フラグ上書き 変更なし";
				break;
			case 2:
				MonoBehaviourSingleton<DebugSetting>.Instance.OverwriteLooksType = true;
				MonoBehaviourSingleton<DebugSetting>.Instance.LooksType = Define.Player.LooksType.UnCertifiedImage;
				looksTypeButton.GetComponentInChildren<UILabel>().text = "見た目フラグ上書き 画像非表示";
				break;
			case 3:
				MonoBehaviourSingleton<DebugSetting>.Instance.OverwriteLooksType = true;
				MonoBehaviourSingleton<DebugSetting>.Instance.LooksType = Define.Player.LooksType.DummyImage;
				looksTypeButton.GetComponentInChildren<UILabel>().text = "見た目フラグ上書き ダミーデータ";
				break;
			default:
				MonoBehaviourSingleton<DebugSetting>.Instance.OverwriteLooksType = false;
				MonoBehaviourSingleton<DebugSetting>.Instance.LooksType = Define.Player.LooksType.None;
				looksTypeButton.GetComponentInChildren<UILabel>().text = "見た目フラグ上書き 無効";
				break;
			}
		}

		private void OnClickDummyItemImage()
		{
			var debugSetting = MonoBehaviourSingleton<DebugSetting>.Instance;

			// Flips the flag first; the label then shows the new value.
			debugSetting.UseDummyItemImage = !debugSetting.UseDummyItemImage;

			if (debugSetting.UseDummyItemImage)
			{
				useDummyItemImageButton.GetComponentInChildren<UILabel>().text = "ダミーアイテム画像 ON";
			}
			else
			{
				useDummyItemImageButton.GetComponentInChildren<UILabel>().text = "ダミーアイテム画像 OFF";
			}
		}

		private void OnClickTeamOrganizedLog()
		{
			var debugSetting = MonoBehaviourSingleton<DebugSetting>.Instance;

			debugSetting.TeamOrganizedLogEnabled = !debugSetting.TeamOrganizedLogEnabled;

			if (debugSetting.TeamOrganizedLogEnabled)
			{
				teamOrganizedLogButton.GetComponentInChildren<UILabel>().text = "編成ログ保存 ON";
			}
			else
			{
				teamOrganizedLogButton.GetComponentInChildren<UILabel>().text = "編成ログ保存 OFF";
			}
		}

		private void OnClickSecretarySelectImage()
		{
			var debugManager = MonoBehaviourSingleton<DebugSetting>.Instance;

			debugManager.SecretaryImageIndex++;

			// Cycles the index 0..5. For example, 5 becomes 6, which wraps to 0 and turns the
			// debug image off; 0 becomes 1 and turns it on.
			debugManager.SecretaryImageIndex = debugManager.SecretaryImageIndex > 5
				? 0
				: debugManager.SecretaryImageIndex;

			debugManager.SecretaryImageDebugEnabled = debugManager.SecretaryImageIndex != 0;

			secretarySelectButton.GetComponentInChildren<UILabel>().text = GetSecretarySelectButtonText();
		}

		private string GetSecretarySelectButtonText()
		{
			// The label follows the enabled flag, so index 0 always shows OFF.
			return MonoBehaviourSingleton<DebugSetting>.Instance.SecretaryImageDebugEnabled
				? string.Format("秘書選択 No.{0}", MonoBehaviourSingleton<DebugSetting>.Instance.SecretaryImageIndex)
				: "秘書選択 OFF";
		}
	}
}
