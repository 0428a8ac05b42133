using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using AnimationOrTween;
using System;
using System.IO;

namespace Zentenix
{
  /// <summary>
  /// extends classes
  /// </summary>
  public partial class UIElement : MonoBehaviourExtends
  {
    /// <summary>
    /// Types of the action.
    /// </summary>
    public enum ActionType
    {
      /// <summary>
      /// Values are explicit because the action is stored as a serialized enum on controllers.
      /// </summary>
      Open = 0,
      Close = 1,
      Play = 2,
      Detail = 3,
      Custom = 4,
    }
    /// <summary>
    /// State of the element.
    /// </summary>
    public enum ElementState
    {
      Idle,
      Opening,
      Opened,
      Closing,
      Playing,
      Detailing,
    }

    /// <summary>
    /// Type of the UI element.
    /// </summary>
    public enum ElementType
    {
      View,   // normal view
      Window, // is a window, so it's possible to popup several window on one view
    }

    /// <summary>
    /// Tween system, support the NGUI's internal function and some additional functions that NGUI have not...
    /// </summary>
    [System.Serializable]
    public class Tween
    {
      public int Group; // 0: default
      public GameObject TargetIfExternal;
      [HideInInspector]
      public bool IsInitialized;

      /// <summary>
      /// The direction of tween flow : Forwards, Reverse, or Auto.
      /// </summary>
      public AnimationOrTween.Direction Direction = AnimationOrTween.Direction.Forward;
      /// <summary>
      /// Is there a need to include child objects?
      /// </summary>
      public bool IncludeChildren = true;

      // setting the default value when "group item" changed
      public void InitializeAtFirst(MonoBehaviour parent)
      {
        // Runs once per tween, because IsInitialized is a public serialized field and stays true.
        // For group 0 the first validation forces Forward and IncludeChildren. Other groups keep
        // their inspector values.
        if (!IsInitialized)
        {
          if (Group == 0)
          {
            Direction = AnimationOrTween.Direction.Forward;
            IncludeChildren = true;
          }
          IsInitialized = true;
          // Marks the owning component dirty so the forced defaults are saved.
          NGUITools.SetDirty(parent);
        }
      }
    }

    /// <summary>
    /// Basic setting values
    /// </summary>
    [System.Serializable]
    public class BasicField
    {
      /// <summary>
      /// <see cref="ElementType"/>
      /// </summary>
      public ElementType Type;

      public List<Tween> OpenTweens;
      public List<Tween> CloseTweens;
      public List<Tween> PlayTweens;
      public List<Tween> DetailTweens;


      [HideInInspector]
      public UIElement parent;

      /// <summary>
      /// Determine whether input is allowed.
      /// </summary>
      [SerializeField]
      protected bool _allowInput;

      /// <summary>
      /// Determine whether input is allowed.
      /// </summary>
      /// <value><c>true</c> if allow input; otherwise, <c>false</c>.</value>
      public bool AllowInput
      {
        get
        {
          return _allowInput;
        }
        set
        {
          // The parent hook runs before _allowInput is stored, so during the hook AllowInput still
          // reads the old value. parent must already be set, which Awake does before it first
          // assigns AllowInput.
          if (value)
            parent.OnAllowInput();
          else
            parent.OnDisallowInput();
          _allowInput = value;
        }
      }
    }

    /// <summary>
    /// Off screen x
    /// </summary>
    protected const int OffscreeenX = 3000;

    /// <summary>
    /// Basic setting values
    /// </summary>
    public BasicField Basic;

    /// <summary>
    /// When <see cref="ActionType.Open"/>
    /// </summary>
    public event UIHandler onOpen = (a, b) => { };
    /// <summary>
    /// After <see cref="ActionType.Open"/>
    /// </summary>
    public event UIHandler onOpenFinish = (a, b) => { };
    /// <summary>
    /// When <see cref="ActionType.Close"/>
    /// </summary>
    public event UIHandler onClose = (a, b) => { };
    /// <summary>
    /// After <see cref="ActionType.Close"/>
    /// </summary>
    public event UIHandler onCloseFinish = (a, b) => { };

    /// <summary>
    /// When <see cref="ActionType.Play"/>
    /// </summary>
    public event UIHandler onPlay = (a, b) => { };
    /// <summary>
    /// After <see cref="ActionType.Play"/>
    /// </summary>
    public event UIHandler onPlayFinished = (a, b) => { };
    /// <summary>
    /// When <see cref="ActionType.Detail"/>
    /// </summary>
    public event UIHandler onDetail = (a, b) => { };
    /// <summary>
    /// After <see cref="ActionType.Detail"/>
    /// </summary>
    public event UIHandler onDetailFinished = (a, b) => { };

    /// <summary>
    /// Ui handler
    /// </summary>
    /// <param name="element"></param>
    /// <param name="arg"></param>
    public delegate void UIHandler(UIElement element, object arg);

    /// <summary>
    /// Auto allow input when open or close.
    /// </summary>
    [HideInInspector]
    public bool AutoAllowInput = true;

    /// <summary>
    /// Reset the open tweens on awake.
    /// </summary>
    protected bool OpenResetWhenStart = true;
    /// <summary>
    /// Reset the play tweens on awake.
    /// </summary>
    protected bool PlayResetWhenStart = true;

    /// <summary>
    /// Gets the state.
    /// </summary>
    /// <value>The state.</value>
    public ElementState State { get; private set; }

    public object TagObj;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="UIElement"/> is offscreen.
    /// </summary>
    /// <value><c>true</c> if is offscreen; otherwise, <c>false</c>.</value>
    protected bool IsOffscreen;

    /// <summary>
    /// The disable collider list.
    /// for restore
    /// </summary>
    protected List<BoxCollider> disableColliderList = new List<BoxCollider>();

    /// <summary>
    /// All elements in this world.
    /// <see cref="FindElement{T}"/>
    /// <see cref="FindElements{T}"/>
    /// </summary>
    public static List<UIElement> All = new List<UIElement>();

    /// <summary>
    /// Determine whether input is allowed.
    /// </summary>
    /// <value><c>true</c> if allow input; otherwise, <c>false</c>.</value>
    public override bool AllowInput
    {
      get { return Basic.AllowInput; }
      set { Basic.AllowInput = value; }
    }

    protected virtual List<List<Tween>> ManagedTweenList
    {
      get
      {
        // Built once and cached, so it keeps the list objects that were in Basic on first access.
        // If one of Basic's lists is replaced afterwards, the new list is not validated.
        return TweensList ?? (TweensList = new List<List<Tween>>
        {
          Basic.OpenTweens,
          Basic.CloseTweens,
          Basic.PlayTweens,
          Basic.DetailTweens,
        });
      }
    }
    protected List<List<Tween>> TweensList;

    // ==== MonoBehaviour methodss ====
    public override void Awake()
    {
      base.Awake();

      if (Basic == null)
      {
        Basic = new BasicField()
        {
          OpenTweens = new List<Tween>(),
          CloseTweens = new List<Tween>(),
          DetailTweens = new List<Tween>(),
          PlayTweens = new List<Tween>(),
        };
      }
      // Must stay ahead of the AllowInput assignment below, because the setter calls back into
      // parent.
      Basic.parent = this;

      // Registered in Awake and removed in OnDestroy, so an element whose Awake has never run is
      // not in All.
      All.Add(this);

      if (OpenResetWhenStart)
      {
        if (!Basic.OpenTweens.IsNullOrEmpty())
          foreach (var tween in Basic.OpenTweens)
          {
            // A reverse-direction tween is parked at its end, so that playing it backwards later
            // starts from there. Only open and play tweens are reset; close and detail tweens keep
            // their current pose.
            if (tween.Direction != Direction.Reverse)
              (tween.TargetIfExternal != null ? tween.TargetIfExternal : gameObject).ResetToBeginning(tween.Group);
            else
              (tween.TargetIfExternal != null ? tween.TargetIfExternal : gameObject).ResetToEnding(tween.Group);
          }
      }

      if (PlayResetWhenStart)
      {
        if (!Basic.PlayTweens.IsNullOrEmpty())
          foreach (var tween in Basic.PlayTweens)
          {
            if (tween.Direction != Direction.Reverse)
              (tween.TargetIfExternal != null ? tween.TargetIfExternal : gameObject).ResetToBeginning(tween.Group);
            else
              (tween.TargetIfExternal != null ? tween.TargetIfExternal : gameObject).ResetToEnding(tween.Group);
          }
      }

      // Elements start with input blocked. CoOpen lifts the block only after the open tweens
      // finish.
      if (AutoAllowInput)
        AllowInput = false;
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    public virtual void OnDestroy()
    {
      All.Remove(this);
    }

    /// <summary>
    /// Raises the validate event.
    /// </summary>
    public virtual void OnValidate()
    {
      foreach (var tweenlist in ManagedTweenList)
        ValidateTweens(tweenlist);
    }

    /// <summary>
    /// validate Tweens list
    /// call Tween.InitializeAtFirst
    /// </summary>
    /// <param name="tweens"></param>
    protected void ValidateTweens(List<Tween> tweens)
    {
      if (tweens == null)
        return;
      foreach (var tween in tweens)
      {
        if (tween != null)
          tween.InitializeAtFirst(this);
      }
    }

    // ==== Action public methods ====
    /// <summary>
    /// Opens the specified o.
    /// </summary>
    /// <param name="o">The open object.</param>
    public Coroutine Open(object o = null)
    {
      return StartCoroutine(CoOpenProcess(o));
    }
    /// <summary>
    /// Close the specified o.
    /// </summary>
    /// <param name="o">close object.</param>
    public Coroutine Close(object o = null)
    {
      return StartCoroutine(CoCloseProcess(o));
    }

    /// <summary>
    /// Plays the specified o.
    /// </summary>
    /// <param name="o">play object.</param>
    public Coroutine Play(object o = null)
    {
      return StartCoroutine(CoPlayProcess(o));
    }
    /// <summary>
    /// Opens details.
    /// </summary>
    /// <param name="o">details object.</param>
    public Coroutine Detail(object o = null)
    {
      return StartCoroutine(CoDetailProcess(o));
    }

    /// <summary>
    /// Action the specified type, customAction and o.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="customAction">Custom action.</param>
    /// <param name="o">O.</param>
    public Coroutine Action(ActionType type, string customAction = null, object o = null)
    {
      switch (type)
      {
        case ActionType.Open:
          return Open(o);
        case ActionType.Close:
          return Close(o);
        case ActionType.Play:
          return Play(o);
        case ActionType.Detail:
          return Detail(o);
        case ActionType.Custom:
          return CustomAction(customAction, o);
        default:
          return null;
      }
    }

    // ==== Process functions ====
    /// <summary>
    /// Cos the open process.
    /// </summary>
    /// <returns>The open process.</returns>
    /// <param name="o">object.</param>
    protected virtual IEnumerator CoOpenProcess(object o)
    {
      // State changes before any notification, so receivers and handlers already see Opening.
      // SendMessage receivers run before the C# event subscribers.
      State = ElementState.Opening;
      SendMessage("UIEOpen", o, SendMessageOptions.DontRequireReceiver);
      onOpen(this, o);
      yield return StartCoroutine(CoOpen(o));
      State = ElementState.Opened;
      SendMessage("UIEOpenFinished", o, SendMessageOptions.DontRequireReceiver);
      onOpenFinish(this, o);
    }

    // note that the close action doesn't disable the control. this means that it can be closed through script even if input isn't allowed.
    /// <summary>
    /// Cos the close process.
    /// </summary>
    /// <returns>The close process.</returns>
    /// <param name="o">object.</param>
    protected virtual IEnumerator CoCloseProcess(object o)
    {
      State = ElementState.Closing;
      SendMessage("UIEClose", o, SendMessageOptions.DontRequireReceiver);
      onClose(this, o);
      yield return StartCoroutine(CoClose(o));
      State = ElementState.Idle;
      SendMessage("UIECloseFinished", o, SendMessageOptions.DontRequireReceiver);
      onCloseFinish(this, o);
    }

    /// <summary>
    /// Cos the play process.
    /// </summary>
    /// <returns>The play process.</returns>
    /// <param name="o">object.</param>
    protected virtual IEnumerator CoPlayProcess(object o)
    {
      // Taken before State becomes Playing, so that a play started on an opened element returns to
      // Opened. A play started in any other state returns to Idle.
      bool isOpened = (State == ElementState.Opened);

      State = ElementState.Playing;
      SendMessage("UIEPlay", o, SendMessageOptions.DontRequireReceiver);
      onPlay(this, o);
      yield return StartCoroutine(CoPlay(o));
      State = isOpened ? ElementState.Opened : ElementState.Idle;
      SendMessage("UIEPlayFinished", o, SendMessageOptions.DontRequireReceiver);
      onPlayFinished(this, o);
    }
    /// <summary>
    /// Cos the detail process.
    /// </summary>
    /// <returns>The detail process.</returns>
    /// <param name="o">object.</param>
    protected virtual IEnumerator CoDetailProcess(object o)
    {
      // Detail always ends in Idle, even when it started from Opened.
      State = ElementState.Detailing;
      SendMessage("UIEDetail", o, SendMessageOptions.DontRequireReceiver);
      onDetail(this, o);
      yield return StartCoroutine(CoDetail(o));
      State = ElementState.Idle;
      SendMessage("UIEDetailFinished", o, SendMessageOptions.DontRequireReceiver);
      onDetailFinished(this, o);
    }

    protected virtual IEnumerator CoOpen(object o)
    {
      yield return StartCoroutine(CoActionTween(Basic.OpenTweens));
      // Input comes back only after every open tween has finished, so nothing can be clicked
      // mid-animation.
      if (AutoAllowInput)
        AllowInput = true;
    }
    protected virtual IEnumerator CoClose(object o)
    {
      // Input is blocked before the close tweens start, not after them.
      if (AutoAllowInput)
        AllowInput = false;
      yield return StartCoroutine(CoActionTween(Basic.CloseTweens));
    }
    protected virtual IEnumerator CoPlay(object o)
    {
      yield return StartCoroutine(CoActionTween(Basic.PlayTweens));
    }
    protected virtual IEnumerator CoDetail(object o)
    {
      yield return StartCoroutine(CoActionTween(Basic.DetailTweens));
    }

    /// <summary>
    /// Waits for.
    /// </summary>
    /// <returns>The for.</returns>
    /// <param name="state">State.</param>
    /// <param name="action">Action.</param>
    public Coroutine WaitFor(ElementState state, System.Action<UIElement> action = null)
    {
      return StartCoroutine(CoWaitFor(state, action));
    }
    /// <summary>
    /// Cos the wait for.
    /// </summary>
    /// <returns>The wait for.</returns>
    /// <param name="state">State.</param>
    /// <param name="action">Action.</param>
    public IEnumerator CoWaitFor(ElementState state, System.Action<UIElement> action = null)
    {
      // The wait also ends when the element is destroyed, and the action is still called in that
      // case.
      while (State != state && !IsDestroied())
        yield return null;
      // One extra frame, so the action runs at least one frame after the call even when the state
      // already matches.
      yield return null;
      action.Call(this);
    }

    /// <summary>
    /// Finds the element.
    /// </summary>
    /// <returns>The element.</returns>
    /// <param name="key">Key.</param>
    /// <typeparam name="T">UIElement inherited class.</typeparam>
    public static T FindElement<T>(string key = null)
        where T : UIElement
    {
      // First throws InvalidOperationException when nothing matches. A null or empty key matches
      // every element of type T. Contains is a case-sensitive substring test on the object name.
      return All.OfType<T>().First(e => string.IsNullOrEmpty(key) ? true : e.name.Contains(key));
    }
    /// <summary>
    /// Finds the elements.
    /// </summary>
    /// <returns>The elements.</returns>
    /// <param name="key">Key.</param>
    /// <typeparam name="T">UIElement inherited class.</typeparam>
    public static List<T> FindElements<T>(string key = null)
        where T : UIElement
    {
      // Same filter as FindElement, but returns an empty list instead of throwing when nothing
      // matches.
      return All.OfType<T>().Where(e => string.IsNullOrEmpty(key) ? true : e.name.Contains(key)).ToList();
    }

    // ==== Child Instantiate methods ====
    /// <summary>
    /// Adds the child.
    /// </summary>
    /// <returns>The child.</returns>
    /// <param name="parent">Parent.</param>
    public GameObject AddChild(GameObject parent)
    {
      GameObject go = NGUITools.AddChild(parent);
      FitLayer(parent, go);
      // A child added while input is blocked joins the block: its box colliders, including
      // inactive ones, are disabled and recorded so OnAllowInput restores them.
      if (!Basic.AllowInput)
      {
        var cols = go.GetComponentsInChildren<BoxCollider>(true);
        UpdateDisableCollider(cols);
      }
      return go;
    }
    /// <summary>
    /// Create Game Object
    /// Adds the child.
    /// </summary>
    /// <returns>The child.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="undo">Undo.</param>
    public GameObject AddChild(GameObject parent, bool undo)
    {
      GameObject go = NGUITools.AddChild(parent, undo);
      FitLayer(parent, go);
      if (!Basic.AllowInput)
      {
        var cols = go.GetComponentsInChildren<BoxCollider>(true);
        UpdateDisableCollider(cols);
      }
      return go;
    }
    /// <summary>
    /// create and add a new child to parent game object
    /// Adds the child.
    /// </summary>
    /// <returns>The child.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="prefab">Prefab.</param>
    public GameObject AddChild(GameObject parent, GameObject prefab)
    {
      GameObject go = NGUITools.AddChild(parent, prefab);
      FitLayer(parent, go);
      if (!Basic.AllowInput)
      {
        var cols = go.GetComponentsInChildren<BoxCollider>(true);
        UpdateDisableCollider(cols);
      }
      return go;
    }

    // child setup
    /// <summary>
    /// Fits the layer.
    /// </summary>
    /// <param name="source">Source.</param>
    /// <param name="target">Target.</param>
    public void FitLayer(GameObject source, GameObject target)
    {
      // Only the first child's layer is compared. A target with no children is never relayered,
      // whatever its own layer is.
      if (target.transform.childCount <= 0)
        return;
      var child = target.transform.GetChild(0);
      if (source.layer != child.gameObject.layer)
        NGUITools.SetLayer(target, source.layer);
    }

    // ==== Action tweens ====
    /// <summary>
    /// Active the tween.
    /// </summary>
    /// <returns>The active tween.</returns>
    /// <param name="tweens">Tweens.</param>
    protected IEnumerator CoActionTween(params Tween[] tweens)
    {
      // Wraps the arguments into a list and uses the list overload.
      var tweensList = new List<Tween>(tweens);
      yield return StartCoroutine(CoActionTween(tweensList));
    }
    protected IEnumerator CoActionTween(List<Tween> tweens)
    {
      // Tweens start one frame after the call.
      yield return null;
      var tweenersToPlay = new List<UIPlayTween>();
      var managedTweenerList = new List<UIPlayTween>();

      if (!tweens.IsNullOrEmpty())
      {
        foreach (var tween in tweens)
        {
          // Tweeners come from a pool. Each one is returned below only after all started tweeners
          // have finished.
          var tweener = PlayTweenManager.Instance.GetObject();
          tweener.tweenGroup = tween.Group;
          tweener.tweenTarget = (tween.TargetIfExternal != null) ? tween.TargetIfExternal : gameObject;
          tweener.includeChildren = tween.IncludeChildren;
          tweener.playDirection = tween.Direction;
          tweener.Play(true);

          managedTweenerList.Add(tweener);
          // Only tweeners that actually started are waited for. A tween whose group has no target
          // finishes immediately and adds no wait.
          if (tweener.IsPlaying())
          {
            tweener.IgnoreLoopForOnFinish();
            // watch finished
            EventDelegate.Add(tweener.onFinished, () => tweenersToPlay.Remove(UIPlayTween.current), true);
            tweenersToPlay.Add(tweener);
          }
        }
      }

      while (tweenersToPlay.Count > 0)
        yield return null;

      foreach (var managedTweener in managedTweenerList)
        PlayTweenManager.Instance.ReleaseObject(managedTweener);
    }

    /// <summary>
    /// loop while animationState is Playing
    /// </summary>
    /// <returns></returns>
    /// <param name="animations">Animations.</param>
    /// <param name="onAction">On action.</param>
    protected IEnumerator CoActionTween(GameObject animations, Action onAction = null)
    {
      yield return null;
      var tweens = new List<UIPlayTween>();
      animations.GetComponents<UIPlayTween>(tweens);
      if (tweens.Count > 0)
      {
        // Waits for every UIPlayTween on the object, then one more end of frame, before onAction.
        var tHelper = new TweenListHelper(tweens);
        yield return StartCoroutine(tHelper.Play(true));
        yield return new WaitForEndOfFrame();
      }
      if (onAction != null)
        onAction.Call();
    }

    /// <summary>
    /// Raises the allow input event.
    /// </summary>
    protected override void OnAllowInput()
    {
      // Recorded colliders are restored the same way they were blocked. A collider with a
      // UIButtonCustom gets AllowInput back; any other collider is re-enabled. Colliders destroyed
      // meanwhile fail the Unity null check and are skipped.
      foreach (var col in disableColliderList)
      {
        if (col)
        {
          var ec = col.GetComponent<UIButtonCustom>();
          if (ec != null)
            ec.AllowInput = true;
          else
            col.enabled = true;
        }
      }
      // Cleared, so a later block starts from an empty record.
      disableColliderList.Clear();
    }

    /// <summary>
    /// Raises the disallow input event.
    /// </summary>
    protected override void OnDisallowInput()
    {
      var cols = GetComponentsInChildren<BoxCollider>(true);
      UpdateDisableCollider(cols);
    }

    /// <summary>
    /// Updates the disable collider.
    /// </summary>
    public virtual void UpdateDisableCollider()
    {
      var cols = GetComponentsInChildren<BoxCollider>(true);
      UpdateDisableCollider(cols);
    }

    /// <summary>
    /// Updates the disable collider.
    /// </summary>
    /// <param name="colliders">Colliders.</param>
    protected virtual void UpdateDisableCollider(BoxCollider[] colliders)
    {
      // A plain collider that is already disabled is not recorded, so allowing input later leaves
      // it disabled. A UIButtonCustom collider stays enabled and is always recorded. Contains
      // keeps each collider listed only once across repeated calls.
      foreach (var col in colliders)
      {
        var ec = col.GetComponent<UIButtonCustom>();
        if (ec != null)
        {
          ec.AllowInput = false;
          if (!disableColliderList.Contains(col))
            disableColliderList.Add(col);
        }
        else if (col.enabled)
        {
          col.enabled = false;
          if (!disableColliderList.Contains(col))
            disableColliderList.Add(col);
        }
      }
    }

    /// <summary>
    /// Moves the offscreen.
    /// </summary>
    /// <param name="isOff">If set to <c>true</c> is off.</param>
    protected virtual void MoveOffscreen(bool isOff)
    {
      // IsOffscreen stops the shift from being applied twice. For example, local x 100 goes to
      // -2900 and back to 100. Calling twice with the same flag changes nothing.
      if (isOff && !IsOffscreen)
      {
        IsOffscreen = true;
        transform.AddLocalPositionX(-OffscreeenX);
      }
      else if (!isOff && IsOffscreen)
      {
        IsOffscreen = false;
        transform.AddLocalPositionX(OffscreeenX);
      }
    }

    /// <summary>
    /// Adds the base collider.
    /// </summary>
    /// <returns>The base collider.</returns>
    protected virtual BoxCollider AddBaseCollider()
    {
      // The box is fitted to the NGUI widget bounds measured relative to this transform.
      var bc = gameObject.AddComponent<BoxCollider>();
      if (bc != null)
      {
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(transform, true);
        bc.center = bounds.center;
        bc.size = bounds.size;
      }
      return bc;
    }

    /// <summary>
    /// Disables the control button.
    /// </summary>
    protected void DisableControlButton()
    {
      var control = gameObject.FindGo("Control");
      NGUITools.SetActive(control, false);
    }

    /// <summary>
    /// Finds child with same prefix (nvm, why not search.)
    /// </summary>
    protected void AddLayeredWindow()
    {
      var panel = gameObject.FindChildForwardMatch("Panel_");
      var layered = panel.gameObject.AddComponent<UILayeredWindow>();
      layered.Mode = UILayeredWindow.TrackingMode.TrackingAlphaScale;
    }

    /// <summary>
    /// Treats as prefab.
    /// </summary>
    /// <returns>The as prefab.</returns>
    /// <param name="path">Path.</param>
    protected GameObject TreatAsPrefab(string path)
    {
      // FindGoExtensions
      var go = gameObject.FindGo(path);
      // Returns null when path is not found, and the "Prefabs" container is then not created.
      if (!go)
        return null;
      var prefabList = gameObject.FindGo("Prefabs");
      if (!prefabList)
      {
        // The container is created inactive, so objects moved under it are not shown or updated.
        // Later calls reuse it.
        prefabList = NGUITools.AddChild(gameObject);
        prefabList.name = "Prefabs";
        NGUITools.SetActive(prefabList, false);
      }
      // Setting transform.parent keeps the object's world position.
      go.transform.parent = prefabList.transform;
      return go;
    }
  }

  /// <summary>
  /// UIElement controller, *note : on{X}* method call UIElemet function
  /// </summary>
  [ExecuteInEditMode]
  public class UIElementController : MonoBehaviourExtends
  {
    /// <summary>
    /// Element object.
    /// </summary>
    public GameObject tweenTarget;
    /// <summary>
    /// Trigger type
    /// </summary>
    public Trigger trigger;
    /// <summary>
    /// Action type
    /// </summary>
    public UIElement.ActionType action;

    /// <summary>
    /// <see cref="EventDelegate.Execute(List{EventDelegate})"/>
    /// </summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>
    /// Get the current <see cref="UIElementController"/>
    /// </summary>
    public static UIElementController current;

    /// <summary>
    /// Is tweening currently?
    /// </summary>
    /// <value><c>true</c> if currently playing; otherwise, <c>false</c>.</value>
    [HideInInspector]
    public bool isPlaying { get; protected set; }

    private bool mStarted;
    private bool mActivated;

    // ==== MonoBehaviour methods ====
    private void Start()
    {
      mStarted = true;
    }
    private void OnEnable()
    {
      // Hover state is resynced only on re-enable after Start. The first enable is skipped.
      if (mStarted) OnHover(UICamera.IsHighlighted(this.gameObject));

      // If the current touch is already pressing or hovering this object, it is marked active so a
      // later drag-out can reverse it.
      if (UICamera.currentTouch != null)
      {
        if (trigger == Trigger.OnPress || trigger == Trigger.OnPressTrue)
          mActivated = (UICamera.currentTouch.pressed == this.gameObject);

        if (trigger == Trigger.OnHover || trigger == Trigger.OnHoverTrue)
          mActivated = (UICamera.currentTouch.current == this.gameObject);
      }
      UIToggle ut = GetComponent<UIToggle>();
      // Subscribed here and removed in OnDisable, so the handler is attached only while enabled.
      if (ut != null) EventDelegate.Add(ut.onChange, OnToggle);
    }

    private void OnDisable()
    {
      UIToggle ut = GetComponent<UIToggle>();
      if (ut != null) EventDelegate.Remove(ut.onChange, OnToggle);
    }
    private void OnDragOver()
    {
      if (trigger == Trigger.OnHover)
        OnHover(true);
    }
    private void OnHover(bool isOver)
    {
      if (!this.enabled) return;
      if (trigger == Trigger.OnHover ||
        (trigger == Trigger.OnHoverTrue && isOver) ||
        (trigger == Trigger.OnHoverFalse && !isOver))
      {
        // mActivated is set only for the two-way trigger, so OnDragOut reverses only that trigger.
        mActivated = (isOver && trigger == Trigger.OnHover);
        Action(isOver);
      }
    }

    private void OnDragOut()
    {
      if (!this.enabled) return;
      // A drag-out sends Action(false) once and then clears the flag.
      if (mActivated)
      {
        mActivated = false;
        Action(false);
      }
    }
    private void OnPress(bool isPressed)
    {
      if (!this.enabled) return;
      if (trigger == Trigger.OnPress ||
        (trigger == Trigger.OnPressTrue && isPressed) ||
        (trigger == Trigger.OnPressFalse && !isPressed))
      {
        mActivated = (isPressed && trigger == Trigger.OnPress);
        Action(isPressed);
      }
    }
    private void OnClick()
    {
      if (this.enabled && trigger == Trigger.OnClick)
        Action(true);
    }
    private void OnDoubleClick()
    {
      if (this.enabled && trigger == Trigger.OnDoubleClick)
        Action(true);
    }
    private void OnSelect(bool isSelected)
    {
      if (!this.enabled) return;
      if (trigger == Trigger.OnSelect ||
        (trigger == Trigger.OnSelectTrue && isSelected) ||
        (trigger == Trigger.OnSelectFalse && !isSelected))
      {
        mActivated = (isSelected && trigger == Trigger.OnSelect);
        Action(isSelected);
      }
    }
    private void OnToggle()
    {
      if (!this.enabled || UIToggle.current == null) return;
      if (trigger == Trigger.OnActivate ||
        (trigger == Trigger.OnActivateTrue && UIToggle.current.value) ||
        (trigger == Trigger.OnActivateFalse && !UIToggle.current.value))
        Action(UIToggle.current.value);
    }


    /// <summary>
    /// Action the specified forward.
    /// </summary>
    /// <param name="forward">If set to <c>true</c> forward.</param>
    public void Action(bool forward)
    {
      // An inactive target is activated first, because UIElement.Action starts coroutines on the
      // element, and those need an active object.
      var target = tweenTarget == null ? gameObject : tweenTarget;
      bool deactive = false;
      if (!NGUITools.GetActive(target))
      {
        deactive = true;
        NGUITools.SetActive(target, true);
      }
      var elements = target.GetComponents<UIElement>();
      if (elements == null)
      {
        if (deactive)
          NGUITools.SetActive(tweenTarget, false);
      }
      else
        StartCoroutine(CoPlay(elements));
    }

    private IEnumerator CoPlay(UIElement[] elements)
    {
      isPlaying = true;
      // Elements run one after another. Each Coroutine is waited for before the next one starts,
      // and a null return waits one frame.
      foreach (var element in elements)
        yield return element.Action(this.action);
      isPlaying = false;
      OnFinished();
    }

    void OnFinished()
    {
      // While any controller is current, other finish calls are skipped, including nested ones
      // raised from onFinished handlers. current is reset afterwards so the next finish can run.
      if (current == null)
      {
        current = this;
        EventDelegate.Execute(onFinished);
        current = null;
      }
    }
  }
}
