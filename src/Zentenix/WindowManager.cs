/*
 * Coordinates the NGUI window layers: windows register on a stack whose index 0 is the topmost,
 * and each change to the stack re-sorts every window's layer and panel depths and turns a
 * background effect on or off. The effect is a tweened blur on the UI camera on desktop, or a
 * fading darken panel on mobile; while it is on, the UICamera input on CameraUi is disabled.
 * Objects and the top bar can also be moved to the UITop layer so they stay out of the effect, and
 * the top bar keeps a stack of depths that change and undo calls push and pop. Typed input guards
 * and a fade-and-tips coroutine for long waits use the same singleton.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;
using System.Linq;
using Zentenix;
using Zentenix.ProtocolService.Param;
using Ionic;
using Zentenix.ProtocolService;

namespace Zentenix
{
public static class BannerInfoExtension
{
    /// <summary>
    /// Field-by-field equality over url, both transitions, path and the start and end times; any
    /// other field of BannerInfo is ignored.
    /// </summary>
    public static bool isEqual(this BannerInfo _banner, BannerInfo banner)
    {
        return (_banner.url               == banner.url) &&
               (_banner.transition1       == banner.transition1) &&
               (_banner.transition2       == banner.transition2) &&
               (_banner.path              == banner.path) &&
               (_banner.startTime         == banner.startTime) &&
               (_banner.endTime           == banner.endTime);
    }
}

//=========================================================================================
//! ブラーがかかるのはベース部分のみ、ｔｏｐバー、ゲージなどは別レイヤーの管理する
public class WindowManager : MonoBehaviourSingleton<WindowManager>
{
	public const string HomeTownLayerName = "NGUI : Town";
	public const string UILayerName = "NGUI : UI";
	public const string UITopLayerName = "NGUI : UITop";

	/// <summary>
	/// Numeric layer indices kept alongside the layer names; the Layer enum below repeats the same
	/// three values.
	/// </summary>
	public const int HomeTownLayer = 8;
	public const int UILayer       = 9;
	public const int UITopLayer    = 10;

	/// <summary>
	/// Depth span given to each stack slot; with three windows the applied offsets are 0, 100 and
	/// 200.
	/// </summary>
	private const int DepthFactor  = 100;

	public enum Layer
	{
		HomeTown = 8,
		UI = 9,
		UITop = 10,
	}

	/// <summary>
	/// Count is not a guard type; it sizes the guard object and counter arrays.
	/// </summary>
	public enum InputGuardType
	{
		Default,
		Scene,
		UIButton,
		Count,
	}

	public UnityEngine.Camera CameraUi;
	public UnityEngine.Camera CameraUiTop;
	public UIRoot Root;

	public GameObject DarkenPrefab;
	public GameObject InputGuardPrefab;

	private BlurOptimized uiBlur;
	private UICamera uiLayerUICamera;
	
	private List<GameObject> excludeList;
	private GameObject topBar;
	private int topBarDepthOriginal;

	/// <summary>
	/// Set by ForceBlur; while true, emptying the window stack leaves the effect on.
	/// </summary>
	private bool isForceBlur = false;
	/// <summary>
	/// True while a blur fade-out tween runs, so an enable during that time restarts the fade-in
	/// instead of keeping the half-faded value.
	/// </summary>
	private bool isBlurFinishAnimation = false;

	private bool isDarken;
	private GameObject Darken;

	/// <summary>
	/// Depths saved by changeTopBarDepth, restored in reverse order by undoTopBarDepth.
	/// </summary>
	private Stack<int> DepthStack;
	
	public float BlurIterations = 2.5f;
	public float BlurDuration = 0.3f;
	
	public float DarkenAlpha = 0.7f;
	public float DarkenDuration = 0.3f;
	
	public List<UILayeredWindow> windowStack = new List<UILayeredWindow>();

	/// <summary>
	/// When false, the toggle methods only switch the UI camera input and apply no visual effect.
	/// </summary>
	private bool enableBlur = true;

	/// <summary>
	/// Guard objects are created lazily, one per type.
	/// </summary>
	private GameObject[] inputGuardObject = new GameObject[(int)InputGuardType.Count];
	private int[] inputGuardCount = new int[(int)InputGuardType.Count];

	public static bool DebugLog = false;
	
	/// <summary>
	/// Bridges the tween to the blur component: the PropertyReference in ToggleBlur writes the
	/// animated value here.
	/// </summary>
	public float BlurValue
	{
		get
		{
            return uiBlur.blurSize;
		}
		set
		{
            uiBlur.blurSize = value;
		}
	}

	public override void Awake()
	{
		base.Awake();

		excludeList = new List<GameObject>();

        uiBlur = CameraUi.gameObject.GetComponent<BlurOptimized>();
		uiLayerUICamera = CameraUi.gameObject.GetComponent<UICamera>();

		DepthStack = new Stack<int>();
		
		// Both the manager and the UI root survive scene loads, so windows and guards under Root
		// persist too.
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(Root.gameObject);
	}
	//Unity Method. -------------------------------------------------------
	IEnumerator Start()
	{
		// Blur settings are applied only after PrefsManager reports it has started.
		while (!PrefsManager.Instance.IsStarted)
		{
			yield return null;
		}
		updateBlurSetting();
	}

	public void OnDestroy()
	{
		DepthStack = new Stack<int>();
	}
	//Methods. -------------------------------------------------------

	//! 取り合えず全てのオブジェクトは対象から除外する、後で親オブジェクトを取得して、設定値にしたがって
	//! ２重ブラー状態が起きないようにする。
	public static void ManageGameObject(GameObject go)
	{
		if (IsExist)
		{
			Instance.manageGameObject(go);
		}
	}
	
	/// <summary>
	/// Moves the object and all its children to UITop so the effect on the UI layer does not apply
	/// to it; repeated calls add it to the exclude list once.
	/// </summary>
	private void manageGameObject(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		if (DebugLog)
		{
		}
		if (!excludeList.Contains(go))
		{
			excludeList.Add(go);
		}
		// UITopのレイヤー設定にし、重さ処理から外す
		int uiTopMask = LayerMask.NameToLayer(UITopLayerName);
		if (go.layer != uiTopMask)
		{
			ChangeLayersRecursively(go.transform, uiTopMask);
		}
	}

	//! リストから消して、問題ない状態に
	public static void UnmanageGameObject(GameObject go)
	{
		if (IsExist)
		{
			Instance.unmanageGameObject(go);
		}
	}
	
	/// <summary>
	/// Returns the object to the UI layer whatever layer it had before it was managed.
	/// </summary>
	private void unmanageGameObject(GameObject go)
	{
		if (DebugLog)
		{
		}
		if (go != null)
		{
			// UILayerのレイヤー設定に戻す
			int mask = LayerMask.NameToLayer(UILayerName);
			if (go.layer != mask)
			{
				ChangeLayersRecursively(go.transform, mask);
			}
		}
		if (excludeList.Contains(go))
		{
			excludeList.Remove(go);
		}
	}


	//! ↓ TopBar 
	public static void ManageTopBar(GameObject go)
	{
		if (IsExist)
		{
			Instance.manageTopBar(go);
		}
	}

	/// <summary>
	/// Records the panel depth at registration; undo and unmanage fall back to this value.
	/// </summary>
	private void manageTopBar(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		if (DebugLog)
		{
		}
		topBar = go;
		UIPanel panel = topBar.GetComponent<UIPanel>();
		if (panel)
		{
			topBarDepthOriginal = panel.depth;
		}
		// UITopのレイヤー設定にし、重さ処理から外す
		int uiTopMask = LayerMask.NameToLayer(UITopLayerName);
		if (go.layer != uiTopMask)
		{
			ChangeLayersRecursively(go.transform, uiTopMask);
		}
	}

	public static void UnmanageTopBar()
	{
		if (IsExist)
		{
			Instance.unmanageTopBar();
		}
	}
	
	/// <summary>
	/// Restores the layer and the recorded original depth, then forgets the bar, so later depth
	/// calls do nothing until a bar is managed again.
	/// </summary>
	private void unmanageTopBar()
	{
		if (DebugLog)
		{
		}
		GameObject go = topBar;
		if (go != null)
		{
			// UILayerのレイヤー設定に戻す
			int mask = LayerMask.NameToLayer(UILayerName);
			if (go.layer != mask)
			{
				ChangeLayersRecursively(go.transform, mask);
			}
		}
		if (topBar != null)
		{
			UIPanel panel = topBar.GetComponent<UIPanel>();
			if (panel)
			{
				panel.depth = topBarDepthOriginal;
			}
		}
		topBar = null;
	}
	//! ↑ TopBar 
	public static void ChangeTopBarPosition(Vector3 pos)
	{
		if (!IsExist)
		{
			return;
		}
		Instance.changeTopBarPosition(pos);
	}	

	/// <summary>
	/// The offset is multiplied by the bar's local scale, so (0, 10000) on a bar of scale 0.5 gives
	/// a local position of (0, 5000).
	/// </summary>
	private void changeTopBarPosition(Vector3 pos)
	{
		if (DebugLog)
		{
		}
		if(topBar){
			Vector3 scale = topBar.transform.localScale;
			topBar.transform.localPosition = new Vector3(scale.x * pos.x, scale.y * pos.y, scale.z * pos.z);
		}
	}	
	//! ↑ TopBar 
	public static int GetTopBarDepth()
	{
		return IsExist ? Instance.getTopBarDepth() : 0;
	}

	private int getTopBarDepth()
	{
		if (topBar)
		{
			UIPanel panel = topBar.GetComponent<UIPanel>();
			if (panel)
			{
				return panel.depth;
			}
		}
		return topBarDepthOriginal;
	}

	public static void ChangeTopBarDepth(int depth = Define.TopBarDepth.In, bool force = false)
	{
		if (IsExist)
		{
			Instance.StartCoroutine(Instance.changeTopBarDepth(depth, force));
		}
	}
	
	/// <summary>
	/// With force set, the coroutine waits frame by frame until a top bar is managed; without it, a
	/// missing bar means nothing is pushed.
	/// </summary>
	private IEnumerator changeTopBarDepth(int depth, bool force)
	{
		if (DebugLog)
		{
		}
		while (topBar == null && force)
		{
			yield return null;
		}
		if (topBar)
		{
			UIPanel topBarBanel = topBar.GetComponent<UIPanel>();
			if (topBarBanel)
			{
				// The previous depth is pushed before overwriting, so each change should be paired
				// with one UndoTopBarDepth.
				DepthStack.Push(topBarBanel.depth);
				topBarBanel.depth = depth;
			}
		}
	}

	public static void UndoTopBarDepth()
	{
		if (IsExist)
		{
			Instance.undoTopBarDepth();
		}
	}
	
	private void undoTopBarDepth()
	{
		if (DebugLog)
		{
		}
		if (!topBar)
		{
			return;
		}
		UIPanel topBarBanel = topBar.GetComponent<UIPanel>();
		if (topBarBanel)
		{
			// An empty stack restores the depth recorded when the bar was managed.
			int depth = (DepthStack.Count > 0) ? DepthStack.Pop() : topBarDepthOriginal;
			topBarBanel.depth = depth;
		}
	}
	
	//! スタックに追加
	public static void AddLayeredWindow(UILayeredWindow window)
	{
		if (IsExist)
		{
			Instance.addLayeredWindow(window);
		}
	}
	
	private void addLayeredWindow(UILayeredWindow window)
	{
		if (window == null || window.Panel == null)
		{
			return;
		}
		if (DebugLog)
		{
		}
		// The newest window goes to index 0, which the effect checks treat as the top.
		windowStack.Insert(0, window);
		if (window.IsBlur)
		{
			ToggleWindowEffect(true);
		}
		else
		{
            ToggleWindowEffect(false);
			// A non-blurring window still disables UI-layer input beneath it.
			uiLayerUICamera.enabled = false;
		}
		UpdateStack();
	}
	
	public static void RemoveLayeredWindow(UILayeredWindow window)
	{
		if (IsExist)
		{
			Instance.removeLayeredWindow(window);
		}
	}
	
	private void removeLayeredWindow(UILayeredWindow window)
	{
		if (window == null || window.Panel == null)
		{
			return;
		}
		if (DebugLog)
		{
		}
		windowStack.Remove(window);
		// Decides from the new top window: nothing left and no forced blur turns the effect off;
		// an empty stack under forced blur leaves it unchanged.
		if (!isForceBlur && windowStack.Count == 0)
		{
			ToggleWindowEffect(false);
		}
		else if (windowStack.Count > 0 && !windowStack[0].IsBlur)
		{
            ToggleWindowEffect(false);
            uiLayerUICamera.enabled = false;
		}
		else if (windowStack.Count > 0 && windowStack[0].IsBlur)
		{
            ToggleWindowEffect(true);
		}
		UpdateStack();
	}

	public static void ForceBlur(bool isEnalbe)
	{
		if (IsExist)
		{
			Instance.forceBlur(isEnalbe);
		}
	}
	
	private void forceBlur(bool isEnable)
	{
		if (DebugLog)
		{
		}
		isForceBlur = isEnable;
		
		if (isForceBlur)
		{
			ToggleWindowEffect(true);
		}
		else if (!isForceBlur && windowStack.Count == 0)
        {
            ToggleWindowEffect(false);
		}
	}
	
	/// <summary>
	/// Recomputes each window's layer and depth offset from its stack position.
	/// </summary>
	private void UpdateStack()
	{
		UILayeredWindow[] windows = windowStack.ToArray();
		int windowLength = windows.Length;
        int index;
        // index ends at the first window that is not TogetherTop, or at the length when all are;
        // that window and every one above it go to UITop.
        for (index = 0; index < windowLength; ++index)
        {
            if (!windows[index].TogetherTop)
            {
                break;
            }
        }

        for (int i = 0; i < windowLength; i++)
        {
            UILayeredWindow window = windows[i];

			// change layer
			string uiLayerName = i <= index ? UITopLayerName : UILayerName;
            int uiMask = LayerMask.NameToLayer(uiLayerName);
            if (window.gameObject.layer != uiMask)
            {
                if (DebugLog)
                {
                }
                ChangeLayersRecursivelyInLayeredWindow(window.transform, uiMask, windows);
            }

			// change depth
			int uiDepth;
			if (i <= index)
			{
				// Example with three windows where only the last is not TogetherTop: index is 2,
				// uiDepth is 1, 2 and 3, so offsets are 200, 100 and 0.
				uiDepth = i + (windowLength - index);
			}
			else
			{
				uiDepth = i;
			}
			int depthOrigin = (windowLength - uiDepth) * DepthFactor;
			// Only the difference from the offset applied last time is added, so repeated updates
			// do not accumulate depth.
			int adjustment = depthOrigin - window.AdjustDepth;
			if (adjustment != 0)
			{
				AdjustDepthInLayeredWindow(window.Panel.gameObject, adjustment, windows);
			}
			window.AdjustDepth = depthOrigin;

			if (DebugLog)
			{
	            if (window.Panel.root == null)
	            {
	                continue;
	            }
			}
		}
	}
	
	public static void ChangeLayersRecursively(Transform trans, int layerNo)
	{
	    trans.gameObject.layer = layerNo;
	    
	    foreach (Transform child in trans)
	    {
	        ChangeLayersRecursively(child, layerNo);
	    }
	}
	
	/// <summary>
	/// Adds the adjustment to every panel under go whose nearest window panel upward is go's own,
	/// so panels that belong to other registered windows nested inside are left alone. Returns 1
	/// when go has a UIPanel, otherwise 0.
	/// </summary>
	public static int AdjustDepthInLayeredWindow(GameObject go, int adjustment, UILayeredWindow[] windows)
	{
		if (go != null)
        {
			UIPanel currentPanel = go.GetComponent<UIPanel>();
			if (currentPanel != null)
			{
				List<UIPanel> panels = new List<UIPanel>();
				foreach (UILayeredWindow window in windows)
				{
					if (window && window.Panel && window.Panel != currentPanel)
					{
						panels.Add(window.Panel);
					}
				}

				UIPanel[] childPanels = go.GetComponentsInChildren<UIPanel>(true);
				for (int i = 0; i < childPanels.Length; ++i)
				{
					UIPanel pnl = childPanels[i];
					UIPanel found = pnl;
					while (found)
					{
						if (found == currentPanel)
						{
							pnl.depth += adjustment;	// ここで補正
							break;
						}
						if (panels.Any(panel => panel == found))
						{
							// do nothing
							break;
						}
						// Walks up one panel at a time until it meets this window, another window,
						// or the root.
						found = NGUITools.FindInParents<UIPanel>(found.transform.parent);
					}
				}
				return 1;
			}
		}
		return 0;
	}
	
	public static void ChangeLayersRecursivelyInLayeredWindow(Transform trans, int layerNo, UILayeredWindow[] windows)
	{
		List<Transform> transforms = new List<Transform>();
		foreach (UILayeredWindow window in windows)
		{
			// The window being processed is left out of the stop list so the recursion does not
			// stop at its own root.
			if (window && window.Panel && window.Panel.transform != trans)
			{
				transforms.Add(window.Panel.transform);
			}
		}
		ChangeLayersRecursivelyInLayeredWindow(trans, layerNo, transforms);
	}

	public static void ChangeLayersRecursivelyInLayeredWindow(Transform trans, int layerNo, List<Transform> transforms)
	{
		// Stops at any other window's panel so a nested window keeps the layer set for its own
		// slot.
		if (transforms.Any(t => t == trans))
		{
			return;
		}

	    trans.gameObject.layer = layerNo;
	    
	    foreach (Transform child in trans)
	    {
	        ChangeLayersRecursivelyInLayeredWindow(child, layerNo, transforms);
	    }
	}
	
	//! ブラーエフェクトのオンオフ切り替え
	private void ToggleWindowEffect(bool isEnable)
	{
		// Mobile platforms get the darken overlay instead of the camera blur.
		if (ApplicationCore.isMobile)
		{
			ToggleDarken(isEnable);
		}
		else
		{
			ToggleBlur(isEnable);
		}
	}
	
	private void ToggleBlur(bool isEnable)
	{
		if (!uiBlur)
		{
			return;
		}

		if (!enableBlur)
		{
			uiLayerUICamera.enabled = !isEnable;
			return;
		}

		if (isEnable)
		{
			if (!uiBlur.enabled || isBlurFinishAnimation)
			{
				if (DebugLog)
				{
				}
				
				// The fade-in starts from zero and tweens to BlurIterations over BlurDuration.
				BlurValue = 0;
				TweenValue tween = TweenValue.Begin(gameObject, 0.0f, BlurIterations, BlurDuration);
				tween.reference = new PropertyReference(this, "BlurValue");

				// Clearing the finish callbacks keeps a callback that disables the blur, like the
				// one set in the fade-out branch, from running after the fade-in.
				tween.onFinished.Clear();

				isBlurFinishAnimation = false;
			}
			uiBlur.enabled = true;
			uiLayerUICamera.enabled = false;
		}
		else
		{
			if (uiBlur.enabled)
			{
				if (DebugLog)
				{
				}
				
				isBlurFinishAnimation = true;
				TweenValue tween = TweenValue.Begin(gameObject, BlurIterations, 0, BlurDuration);
				tween.reference = new PropertyReference(this, "BlurValue");

				// The blur component is disabled only once the fade-out completes, while UI input
				// is enabled at once.
				tween.SetOnFinished(() =>
                {
					isBlurFinishAnimation = false;
					uiBlur.enabled = false;
				});
			}
            uiLayerUICamera.enabled = true;
		}
	}
	
	private void ToggleDarken(bool isEnable)
	{
		if (!enableBlur)
		{
			uiLayerUICamera.enabled = !isEnable;
			return;
		}

		if (isEnable)
		{
			if (!isDarken)
			{
				if (DebugLog)
				{
				}
				
				if (Darken)
				{
					NGUITools.SetActive(Darken, true);
					// The darken object is moved under the root of the current top window each
					// time it turns on, or under Root when no window is open.
					Darken.transform.parent = (windowStack.Count > 0) ? windowStack[0].Panel.root.transform : Root.transform;	// reset parentt of current UILayeredWindow
				}
				else
				{
					// The overlay is created once, on the UITop layer, and reused afterwards.
					Darken = NGUITools.AddChild((windowStack.Count > 0) ? windowStack[0].Panel.root.gameObject : Root.gameObject, DarkenPrefab);
					ChangeLayersRecursively(Darken.transform, LayerMask.NameToLayer(UITopLayerName));
				}
				
				Darken.transform.localScale = Vector3.one;
				Darken.GetComponent<UIPanel>().alpha = 0.0f;
				TweenAlpha tween = TweenAlpha.Begin(Darken.gameObject, DarkenDuration, DarkenAlpha);
				tween.onFinished.Clear();
			}
			
			isDarken = true;
			uiLayerUICamera.enabled = false;
		}
		else
		{
			if (isDarken)
			{
				if (DebugLog)
				{
				}
				
				if (Darken)
				{
					// The fade-out starts from full DarkenAlpha and the object is deactivated when
					// it reaches zero.
					Darken.GetComponent<UIPanel>().alpha = DarkenAlpha;
					TweenAlpha alpha = TweenAlpha.Begin(Darken.gameObject, DarkenDuration, 0);
					alpha.SetOnFinished(() =>
                    {
						NGUITools.SetActive(Darken, false);
					});
				}
			}

			isDarken = false;
			uiLayerUICamera.enabled = true;
		}
	}
	
	
	public static void UpdateBlurSetting()
	{
		if (IsExist)
		{
			Instance.updateBlurSetting();
		}
	}
	
	private void updateBlurSetting()
	{
		updateBlurSetting(true);
	}
	
	/// <summary>
	/// Acts only on a change of state; a call with the current value does nothing.
	/// </summary>
	private void updateBlurSetting(bool current)
	{
		if (enableBlur && !current)		//from true to false
		{
			if (ApplicationCore.isMobile)
			{
				// ToggleDarken(false) re-enables the UI camera, so its earlier state is put back
				// afterward; enableBlur is cleared only after the fade so the darken actually
				// runs.
				bool uiLayerOldState = uiLayerUICamera.enabled;
				ToggleDarken(false);
				uiLayerUICamera.enabled = uiLayerOldState;
			}
			else
			{
				uiBlur.enabled = false;
			}
			enableBlur = false;
		}
		else if (!enableBlur && current)		//from false to true
		{
			enableBlur = true;
			
			// Re-enabling re-applies the effect only when the top window wants blur.
			if (windowStack.Count > 0 && windowStack[0].IsBlur)
			{
				if (ApplicationCore.isMobile)
				{
					ToggleDarken(true);
				}
				else
				{
					uiBlur.enabled = true;
				}
				uiLayerUICamera.enabled = false;
			}
		}
	}
	//============================================================================================================
	
	public static void SetActiveRootCamera(bool isActive)
	{
		if (IsExist)
		{
			Instance.setActiveRootCamera(isActive);
		}
	}
	
	private void setActiveRootCamera(bool isActive)
	{
		updateBlurSetting(isActive);
	}

	public static void InputGuard(bool isActive)
	{
		if (WindowManager.IsExist)
		{
			Instance.inputGuard(InputGuardType.Default, isActive);
		}
	}
	
	public static void InputGuard(InputGuardType type, bool isActive)
	{
		if (WindowManager.IsExist)
		{
			Instance.inputGuard(type, isActive);
		}
	}
	
	private void inputGuard(InputGuardType type, bool isActive)
	{
		if (!inputGuardObject[(int)type])
		{
			// The clone suffix is replaced with the type name, so each guard is identifiable by
			// name.
			GameObject obj = NGUITools.AddChild(Root.gameObject, InputGuardPrefab);
			obj.name = obj.name.Replace("(Clone)", type.ToString());
			inputGuardObject[(int)type] = obj;
		}

		if (type == InputGuardType.Default)
		{
			NGUITools.SetActive(inputGuardObject[(int)type].gameObject, isActive);
		}
		else
		{
			// Non-default guards are reference counted and the count never goes below zero: two
			// activations and one release leave the guard active.
			if (isActive)
			{
				inputGuardCount[(int)type]++;
			}
			else
			{
				if (inputGuardCount[(int)type] > 0)
				{
					inputGuardCount[(int)type]--;
				}
			}
			NGUITools.SetActive(inputGuardObject[(int)type].gameObject, inputGuardCount[(int)type] >= 1);	// InputGuardオブジェクト内にある子オブジェクトも含み
		}
	}

	//################################################################################
	// Window Coroutines
	//################################################################################
	public static IEnumerator CoActionWaitAtChips(IEnumerator waitAction, IEnumerator readyAction = null)
	{
		// 移動する前にTopBarを移動しておく
		ChangeTopBarPosition(new Vector3(0, 10000));

		// Each step waits for the previous one: fade out, show tips, run the wait action, pause
		// one second.
		yield return WindowManager.Instance.StartCoroutine(FadeManager.Instance.FadeOut(0.4f));

		ProgressHelper.BeginTips();

		yield return WindowManager.Instance.StartCoroutine(waitAction);

		yield return new WaitForSeconds(1.0f);

		ProgressHelper.EndTips();

		ChangeTopBarPosition(Vector3.zero);

		bool isReayAction = readyAction != null;

		// With a ready action, the fade-in and the action run together and this coroutine ends
		// without waiting for either.
		if( isReayAction ){
			WindowManager.Instance.StartCoroutine(FadeManager.Instance.FadeIn(0.4f));
			WindowManager.Instance.StartCoroutine(readyAction);
		}
		else{
			yield return WindowManager.Instance.StartCoroutine(FadeManager.Instance.FadeIn(0.4f));
		}
	}
}
}
