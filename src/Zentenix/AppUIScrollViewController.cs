/*
 * Lays out cloned NGUI items in a single row or column inside a scroll view. It keeps a running
 * position offset that each add, remove or resize moves by the item's size along the scroll axis.
 * That axis comes from the UIScrollView's movement setting and selects the branch taken by layout,
 * sizing and offset calculations. AddItem clones a template, places it at the offset, prepares its
 * slide-in TweenPosition and routes its click to onSelectedItem. Open replays those tweens,
 * lifting the panel restriction until the last tween ends. Buttons and toggles made for an item
 * are kept under the item's instance ID, so removing the item disposes them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Zentenix
{
/// <summary>
/// スクロールビュー制御
/// </summary>
public class AppUIScrollViewController : AppUIControl
{
	// 選択された時のイベント
	public event AppUIEventHandler onSelectedItem;

	// アイテムのリスト
	public List<GameObject> ItemList
	{
		get { return this.m_itemList; }
	}

	// スクロールタイプ
	private enum ScrollBarType
	{
		/// <summary>
		/// Reported when the view's movement is neither vertical nor horizontal. AddItem and
		/// AdjustItemSize then leave positions unchanged, while several size and offset
		/// calculations take their horizontal branch.
		/// </summary>
		None,
		Vertical,   // 縦
		Horizontal, // 横
	}

	// スクロールのファクター
	private const float ScrollWheelFactor = 1.0f;

	// アイテムの位置のオフセット
	private float m_itemPositionOffset;

	// スクロールビューのゲームオブジェクト
	private GameObject m_scrollViewObject;

	// スクロールバーのゲームオブジェクト
	private GameObject m_scrollBarObject;

	// UIScrollView
	private UIScrollView m_uiScrollView;

	// UIScrollBar
	private UIScrollBar m_uiScrollBar;

	// UIScrollContent
	private UIScrollContent m_uiScrollContent;

	// UIGrid
	private UIGrid m_uiGrid;

	// UIPanel
	private UIPanel m_ScrollUIPanel;

	// アイテムのリスト
	private List<GameObject> m_itemList;

	// デフォルト位置を利用するか
	private bool m_isUseDefaultPosition;

    // restrictWithinPanelの値を記憶
    private bool m_bkRestrictWithinPanel;

	// コントロールのDict
	private Dictionary<int, List<AppUIControl>> m_dicUIControl;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AppUIScrollViewController(GameObject scrollViewObject, GameObject scrollBarObject = null,
		bool isUseDefaultPosition = false)
	{
		this.m_isUseDefaultPosition = isUseDefaultPosition;

		this.m_scrollViewObject = scrollViewObject;
		if (scrollViewObject != null)
		{
			this.m_uiScrollView = scrollViewObject.GetComponent<UIScrollView>();
			this.m_ScrollUIPanel = scrollViewObject.GetComponent<UIPanel>();
			this.m_uiScrollContent = scrollViewObject.GetComponent<UIScrollContent>();
			this.m_uiGrid = scrollViewObject.GetComponent<UIGrid>();
		}

		this.m_scrollBarObject = scrollBarObject;
		if (scrollBarObject != null)
		{
			this.m_uiScrollBar = scrollBarObject.GetComponent<UIScrollBar>();
		}

		// Unless the existing children are to be adopted later by ReplaceAnimation, the view
		// starts empty so the zero offset matches what is shown.
		if (!this.m_isUseDefaultPosition)
		{
			scrollViewObject.DestroyChildren();
		}

		// The bar is attached only on the axis the view moves along. Without a bar object,
		// m_uiScrollBar is null and null is assigned.
		ScrollBarType scrollBarType = GetScrollBarType();
		if (scrollBarType == ScrollBarType.Vertical)
		{
			this.m_uiScrollView.verticalScrollBar = this.m_uiScrollBar;
		}
		else if (scrollBarType == ScrollBarType.Horizontal)
		{
			this.m_uiScrollView.horizontalScrollBar = this.m_uiScrollBar;
		}

		this.m_uiScrollView.showScrollBars = UIScrollView.ShowCondition.OnlyIfNeeded;
        this.m_uiScrollView.disableDragIfFits = true;

		this.m_uiScrollView.restrictWithinPanel = true;
        // The backup is taken after forcing the flag to true, so the tween-finished handlers
        // restore true after Open turns it off.
        this.m_bkRestrictWithinPanel = this.m_uiScrollView.restrictWithinPanel;
		this.m_uiScrollView.scrollWheelFactor = ScrollWheelFactor;

		// The offset starts at zero, the origin where the first item is placed.
		ResetItemPositionOffset();

		this.m_itemList = new List<GameObject>();
		this.m_dicUIControl = new Dictionary<int, List<AppUIControl>>();
	}

    /// <summary>
    /// Dontwheelmoves if drag fit property
    /// </summary>
    public bool DontWheelMoveIfDragFit
    {
        get
        {
            if(m_uiScrollView != null)
            {
                return m_uiScrollView.DontWheelMoveIfDragFit;
            }
            return false;
        }
		set
		{
	       if(m_uiScrollView != null)
	       {
				m_uiScrollView.DontWheelMoveIfDragFit = value;
		   }
		}
    }
	/// <summary>
	/// 解放
	/// </summary>
	public void Dispose()
	{
		// RemoveAll runs first because it still needs the scroll view object and the control
		// dictionary before they are released.
		this.RemoveAll();

		this.m_uiScrollView = null;
		this.m_uiScrollBar = null;
		this.m_uiScrollContent = null;
		this.m_uiGrid = null;
		this.m_ScrollUIPanel = null;

		this.m_scrollViewObject = null;
		this.m_scrollBarObject = null;

		base.Dispose();
	}

	/// <summary>
	/// スクロールのオフセットを設定
	/// </summary>
	public void SetScrollOffset(int index)
	{
		if (this.m_uiScrollBar != null)
		{
			// A list that fits the panel has nothing to scroll, so the bar stays at its start.
			if (GetScrollSize() <= 0.0f)
			{
				this.m_uiScrollBar.value = 0.0f;
				return;
			}
			// Example for a vertical list: 8 items of 100 give an offset of -800. With a 500-high
			// view the scroll size is 300, so an item at y = -300 gives a bar value of 300 / 300 =
			// 1.
			ScrollBarType scrollBarType = GetScrollBarType();
			if (scrollBarType == ScrollBarType.Vertical)
			{
				// Converts the item's distance from the origin into a 0-1 bar value by dividing by
				// the scrollable length.
				this.m_uiScrollBar.value = Mathf.FloorToInt(Mathf.Abs(this.m_itemList[index].transform.localPosition.y)) / GetScrollSize();
			}
			else
			{
				this.m_uiScrollBar.value = Mathf.FloorToInt(Mathf.Abs(this.m_itemList[index].transform.localPosition.x)) / GetScrollSize();
			}
		}
	}

	/// <summary>
	/// 指定のindexまでオフセット
	/// 
	/// index 指定するインデックス
	/// dispNum １画面分の表示数
	/// </summary>
	public void SetScrollOffset(int index, float dispNum)
	{
		// nullチェック
		if (null == ItemList)
		{
			return;
		}
		// 指定indexにアイテムがない
		if (ItemList.Count <= index)
		{
			return;
		}

		// スクロールバーが動作する呈示可能指定
		float maxIndex = (float)ItemList.Count - dispNum;
		// 指定数のアイテムが余裕でないとき
		if (maxIndex == 0)
		{
			// 指定位置をそのまま移動
			maxIndex = (float)index;
		}

		// スクロールバーに入る値を算出(0-1)
		float srcValue = (maxIndex == 0) ? 0.0f : (float)index / maxIndex;

		// 範囲指定
		if (srcValue > 1.0f)
		{
			srcValue = 1.0f;
		}
		if (srcValue < 0.0f)
		{
			srcValue = 0.0f;
		}

		// スクロールバーにオフセットを設定
		if (this.m_uiScrollBar != null)
		{
			this.m_uiScrollBar.value = srcValue;
		}
	}

	/// <summary>
	/// スクロールのオフセットを設定
	/// </summary>
	public void SetScrollOffset(float offset)
	{
		// Only the upper bound is clamped here; a negative offset is passed to the bar unchanged.
		if (offset > 1.0f)
		{
			offset = 1.0f;
		}

		if (this.m_uiScrollBar != null)
		{
			this.m_uiScrollBar.value = offset;
		}
	}

	/// <summary>
	/// スクロールのオフセットを取得
	/// </summary>
	public float GetScrollOffset()
	{
		// Without a bar this returns 0, so GetTopIndex then reports index 0.
		if (this.m_uiScrollBar == null)
		{
			return 0.0f;
		}
		return this.m_uiScrollBar.value;
	}

	/// <summary>
	/// スクロールのサイズを取得
	/// </summary>
	public float GetScrollSize()
	{
		if (this.m_itemList == null)
		{
			return 0.0f;
		}

		float panelOffsetSize = 0;
		ScrollBarType scrollBarType = GetScrollBarType();
		if (scrollBarType == ScrollBarType.Vertical)
		{
			panelOffsetSize = this.m_uiScrollView.panel.GetViewSize().y;
		}
		else
		{
			panelOffsetSize = this.m_uiScrollView.panel.GetViewSize().x;
		}

		// The offset holds the total placed length (negative for vertical lists), and the visible
		// panel length is subtracted from it. Example: 12 vertical items of 100 give -1200; with a
		// view height of 500 the result is 700. Content that fits gives 0.
		float scrollSize = Mathf.Abs(this.m_itemPositionOffset) - panelOffsetSize;
		if (scrollSize < 0.0f)
		{
			return 0.0f;
		}
		return scrollSize;
	}

	/// <summary>
	/// 画面に表示されている再上位のインデックスを取得
	/// </summary>
	public int GetTopIndex()
	{
		// Converts the bar value back into the distance scrolled, e.g. scroll size 700 at bar 0.5
		// gives 350.
		int scrollOffset = Mathf.FloorToInt(GetScrollSize() * GetScrollOffset());
		ScrollBarType scrollBarType = GetScrollBarType();

		int index = 0;
		// Counts the items whose start lies at or before that distance, allowing 2 units of slack.
		// With items every 100 units and a distance of 350, the items at 0 to 300 pass and 400
		// stops the loop (398 > 350). Index is then 4 and the top item is 3.
		foreach (GameObject itemObject in this.m_itemList)
		{
			if (scrollBarType == ScrollBarType.Vertical)
			{
				int positionOffset = Mathf.CeilToInt(Mathf.Abs(itemObject.transform.localPosition.y));
				if (positionOffset - 2 > scrollOffset)
				{
					break;
				}
			}
			else
			{
				int positionOffset = Mathf.FloorToInt(Mathf.Abs(itemObject.transform.localPosition.x));
				if (positionOffset - 2 > scrollOffset)
				{
					break;
				}
			}
			index++;
		}
		// An empty list, or a first item already past the distance, yields -1 here, which is
		// raised to 0.
		int top = index - 1;
		if (top < 0)
		{
			top = 0;
		}
		return top;
	}

	/// <summary>
	/// マウス入力によるオフセットの変化量の設定
	/// 
	/// momentumAmount 変化量の倍率
	/// </summary>
	public void SetMomentumAmount(float momentumAmount)
	{
		this.m_uiScrollView.momentumAmount = momentumAmount;
	}

    /// <summary>
    /// アイテムを追加する
    /// </summary>
    public GameObject AddItemWithUIDragScrollView(GameObject itemObject, bool pivotCenter = false)
    {
        GameObject obj = this.AddItem(itemObject, pivotCenter);
        if (obj != null)
        {
            // Gives the clone a UIDragScrollView if it lacks one, so dragging on the item scrolls
            // the view.
            UIDragScrollView dragScrollView = obj.GetComponent<UIDragScrollView>();
            if (dragScrollView == null)
            {
                dragScrollView = obj.AddComponent<UIDragScrollView>();
                dragScrollView.enabled = true;
            }
        }
        return obj;
    }
    /// <summary>
    /// アイテムを追加する
    /// </summary>
    public GameObject AddItem(GameObject itemObject, bool pivotCenter = false)
	{
		// When the first item is added, the view is first scrolled back to its start.
		if (this.m_itemList.Count <= 0)
		{
			ResetScrollPosition();
		}

		// NGUITools.AddChild resets the clone's local transform, so the template's position is
		// saved and restored. Only the scroll-axis coordinate is then overwritten below.
		Vector3 oldPosition = itemObject.transform.localPosition;
		GameObject item = NGUITools.AddChild(this.m_scrollViewObject, itemObject);
		NGUITools.SetLayer(item,this.m_scrollViewObject.layer);
		item.transform.localPosition = oldPosition;
		item.transform.parent = this.m_scrollViewObject.transform;
		NGUITools.SetLayer(item,this.m_scrollViewObject.layer);

		float itemSize = GetItemSize(item);
		float positionOffset = 0.0f;
		if (pivotCenter)
		{
			// With pivotCenter the item is pushed half its size further along, e.g. a 100-unit
			// item at offset -300 is placed at y = -350.
			positionOffset = itemSize / 2.0f;
		}

		ScrollBarType scrollBarType = GetScrollBarType();
		if (scrollBarType == ScrollBarType.Vertical)
		{
			// Vertical lists grow downward: the item goes at the current offset, and the offset
			// then drops by its size. Three items of 100 land at 0, -100 and -200 and leave the
			// offset at -300.
			Vector3 position = new Vector3(item.transform.localPosition.x, this.m_itemPositionOffset - positionOffset);
			item.transform.localPosition = position;
			this.m_itemPositionOffset -= itemSize;
		}
		else if (scrollBarType == ScrollBarType.Horizontal)
		{
			// Horizontal lists grow rightward, so the offset stays positive and increases.
			Vector3 position = new Vector3(this.m_itemPositionOffset + positionOffset, item.transform.localPosition.y);
			item.transform.localPosition = position;
			this.m_itemPositionOffset += itemSize;
		}

		// SetAnimation uses m_itemList.Count for the stagger delay, so it must run before this
		// item is added to the list.
		SetAnimation(item);

		UIDragScrollView uiDragScrollView = item.GetComponent<UIDragScrollView>();
		if (uiDragScrollView != null)
		{
			uiDragScrollView.enabled = true;
		}

		// The handler captures this clone, so onSelectedItem receives the list item rather than
		// the template.
		UIEventTrigger trigger = item.AddComponent<UIEventTrigger>();
		EventDelegate.Set(trigger.onClick, delegate() {
			if (onSelectedItem != null) onSelectedItem(this, item);
		});
		this.m_itemList.Add(item);

		return item;
	}

	/// <summary>
	/// Buttonの生成 Inspecter上で作成する場合は必要はない onClick等でUseGreenを呼び出す
	/// </summary>
	public AppUIButton CreateButton(GameObject item, string path)
	{
		// Only items held in the list qualify. The path is resolved under the item, and null is
		// returned if nothing matches.
		if (this.m_itemList.IndexOf(item) < 0)
		{
			return null;
		}

		GameObject childObject = item.FindChildPath(path);
		if (childObject == null)
		{
			return null;
		}

		AppUIButton button = new AppUIButton(childObject, AppUIButton.Type.Ok);
		if (button != null)
		{
			// Controls are keyed by the item's own instance ID, the same key DisposeControl looks
			// them up by.
			int instanceId = item.GetInstanceID();
			if (this.m_dicUIControl.ContainsKey(instanceId))
			{
				this.m_dicUIControl[instanceId].Add(button);
			}
			else
			{
				this.m_dicUIControl[instanceId] = new List<AppUIControl>();
				this.m_dicUIControl[instanceId].Add(button);
			}
		}
		return button;
	}

	/// <summary>
	/// Toggleの生成 Inspecter上で作成する場合は必要はない onClick等でUseGreenを呼び出す
	/// </summary>
	public AppUIToggle CreateToggle(GameObject item, string path)
	{
		// Uses the same lookup and registration as CreateButton; the toggle is disposed when its
		// item is removed or the list is cleared.
		if (this.m_itemList.IndexOf(item) < 0)
		{
			return null;
		}

		GameObject childObject = item.FindChildPath(path);
		if (childObject == null)
		{
			return null;
		}

		AppUIToggle toggle = new AppUIToggle(childObject);
		if (toggle != null)
		{
			int instanceId = item.GetInstanceID();
			if (this.m_dicUIControl.ContainsKey(instanceId))
			{
				this.m_dicUIControl[instanceId].Add(toggle);
			}
			else
			{
				this.m_dicUIControl[instanceId] = new List<AppUIControl>();
				this.m_dicUIControl[instanceId].Add(toggle);
			}
		}
		return toggle;
	}

	/// <summary>
	/// アニメーションを再設定
	/// </summary>
	public void ReplaceAnimation()
	{
		// Applies only when the constructor kept the view's existing children. Every child except
		// the one named "bounds" is adopted in place: its tween is prepared and the offset is
		// extended by its size.
		if (!this.m_isUseDefaultPosition)
		{
			return;
		}

		ScrollBarType scrollBarType = GetScrollBarType();
		foreach (Transform itemTransform in this.m_scrollViewObject.transform)
		{
			if (itemTransform.gameObject.name != "bounds")
			{
				// Setting the animation before adding the child to the list gives each child a
				// delay 0.1 s longer than the previous one.
				SetAnimation(itemTransform.gameObject);
				this.m_itemList.Add(itemTransform.gameObject);

				if (scrollBarType == ScrollBarType.Vertical)
				{
					this.m_itemPositionOffset -= GetItemSize(itemTransform.gameObject);
				}
				else
				{
					this.m_itemPositionOffset += GetItemSize(itemTransform.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// アイテムをリストから削除
	/// </summary>
	public void RemoveItem(GameObject itemObject)
	{
		if (itemObject == null)
		{
			return;
		}

		float itemSize = GetItemSize(itemObject);

		int index = this.m_itemList.IndexOf(itemObject);
		if (index < 0)
		{
			return;
		}

		ScrollBarType scrollBarType = GetScrollBarType();
		// Shifts the removed item and every later one back by the removed size to close the gap.
		// Removing the 100-unit item at y = -100 moves the one at -200 up to -100.
		for (int i = index; i < this.m_itemList.Count; i++)
		{
			GameObject targetObject = this.m_itemList[i];
			if (scrollBarType == ScrollBarType.Vertical)
			{
				Vector3 position = new Vector3(targetObject.transform.localPosition.x, targetObject.transform.localPosition.y + itemSize);
				targetObject.transform.localPosition = position;
			}
			else if (scrollBarType == ScrollBarType.Horizontal)
			{
				Vector3 position = new Vector3(targetObject.transform.localPosition.x - itemSize, targetObject.transform.localPosition.y);
				targetObject.transform.localPosition = position;
			}
		}

		// Destroy takes effect only at the end of the frame, so the item is detached now to stop
		// it counting as a child of the view for the rest of the frame.
		itemObject.transform.parent = null;

		if (scrollBarType == ScrollBarType.Vertical)
		{
			this.m_itemPositionOffset += itemSize;
		}
		else
		{
			this.m_itemPositionOffset -= itemSize;
		}

		this.m_itemList.Remove(itemObject);
		DisposeControl(itemObject);

		UnityEngine.Object.Destroy(itemObject);
		itemObject = null;
	}

	/// <summary>
	/// アイテムのサイズを調整
	/// 
	/// itemObject アイテムのゲームオブジェクト
	/// afterSize 変更後のサイズ
	/// isPivotCenter Pivotの調整を行うか
	/// beforeSize 変更前のサイズ 選択していない時のサイズをbeforeSizeに指定する
	/// </summary>
	public void AdjustItemSize(GameObject itemObject, float afterSize, bool pivotCenter = false, float befireSize = 0)
	{
		if (itemObject == null)
		{
			return;
		}

		float beforeSize = befireSize;
		// A beforeSize of 0 means the item is measured now instead.
		if (beforeSize == 0)
		{
			beforeSize = GetItemSize(itemObject);
		}

		ScrollBarType scrollBarType = GetScrollBarType();
		if (scrollBarType == ScrollBarType.Vertical)
		{
			// Expects the item to be the last in the list. Stepping the list-end offset back by
			// the old size gives the item's start, then it is re-placed and the offset advances by
			// the new size. Example: the last item of 100 at -200 with offset -300 and afterSize
			// 150 goes to -200 and leaves the offset at -350.
			this.m_itemPositionOffset += beforeSize;
		}
		else
		{
			this.m_itemPositionOffset -= beforeSize;
		}

		int index = this.m_itemList.IndexOf(itemObject);
		if (index < 0)
		{
			return;
		}

		float positionOffset = 0.0f;
		if (pivotCenter)
		{
			positionOffset = afterSize / 2.0f;
		}

		if (scrollBarType == ScrollBarType.Vertical)
		{
			Vector3 position = new Vector3(itemObject.transform.localPosition.x, this.m_itemPositionOffset - positionOffset);
			itemObject.transform.localPosition = position;
			this.m_itemPositionOffset -= afterSize;
		}
		else if (scrollBarType == ScrollBarType.Horizontal)
		{
			Vector3 position = new Vector3(this.m_itemPositionOffset + positionOffset, itemObject.transform.localPosition.y);
			itemObject.transform.localPosition = position;
			this.m_itemPositionOffset += afterSize;
		}

		SetAnimation(itemObject);
	}

	/// <summary>
	/// 全てのアイテムをリストから削除
	/// </summary>
	public void RemoveAll()
	{
		// Disposes each item's registered controls, then clears the list and calls DestroyChildren
		// on the view. The offset restarts at zero so the next AddItem begins at the origin.
		foreach (GameObject itemObject in this.m_itemList)
		{
			DisposeControl(itemObject);
		}
		this.m_itemList.Clear();

		if (this.m_scrollViewObject != null)
		{
			this.m_scrollViewObject.DestroyChildren();
		}

		ResetItemPositionOffset();
	}

	/// <summary>
	/// コントロールを廃棄
	/// </summary>
	private void DisposeControl(GameObject item)
	{
		int instanceId = item.GetInstanceID();
		if (this.m_dicUIControl.ContainsKey(instanceId))
		{
			foreach (AppUIControl uiControl in this.m_dicUIControl[instanceId])
			{
				uiControl.Dispose();
			}
			// The ID stays registered with an empty list, so a later CreateButton or CreateToggle
			// for the same item appends to it.
			this.m_dicUIControl[instanceId].Clear();
		}
	}

	/// <summary>
	/// スクロールを開く アニメーションのスキップ
	/// </summary>
	public void Open(bool skipAnimation = false)
	{
		// With no items there is nothing to animate, so the view is only scrolled back to its
		// start.
		if (this.m_itemList == null || this.m_itemList.Count <= 0)
		{
			// 初期位置にスクロール
			ResetScrollPosition();
			return;
		}

		// Item dragging is enabled only when the content overflows the panel.
		SetUIDragScrollView();

		foreach (GameObject itemObject in this.m_itemList)
		{
			// Every tween is snapped to its end first, so the view is reset against the items'
			// final positions before the slide-in starts again.
			TweenPosition tweenPosition = itemObject.GetComponent<TweenPosition>();
			if (tweenPosition == null)
			{
				continue;
			}
			tweenPosition.enabled = true;
			tweenPosition.ResetToEnding();
		}

		// 初期位置にスクロール
		ResetScrollPosition();

		if (skipAnimation)
		{
			return;
		}

		foreach (GameObject itemObject in this.m_itemList)
		{
			TweenPosition tweenPosition = itemObject.GetComponent<TweenPosition>();
			if (tweenPosition == null)
			{
				continue;
			}
			// The restriction is lifted while items slide in. OnTweenPositionFinished restores the
			// saved value once no tween is still enabled.
			if (this.m_uiScrollView.restrictWithinPanel)
			{
				this.m_uiScrollView.restrictWithinPanel = false;
			}
			// アニメーション開始
			tweenPosition.ResetToBeginning();
			tweenPosition.Play();
			// Every tween gets the same handler, which returns early while any item's tween is
			// still enabled.
			EventDelegate.Set(tweenPosition.onFinished, OnTweenPositionFinished);
		}
	}

	/// <summary>
	/// スクロールを開く アニメーションのスキップ スクロールバー設定
	/// </summary>
	public void Open(bool skipAnimation, bool enableScrollbar)
	{
		if (this.m_itemList == null || this.m_itemList.Count <= 0)
		{
			// 初期位置にスクロール
			ResetScrollPosition();
			return;
		}

		SetUIDragScrollView();

		// アニメーションのリセット
		foreach (GameObject itemObject in this.m_itemList)
		{
			TweenPosition tweenPosition = itemObject.GetComponent<TweenPosition>();
			if (tweenPosition == null)
			{
				continue;
			}
			tweenPosition.enabled = true;
			tweenPosition.ResetToEnding();
		}

		// 初期位置にスクロール
		ResetScrollPosition();
		// With skipAnimation the enableScrollbar setting is not applied.
		if (skipAnimation)
		{
			return;
		}

		// Disabling the bar also detaches it from the view for the animation.
		// OnTweenPositionWithScrollbarFinished re-enables and reattaches it.
		if (this.m_uiScrollBar != null)
		{
			this.m_uiScrollBar.enabled = enableScrollbar;
			if (!enableScrollbar)
			{
				if (GetScrollBarType() == ScrollBarType.Vertical)
				{
					this.m_uiScrollView.verticalScrollBar = null;
				}
				else if (GetScrollBarType() == ScrollBarType.Horizontal)
				{
					this.m_uiScrollView.horizontalScrollBar = null;
				}
			}
		}

		foreach (GameObject itemObject in this.m_itemList)
		{
			TweenPosition tweenPosition = itemObject.GetComponent<TweenPosition>();
			if (tweenPosition == null)
			{
				continue;
			}
			if (this.m_uiScrollView.restrictWithinPanel)
			{
				this.m_uiScrollView.restrictWithinPanel = false;
			}
			// アニメーション開始
			tweenPosition.ResetToBeginning();
			tweenPosition.Play();
			if (enableScrollbar)
			{
				EventDelegate.Set(tweenPosition.onFinished, OnTweenPositionFinished);
			}
			else
			{
				EventDelegate.Set(tweenPosition.onFinished, OnTweenPositionWithScrollbarFinished);
			}
		}
	}

	/// <summary>
	/// UIDragScrollViewの設定
	/// </summary>
	private void SetUIDragScrollView()
	{
		ScrollBarType scrollBarType = GetScrollBarType();
		bool isEnabled = true;
		if (scrollBarType == ScrollBarType.Vertical)
		{
		    // Vertical offsets are negative, so content shorter than the clip height w gives an
		    // offset above -w. Example: an offset of -300 with clip height 500 gives -300 > -500,
		    // which disables dragging.
		    if (this.m_itemPositionOffset > - this.m_ScrollUIPanel.baseClipRegion.w)
			{
				// ドラックのみの場合、スクロールに制限がかかっている状態ではスクロールしないように設定
				isEnabled = false;
			}
		}
		else if (scrollBarType == ScrollBarType.Horizontal)
		{
		    // The horizontal case compares the positive offset with the clip width z.
		    if (this.m_itemPositionOffset < this.m_ScrollUIPanel.baseClipRegion.z)
			{
				// ドラックのみの場合、スクロールに制限がかかっている状態ではスクロールしないように設定
				isEnabled = false;
			}
		}

		foreach (GameObject itemObject in this.m_itemList)
		{
			// Only a UIDragScrollView on the item root is toggled; SetUIDragScrollViewRecursively
			// also reaches its children.
			UIDragScrollView uiDragScrollView = itemObject.GetComponent<UIDragScrollView>();
			if (uiDragScrollView != null)
			{
				uiDragScrollView.enabled = isEnabled;
			}
		}
	}

	/// <summary>
	/// UIDragScrollViewの再帰的処理バージョン
	/// </summary>
	public void SetUIDragScrollViewRecursively()
	{
		ScrollBarType scrollBarType = GetScrollBarType();
		bool isEnabled = true;
		if (scrollBarType == ScrollBarType.Vertical)
		{
		    if (this.m_itemPositionOffset > - this.m_ScrollUIPanel.baseClipRegion.w)
			{
				// ドラックのみの場合、スクロールに制限がかかっている状態ではスクロールしないように設定
				isEnabled = false;
			}
		}
		else if (scrollBarType == ScrollBarType.Horizontal)
		{
		    if (this.m_itemPositionOffset < this.m_ScrollUIPanel.baseClipRegion.z)
			{
				// ドラックのみの場合、スクロールに制限がかかっている状態ではスクロールしないように設定
				isEnabled = false;
			}
		}

		foreach (GameObject itemObject in this.m_itemList)
		{
			// Collects components on the item and its active descendants.
			UIDragScrollView[] uiDragScrollViews = itemObject.GetComponentsInChildren<UIDragScrollView>();
			foreach (UIDragScrollView uiDragScrollView in uiDragScrollViews)
			{
				uiDragScrollView.enabled = isEnabled;
			}
		}
	}

	/// <summary>
	/// スクロールバーを初期位置に戻す
	/// </summary>
	public void ResetScrollPosition()
	{
		this.m_uiScrollView.ResetPosition();
	}

	/// <summary>
	/// スクロールバーを最下段へ戻す
	/// </summary>
	public void BottomScrollPosition()
	{
		this.m_uiScrollView.JumpToBottom();
	}

	/// <summary>
	/// スクロール位置の調整処理
	/// </summary>
	public void AdjustScrollPosition()
	{
		this.m_uiScrollView.UpdatePosition();
	}

	/// <summary>
	/// スクロールロック
	/// </summary>
	public void ScrollLock()
	{
		this.m_uiScrollView.enabled = false;
	}

	/// <summary>
	/// スクロールロック解除
	/// </summary>
	public void ScrollUnlock()
	{
		this.m_uiScrollView.enabled = true;
	}

	/// <summary>
	/// スクロールバーが可視化しているか
	/// </summary>
	public bool IsEnabledScrollBar()
	{
		if (this.m_uiScrollBar.alpha <= 0.0f)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// アニメーションを設定
	/// </summary>
	private void SetAnimation(GameObject item)
	{
		TweenPosition tweenPosition = item.GetComponent<TweenPosition>();
		if (tweenPosition == null)
		{
			return;
		}

		// Both ends start at the item's current place; the start point is moved off to one side
		// below.
		tweenPosition.to = item.transform.localPosition;
		tweenPosition.from = item.transform.localPosition;

		ScrollBarType scrollBarType = GetScrollBarType();
		if (scrollBarType == ScrollBarType.Vertical)
		{
			// Each item waits 0.1 s for every item already in the list, so the n-th added item
			// (counting from 0) starts n × 0.1 s after the first.
			tweenPosition.delay = this.m_itemList.Count * 0.1f;
			// Items whose target is more than one clip height below the item's world y lose their
			// tween. Others start one clip height lower and rise into place once Open enables and
			// plays them.
			if (tweenPosition.to.y < item.transform.position.y - this.m_ScrollUIPanel.baseClipRegion.w)
			{
				UnityEngine.Object.Destroy(tweenPosition);
			}
			else
			{
				tweenPosition.from = tweenPosition.to - new Vector3(0, this.m_ScrollUIPanel.baseClipRegion.w, 0);

				tweenPosition.StopAndReset();
				tweenPosition.enabled = false;
			}
		}
		else if (scrollBarType == ScrollBarType.Horizontal)
		{
			tweenPosition.delay = this.m_itemList.Count * 0.1f;
			if (tweenPosition.to.x > item.transform.position.x + this.m_ScrollUIPanel.baseClipRegion.z)
			{
				UnityEngine.Object.Destroy(tweenPosition);
			}
			else
			{
				// Horizontal items start one clip width to the right and slide left into place.
				tweenPosition.from = tweenPosition.to + new Vector3(this.m_ScrollUIPanel.baseClipRegion.z, 0, 0);

				tweenPosition.StopAndReset();
				tweenPosition.enabled = false;
			}
		}
	}

	/// <summary>
	/// アイテムの位置オフセットをリセット
	/// </summary>
	private void ResetItemPositionOffset()
	{
		this.m_itemPositionOffset = 0;
	}

	/// <summary>
	/// アイテムのサイズを取得
	/// </summary>
	private float GetItemSize(GameObject item)
	{
		ScrollBarType scrollBarType = GetScrollBarType();

        // Size priority: the UIScrollContent item size, then the grid cell, then the item's
        // BoxCollider, then widget bounds computed relative to the item. The first two give one
        // size for every item.
        Bounds localBounds = NGUIMath.CalculateRelativeWidgetBounds(item.transform, item.transform, true, true);
        BoxCollider boxCollider = item.GetComponent<BoxCollider>();

		if (scrollBarType == ScrollBarType.Vertical)
		{
			if (this.m_uiScrollContent != null)
			{
				return this.m_uiScrollContent.itemSize;
			}
			else if (this.m_uiGrid != null)
			{
				return this.m_uiGrid.cellHeight;
			}
			else if (boxCollider != null)
			{
				return boxCollider.size.y;
			}
			return localBounds.size.y;
		}
		else
		{
			if (this.m_uiScrollContent != null)
			{
				return this.m_uiScrollContent.itemSize;
			}
			else if (this.m_uiGrid != null)
			{
				return this.m_uiGrid.cellWidth;
			}
			else if (boxCollider != null)
			{
				return boxCollider.size.x;
			}
			return localBounds.size.x;
		}
	}

	/// <summary>
	/// スクロールバーの種類を取得
	/// </summary>
	private ScrollBarType GetScrollBarType()
	{
		if (this.m_uiScrollView.movement == UIScrollView.Movement.Vertical)
		{
			return ScrollBarType.Vertical;
		}
		else if (this.m_uiScrollView.movement == UIScrollView.Movement.Horizontal)
		{
			return ScrollBarType.Horizontal;
		}
		else
		{
			return ScrollBarType.None;
		}
	}

	/// <summary>
	/// TweenPositionの完了時
	/// </summary>
	private void OnTweenPositionFinished()
	{
		// Runs once per finished tween and waits until no item has an enabled tween, so the reset
		// and restore happen only after the last one.
		foreach (GameObject item in this.m_itemList)
		{
			TweenPosition tweenPosition = item.GetComponent<TweenPosition>();
			if (tweenPosition == null)
			{
				continue;
			}

			if (tweenPosition.enabled)
			{
				return;
			}
		}

		// 初期位置にスクロール
		ResetScrollPosition();
        // 保持していたrestrictWithinPanelの値に戻す
		this.m_uiScrollView.restrictWithinPanel = m_bkRestrictWithinPanel;
	}

	/// <summary>
	/// TweenPositionの完了時
	/// </summary>
	private void OnTweenPositionWithScrollbarFinished()
	{
		foreach (GameObject item in this.m_itemList)
		{
			TweenPosition tweenPosition = item.GetComponent<TweenPosition>();
			if (tweenPosition == null)
			{
				continue;
			}

			if (tweenPosition.enabled)
			{
				return;
			}
		}

		// Reattaches the bar on the view's axis after Open(bool, bool) detached it.
		if (this.m_uiScrollBar != null)
		{
			this.m_uiScrollBar.enabled = true;
			if (GetScrollBarType() == ScrollBarType.Vertical)
			{
				this.m_uiScrollView.verticalScrollBar = this.m_uiScrollBar;
			}
			else if (GetScrollBarType() == ScrollBarType.Horizontal)
			{
				this.m_uiScrollView.horizontalScrollBar = this.m_uiScrollBar;
			}
		}

		// 初期位置にスクロール
		ResetScrollPosition();
        // 保持していたrestrictWithinPanelの値に戻す
		this.m_uiScrollView.restrictWithinPanel = m_bkRestrictWithinPanel;
	}
}
}
