/*
 * Builds and keeps a scrolling list of selectable players. SetPlayerList copies the players and
 * rebuilds, and both exclusion setters rebuild once players are held. The sort, filter,
 * rental-name and event setters only store their value, which takes effect at the next rebuild.
 * DataSet destroys the old rows, filters and orders the players through SortedPlayers, adds one
 * item per player at a fixed row spacing and wires clicks to Callbacks. OnButtonClick feeds drum
 * choices back into the sort or filter and rebuilds, or flips the display mode on the existing
 * rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// Scrolling list of players to pick from (team organisation, contracts, skills, study abroad,
	/// training camp...). One SelectPlayerListItem per player, built from ListItemPrefab; players
	/// in the exclusion list are shown as already in the team. Sibling of ManagerListPanel.
	/// </summary>
	public class SelectPlayerListPanel : MonoBehaviourExtends
	{
		private const float ListAnimationDeley = 0.1f;

		public enum ListType
		{
			TeamOrganization,
			ExtendContract,
			ContractFree,
			SupportCenter,
			Skill,
			StudyAbroad,
			TrainingCamp,
		}

		public enum ItemDisplayMode
		{
			ParameterRank,
			ParameterValue,
			ParameterTotalValue,
			SkillSlot,
		}

		public enum PositionType
		{
			AllPosition,
			Catcher,
			FirstBaseman,
			SecondBaseman,
			ThirdBaseman,
			ShortBaseman,
			OutFielder,
			Starter,
			Middle,
			SetUpper,
			Closer,
		}

		public enum SortType
		{
			Normal,
			OrderPennant,
			OrderExciteMatch,
			OrderGvg,
			RentalRegisterGvg,
		}

		public enum StateType
		{
			None,
			OpenFieldPlayers,
			OpenPitchers,
		}

		public enum DrumrollShowType
		{
			None,
			Sort,
			Refinement,
		}

		public class CallbackGroup
		{
			public System.Action<GameObject, PlayerInfo> OnClick;
			public System.Action<GameObject, PlayerInfo> OnDoubleClick;
			public System.Action<GameObject, PlayerListItemProperty> OnItemCustomize;
			public System.Action<bool> OnChangeDisplayMode;
		}

		public class DrumrollCollection
		{
			public UIDrumrollWindow Sort;
			public UIDrumrollWindow Refinement;
		}

		public class ButtonCollection
		{
			public UIButton SortCancel;
			public UIButton SortDecide;
			public UIButton RefinementCancel;
			public UIButton RefinementDecide;
			public UIButton RefinementReset;
		}

		public ListType Type;
		public UIScrollViewCustom ScrollView;
		public GameObject ListItemPrefab;
		public CallbackGroup Callbacks = new CallbackGroup();
		public DrumrollCollection Drumroll = new DrumrollCollection();
		public ButtonCollection Buttons = new ButtonCollection();
		/// <summary>
		/// When this is Refinement, OnButtonClick treats any press other than the two cancels as a
		/// filter reset.
		/// </summary>
		public DrumrollShowType drumrollShowType = DrumrollShowType.None;
		public object additionInfo;
		public ItemDisplayMode DisplayMode = ItemDisplayMode.ParameterRank;

		/// <summary>
		/// Set only by SetPlayerList.
		/// </summary>
		public StateType State { get; private set; }

		private List<PlayerInfo> players = new List<PlayerInfo>();
		private List<SelectPlayerListItem> listItem = new List<SelectPlayerListItem>();
		/// <summary>
		/// Keys are "teamId:playerId"; for example, team 3 and player 120 give "3:120". Each
		/// SetExclusionList overload replaces both sets, so only one kind of exclusion is active at
		/// a time.
		/// </summary>
		private HashSet<string> excludeList = new HashSet<string>();
		private HashSet<long> excludeIdList = new HashSet<long>();
		/// <summary>
		/// True leaves excluded players out of the list; false shows them marked FirstTeam.
		/// </summary>
		private bool withOutExcluded;
		private SortType sortType = SortType.Normal;
		private PositionType positionFilter = PositionType.AllPosition;
		private Dictionary<long, string> rentalTeamNameTable;
		private CommonDefine.GameEventType specialEffectType;
		private bool showRank;
		private bool showRemaining;
		private bool showRemainingAsZero;

		/// <summary>Shows the players; isFielder picks the fielder or pitcher state.</summary>
		public void SetPlayerList(List<PlayerInfo> list, bool isFielder, bool showRank, bool showRemaining, bool showRemainingAsZero)
		{
			// The copy keeps later changes to the caller's list out of the panel. Null gives an
			// empty list, so DataSet then shows no rows.
			players = list != null ? new List<PlayerInfo>(list) : new List<PlayerInfo>();
			State = isFielder ? StateType.OpenFieldPlayers : StateType.OpenPitchers;
			this.showRank = showRank;
			this.showRemaining = showRemaining;
			this.showRemainingAsZero = showRemainingAsZero;
			DataSet();
		}

		/// <summary>Players of the team (ids) are marked as first team; withOutPut leaves them out of the list instead.</summary>
		public void SetExclusionList(List<TeamOrganizationInfo.IdSet> idList, bool withOutPut)
		{
			// idList must not be null, since Select is called on it directly.
			excludeList = new HashSet<string>(idList.Select(a => a.teamId + ":" + a.playerId));
			excludeIdList = new HashSet<long>();
			withOutExcluded = withOutPut;
			// Before SetPlayerList there is nothing to rebuild, and the new sets apply at the
			// first DataSet.
			if (players.Count > 0) DataSet();
		}

		public void SetExclusionList(List<long> playerIdList, bool withOutPut)
		{
			excludeList = new HashSet<string>();
			excludeIdList = new HashSet<long>(playerIdList);
			withOutExcluded = withOutPut;
			if (players.Count > 0) DataSet();
		}

		public void SetSortType(SortType type)
		{
			// Stored only; the new order shows at the next DataSet.
			sortType = type;
		}

		public void SetPlayerPositionFilter(PositionType type)
		{
			positionFilter = type;
		}

		public void SetRentalTeamName(Dictionary<long, string> table)
		{
			rentalTeamNameTable = table;
		}

		public void SetSpecialEffectType(CommonDefine.GameEventType type)
		{
			specialEffectType = type;
		}

		bool IsExcluded(PlayerInfo info)
		{
			// With the team-keyed set, a player with the same id in another team does not match.
			return excludeIdList.Contains(info.playerId) || excludeList.Contains(info.teamId + ":" + info.playerId);
		}

		bool MatchPosition(PlayerInfo info)
		{
			switch (positionFilter)
			{
				case PositionType.Catcher: return info.mainPositionId == (int)MainPositionType.Catcher;
				case PositionType.FirstBaseman: return info.mainPositionId == (int)MainPositionType.FirstBaseman;
				case PositionType.SecondBaseman: return info.mainPositionId == (int)MainPositionType.SecondBaseman;
				case PositionType.ThirdBaseman: return info.mainPositionId == (int)MainPositionType.ThirdBaseman;
				case PositionType.ShortBaseman: return info.mainPositionId == (int)MainPositionType.ShortBaseman;
				case PositionType.OutFielder: return info.mainPositionId == (int)MainPositionType.Outfielder;
				case PositionType.Starter: return info.mainPositionId == (int)MainPositionType.Starter;
				case PositionType.Middle: return info.mainPositionId == (int)MainPositionType.Middle;
				case PositionType.SetUpper: return info.mainPositionId == (int)MainPositionType.SetUpper;
				case PositionType.Closer: return info.mainPositionId == (int)MainPositionType.Closer;
			}
			// AllPosition, and any value not listed above, lets every player through.
			return true;
		}

		/// <summary>Index into PlayerInfo.position of the game the sort follows (-1: none).</summary>
		int SortGameIndex()
		{
			switch (sortType)
			{
				case SortType.OrderPennant: return (int)CommonDefine.GameBattleType.Pennant;
				case SortType.OrderExciteMatch: return (int)CommonDefine.GameBattleType.ExciteMatch;
				case SortType.OrderGvg:
				case SortType.RentalRegisterGvg: return (int)CommonDefine.GameBattleType.Gvg;
			}
			return -1;
		}

		List<PlayerInfo> SortedPlayers()
		{
			// Null entries are dropped before filtering.
			IEnumerable<PlayerInfo> list = players.Where(a => a != null && MatchPosition(a));
			if (withOutExcluded)
			{
				list = list.Where(a => !IsExcluded(a));
			}
			// For example, a player whose position[game] is 2 sorts before one whose value is 0,
			// whatever their power. For Normal, game is -1, so the first key is false for everyone
			// and power alone decides. LINQ ordering is stable, so players with equal power keep
			// their input order.
			int game = SortGameIndex();
			// 指定された試合の編成に入っている選手を先に、あとは総合力の高い順
			return list
				.OrderByDescending(a => game >= 0 && a.position != null && game < a.position.Count && a.position[game] > 0)
				.ThenByDescending(a => new PlayerInfoExtends(a).PlayerPower())
				.ToList();
		}

		private void DataSet()
		{
			// Destroy takes effect at the end of the frame, so old rows stay in the hierarchy
			// until then.
			foreach (var item in listItem)
			{
				if (item != null) Destroy(item.gameObject);
			}
			listItem.Clear();
			// Without a scroll view or prefab, the old rows are still cleared, but no new ones are
			// made.
			if (ScrollView == null || ListItemPrefab == null) return;

			float height = 0f;
			int index = 0;
			foreach (var info in SortedPlayers())
			{
				GameObject obj = NGUITools.AddChild(ScrollView.gameObject, ListItemPrefab);
				var item = obj.GetComponent<SelectPlayerListItem>();
				if (item == null) continue;
				var widget = obj.GetComponent<UIWidget>();
				// The first widget's height sets the spacing for every row. For example, a height
				// of 120 places rows at y 0, -120 and -240. If no row has a UIWidget, every row
				// sits at y 0.
				if (widget != null && height <= 0f) height = widget.height;
				obj.transform.localPosition = new Vector3(0f, -height * index, 0f);
				// Id is the row's place in sorted order, which is the index GetListItem takes.
				item.Id = index;
				var property = new PlayerListItemProperty(info);
				// Only visible as true when withOutExcluded is false, since excluded players are
				// otherwise filtered out.
				property.FirstTeam = IsExcluded(info);
				// The customize callback runs before SetItemProperty, so its changes to the
				// property are what the row shows.
				if (Callbacks.OnItemCustomize != null)
				{
					Callbacks.OnItemCustomize(obj, property);
				}
				item.SetItemProperty(property);
				item.ChangeDisplayMode(DisplayMode);
				var drawer = item.Widgets.MiniCard;
				if (rentalTeamNameTable != null) drawer.SetVisibleRental(rentalTeamNameTable);
				drawer.TeamOrganizationPlayerMode(TeamOrganizationInfo.IsSpecialEffectPlayer(specialEffectType, info));
				// The closures hold this row's player and object, so each row reports its own.
				PlayerInfo captured = info;
				UIEventListener listener = UIEventListener.Get(drawer.gameObject);
				// Clickable is read at click time, so a row can be made unclickable after it is
				// built.
				listener.onClick = go => { if (item.Clickable && Callbacks.OnClick != null) Callbacks.OnClick(obj, captured); };
				listener.onDoubleClick = go => { if (item.Clickable && Callbacks.OnDoubleClick != null) Callbacks.OnDoubleClick(obj, captured); };
				listItem.Add(item);
				index++;
			}
			ResetScrollView();
		}

		public SelectPlayerListItem GetListItem(int index)
		{
			// An index outside the list gives null.
			return (index >= 0 && index < listItem.Count) ? listItem[index] : null;
		}

		/// <summary>The new leader is shown as such, every other player of his kind loses the mark.</summary>
		public void ChangeLeader(PlayerInfo leader)
		{
			if (leader == null) return;
			// Only rows of the leader's kind (pitcher or fielder) change. A row counts as the
			// leader only when both playerId and teamId match.
			bool pitcher = leader.IsPitcher();
			foreach (var item in listItem)
			{
				var info = item.Property != null ? item.Property.Info : null;
				if (info == null || info.IsPitcher() != pitcher) continue;
				info.isLeader = (info.playerId == leader.playerId && info.teamId == leader.teamId) ? 1 : 0;
				item.UpdateItem();
			}
		}

		public void ResetScrollView()
		{
			if (ScrollView != null)
			{
				ScrollView.ResetPosition();
			}
		}

		/// <summary>Display mode toggle (rank/value) and the sort / refinement drum buttons.</summary>
		public void OnButtonClick()
		{
			UIButton button = UIButton.current;
			if (button == null) return;
			// A decide button applies only its own drum's choice, then rebuilds.
			if (button == Buttons.SortDecide || button == Buttons.RefinementDecide)
			{
				if (Drumroll.Sort != null && button == Buttons.SortDecide)
				{
					SetSortType((SortType)Drumroll.Sort.GetSelectedID());
				}
				if (Drumroll.Refinement != null && button == Buttons.RefinementDecide)
				{
					SetPlayerPositionFilter((PositionType)Drumroll.Refinement.GetSelectedID());
				}
				DataSet();
			}
			else if (button == Buttons.RefinementReset || (button != Buttons.SortCancel && button != Buttons.RefinementCancel && drumrollShowType == DrumrollShowType.Refinement))
			{
				SetPlayerPositionFilter(PositionType.AllPosition);
				DataSet();
			}
			else if (button != Buttons.SortCancel && button != Buttons.RefinementCancel)
			{
				// Only rank and value alternate; ParameterTotalValue or SkillSlot becomes
				// ParameterRank. The callback gets true when the mode is now ParameterValue.
				DisplayMode = DisplayMode == ItemDisplayMode.ParameterRank ? ItemDisplayMode.ParameterValue : ItemDisplayMode.ParameterRank;
				foreach (var item in listItem) item.ChangeDisplayMode(DisplayMode);
				if (Callbacks.OnChangeDisplayMode != null) Callbacks.OnChangeDisplayMode(DisplayMode == ItemDisplayMode.ParameterValue);
			}
		}

		private IEnumerator playerListOpen()
		{
			ResetScrollView();
			// Waiting one frame lets the reset scroll position settle before the tween starts.
			yield return 0;
			PlayOpenTween(this);
		}

		/// <summary>
		/// Plays the open tween of list (created on its object once, then reused) under the input
		/// guard. ManagerListPanel opens the same way.
		/// </summary>
		public static void PlayOpenTween(MonoBehaviour list)
		{
			// The settings below are applied only when the component is created here, so an
			// existing UIPlayTween keeps its own.
			UIPlayTween tween = list.gameObject.GetComponent<UIPlayTween>();
			if (tween == null)
			{
				tween = list.gameObject.AddComponent<UIPlayTween>();
				tween.tweenGroup = (int)UIPlayTween.TweenGroup.POPUP_OPEN;
				tween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
				tween.includeChildren = true;
				tween.resetOnPlay = true;
			}
			// The coroutine runs on list, so it stops if that object is disabled or destroyed.
			list.StartCoroutine(NGUIExtensions.CoAnimationPlayInputGuard(tween));
		}

		public void AnimateList()
		{
			StartCoroutine(playerListOpen());
		}
	}
}
