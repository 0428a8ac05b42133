/*
 * Holds one entry in a player selection list. It binds a player list property to its mini card and
 * parameter drawer, works out whether the entry can be clicked, and sets its drag behaviour.
 * SetItemProperty runs the binding first and the status step second, because the status step reads
 * the Property field that the binding sets. Call ClickableFirstTeam before SetItemProperty to keep
 * first-team players clickable. Clean clears that permission again.
 */
namespace Zentenix
{
	using ProtocolService.Param;
	using UnityEngine;
	using System;

	public class SelectPlayerListItem : MonoBehaviourExtends
	{
		/// <summary>
		/// Kind of list an item is shown in, given to SkillPlayerListItem.SetItemProperty as its
		/// panel type. 6 is the study-abroad selection, which adds the study-abroad checks; the
		/// skill setting list is any other number, here 1.
		/// </summary>
		public static class STATUS
		{
			public const int SKILL = 1;
		}

		[Serializable]
		public class WidgetCollection
		{
			public MiniCardDrawer MiniCard;
			public PlayerParameterDrawer ParameterDrawer;
		};

		public WidgetCollection Widgets;
		public bool IsDisplayValue;
		public int Id;

		public PlayerListItemProperty Property;

		[NonSerialized]
		public bool Used;

		public bool Clickable;

		/// <summary>
		/// Setting Selected also switches the mini card's selected look, so the field and the card
		/// stay in step.
		/// </summary>
		public bool Selected
		{
			get { return _selected; }
			set
			{
				_selected = value;
				Widgets.MiniCard.SwitchSelected(value);
			}
		}

		[SerializeField]
		bool _selected;

		protected PlayerListItemProperty.ParameterCollection Param;	// Property.Param への参照

		protected bool isStarted;

		bool clickableFirstTeam;

		void Start()
		{
			isStarted = true;
		}

		void Update()
		{
		}

		/// <summary>
		/// Parameters are redrawn after inspector edits, but only once Start has run.
		/// </summary>
		protected virtual void OnValidate()
		{
			if (isStarted)
			{
				Widgets.ParameterDrawer.UpdateParameter();
			}
		}

		public virtual void SetItemProperty(PlayerListItemProperty prop)
		{
			SetItemPropertyInner(prop);

			SetUpChangeStatus(prop);
		}
		
		protected virtual void SetItemPropertyInner(PlayerListItemProperty prop)
		{
			Used = true;
			Property = prop;
			// Param gives subclasses the property's parameter collection.
			Param = Property.Param;

			// view for common miniCard
			Widgets.ParameterDrawer.SetProperty(prop);

			{ // UITeamOrganizationDragDropItem に Id, itemType を入れる
				GameObject dragDropItemObj = Widgets.MiniCard.gameObject;
				UITeamOrganizationDragDropItem dragDropItem = dragDropItemObj.GetComponent<UITeamOrganizationDragDropItem>();
				if (dragDropItem != null)
				{
					// If the mini card has a drag-drop component, it is tagged with this entry's
					// Id as a mini card list item.
					dragDropItem.SetId(UITeamOrganizationDragDropItem.ItemType.MiniCardList, this.Id);
				}
			}
		}

		protected virtual void SetUpChangeStatus(PlayerListItemProperty prop)
		{
			// Clickable starts true, and any of these checks can turn it off: a study record with
			// status 0, which also marks the card overseas; a first-team player, unless
			// ClickableFirstTeam was called; a registered rental; or a first-team player belonging
			// to another team.
			Clickable = true;

			if (prop.Info.studyInfoList != null)
			{
				if (prop.Info.studyInfoList.Exists(a => a.status == 0))
				{
					Widgets.MiniCard.Param.Status.Overseas = true;
					Clickable = false;
				}
			}

			if (!clickableFirstTeam && Property.FirstTeam)
			{
				Clickable = false;
			}

			var rented = (Property.FirstTeam && Property.Info.IsOtherTeam());	//	自軍ではない

			if (Property.RegisteredRental || rented)	//	自軍ではない
			{
				Clickable = false;
			}

			Widgets.MiniCard.Param.Status.FirstTeam = Property.FirstTeam;
			Widgets.MiniCard.Param.Status.Rented = rented;
			Widgets.MiniCard.Param.Status.RegisteredRental = Property.RegisteredRental;

			// Entries start with drag-drop off and drag scrolling on, so dragging an entry moves
			// the list.
			EnableDragScroll(false);
		}

		public virtual void UpdateItem()
		{
			// Sets the same status flags as SetUpChangeStatus, then redraws the card. Clickable
			// and the overseas flag are left unchanged.
			Widgets.MiniCard.Param.Status.FirstTeam = Property.FirstTeam;
			Widgets.MiniCard.Param.Status.Rented = (Property.FirstTeam && Property.Info.IsOtherTeam());
			Widgets.MiniCard.Param.Status.RegisteredRental = Property.RegisteredRental;
			Widgets.MiniCard.updateParameter();
		}

		void SetUpChangeFirstTeam(bool isFirstTeam)
		{
			Widgets.MiniCard.Param.Status.FirstTeam = isFirstTeam;
		}

		public void ClickableFirstTeam()
		{
			clickableFirstTeam = true;
		}

		public void ChangeDisplayMode(SelectPlayerListPanel.ItemDisplayMode displayMode)
		{
			Widgets.ParameterDrawer.ChangeDisplayMode(displayMode);
		}

		public void EnableDragScroll(bool enable)
		{
			var cardDeform = Widgets.MiniCard.gameObject;
			// ドラッグ＆ドロップの変更を行います。
			UITeamOrganizationDragDropItem teamOrganizationDragDropItem = 
				cardDeform.GetComponent<UITeamOrganizationDragDropItem>();
			if (teamOrganizationDragDropItem != null)
			{
				teamOrganizationDragDropItem.enabled = enable;
			}

			UIDragScrollView item = cardDeform.GetComponent<UIDragScrollView>();
			// Enabling removes the scroll forwarder, which Unity destroys at the end of the frame.
			// Disabling adds one if it is missing and points it at the nearest parent scroll view.
			if (enable)
			{
				if (item)
				{
					Destroy(item);
				}
			}
			else
			{
				if (!item)
				{
					item = cardDeform.AddComponent<UIDragScrollView>();
				}
				item.scrollView = GetComponentInParent<UIScrollView>();
			}
		}

		public void Clean()
		{
			if (Used)
			{
				Widgets.MiniCard.Clean();
			}

			// Used stays true, so later Clean calls clean the card again. The first-team
			// permission must be granted anew before the next SetItemProperty.
			clickableFirstTeam = false;
		}
	}
}
