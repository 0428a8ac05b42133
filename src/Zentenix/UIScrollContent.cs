using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Lays out the items of a scroll view (the direct children of the object this sits on, next to
	/// its UIScrollView) one itemSize apart along the view's movement: downward for a vertical view,
	/// rightward for a horizontal one. When the list has more entries (minIndex..maxIndex) than
	/// item objects, the items are reused while scrolling: an item that leaves the visible area on
	/// one side moves to the other side and onInitializeItem fills it with the entry it now shows.
	/// </summary>
	public class UIScrollContent : MonoBehaviour
	{
		public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

		/// <summary>Distance between two neighbouring items.</summary>
		public int itemSize = 100;

		/// <summary>First and last entry index shown when items are reused.</summary>
		public int minIndex = 0;
		public int maxIndex = 0;

		/// <summary>
		/// Extra items kept on each side of the visible area before an item is moved to the other
		/// end; set to the item count, nothing is ever moved.
		/// </summary>
		public int marginPage = 0;

		/// <summary>Inactive items get no slot and are left where they are.</summary>
		public bool notCalculateWidgetBoundsInactive = false;

		public OnInitializeItem onInitializeItem;

		private UIScrollView scrollView;
		private UIPanel panel;
		private List<Transform> items = new List<Transform>();

		void Awake()
		{
			CacheScrollView();
		}

		void LateUpdate()
		{
			WrapContent();
		}

		private void CacheScrollView()
		{
			if (scrollView == null) scrollView = GetComponent<UIScrollView>();
			if (panel == null) panel = GetComponent<UIPanel>();
		}

		private bool IsHorizontal
		{
			get { return scrollView != null && scrollView.movement == UIScrollView.Movement.Horizontal; }
		}

		/// <summary>Destroys every item and forgets them.</summary>
		public void ClearAll()
		{
			items.Clear();
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				Transform child = transform.GetChild(i);
				child.parent = null;
				Destroy(child.gameObject);
			}
			UpdateBoundsNoSort();
		}

		/// <summary>Lays the items out in the order they were added (sibling order).</summary>
		public void SortSimple()
		{
			CollectChildren();
			Layout();
		}

		/// <summary>
		/// Lays the items out again in the order they have now, closing the gaps left by removed
		/// items; items added since the last sort follow in the order they were added.
		/// </summary>
		public void SortCurrentOrder()
		{
			List<Transform> current = new List<Transform>();
			foreach (Transform t in items)
			{
				if (t != null && t.parent == transform) current.Add(t);
			}
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (!current.Contains(child)) current.Add(child);
			}
			items = current;
			Layout();
		}

		/// <summary>
		/// Lays the items out in the order of their present positions along the scroll movement
		/// (top to bottom, or left to right).
		/// </summary>
		public void SortBasedOnScrollMovement()
		{
			CacheScrollView();
			CollectChildren();
			if (IsHorizontal)
			{
				items.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
			}
			else
			{
				items.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
			}
			Layout();
		}

		/// <summary>Recomputes the scroll bounds for the items where they stand.</summary>
		public void UpdateBoundsNoSort()
		{
			CacheScrollView();
			if (scrollView != null)
			{
				scrollView.InvalidateBounds();
				scrollView.UpdateScrollbars();
			}
		}

		private void CollectChildren()
		{
			items.Clear();
			for (int i = 0; i < transform.childCount; i++)
			{
				items.Add(transform.GetChild(i));
			}
		}

		private void Layout()
		{
			CacheScrollView();
			bool horizontal = IsHorizontal;
			int slot = 0;
			foreach (Transform t in items)
			{
				if (notCalculateWidgetBoundsInactive && !t.gameObject.activeSelf) continue;
				t.localPosition = horizontal
					? new Vector3(slot * itemSize, 0.0f, 0.0f)
					: new Vector3(0.0f, -slot * itemSize, 0.0f);
				slot++;
			}
			UpdateBoundsNoSort();
		}

		/// <summary>
		/// Moves items that are more than half the list length (plus marginPage items) away from
		/// the centre of the visible area to the other end, within minIndex..maxIndex.
		/// </summary>
		private void WrapContent()
		{
			CacheScrollView();
			int count = items.Count;
			if (panel == null || count == 0 || itemSize <= 0) return;
			if (maxIndex - minIndex + 1 <= count) return;

			bool horizontal = IsHorizontal;
			Vector4 clip = panel.finalClipRegion;
			float center = horizontal ? clip.x : clip.y;
			float extents = itemSize * (count + marginPage * 2) * 0.5f;
			float length = itemSize * count;

			for (int i = 0; i < count; i++)
			{
				Transform t = items[i];
				if (t == null) continue;
				Vector3 pos = t.localPosition;
				float p = horizontal ? pos.x : pos.y;
				float distance = p - center;
				float moved = p;
				if (distance < -extents) moved = p + length;
				else if (distance > extents) moved = p - length;
				if (moved == p) continue;

				int realIndex = horizontal ? Mathf.RoundToInt(moved / itemSize) : Mathf.RoundToInt(-moved / itemSize);
				if (realIndex < minIndex || realIndex > maxIndex) continue;

				if (horizontal) pos.x = moved; else pos.y = moved;
				t.localPosition = pos;
				if (onInitializeItem != null) onInitializeItem(t.gameObject, i, realIndex);
			}
		}
	}
}
