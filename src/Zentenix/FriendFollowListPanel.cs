/*
 * Shows the teams the player follows as a scrolling list, with the whole list kept in memory and
 * split into pages of 25 rows. Setup stores the list, works out the page count and toggles the
 * empty-state, pager and list objects. SetPage then sorts the list, rebuilds the rows for the
 * current page and updates the page label. The paging buttons and the sort callback only change
 * the page index or sort condition and call SetPage again. SetPage uses the scroll controller that
 * Start creates, so Start must have run before Setup or Open.
 */
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace Zentenix
{
	public class FriendFollowListPanel : UIElement
	{
		private static readonly float ListAnimationDeley = 0.1f;
		private static readonly int ListMaxNum = 5;
		private static readonly int ListItemHeight = 112;
		private static readonly float ListStartAnimationDeley = 0.4f;

		public UIScrollView	scrollView;
		public GameObject listPrefab;
		public GameObject goSort;
		public UIButton sortDecideButton;

		public UILabel title;

		public GameObject goPage;
		public UILabel labelPage;
		public UIButton buttonPageNext;
		public UIButton buttonPageBack;

		public UIButton buttonSort;

		public GameObject goNoFollow;
		public UIButton buttonSearch;

		public UIButton buttonRetutrn;

		private const int ListInPageMax = 25;

		private int page;
		private int page_max;
		public List<FollowInfo> followList = new List<FollowInfo>();

		public Action onClickSearch;

		/// <summary>
		/// Holds the last sort applied; starts as NONE, which SetPage treats as CLASSUP.
		/// </summary>
		FollowListDrumrollWindow.SortCondition sortCondition;
		AppUIScrollViewController scrollViewController;

		// Use this for initialization
		void Start()
		{
			this.sortCondition = FollowListDrumrollWindow.SortCondition.NONE;

			scrollViewController = new AppUIScrollViewController( scrollView.gameObject, scrollView.verticalScrollBar.gameObject, false );

			buttonSearch.onClick.Add( new EventDelegate( this.OnClickSearch ) );
			buttonPageNext.onClick.Add( new EventDelegate( this.OnClickNext ) );
			buttonRetutrn.onClick.Add( new EventDelegate( this.OnClickCancel ) );
			this.buttonPageNext.isEnabled = true;
			buttonPageBack.onClick.Add( new EventDelegate( this.OnClickBack ) );
			this.buttonPageBack.isEnabled = true;
		}

	

		public override void OnDestroy()
		{
			this.scrollView = null;
			this.listPrefab = null;
			this.goSort = null;
			this.sortDecideButton = null;

			this.title = null;

			this.goPage = null;
			this.labelPage = null;
			this.buttonPageNext = null;
			this.buttonPageBack = null;

			this.goNoFollow = null;
			this.buttonSearch = null;

			this.buttonRetutrn = null;

			if( this.scrollViewController != null )
			{
				this.scrollViewController.Dispose();
				this.scrollViewController = null;
			}

			base.OnDestroy();
		}

		/// <summary>
		/// Rebuilds the panel from a new follow list; the counts in the response fill the title's
		/// current and maximum wildcards.
		/// </summary>
		public void Setup(List<FollowInfo> list, FollowGetInfo.Response info)
		{
			this.page = 0;
			if (list.Count > 0)
			{
				this.goNoFollow.SetActive(false);

				this.goPage.SetActive(true);
				this.goSort.SetActive(false);
				this.scrollView.gameObject.SetActive(true);

				followList.Clear();
				followList = list;
				this.page = 0;
				// Ceiling division: 26 entries give 26 / 25 = 1 plus a remainder, so 2 pages;
				// exactly 25 give 1 page and the pager is hidden.
				this.page_max = list.Count / ListInPageMax;
				if( (list.Count % ListInPageMax) > 0 )
				{
					this.page_max++;
				}
				if( this.page_max <= 1 ) this.goPage.SetActive(false); else this.goPage.SetActive(true);

				// The stored sort condition is reused, so a new list keeps the user's chosen
				// order.
				SetPage(true, this.sortCondition);
			}
			else
			{
				followList.Clear();

				this.goNoFollow.SetActive(true);

				this.goPage.SetActive(false);
				this.goSort.SetActive(false);
				this.scrollView.gameObject.SetActive(false);

				this.buttonSearch.isEnabled = true;
			}

			this.SetWildCard( TextWildCard.FRIEND_NUMBER_CURRENT, info.follow_num.ToString() );
			this.SetWildCard( TextWildCard.FRIEND_NUMBER_MAX, info.follow_max_num.ToString() );
			this.title.text = GetText(TextId.FRIEND_MAIN_FOLLOW);
		}

		/// <summary>
		/// Returns true when there is nothing to show, so the caller can react to an empty list.
		/// </summary>
		public bool Open()
		{
			SetPage(true, this.sortCondition);
			Open( gameObject );
			if( this.followList.Count > 0 )
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Sorts the whole in-memory list, then recreates only the rows for the current page;
		/// in_anim is passed inverted to the controller's Open.
		/// </summary>
		void SetPage(bool in_anim, FollowListDrumrollWindow.SortCondition sort)
		{
			if( sort == FollowListDrumrollWindow.SortCondition.NONE )
			{
				sort = FollowListDrumrollWindow.SortCondition.CLASSUP;
			}

			// The sorted result replaces followList, so later pages are cut from the same order.
			followList = FollowListDrumrollWindow.SortList(followList, sort);

			// A change of sort puts the user back on page 0, because old page indices no longer
			// match the new order.
			if (sort != this.sortCondition)
			{
				this.sortCondition = sort;
				this.page = 0;
			}

			// Clamps the page end to the list size: with 30 entries on page 1, the range is 25 to
			// 50, clamped to 30, so 5 rows.
			int end = this.page * ListInPageMax + ListInPageMax;
			if( end > followList.Count )
			{
				end = followList.Count;
			}

			// Old rows are cleared first, so each call shows only one page.
			scrollViewController.RemoveAll();

			List<GameObject> goList = new List<GameObject>();
			for( int i = (this.page * ListInPageMax); i < end; i++ )
			{
				GameObject go = scrollViewController.AddItem( listPrefab, false );
				go.GetComponent<FriendFollowListValue>().SetFollowFriend(followList[i]);
				goList.Add(go);
			}

			scrollViewController.Open( !in_anim );
			scrollViewController.SetUIDragScrollViewRecursively();

			// The label is only written when the pager is visible.
			if( this.page_max > 1 )
			{
				this.labelPage.text = (this.page + 1).ToString() + "/" + this.page_max.ToString();
			}
		}

		void OnClickNext()
		{
			SeHandler.Play(SystemSeID.Click);

			this.page++;
			// Wraps forward: with 3 pages, page 2 becomes 3 % 3 = 0.
			this.page %= this.page_max;
			SetPage(false, this.sortCondition);
		}
		void OnClickBack()
		{
			SeHandler.Play(SystemSeID.Click);

			this.page--;
			// Wraps backward from the first page to the last.
			if( this.page < 0 )
			{
				this.page = this.page_max - 1;
			}
			SetPage(false, this.sortCondition);
		}

		void OnClickSort()
		{
			SeHandler.Play(SystemSeID.Click);

			// Passes OnSort as the callback and the current condition as the initial selection for
			// the sort window.
			var information = new FollowListDrumrollWindow.PostSetting(OnSort, this.sortCondition);
			this.PostCue(new TopBarCue(Cue.Category.UI, TopBarCue.Id.OpenFriendFollowListSortWindow).With(information));
		}

		void OnSort(FollowListDrumrollWindow.SortCondition condition)
		{
			// Skips the rebuild when the same condition is chosen again; otherwise SetPage resets
			// to page 0.
			if (this.sortCondition != condition)
			{
				SetPage(false, condition);
			}
		}

		void OnClickSearch()
		{
			SeHandler.Play(SystemSeID.Click);
			SeHandler.Play(SystemSeID.DialogOpen);

			if (this.onClickSearch != null)
			{
				this.onClickSearch();
			}
		}

		void OnClickCancel()
		{
			// Asks for a list refresh and clears the rows.
			FriendSceneWorker.RequestUpdateList();
			this.scrollViewController.RemoveAll();
			SeHandler.Play(SystemSeID.Cancel);
		}
	}
}
