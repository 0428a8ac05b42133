/*
 * Shows the teams that follow the player, fetching 50-row pages from the server in a chosen sort
 * order. GetInfo posts a GetFollower cue for a row range. InitSetup receives the reply with the
 * total follower count, from which it works out the page count, and Setup stores the rows under
 * the current page index in dicFollowList. Paging reuses a cached page or fetches a missing one. A
 * new sort clears the cache and restarts at page 0. The sort drumroll's element ids are the
 * SortCondition values, so a selection casts straight back to a condition.
 */
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using UnityEngine;

namespace Zentenix
{
	public class FriendFollowerListPanel : UIElement
	{
		private static readonly float ListAnimationDeley = 0.1f;
		private static readonly int ListMaxNum = 5;
		private static readonly int ListItemHeight = 112;
		private static readonly float ListStartAnimationDeley = 0.4f;

		public UIScrollView scrollView;
		public GameObject listPrefab;
		public GameObject goSort;
		public UIButton sortButton;
		public UIButton sortDecideButton;
		public UIButton sortCancelButton;
		public UIDrumrollWindow SortPanel;

		public UILabel title;

		public GameObject goPage;
		public UILabel labelPage;
		public UIButton buttonPageNext;
		public UIButton buttonPageBack;

		public UIButton buttonBack;

		public GameObject goNoFollow;

		/// <summary>
		/// Page size for server requests and for the page count.
		/// </summary>
		public const int ListInPageMax = 50;
		private int page;
		private int page_max;

		private int follower_max;

		/// <summary>
		/// Set by UpdateInfo and consumed once by IsNeedInitSetup to force a full setup.
		/// </summary>
		private bool isNeedInitInfo;

		AppUIScrollViewController scrollViewController;

		SortCondition sortCondition;
		/// <summary>
		/// Page index to rows already received for the current sort; cleared on re-init or sort
		/// change.
		/// </summary>
		public Dictionary<int, List<FollowInfo>> dicFollowList = new Dictionary<int, List<FollowInfo>>();
		/// <summary>
		/// Maps each condition to the sort and order values sent to the server; NONE has no entry,
		/// so lookups must use one of the four real conditions.
		/// </summary>
		private Dictionary<SortCondition, SortOrder> dicSortOrder = new Dictionary<SortCondition, SortOrder>
		{
			{SortCondition.CLASSUP, new SortOrder(2, 2)},
			{SortCondition.CLASSDOWN, new SortOrder(2, 1)},
			{SortCondition.LVUP, new SortOrder(1, 2)},
			{SortCondition.LVDOWN, new SortOrder(1, 1)},
		};

		private bool noOpenAnimation = false;

		// Use this for initialization
		void Start()
		{
			this.sortCondition = SortCondition.NONE;
			isNeedInitInfo = false;

			// Element ids are the enum values, which lets OnClickSortDecide cast GetSelectedID
			// back to a SortCondition.
			List<DrumrollElementInfo> InfoList = new List<DrumrollElementInfo>();
			InfoList.Add(new DrumrollElementInfo((long)SortCondition.CLASSUP, GetText(TextId.FRIEND_SORT_CONDITIONS_FOLLOW_CLASSUP)));
			InfoList.Add(new DrumrollElementInfo((long)SortCondition.CLASSDOWN, GetText(TextId.FRIEND_SORT_CONDITIONS_FOLLOW_CLASSDOWN)));
			InfoList.Add(new DrumrollElementInfo((long)SortCondition.LVUP, GetText(TextId.FRIEND_SORT_CONDITIONS_FOLLOW_LVUP)));
			InfoList.Add(new DrumrollElementInfo((long)SortCondition.LVDOWN, GetText(TextId.FRIEND_SORT_CONDITIONS_FOLLOW_LVDOWN)));
			this.SortPanel.SetDrumrollList(InfoList, 0, 0);

			buttonBack.onClick.Add( new EventDelegate( this.OnClickBack ) );
			sortDecideButton.onClick.Add( new EventDelegate( this.OnClickSortDecide ) );
			sortCancelButton.onClick.Add( new EventDelegate( this.OnClickSortCancel ) );
			buttonPageNext.onClick.Add( new EventDelegate( this.OnClickPageNext ) );
			this.buttonPageNext.isEnabled = true;
			buttonPageBack.onClick.Add( new EventDelegate( this.OnClickPageBack ) );
			this.buttonPageBack.isEnabled = true;

			scrollViewController = new AppUIScrollViewController( scrollView.gameObject, scrollView.verticalScrollBar.gameObject, false );
		}

		public override void OnDestroy()
		{
			this.scrollView = null;
			this.listPrefab = null;
			this.goSort = null;
			this.sortDecideButton = null;
			this.SortPanel = null;

			this.title = null;

			this.goPage = null;
			this.labelPage = null;
			this.buttonPageNext = null;
			this.buttonPageBack = null;

			this.buttonBack = null;

			this.goNoFollow = null;

			if( this.scrollViewController != null )
			{
				this.scrollViewController.Dispose();
				this.scrollViewController = null;
			}

			base.OnDestroy();
		}

		public void GetInitInfo()
		{
			GetInfo(0, SortCondition.CLASSUP);
		}
		/// <summary>
		/// Fetches the current page again with the current sort and flags the reply for a full
		/// setup.
		/// </summary>
		public void UpdateInfo()
		{
			this.isNeedInitInfo = true;
			this.noOpenAnimation = true;
			GetInfo(this.page, this.sortCondition);
		}

		/// <summary>
		/// Requests one page as a half-open row range: page 2 gives start 100 and end 150.
		/// </summary>
		void GetInfo(int _page, SortCondition sort)
		{
			this.page = _page;
			this.sortCondition = sort;
			int start = this.page * ListInPageMax;
			int end = start + ListInPageMax;

			var sortOrder = this.dicSortOrder[this.sortCondition];
			var param =  new FriendSceneWorker.GetFollowerInfo(start, end, sortOrder.sort, sortOrder.order);
			this.PostCue(new FriendCue(Cue.Category.UI, FriendCue.Id.GetFollower).With(param));
		}


		/// <summary>
		/// True once after UpdateInfo, and also whenever the panel is not opened; otherwise false.
		/// </summary>
		public bool IsNeedInitSetup()
		{
			if( this.isNeedInitInfo )
			{
				this.isNeedInitInfo = false;
				return true;
			}
			if( this.State != UIElement.ElementState.Opened ) return true;
			return false;
		}
		/// <summary>
		/// Clears the page cache and sizes paging from follower_num, the total, not from the rows
		/// received: 120 followers give 2 full pages plus a remainder, so 3 pages.
		/// </summary>
		public void InitSetup(List<FollowInfo> list, FollowGetInfo.Response info)
		{
			this.dicFollowList.Clear();
			follower_max = info.follower_num;
			if( this.follower_max > 0 )
			{
				this.goNoFollow.SetActive(false);

				this.goPage.SetActive(true);
				this.goSort.SetActive(false);

				this.page_max = this.follower_max / ListInPageMax;
				if( (this.follower_max % ListInPageMax) > 0 )
				{
					this.page_max++;
				}
				if( this.page_max <= 1 ) this.goPage.SetActive(false); else this.goPage.SetActive(true);

				Setup(list, true);
			}
			else
			{
				this.goNoFollow.SetActive(true);

				this.goPage.SetActive(false);
				this.goSort.SetActive(false);
				scrollViewController.RemoveAll();
			}

			var dic = new Dictionary<TextWildCard,string>();
			dic[TextWildCard.FRIEND_NUMBER_CURRENT] = this.follower_max.ToString();
			dic[TextWildCard.FRIEND_NUMBER_MAX] = info.follower_max_num.ToString();
			this.title.text = GetText(TextId.FRIEND_MAIN_FOLLOWER, dic);
		}

		/// <summary>
		/// Caches the rows under the current page index, then shows them.
		/// </summary>
		public void Setup(List<FollowInfo> list, bool in_anim)
		{
			this.dicFollowList[this.page] = list;
			SetPage(this.dicFollowList[this.page], in_anim);
		}

		public void Open()
		{
			// 開いている時は処理しない。
			if( this.State == UIElement.ElementState.Opened ) return;
			Open( gameObject );
		}

		/// <summary>
		/// Syncs the drumroll to the current sort before rebuilding the rows from the given list.
		/// </summary>
		void SetPage(List<FollowInfo> list, bool in_anim)
		{
			this.SortPanel.SetTarget((int)this.sortCondition, 0);

			scrollViewController.RemoveAll();

			List<GameObject> goList = new List<GameObject>();
			for (int i = 0; i < list.Count; i++)
			{
				GameObject go = scrollViewController.AddItem( listPrefab, false );
				go.GetComponent<FriendFollowListValue>().SetFollower(list[i]);
				goList.Add(go);
			}

			scrollViewController.Open( !in_anim );
			scrollViewController.SetUIDragScrollViewRecursively();

			if( this.page_max > 1 )
			{
				this.labelPage.text = (this.page + 1).ToString() + "/" + this.page_max;
			}
		}

		void PageChange()
		{
			// Cached pages are shown at once; missing ones are requested, and the reply comes back
			// through Setup.
			if (this.dicFollowList.ContainsKey(this.page))
			{
				SetPage(this.dicFollowList[this.page], false);
			}
			else
			{
				GetInfo(this.page, this.sortCondition);
			}
		}


		void OnClickPageNext()
		{
			SeHandler.Play(SystemSeID.Click);

			this.page++;
			// Wraps forward: with 3 pages, page 2 becomes 3 % 3 = 0.
			this.page %= this.page_max;
			PageChange();
		}
		void OnClickPageBack()
		{
			SeHandler.Play(SystemSeID.Click);

			this.page--;
			// Wraps backward from the first page to the last.
			if( this.page < 0 )
			{
				this.page = this.page_max - 1;
			}
			PageChange();
		}


		//戻る
		void OnClickBack()
		{
			FriendSceneWorker.RequestUpdateList();
			SeHandler.Play(SystemSeID.Cancel);

			scrollViewController.RemoveAll();
			Close( gameObject );
		}

		void OnClickSort()
		{
			SeHandler.Instance.Play(SystemSeID.Click);
		}
		void OnClickSortDecide()
		{
			SeHandler.Instance.Play(SystemSeID.Click);

			SortCondition selectCondition = (SortCondition)SortPanel.GetSelectedID(0);

			// Picking the current sort again does nothing.
			if( selectCondition == this.sortCondition ) return;

			this.sortCondition = SortCondition.NONE;
			// Cached pages were fetched in the old order, so they are dropped and page 0 is
			// requested with the new sort.
			this.dicFollowList.Clear();
			GetInfo(0, selectCondition);
		}
		void OnClickSortCancel()
		{
			SeHandler.Instance.Play(SystemSeID.Cancel);
		}

		/// <summary>
		/// NONE is -1 and the real conditions are 0 to 3, which are also the drumroll element ids.
		/// </summary>
		public enum SortCondition
		{
			NONE = -1,
			CLASSUP,
			CLASSDOWN,
			LVUP,
			LVDOWN,
		}

		/// <summary>
		/// Pair of values sent with a follower request: sort is 2 for class and 1 for level, and
		/// order is 2 for the UP conditions and 1 for the DOWN ones.
		/// </summary>
		public class SortOrder
		{
			public int sort;
			public int order;
			public SortOrder(int _sort, int _order)
			{
				this.sort = _sort;
				this.order = _order;
			}
		}
	}
}
