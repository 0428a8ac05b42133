using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Drum-roll picker window with one or two drums (Pos1st, Pos2nd). Each drum is an object that
	/// carries the scroll view, the UIGrid and the UICenterOnChild, with one row per entry as its
	/// children. The row centred on the drum is the selected one; GetSelectedID and
	/// GetSelectedElement return it.
	/// The drums, title and captions come from the prefab, or from Initialize for windows built in
	/// code.
	/// </summary>
	public class UIDrumrollWindow : MonoBehaviour
	{
		public const int Pos1st = 0;
		public const int Pos2nd = 1;

		/// <summary>Parts of the window, set in the prefab.</summary>
		[System.Serializable]
		public class WidgetsCollection
		{
			public UILabel title;

			/// <summary>Caption above each drum, by position.</summary>
			public UILabel[] captions = new UILabel[0];

			/// <summary>Drum objects, by position.</summary>
			public GameObject[] drums = new GameObject[0];

			/// <summary>Covers the window's second drum when that drum cannot be used.</summary>
			public GameObject grayMask;
		}

		public WidgetsCollection widgets = new WidgetsCollection();

		/// <summary>Row prefab; its UILabel (on it or a child) shows the entry's text.</summary>
		public GameObject DrumrollListPrefab;

		private UIPanel parentPanel;
		private List<UIDrumrollElement>[] elements = new List<UIDrumrollElement>[0];
		private int[] selected = new int[0];

		void Awake()
		{
			if (widgets.title == null)
			{
				widgets.title = FindLabel("Label_Title");
			}
			if (widgets.captions == null || widgets.captions.Length == 0)
			{
				List<UILabel> captions = new List<UILabel>();
				UILabel caption;
				while ((caption = FindLabel("Label_Caption_" + (captions.Count + 1))) != null)
				{
					captions.Add(caption);
				}
				widgets.captions = captions.ToArray();
			}
		}

		private UILabel FindLabel(string name)
		{
			GameObject go = UnityExtention.FindChild(gameObject, name, true);
			return go != null ? go.GetComponent<UILabel>() : null;
		}

		/// <summary>
		/// Sets up a window built in code: its title label and the object of its one drum.
		/// </summary>
		public void Initialize(UILabel title, GameObject drumRoot)
		{
			widgets.title = title;
			widgets.drums = new GameObject[] { drumRoot };
			if (drumRoot.GetComponent<UICenterOnChild>() == null)
			{
				drumRoot.AddComponent<UICenterOnChild>();
			}
		}

		/// <summary>
		/// The window's own panel. A drum that clips through a panel of its own is drawn just above
		/// it.
		/// </summary>
		public void SetPanel(UIPanel panel)
		{
			parentPanel = panel;
			foreach (GameObject drum in widgets.drums)
			{
				if (drum == null) continue;
				UIPanel drumPanel = drum.GetComponent<UIPanel>();
				if (drumPanel != null && drumPanel != parentPanel)
				{
					drumPanel.depth = parentPanel.depth + 1;
				}
			}
		}

		public bool GrayMaskActive
		{
			get { return widgets.grayMask != null && widgets.grayMask.activeSelf; }
			set
			{
				if (widgets.grayMask != null) NGUITools.SetActive(widgets.grayMask, value);
			}
		}

		public void SetTitle(string title)
		{
			if (widgets.title != null) widgets.title.text = title;
		}

		public void SetCaption(string caption, int pos = Pos1st)
		{
			if (pos < widgets.captions.Length && widgets.captions[pos] != null)
			{
				widgets.captions[pos].text = caption;
			}
		}

		public GameObject GetDrum(int pos)
		{
			return pos < widgets.drums.Length ? widgets.drums[pos] : null;
		}

		public UICenterOnChild GetCenterOnChild(int pos)
		{
			GameObject drum = GetDrum(pos);
			return drum != null ? drum.GetComponent<UICenterOnChild>() : null;
		}

		/// <summary>An inactive drum shows its rows but cannot be scrolled.</summary>
		public void SetActiveDrum(int pos, bool active)
		{
			GameObject drum = GetDrum(pos);
			if (drum == null) return;
			UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(drum);
			if (scrollView != null) scrollView.enabled = active;
			foreach (BoxCollider collider in drum.GetComponentsInChildren<BoxCollider>(true))
			{
				collider.enabled = active;
			}
		}

		/// <summary>
		/// Replaces the drum's rows with one row per entry and selects the entry with selectedId
		/// (the first one when no entry has it).
		/// </summary>
		public void SetDrumrollList(List<DrumrollElementInfo> list, int selectedId = 0, int pos = Pos1st)
		{
			GameObject drum = GetDrum(pos);
			if (drum == null) return;
			EnsureSlots(pos);

			NGUITools.DestroyChildren(drum.transform);
			List<UIDrumrollElement> rows = new List<UIDrumrollElement>();
			for (int i = 0; i < list.Count; i++)
			{
				DrumrollElementInfo info = list[i];
				GameObject go = NGUITools.AddChild(drum, DrumrollListPrefab);
				// Named by index so a grid that sorts by name keeps the list order.
				go.name = i.ToString("D3");
				NGUITools.SetActive(go, true);
				UIDrumrollElement element = go.GetComponent<UIDrumrollElement>();
				if (element == null) element = go.AddComponent<UIDrumrollElement>();
				element.id = info.id;
				element.label = info.label;
				element.uiLabel = go.GetComponentInChildren<UILabel>(true);
				if (element.uiLabel != null)
				{
					element.uiLabel.text = info.label;
					if (info.colorType != DrumrollElementInfo.Color_Default)
					{
						element.uiLabel.color = info.color;
					}
				}
				rows.Add(element);
			}
			elements[pos] = rows;

			UIGrid grid = drum.GetComponent<UIGrid>();
			if (grid != null) grid.Reposition();
			UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(drum);
			if (scrollView != null) scrollView.ResetPosition();

			UICenterOnChild center = drum.GetComponent<UICenterOnChild>();
			if (center != null)
			{
				int drumPos = pos;
				center.onCenter = delegate(GameObject centered) { OnCenter(drumPos, centered); };
			}

			int index = FindIndex(pos, e => e.id == selectedId);
			Select(pos, index >= 0 ? index : 0);
		}

		/// <summary>Rows made from plain texts; the entry at index i gets the id firstId + i.</summary>
		public void SetDrumrollList(List<string> list, int selectedId, int pos, int firstId)
		{
			List<DrumrollElementInfo> infos = new List<DrumrollElementInfo>();
			for (int i = 0; i < list.Count; i++)
			{
				infos.Add(new DrumrollElementInfo(firstId + i, list[i]));
			}
			SetDrumrollList(infos, selectedId, pos);
		}

		/// <summary>Turns the drum to the entry with this id; without such an entry nothing changes.</summary>
		public void SetTarget(int id, int pos = Pos1st)
		{
			int index = FindIndex(pos, e => e.id == id);
			if (index >= 0) Select(pos, index);
		}

		/// <summary>Turns the drum to the entry with this text; without such an entry nothing changes.</summary>
		public void SetTarget(string label, int pos = Pos1st)
		{
			int index = FindIndex(pos, e => e.label == label);
			if (index >= 0) Select(pos, index);
		}

		/// <summary>Makes the entry with this id the selected one; without such an entry nothing changes.</summary>
		public void SetSelectedId(int id, int pos = Pos1st)
		{
			SetTarget(id, pos);
		}

		/// <summary>The selected row, or null when the drum has no rows.</summary>
		public UIDrumrollElement GetSelectedElement(int pos = Pos1st)
		{
			if (pos >= elements.Length || elements[pos] == null) return null;
			int index = selected[pos];
			return index >= 0 && index < elements[pos].Count ? elements[pos][index] : null;
		}

		/// <summary>Id of the selected row; 0 when the drum has no rows.</summary>
		public long GetSelectedID(int pos = Pos1st)
		{
			UIDrumrollElement element = GetSelectedElement(pos);
			return element != null ? element.id : 0;
		}

		public List<UIDrumrollElement> GetUIElementList(int pos)
		{
			if (pos >= elements.Length || elements[pos] == null) return new List<UIDrumrollElement>();
			return elements[pos];
		}

		private void EnsureSlots(int pos)
		{
			if (pos < elements.Length) return;
			System.Array.Resize(ref elements, pos + 1);
			System.Array.Resize(ref selected, pos + 1);
		}

		private int FindIndex(int pos, System.Predicate<UIDrumrollElement> match)
		{
			if (pos >= elements.Length || elements[pos] == null) return -1;
			return elements[pos].FindIndex(match);
		}

		private void Select(int pos, int index)
		{
			EnsureSlots(pos);
			selected[pos] = index;
			UIDrumrollElement element = GetSelectedElement(pos);
			UICenterOnChild center = GetCenterOnChild(pos);
			if (element != null && center != null)
			{
				center.CenterOn(element.transform);
			}
		}

		/// <summary>The user turned the drum: the row now in the centre becomes the selection.</summary>
		private void OnCenter(int pos, GameObject centered)
		{
			if (centered == null) return;
			int index = FindIndex(pos, e => e.gameObject == centered);
			if (index >= 0) selected[pos] = index;
		}
	}
}
