/*
 * Renders a compact player or manager card from one mutable Parameter object onto a fixed set of
 * NGUI widgets, and forwards click, double-click and long-press gestures to caller-supplied
 * actions. The SetPlayerInfo, SetManagerInfo and SetOriginalPlayerInfo entry points copy data into
 * Param and then call updateParameter, which redraws every widget from Param, Info, mCard and the
 * stored original positions. Some widgets are hidden again after updateParameter by SetOthersCard
 * or the contract-hyphen step, so those calls must come after the redraw. Two InvokeRepeating
 * timers alternate the first-team/extended badges and the rental labels every two seconds. A
 * per-frame Update drives the optional team-logo switcher that original players use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class MiniCardDrawer : MonoBehaviourExtends
	{
		/// <summary>
		/// Widget references wired in the inspector. Several of them (PowrUpCount, RarityObj,
		/// RarityLevel, RarityLevelMax, Leader) may be left empty and are then looked up by child
		/// path at runtime.
		/// </summary>
		[Serializable]
		public class WidgetCollection
		{
			public UILabel Name;

			public UISprite TeamColorLine;

			public UISprite TeamLogo;

			public UISprite Cost;

			public UISprite Cost_Caption;

			public UISprite Position;

			public UILabel Contract;

			public UISprite ContractBg;

			public UISprite Condition;

			public UISprite ManagerMark;

			public UISprite Leader;

			public UISprite PlayerImage;

			public UISprite CardBg;

			public UISprite RarityBg;

			public GameObject Selected;

			public GameObject Cursor;

			public GameObject EffectFirstTeam;

			public GameObject EffectFirstTeamBG;

			public GameObject EffectOverseas;

			public GameObject EffectOverseasBG;

			public GameObject EffectSlump;

			public GameObject EffectPowerUp;

			public GameObject EffectStudyAbroad3times;

			public GameObject EffectStudyAbroadConstractShortage;

			public GameObject EffectStudyAbroadNotCovered;

			public GameObject EffectExtended;

			public GameObject EffectRarityShortage;

			public GameObject EffectNotPossession;

			public GameObject EffectRegistrationIn;

			public GameObject EffectExempt;

			public GameObject EffectEncouragement;

			public GameObject EffectSpecialAbility;

			public GameObject EffectSpecialPoint;

			public GameObject EffectSpecialPointAbility;

			public GameObject SPObj;

			public GameObject SPLevelMaxObj;

			public UILabel SPLevel;

			public GameObject RarityObj;

			public UILabel RarityLevel;

			public UILabel RarityLevelMax;

			public GameObject EffectRevivalGot;

			public GameObject EffectDuplicate;

			public GameObject EffectRented;

			public GameObject EffectRegisteredRental;

			public GameObject RentalMark;

			public GameObject RentalInfo;

			public GameObject RentalCostFree;

			public UILabel RentalTeamName;

			public UILabel PowrUpCount;

			/// <summary>
			/// Not serialized because it is a runtime clone of TeamLogo, made by
			/// ShowOriginalPlayerTeamLogo for original players.
			/// </summary>
			[NonSerialized]
			public UISprite TeamLogo2;
		}

		/// <summary>
		/// Plain display state that updateParameter renders. Callers may edit it directly and then
		/// call updateParameter. Clean replaces it with a fresh default.
		/// </summary>
		[Serializable]
		public class Parameter
		{
			/// <summary>
			/// Badge flags. Callers set most of them directly; in this class only Slump, PowerUp,
			/// SpecialEffectAbility and SpecialEffectPoint are filled in (by the PlayerInfo
			/// overload of SetPlayerInfo), and Exempt clears FirstTeam for managers.
			/// </summary>
			[Serializable]
			public class EffectStatus
			{
				public bool FirstTeam;

				public bool FirstTeamClear;

				public bool Overseas;

				public bool OverseasBG;

				public bool OverseasEventOnly;

				public bool Slump;

				public bool PowerUp;

				public bool StudyAbroad3times;

				public bool StudyAbroadConstractShortage;

				public bool StudyAbroadNotCovered;

				public bool Extended;

				public bool RarityShortage;

				public bool NotPossesion;

				public bool RegistrationIn;

				public bool Exempt;

				public bool Encouragement;

				public bool SpecialEffectAbility;

				public bool SpecialEffectPoint;

				public bool RevivalGot;

				public bool Duplicate;

				public bool Rented;

				public bool RegisteredRental;

				public bool Leader;
			}

			public bool IsManager;

			public Define.Player.PlayerType PlayerType;

			public Define.Player.TeamNo Team;

			public Define.Player.Rarity Rarity;

			public Define.Player.RightAndLeft RightAndLeft;

			public Define.Player.MainPositionType Position;

			/// <summary>
			/// Remaining contract count, passed to CardDefines.SetRemainingLabel. A value of zero
			/// or less on the spec-based SetPlayerInfo path for one's own card is replaced by a
			/// hyphen.
			/// </summary>
			public int Contract;

			public bool ExtendContract;

			/// <summary>
			/// Overlap level. For SP cards, 9 or more shows the max state, 1 to 8 shows the
			/// addition text plus the number, and 0 shows nothing.
			/// </summary>
			public int OverlapCount;

			public int PlayerPowerUpCount;

			public int ManagerPowerUpCount;

			/// <summary>
			/// Zero means "not chosen yet": each setter then fills it from the user's team icon. A
			/// logo set earlier through SetOriginalTeamLogo is therefore kept.
			/// </summary>
			public int TeamLogoId;

			public bool Rental;

			public bool isLeader;

			public bool isMyOriginal;

			/// <summary>
			/// Defaults Cost 1 and Condition 1 are valid keys of the cost and condition sprite
			/// tables, so a freshly cleaned card can still be drawn.
			/// </summary>
			public string Name = string.Empty;

			public int Cost = 1;

			public int Condition = 1;

			public EffectStatus Status = new EffectStatus();
		}

		public enum CardType
		{
			Standard,
			Square
		}

		/// <summary>
		/// Same value as the 2-second delay and period that ToggleFirstTeamAndExtendSet and
		/// updateParameter pass to InvokeRepeating.
		/// </summary>
		private const float ToggleDuration = 2f;

		/// <summary>
		/// Same value as the overlap threshold used when clamping OverlapCount and when choosing
		/// the SP max display.
		/// </summary>
		private const int MaxOverlapNum = 9;

		public CardType Type;

		/// <summary>
		/// Backing field for EnableDragAndDrop. Awake reads it so an inspector-set value adds the
		/// drag component at startup.
		/// </summary>
		[SerializeField]
		private bool _enableDragAndDrop;

		public Parameter Param = new Parameter();

		public WidgetCollection Widgets;

		public Action<GameObject> OnDoubleClickAction;

		public Action<GameObject> OnClickAction;

		/// <summary>
		/// Flipped on every ToggleFirstTeamAndExtend call. It starts false, so the first call shows
		/// the extended badge.
		/// </summary>
		private bool toggleStatus;

		/// <summary>
		/// Guards against scheduling ToggleFirstTeamAndExtend twice. It is set when the repeat
		/// starts and cleared when updateParameter cancels it.
		/// </summary>
		private bool isRequestedInvoke;

		/// <summary>
		/// Parent captured in Awake, so ReturnFirstPosition can put the card back after a drag has
		/// reparented it.
		/// </summary>
		private Transform firstParent;

		/// <summary>
		/// Team line colours indexed by (int)Param.Team. With 13 entries, Team must cast to 0
		/// through 12, or the indexer in updateParameter throws.
		/// </summary>
		private readonly List<Color32> teamColor = new List<Color32>
	{
		new Color32(15, 41, 96, byte.MaxValue),
		new Color32(byte.MaxValue, 179, 0, byte.MaxValue),
		new Color32(0, 80, 143, byte.MaxValue),
		new Color32(60, 60, 60, byte.MaxValue),
		new Color32(0, 0, 25, byte.MaxValue),
		new Color32(164, 0, 44, byte.MaxValue),
		new Color32(7, 28, 44, byte.MaxValue),
		new Color32(11, 48, 142, byte.MaxValue),
		new Color32(232, 71, 9, byte.MaxValue),
		new Color32(byte.MaxValue, 230, 0, byte.MaxValue),
		new Color32(229, 0, 18, byte.MaxValue),
		new Color32(0, 66, 141, byte.MaxValue),
		new Color32(246, 222, 82, byte.MaxValue)
	};

		/// <summary>
		/// Cost sprites exist only for costs 1 to 10. For any other cost, updateParameter leaves
		/// the previous sprite in place.
		/// </summary>
		private readonly Dictionary<int, string> costSpriteNameTable = new Dictionary<int, string>
	{
		{ 1, "UIParts_mini_card_cost_1" },
		{ 2, "UIParts_mini_card_cost_2" },
		{ 3, "UIParts_mini_card_cost_3" },
		{ 4, "UIParts_mini_card_cost_4" },
		{ 5, "UIParts_mini_card_cost_5" },
		{ 6, "UIParts_mini_card_cost_6" },
		{ 7, "UIParts_mini_card_cost_7" },
		{ 8, "UIParts_mini_card_cost_8" },
		{ 9, "UIParts_mini_card_cost_9" },
		{ 10, "UIParts_mini_card_cost_10" }
	};

		/// <summary>
		/// Indexed directly in updateParameter for non-manager cards, so any MainPositionType
		/// missing here throws KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<Define.Player.MainPositionType, string> positionSpriteNameTable = new Dictionary<Define.Player.MainPositionType, string>
	{
		{
			Define.Player.MainPositionType.First,
			"UIParts_mini_card_position_1B"
		},
		{
			Define.Player.MainPositionType.Second,
			"UIParts_mini_card_position_2B"
		},
		{
			Define.Player.MainPositionType.Third,
			"UIParts_mini_card_position_3B"
		},
		{
			Define.Player.MainPositionType.Short,
			"UIParts_mini_card_position_SS"
		},
		{
			Define.Player.MainPositionType.Catcher,
			"UIParts_mini_card_position_C"
		},
		{
			Define.Player.MainPositionType.Outfield,
			"UIParts_mini_card_position_OF"
		},
		{
			Define.Player.MainPositionType.Starter,
			"UIParts_mini_card_position_SP"
		},
		{
			Define.Player.MainPositionType.Relief,
			"UIParts_mini_card_position_MR"
		},
		{
			Define.Player.MainPositionType.Closer,
			"UIParts_mini_card_position_SU"
		},
		{
			Define.Player.MainPositionType.Cleanup,
			"UIParts_mini_card_position_CL"
		}
	};

		/// <summary>
		/// Keys run from 4 down to -1, where -1 is the slump icon. The setters clamp conditions
		/// above 4 to 4, and updateParameter hides the condition widget for values below -1.
		/// </summary>
		private readonly Dictionary<int, string> conditionSpriteNameTable = new Dictionary<int, string>
	{
		{ 4, "UIParts_icon_condition_1" },
		{ 3, "UIParts_icon_condition_2" },
		{ 2, "UIParts_icon_condition_3" },
		{ 1, "UIParts_icon_condition_4" },
		{ 0, "UIParts_icon_condition_5" },
		{ -1, "UIParts_icon_condition_slump" }
	};

		/// <summary>
		/// Rarity background for Standard cards. Dummy and C map to an empty sprite name, so no
		/// rarity frame is shown for them.
		/// </summary>
		private readonly Dictionary<Define.Player.Rarity, string> raritySpriteNameTable = new Dictionary<Define.Player.Rarity, string>
	{
		{
			Define.Player.Rarity.Dummy,
			string.Empty
		},
		{
			Define.Player.Rarity.C,
			string.Empty
		},
		{
			Define.Player.Rarity.B,
			"UIParts_mini_card_rarity_B"
		},
		{
			Define.Player.Rarity.A,
			"UIParts_mini_card_rarity_A"
		},
		{
			Define.Player.Rarity.S,
			"UIParts_mini_card_rarity_S"
		},
		{
			Define.Player.Rarity.SS,
			"UIParts_mini_card_rarity_SS"
		},
		{
			Define.Player.Rarity.RS,
			"UIParts_mini_card_rarity_RS"
		},
		{
			Define.Player.Rarity.SP,
			"UIParts_mini_card_rarity_SP"
		},
		{
			Define.Player.Rarity.Original,
			"UIParts_mini_card_rarity_OR"
		}
	};

		/// <summary>
		/// Square-card variant of the rarity table, with the same keys and the same empty entries
		/// for Dummy and C.
		/// </summary>
		private readonly Dictionary<Define.Player.Rarity, string> raritySquareSpriteNameTable = new Dictionary<Define.Player.Rarity, string>
	{
		{
			Define.Player.Rarity.Dummy,
			string.Empty
		},
		{
			Define.Player.Rarity.C,
			string.Empty
		},
		{
			Define.Player.Rarity.B,
			"UIParts_mini_card_rarity_B_2"
		},
		{
			Define.Player.Rarity.A,
			"UIParts_mini_card_rarity_A_2"
		},
		{
			Define.Player.Rarity.S,
			"UIParts_mini_card_rarity_S_2"
		},
		{
			Define.Player.Rarity.SS,
			"UIParts_mini_card_rarity_SS_2"
		},
		{
			Define.Player.Rarity.RS,
			"UIParts_mini_card_rarity_RS_2"
		},
		{
			Define.Player.Rarity.SP,
			"UIParts_mini_card_rarity_SP_2"
		},
		{
			Define.Player.Rarity.Original,
			"UIParts_mini_card_rarity_OR_2"
		}
	};

		/// <summary>
		/// Team logo id that ownerTeamLogo was built for. It lets updateParameter and
		/// SetOriginalTeamLogo skip rebuilding the logo when the id has not changed.
		/// </summary>
		private int ownerTeamLogoId;

		/// <summary>
		/// Logo widget returned by TeamLogoManager for original players. It is dropped, and
		/// TeamLogo's children destroyed, when the card switches to a non-original rarity.
		/// </summary>
		private UITexture ownerTeamLogo;

		/// <summary>
		/// False by default, so updateParameter leaves the slump effect untouched until
		/// SetVisibleSlump(true) or TeamOrganizationPlayerMode is called.
		/// </summary>
		private bool isVisibleSlump;

		/// <summary>
		/// When false, updateParameter hides all three special-effect badges regardless of the
		/// SpecialEffect flags.
		/// </summary>
		private bool isVisibleSpEffect;

		/// <summary>
		/// Map from team id to team name. SetPlayerInfo consults it for cards from other teams, so
		/// SetVisibleRental must be called before SetPlayerInfo.
		/// </summary>
		private Dictionary<long, string> rentalTeamNameTable;

		/// <summary>
		/// Cached rental team name. Once set, it takes precedence over the table lookup and is
		/// shown in RentalTeamName.
		/// </summary>
		private string rentalTeamName;

		private bool rentaltoggleStatus;

		private bool isRequestedRentalInvoke;

		/// <summary>
		/// Created once by ShowOriginalPlayerTeamLogo over TeamLogo and TeamLogo2. It is resumed or
		/// paused as the card shows or hides the second logo, and advanced each frame in Update.
		/// </summary>
		private SpriteSwitchDrawer spriteSwitchDrawer;

		/// <summary>
		/// Position list kept from SetOriginalPlayerInfo. updateParameter uses it for the
		/// registration icons only when neither Info positions nor manager info are available.
		/// </summary>
		private List<int> originalPositions;

		public bool EnableDragAndDrop
		{
			get
			{
				return _enableDragAndDrop;
			}
			// Applies immediately: turning it on adds UITeamOrganizationDragDropItem if absent,
			// and turning it off destroys an existing one.
			set
			{
				_enableDragAndDrop = value;
				if (_enableDragAndDrop)
				{
					if (base.gameObject.GetComponent<UITeamOrganizationDragDropItem>() == null)
					{
						base.gameObject.AddComponent<UITeamOrganizationDragDropItem>();
					}
				}
				else
				{
					UITeamOrganizationDragDropItem dragDropItem = base.gameObject.GetComponent<UITeamOrganizationDragDropItem>();
					if (dragDropItem != null)
					{
						UnityEngine.Object.Destroy(dragDropItem);
					}
				}
			}
		}

		/// <summary>
		/// Set only by the PlayerInfo overload of SetPlayerInfo. updateParameter uses it to choose
		/// the own/other mini-card image and the registration icons.
		/// </summary>
		public ProtocolService.Param.PlayerInfo Info { get; private set; }

		public PlayerSpec Spec { get; private set; }

		/// <summary>
		/// Set only by SetManagerInfo. updateParameter reads mCard.spec whenever Param.IsManager is
		/// true, so a manager card must go through SetManagerInfo first.
		/// </summary>
		public ManagerCard mCard { get; private set; }

		public override void Awake()
		{
			base.Awake();
			// Ensures a gesture detector exists, since the OnGesture handlers below are the card's
			// only input path.
			if (base.GetComponent<UIGestureDetector>() == null)
			{
				base.gameObject.AddComponent<UIGestureDetector>();
			}
			if (_enableDragAndDrop)
			{
				base.gameObject.AddComponent<UITeamOrganizationDragDropItem>();
			}
			firstParent = base.transform.parent;
		}

		private void Update()
		{
			if (spriteSwitchDrawer != null)
			{
				// Advances the original-player logo switcher by the frame's delta time. It runs
				// only after ShowOriginalPlayerTeamLogo has created the switcher.
				spriteSwitchDrawer.Update(Yto3Time.deltaTime);
			}
		}

		private void OnValidate()
		{
			// Lets edits made in the inspector during play mode redraw the card at once.
			if (Application.isPlaying)
			{
				updateParameter();
			}
		}

		public void OnGestureDoubleClick()
		{
			// All three gesture handlers share one gate: nothing happens while
			// UIButtonCustom.IsWaiting is true, and ClickWait is called before the callback runs.
			if (!UIButtonCustom.IsWaiting())
			{
				UIButtonCustom.ClickWait();
				OnDoubleClickAction.Call(base.gameObject);
			}
		}

		public void OnGestureClick()
		{
			if (!UIButtonCustom.IsWaiting())
			{
				UIButtonCustom.ClickWait();
				OnClickAction.Call(base.gameObject);
			}
		}

		/// <summary>
		/// A long press fires the double-click action, not a separate long-press callback.
		/// </summary>
		public void OnGestureLongPress()
		{
			if (!UIButtonCustom.IsWaiting())
			{
				UIButtonCustom.ClickWait();
				OnDoubleClickAction.Call(base.gameObject);
			}
		}

		/// <summary>
		/// Fills Param from server player data and redraws. The name and mini-card image use the
		/// own-team variant unless the card belongs to another team.
		/// </summary>
		public void SetPlayerInfo(ProtocolService.Param.PlayerInfo info)
		{
			PlayerSpec playerSpec = info.GetPlayerSpec();
			Spec = playerSpec;
			Info = info;
			Param.IsManager = false;
			Param.Name = playerSpec.GetLastNameShort(!info.IsOtherTeam());
			Param.PlayerType = playerSpec.Type;
			Param.Team = playerSpec.TeamNumber;
			Param.Cost = playerSpec.Cost;
			Param.Rarity = (Define.Player.Rarity)info.rare;
			Param.Contract = info.remaining;
			Param.ExtendContract = ((info.contractFlag != 0) ? true : false);
			Param.Position = playerSpec.MainPosition;
			Param.Condition = info.CurrentCondition();
			// Clamps high conditions into the table range. For example, a condition of 6 becomes 4
			// and shows "UIParts_icon_condition_1".
			if (Param.Condition > 4)
			{
				Param.Condition = 4;
			}
			// When a positive rebirthMax is reached, the overlap count is pinned to 9. For
			// example, count 12 with max 10 gives 9, while count 12 with max 0 keeps 12.
			Param.OverlapCount = ((Info.orverlapCount < Info.rebirthMax || info.rebirthMax <= 0) ? Info.orverlapCount : 9);
			Param.PlayerPowerUpCount = info.powerupCount;
			// The slump flag derives from condition -1, which is the value the condition table
			// maps to the slump icon.
			Param.Status.Slump = Param.Condition == -1;
			Param.Status.PowerUp = isPowerUp(info);
			if (MonoBehaviourSingleton<ApplicationModel>.IsExist && Param.TeamLogoId == 0)
			{
				Param.TeamLogoId = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamIcon;
			}
			Param.Status.SpecialEffectAbility = info.parameterEventPower > 0;
			Param.Status.SpecialEffectPoint = info.pointEventPower > 0;
			// Rental is set only for other teams' cards and is never cleared in this method. A
			// true value from an earlier call stays until Clean replaces Param.
			if (info.IsOtherTeam())
			{
				if (!string.IsNullOrEmpty(rentalTeamName))
				{
					Param.Rental = true;
				}
				else
				{
					string teamName;
					if (rentalTeamNameTable != null && rentalTeamNameTable.TryGetValue(info.teamId, out teamName))
					{
						rentalTeamName = teamName;
						Param.Rental = true;
					}
				}
			}
			// Rented original players show the owner guild member's logo instead of the user's own
			// logo.
			if (Param.Rental && info.IsOriginal())
			{
				Param.TeamLogoId = TeamOrganizationSceneWorker.GetGuildMemberTeamLogo(info.teamId);
			}
			Param.isLeader = ((info.isLeader != 0) ? true : false);
			Param.isMyOriginal = info.IsOriginal() && !info.IsOtherTeam();
			updateParameter();
		}

		/// <summary>
		/// Spec-based variant for callers without a PlayerInfo. It leaves Info untouched and does
		/// not set any status flags.
		/// </summary>
		public void SetPlayerInfo(PlayerSpec spec, Define.Player.Rarity rarity, int contract, int condition, bool myself, int orverlapCount)
		{
			Spec = spec;
			Param.IsManager = false;
			Param.Name = spec.GetLastNameShort(myself);
			Param.PlayerType = spec.Type;
			Param.Team = spec.TeamNumber;
			Param.Cost = spec.Cost;
			Param.Rarity = rarity;
			Param.Contract = contract;
			Param.Condition = condition;
			if (Param.Condition > 4)
			{
				Param.Condition = 4;
			}
			Param.Position = spec.MainPosition;
			Param.OverlapCount = orverlapCount;
			if (MonoBehaviourSingleton<ApplicationModel>.IsExist && Param.TeamLogoId == 0)
			{
				Param.TeamLogoId = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamIcon;
			}
			Param.isMyOriginal = rarity == Define.Player.Rarity.Original && myself;
			updateParameter();
			// Runs after updateParameter because updateParameter reactivates the contract and
			// condition widgets. Another team's card then has them hidden, and one's own card with
			// no contract shows a hyphen in place of the number.
			if (!myself)
			{
				SetOthersCard();
			}
			else if (Param.Contract <= 0)
			{
				Widgets.Contract.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_HYPHEN);
				Widgets.Contract.color = Define.Player.CardDefines.ConstractNormalColor;
			}
		}

		/// <summary>
		/// Manager cards hide cost and condition. A planLineId of zero means there is no owned card
		/// data: rarity falls back to A, the contract and team logo are hidden, and the coach
		/// variant gets a fixed substitute name.
		/// </summary>
		public void SetManagerInfo(ManagerCard card, bool isCoach = false)
		{
			mCard = card;
			Widgets.Condition.gameObject.SetActive(false);
			Widgets.Cost.gameObject.SetActive(false);
			Widgets.Cost_Caption.gameObject.SetActive(false);
			Param.IsManager = true;
			if (isCoach && card.info.planLineId == 0)
			{
				Param.Name = "コーチ代行";
			}
			else
			{
				Param.Name = card.spec.LastName;
			}
			// ManagerType 3 selects the legend background; every other type uses the normal one.
			Param.PlayerType = ((card.spec.ManagerType == 3) ? Define.Player.PlayerType.Legend : Define.Player.PlayerType.Normal);
			if (card.info.planLineId > 0)
			{
				Param.Team = card.spec.TeamNumber;
				Param.Rarity = (Define.Player.Rarity)card.info.rarity;
				Param.Contract = card.info.remaining;
				Param.ExtendContract = card.info.contractFlag > 0;
				Param.ManagerPowerUpCount = card.info.powerupCount;
			}
			else
			{
				Param.Rarity = Define.Player.Rarity.A;
				Widgets.Contract.gameObject.SetActive(false);
				Widgets.ContractBg.gameObject.SetActive(false);
				Widgets.TeamLogo.gameObject.SetActive(false);
				HideOriginalPlayerTeamLogo();
			}
			Param.OverlapCount = 0;
			// An exempt manager never shows the first-team badge, even if FirstTeam was set.
			if (Param.Status.Exempt)
			{
				Param.Status.FirstTeam = false;
			}
			// The manager/coach icon is optional: when there is no "IconManager" child or sprite,
			// nothing changes.
			GameObject iconManager = UnityExtention.FindChild(base.gameObject, "IconManager");
			if (iconManager != null)
			{
				UISprite iconSprite = iconManager.GetComponent<UISprite>();
				if (iconSprite != null)
				{
					if (isCoach)
					{
						iconSprite.spriteName = "UIParts_icon_coach";
					}
					else
					{
						iconSprite.spriteName = "UIParts_icon_manager";
					}
				}
			}
			Param.isMyOriginal = false;
			updateParameter();
		}

		/// <summary>
		/// Resolves the level label lazily from "Label_Manager_Level" and activates it. A
		/// managerType of 0 blanks the label; any other type shows the effect level computed from
		/// rarity and power-up count.
		/// </summary>
		public void SetManagerEffectLevel(Define.Player.Rarity rarity, int powerupCount, int managerType)
		{
			if (Widgets.PowrUpCount == null)
			{
				GameObject levelLabel = UnityExtention.FindChildPath(base.gameObject, "Label_Manager_Level");
				if (levelLabel != null)
				{
					levelLabel.SetActive(true);
					Widgets.PowrUpCount = levelLabel.GetComponent<UILabel>();
				}
			}
			if (Widgets.PowrUpCount != null)
			{
				if (managerType == 0)
				{
					Widgets.PowrUpCount.text = string.Empty;
				}
				else
				{
					Widgets.PowrUpCount.text = Define.Manager.ManagerDefines.GetManagerEffectLv(rarity, powerupCount);
				}
			}
		}

		public void ToggleFirstTeamAndExtendSet()
		{
			// Runs the first toggle immediately so the badge appears without waiting the first two
			// seconds. The flag stops repeated calls from stacking timers.
			if (!isRequestedInvoke)
			{
				InvokeRepeating(ToggleFirstTeamAndExtend, 2f, 2f);
				ToggleFirstTeamAndExtend();
				isRequestedInvoke = true;
			}
		}

		public void SetOriginalPlayerInfo(ProtocolService.Param.OriginalPlayerInfo info, UIAtlas atlas = null, List<int> positions = null)
		{
			SetOriginalPlayerInfo(info, atlas, positions, false);
		}

		public void SetPastOriginalPlayerInfo(ProtocolService.Param.OriginalPlayerInfo info, UIAtlas atlas, List<int> positions)
		{
			SetOriginalPlayerInfo(info, atlas, positions, true);
		}

		/// <summary>
		/// Shared path for current and past original players. A debuted (past) player shows its
		/// spec team, while a current one shows the user's fan team.
		/// </summary>
		private void SetOriginalPlayerInfo(ProtocolService.Param.OriginalPlayerInfo info, UIAtlas atlas, List<int> positions, bool debuted)
		{
			Spec = OriginalPlayerInfoConverter.ConvertToPlayerSpec(info);
			Param.IsManager = false;
			Param.Name = info.familyName;
			Param.PlayerType = Define.Player.PlayerType.Normal;
			Param.Team = (debuted ? Spec.TeamNumber : ((Define.Player.TeamNo)MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.fanTeamId));
			int cost = info.cost;
			// A cost of zero from the server is displayed as cost 6.
			if (cost == 0)
			{
				cost = 6;
			}
			Param.Cost = cost;
			Param.Rarity = Define.Player.Rarity.Original;
			// Pitchers show their throwing hand and all others their batting side, using the same
			// four positions that isPitcher checks.
			if (isPitcher((Define.Player.MainPositionType)info.mainPosition))
			{
				Param.RightAndLeft = Spec.ThrowsType;
			}
			else
			{
				Param.RightAndLeft = Spec.StrikesType;
			}
			Param.Position = (Define.Player.MainPositionType)info.mainPosition;
			Param.Condition = 4;
			if (MonoBehaviourSingleton<ApplicationModel>.IsExist && Param.TeamLogoId == 0)
			{
				Param.TeamLogoId = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamIcon;
			}
			Param.OverlapCount = 0;
			Param.isMyOriginal = true;
			originalPositions = positions;
			updateParameter();
			// Overrides the image chosen in updateParameter, then hides the whole contract group
			// by its parent object.
			SetPlayerImage(Spec.MiniCard, "MA_S_NOWPRINTING");
			NGUITools.SetActive(Widgets.Contract.transform.parent.gameObject, false);
		}

		public void SwitchSelected(bool isSelected)
		{
			NGUITools.SetActive(Widgets.Selected, isSelected);
		}

		public void SwitchSelected(bool isSelected, Color color)
		{
			// The colour is applied only when selecting, so deselecting keeps the last tint for
			// the next time.
			if (isSelected)
			{
				UISprite selectedSprite = Widgets.Selected.GetComponent<UISprite>();
				if (selectedSprite != null)
				{
					selectedSprite.color = color;
				}
			}
			SwitchSelected(isSelected);
		}

		public void SwitchCursor(bool isSelected)
		{
			NGUITools.SetActive(Widgets.Cursor, isSelected);
		}

		public void ReturnFirstPosition()
		{
			// Only reparents when a drag has moved the card. MarkParentAsChanged lets NGUI widgets
			// pick up the new parent.
			if (base.transform.parent != firstParent)
			{
				base.transform.parent = firstParent;
				base.transform.localPosition = Vector3.zero;
				NGUITools.MarkParentAsChanged(base.gameObject);
			}
		}

		private bool isPowerUp(ProtocolService.Param.PlayerInfo info)
		{
			return false;
		}

		/// <summary>
		/// Redraws every widget from Param plus Info, mCard or originalPositions. It is safe to
		/// call repeatedly: timers are only started or cancelled on state changes, and logos are
		/// rebuilt only when the id changes.
		/// </summary>
		public void updateParameter()
		{
			// Adds UIDragScrollView if absent, so dragging on the card can scroll a containing
			// scroll view.
			if (base.gameObject.GetComponent<UIDragScrollView>() == null)
			{
				base.gameObject.AddComponent<UIDragScrollView>();
			}
			Widgets.Name.text = Param.Name;
			Widgets.TeamColorLine.color = teamColor[(int)Param.Team];
			if (Param.Rarity == Define.Player.Rarity.Original)
			{
				if (Widgets.TeamLogo != null)
				{
					Widgets.TeamLogo.spriteName = string.Empty;
				}
				// The Unity bool conversion treats a destroyed logo as missing, so it is rebuilt
				// then as well as when the logo id changes.
				if (!ownerTeamLogo || ownerTeamLogoId != Param.TeamLogoId)
				{
					ownerTeamLogoId = Param.TeamLogoId;
					ownerTeamLogo = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(Widgets.TeamLogo, ownerTeamLogoId);
				}
				if (Param.isMyOriginal)
				{
					ShowOriginalPlayerTeamLogo(Param.Team);
				}
			}
			else
			{
				// Leaving the original state drops the generated logo and clears TeamLogo's
				// children before the standard team sprite is set.
				if ((bool)ownerTeamLogo)
				{
					ownerTeamLogo = null;
					if (Widgets.TeamLogo != null)
					{
						Widgets.TeamLogo.gameObject.DestroyChildren();
					}
				}
				if (Widgets.TeamLogo != null)
				{
					Widgets.TeamLogo.spriteName = TeamLogoManager.GetNpbSmallSpriteName(Param.Team);
				}
				HideOriginalPlayerTeamLogo();
			}
			string costSpriteName;
			if (costSpriteNameTable.TryGetValue(Param.Cost, out costSpriteName))
			{
				Widgets.Cost.spriteName = costSpriteName;
			}
			Widgets.SPLevelMaxObj.SetActive(false);
			Widgets.SPObj.gameObject.SetActive(false);
			Widgets.SPLevel.gameObject.SetActive(false);
			string spriteName;
			switch (Param.PlayerType)
			{
			case Define.Player.PlayerType.Legend:
				spriteName = ((Type != CardType.Standard) ? "UIParts_mini_card_2_BG_legend" : "UIParts_mini_card_BG_legend");
				break;
			case Define.Player.PlayerType.Revival:
				spriteName = ((Type != CardType.Standard) ? "UIParts_mini_card_2_BG_revival" : "UIParts_mini_card_BG_revival");
				break;
			case Define.Player.PlayerType.SP:
				Widgets.SPObj.SetActive(true);
				Widgets.SPLevel.gameObject.SetActive(true);
				spriteName = ((Type != CardType.Standard) ? "UIParts_mini_card_2_BG_SP" : "UIParts_mini_card_BG_SP");
				// For example, overlap 9 with power-up 2 on a Standard card shows the MAX text,
				// then the addition text, then 2. On a Square card it shows only the max object.
				if (Param.OverlapCount >= 9)
				{
					if (Type != CardType.Square)
					{
						Widgets.SPLevelMaxObj.SetActive(false);
						Widgets.SPLevel.gameObject.SetActive(true);
						Widgets.SPLevel.text = GetText(TextId.COMM_MAX);
					}
					else
					{
						Widgets.SPLevelMaxObj.SetActive(true);
						Widgets.SPLevel.gameObject.SetActive(false);
					}
					if (Param.PlayerPowerUpCount > 0 && Type != CardType.Square)
					{
						UILabel spLevel = Widgets.SPLevel;
						spLevel.text = spLevel.text + GetText(TextId.COMM_ADDITION) + Param.PlayerPowerUpCount;
					}
				}
				else if (Param.OverlapCount > 0)
				{
					Widgets.SPLevel.text = GetText(TextId.COMM_ADDITION) + Param.OverlapCount;
				}
				else
				{
					Widgets.SPLevel.text = string.Empty;
				}
				break;
			default:
				spriteName = ((Type != CardType.Standard) ? "UIParts_mini_card_2_BG" : "UIParts_mini_card_BG");
				break;
			}
			Widgets.CardBg.spriteName = spriteName;
			SetPlayerPowerUpCount();
			if (Type == CardType.Standard)
			{
				Widgets.RarityBg.spriteName = raritySpriteNameTable[Param.Rarity];
			}
			else
			{
				Widgets.RarityBg.spriteName = raritySquareSpriteNameTable[Param.Rarity];
			}
			Define.Player.CardDefines.SetRemainingLabel(Widgets.Contract, Param.Contract);
			// The extended-contract background is never used for original players.
			Widgets.ContractBg.spriteName = ((Param.ExtendContract && Param.Rarity != Define.Player.Rarity.Original) ? "UIParts_mini_card_contract_BG_2" : "UIParts_mini_card_contract_BG_1");
			if (!Param.IsManager)
			{
				if ((bool)Widgets.ManagerMark)
				{
					NGUITools.SetActive(Widgets.ManagerMark.gameObject, false);
				}
				if (Spec != null)
				{
					if (Info != null)
					{
						// Other teams' cards request the non-own mini card. If the sprite is
						// missing, the fallback depends on whether the position is a pitcher's.
						SetPlayerImage(Spec.GetMiniCard(!Info.IsOtherTeam()), isPitcher(Param.Position) ? "S_PITCHER" : "S_FIELDER");
					}
					else
					{
						SetPlayerImage(Spec.GetMiniCard(true), isPitcher(Param.Position) ? "S_PITCHER" : "S_FIELDER");
					}
				}
			}
			else
			{
				if ((bool)Widgets.ManagerMark)
				{
					NGUITools.SetActive(Widgets.ManagerMark.gameObject, true);
				}
				if (mCard != null)
				{
					SetPlayerImage(mCard.spec.MiniCard, "MA_S_NOWPRINTING");
				}
			}
			if (!Param.IsManager)
			{
				Widgets.Position.spriteName = positionSpriteNameTable[Param.Position];
			}
			else
			{
				Widgets.Position.spriteName = "UIParts_mini_card_position_M";
			}
			// Conditions from -1 to 4 pick a sprite. Anything lower hides the widget, and a value
			// above 4 would throw, which is why the setters clamp it.
			if (Param.Condition >= -1)
			{
				Widgets.Condition.spriteName = conditionSpriteNameTable[Param.Condition];
			}
			else
			{
				NGUITools.SetActive(Widgets.Condition.gameObject, false);
			}
			if (Param.Rental)
			{
				NGUITools.SetActive(Widgets.RentalMark, true);
				NGUITools.SetActive(Widgets.RentalInfo, true);
				Widgets.RentalTeamName.text = rentalTeamName;
				// Like the first-team toggle, this starts once and fires immediately, so the
				// cost-free label appears first.
				if (!isRequestedRentalInvoke)
				{
					InvokeRepeating(ToggleRental, 2f, 2f);
					ToggleRental();
					isRequestedRentalInvoke = true;
				}
			}
			else
			{
				NGUITools.SetActive(Widgets.RentalMark, false);
				NGUITools.SetActive(Widgets.RentalInfo, false);
				if (isRequestedRentalInvoke)
				{
					CancelInvoke(ToggleRental);
					isRequestedRentalInvoke = false;
				}
			}
			// When all three flags are true, these two badges are left for the toggle timer to
			// drive. Otherwise they are set from the flags, and a leader also lights the
			// first-team badge.
			if (!Param.Status.Extended || !Param.Status.FirstTeam || !Param.Status.Leader)
			{
				NGUITools.SetActive(Widgets.EffectExtended, Param.Status.Extended);
				NGUITools.SetActive(Widgets.EffectFirstTeam, Param.Status.FirstTeam || Param.Status.Leader);
			}
			// The first-team background shows for first-team or leader cards, unless
			// FirstTeamClear is set without Extended.
			NGUITools.SetActive(Widgets.EffectFirstTeamBG, (Param.Status.FirstTeam || Param.Status.Leader) && (Param.Status.Extended || !Param.Status.FirstTeamClear));
			// Slots read from the position list: index 0 is the pennant, 1 is excite and 3 is the
			// event. Indexes 0 and 1 are always read, and the event slot is considered only when
			// there are at least four entries. For example, [1,0,0,1] shows the pennant+event
			// icon, and [1,1,0] shows pennant+excite.
			if (Info != null && !Info.position.IsNullOrEmpty())
			{
				GameObject pennant = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant");
				GameObject excite = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Excite");
				GameObject pennantExcite = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant_Excite");
				GameObject eventIcon = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Event");
				GameObject pennantEvent = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant_Event");
				GameObject exciteEvent = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Excite_Event");
				GameObject pennantExciteEvent = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant_Excite_Event");
				int pennantIndex = 0;
				int exciteIndex = 1;
				int eventIndex = 3;
				bool noEventSlot = Info.position.Count <= 3;
				pennant.SetActive(false);
				excite.SetActive(false);
				pennantExcite.SetActive(false);
				eventIcon.SetActive(false);
				pennantEvent.SetActive(false);
				exciteEvent.SetActive(false);
				pennantExciteEvent.SetActive(false);
				if (!noEventSlot && Info.position[pennantIndex] > 0 && Info.position[exciteIndex] > 0 && Info.position[eventIndex] > 0)
				{
					pennantExciteEvent.SetActive(true);
				}
				else if (!noEventSlot && Info.position[pennantIndex] > 0 && Info.position[eventIndex] > 0)
				{
					pennantEvent.SetActive(true);
				}
				else if (!noEventSlot && Info.position[exciteIndex] > 0 && Info.position[eventIndex] > 0)
				{
					exciteEvent.SetActive(true);
				}
				else if (Info.position[pennantIndex] > 0 && Info.position[exciteIndex] > 0)
				{
					pennantExcite.SetActive(true);
				}
				else if (Info.position[pennantIndex] > 0)
				{
					pennant.SetActive(true);
				}
				else if (Info.position[exciteIndex] > 0)
				{
					excite.SetActive(true);
				}
				else if (!noEventSlot && Info.position[eventIndex] > 0)
				{
					eventIcon.SetActive(true);
				}
			}
			else if (mCard != null && mCard.info != null)
			{
				GameObject pennant = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant");
				GameObject excite = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Excite");
				GameObject pennantExcite = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant_Excite");
				GameObject eventIcon = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Event");
				GameObject pennantEvent = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant_Event");
				GameObject exciteEvent = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Excite_Event");
				GameObject pennantExciteEvent = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant_Excite_Event");
				pennant.SetActive(false);
				excite.SetActive(false);
				pennantExcite.SetActive(false);
				eventIcon.SetActive(false);
				pennantEvent.SetActive(false);
				exciteEvent.SetActive(false);
				pennantExciteEvent.SetActive(false);
				// Uses the manager registration flags, each compared with 1. Unlike the list-based
				// branches, excite+event is tested before pennant+event, which only matters when
				// all three are set, and that case is caught first anyway.
				if (mCard.info.registExciteMatch == 1 && mCard.info.registPennant == 1 && mCard.info.registGvgEvent == 1)
				{
					pennantExciteEvent.SetActive(true);
				}
				else if (mCard.info.registExciteMatch == 1 && mCard.info.registGvgEvent == 1)
				{
					exciteEvent.SetActive(true);
				}
				else if (mCard.info.registPennant == 1 && mCard.info.registGvgEvent == 1)
				{
					pennantEvent.SetActive(true);
				}
				else if (mCard.info.registExciteMatch == 1 && mCard.info.registPennant == 1)
				{
					pennantExcite.SetActive(true);
				}
				else if (mCard.info.registPennant == 1)
				{
					pennant.SetActive(true);
				}
				else if (mCard.info.registExciteMatch == 1)
				{
					excite.SetActive(true);
				}
				else if (mCard.info.registGvgEvent == 1)
				{
					eventIcon.SetActive(true);
				}
			}
			else if (originalPositions != null)
			{
				GameObject pennant = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant");
				GameObject excite = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Excite");
				GameObject pennantExcite = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant_Excite");
				GameObject eventIcon = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Event");
				GameObject pennantEvent = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant_Event");
				GameObject exciteEvent = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Excite_Event");
				GameObject pennantExciteEvent = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Pennant_Excite_Event");
				int pennantIndex = 0;
				int exciteIndex = 1;
				int eventIndex = 3;
				bool noEventSlot = originalPositions.Count <= 3;
				pennant.SetActive(false);
				excite.SetActive(false);
				pennantExcite.SetActive(false);
				eventIcon.SetActive(false);
				pennantEvent.SetActive(false);
				exciteEvent.SetActive(false);
				pennantExciteEvent.SetActive(false);
				if (!noEventSlot && originalPositions[pennantIndex] > 0 && originalPositions[exciteIndex] > 0 && originalPositions[eventIndex] > 0)
				{
					pennantExciteEvent.SetActive(true);
				}
				else if (!noEventSlot && originalPositions[pennantIndex] > 0 && originalPositions[eventIndex] > 0)
				{
					pennantEvent.SetActive(true);
				}
				else if (!noEventSlot && originalPositions[exciteIndex] > 0 && originalPositions[eventIndex] > 0)
				{
					exciteEvent.SetActive(true);
				}
				else if (originalPositions[pennantIndex] > 0 && originalPositions[exciteIndex] > 0)
				{
					pennantExcite.SetActive(true);
				}
				else if (originalPositions[pennantIndex] > 0)
				{
					pennant.SetActive(true);
				}
				else if (originalPositions[exciteIndex] > 0)
				{
					excite.SetActive(true);
				}
				else if (!noEventSlot && originalPositions[eventIndex] > 0)
				{
					eventIcon.SetActive(true);
				}
			}
			NGUITools.SetActive(Widgets.EffectOverseas, Param.Status.Overseas);
			// The overseas background is shown unless OverseasBG is set. When Overseas is false,
			// this step leaves it as it was.
			if (Widgets.EffectOverseasBG != null && Param.Status.Overseas)
			{
				NGUITools.SetActive(Widgets.EffectOverseasBG, !Param.Status.OverseasBG);
			}
			// The slump badge is updated only when enabled and not overseas; otherwise its
			// previous state remains.
			if (isVisibleSlump && !Param.Status.Overseas)
			{
				NGUITools.SetActive(Widgets.EffectSlump, Param.Status.Slump);
			}
			NGUITools.SetActive(Widgets.EffectPowerUp, Param.Status.PowerUp);
			NGUITools.SetActive(Widgets.EffectStudyAbroad3times, Param.Status.StudyAbroad3times);
			if (Widgets.EffectOverseasBG != null && Param.Status.StudyAbroad3times)
			{
				NGUITools.SetActive(Widgets.EffectOverseasBG, !Param.Status.OverseasBG);
			}
			NGUITools.SetActive(Widgets.EffectStudyAbroadConstractShortage, Param.Status.StudyAbroadConstractShortage);
			NGUITools.SetActive(Widgets.EffectStudyAbroadNotCovered, Param.Status.StudyAbroadNotCovered);
			NGUITools.SetActive(Widgets.EffectRarityShortage, Param.Status.RarityShortage);
			NGUITools.SetActive(Widgets.EffectNotPossession, Param.Status.NotPossesion);
			NGUITools.SetActive(Widgets.EffectRegistrationIn, Param.Status.RegistrationIn);
			NGUITools.SetActive(Widgets.EffectExempt, Param.Status.Exempt);
			NGUITools.SetActive(Widgets.EffectEncouragement, Param.Status.Encouragement);
			NGUITools.SetActive(Widgets.EffectRevivalGot, Param.Status.RevivalGot);
			NGUITools.SetActive(Widgets.EffectDuplicate, Param.Status.Duplicate);
			NGUITools.SetActive(Widgets.EffectRented, Param.Status.Rented);
			NGUITools.SetActive(Widgets.EffectRegisteredRental, Param.Status.RegisteredRental);
			GameObject leaderIcon = UnityExtention.FindChildPath(Widgets.EffectFirstTeam, "Icon_Leader");
			NGUITools.SetActive(leaderIcon, Param.Status.Leader);
			if (isVisibleSpEffect)
			{
				// Both special flags together use the combined badge, so at most one of the three
				// is ever active.
				if (Param.Status.SpecialEffectAbility && Param.Status.SpecialEffectPoint)
				{
					NGUITools.SetActive(Widgets.EffectSpecialAbility, false);
					NGUITools.SetActive(Widgets.EffectSpecialPoint, false);
					NGUITools.SetActive(Widgets.EffectSpecialPointAbility, true);
				}
				else if (Param.Status.SpecialEffectAbility)
				{
					NGUITools.SetActive(Widgets.EffectSpecialAbility, true);
					NGUITools.SetActive(Widgets.EffectSpecialPoint, false);
					NGUITools.SetActive(Widgets.EffectSpecialPointAbility, false);
				}
				else if (Param.Status.SpecialEffectPoint)
				{
					NGUITools.SetActive(Widgets.EffectSpecialAbility, false);
					NGUITools.SetActive(Widgets.EffectSpecialPoint, true);
					NGUITools.SetActive(Widgets.EffectSpecialPointAbility, false);
				}
				else
				{
					NGUITools.SetActive(Widgets.EffectSpecialAbility, false);
					NGUITools.SetActive(Widgets.EffectSpecialPoint, false);
					NGUITools.SetActive(Widgets.EffectSpecialPointAbility, false);
				}
			}
			else
			{
				NGUITools.SetActive(Widgets.EffectSpecialAbility, false);
				NGUITools.SetActive(Widgets.EffectSpecialPoint, false);
				NGUITools.SetActive(Widgets.EffectSpecialPointAbility, false);
			}
			if (!Param.IsManager)
			{
				// Not-possessed player cards hide their contract and condition. Every other player
				// card turns them back on, which undoes an earlier SetOthersCard.
				if (Param.Status.NotPossesion)
				{
					Widgets.Contract.gameObject.SetActive(false);
					Widgets.ContractBg.gameObject.SetActive(false);
					Widgets.Condition.gameObject.SetActive(false);
				}
				else
				{
					Widgets.Contract.gameObject.SetActive(true);
					Widgets.ContractBg.gameObject.SetActive(true);
					Widgets.Condition.gameObject.SetActive(true);
				}
			}
			// The alternating first-team/extended display runs only while both flags hold. The
			// timer is cancelled as soon as either one clears.
			if (Param.Status.Extended && Param.Status.FirstTeam)
			{
				if (!isRequestedInvoke)
				{
					InvokeRepeating(ToggleFirstTeamAndExtend, 2f, 2f);
					ToggleFirstTeamAndExtend();
					isRequestedInvoke = true;
				}
			}
			else if (isRequestedInvoke)
			{
				CancelInvoke(ToggleFirstTeamAndExtend);
				isRequestedInvoke = false;
			}
			if (Param.IsManager)
			{
				SetManagerEffectLevel(Param.Rarity, Param.ManagerPowerUpCount, mCard.spec.ManagerType);
			}
			// A leader hides the contract label and shows the leader icon in its place. Both
			// branches look up "Contract/Icon_Leader" again on every redraw.
			if (Param.isLeader)
			{
				Widgets.Leader = UnityExtention.FindChildPath(base.gameObject, "Contract/Icon_Leader").GetComponent<UISprite>();
				if (Widgets.Leader != null)
				{
					Widgets.Leader.gameObject.SetActive(true);
					Widgets.Contract.gameObject.SetActive(false);
				}
			}
			else
			{
				Widgets.Leader = UnityExtention.FindChildPath(base.gameObject, "Contract/Icon_Leader").GetComponent<UISprite>();
				if (Widgets.Leader != null)
				{
					Widgets.Leader.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Hides the owner-specific parts of a card. Call it after updateParameter, which would
		/// otherwise reactivate some of them.
		/// </summary>
		public void SetOthersCard()
		{
			NGUITools.SetActive(Widgets.Condition.gameObject, false);
			NGUITools.SetActive(Widgets.Contract.gameObject, false);
			NGUITools.SetActive(Widgets.ContractBg.gameObject, false);
			Widgets.Leader = UnityExtention.FindChildPath(base.gameObject, "Contract/Icon_Leader").GetComponent<UISprite>();
			if (Widgets.Leader != null)
			{
				Widgets.Leader.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Each call shows exactly one of the two badges and restarts its tween group 0, so the
		/// newly shown badge animates from the start.
		/// </summary>
		private void ToggleFirstTeamAndExtend()
		{
			toggleStatus = !toggleStatus;
			if (toggleStatus)
			{
				NGUITools.SetActive(Widgets.EffectExtended, true);
				NGUITools.SetActive(Widgets.EffectFirstTeam, false);
				resetTween(Widgets.EffectExtended, 0);
			}
			else
			{
				NGUITools.SetActive(Widgets.EffectExtended, false);
				NGUITools.SetActive(Widgets.EffectFirstTeam, true);
				resetTween(Widgets.EffectFirstTeam, 0);
			}
		}

		/// <summary>
		/// Resolves the rarity-level widgets lazily by path and hides the max label when it is
		/// first found. Non-SP cards show the addition text plus the power-up count when it is
		/// positive. SP cards hide the rarity level, because their level appears in SPLevel.
		/// </summary>
		public void SetPlayerPowerUpCount()
		{
			if (Widgets.RarityObj == null)
			{
				Widgets.RarityObj = UnityExtention.FindChildPath(base.gameObject, "Rarity_Lv");
			}
			if (Widgets.RarityLevel == null)
			{
				GameObject levelLabel = UnityExtention.FindChildPath(base.gameObject, "Rarity_Lv/Label_Rarity_Level");
				if (levelLabel != null)
				{
					Widgets.RarityLevel = levelLabel.GetComponent<UILabel>();
				}
			}
			if (Widgets.RarityLevelMax == null)
			{
				GameObject levelMaxLabel = UnityExtention.FindChildPath(base.gameObject, "Rarity_Lv/Label_Rarity_Level_Max");
				if (levelMaxLabel != null)
				{
					Widgets.RarityLevelMax = levelMaxLabel.GetComponent<UILabel>();
					if (Widgets.RarityLevelMax != null)
					{
						Widgets.RarityLevelMax.gameObject.SetActive(false);
					}
				}
			}
			if (!(Widgets.RarityObj == null) && !(Widgets.RarityLevel == null))
			{
				if (Param.PlayerType != Define.Player.PlayerType.SP)
				{
					if (Param.PlayerPowerUpCount > 0)
					{
						Widgets.RarityObj.SetActive(true);
						Widgets.RarityLevel.gameObject.SetActive(true);
						Widgets.RarityLevel.text = GetText(TextId.COMM_ADDITION) + Param.PlayerPowerUpCount;
					}
					else
					{
						Widgets.RarityObj.SetActive(false);
						Widgets.RarityLevel.gameObject.SetActive(false);
					}
				}
				else
				{
					Widgets.RarityObj.SetActive(false);
				}
			}
		}

		private void resetTween(GameObject go, int tweenGroup)
		{
			// Includes tweeners on child objects. Only those in the requested group are rewound to
			// the start.
			UITweener[] tweeners = go.GetComponentsInChildren<UITweener>();
			foreach (UITweener tweener in tweeners)
			{
				if (tweener.tweenGroup == tweenGroup)
				{
					tweener.ResetToBeginning();
					tweener.tweenFactor = 0f;
				}
			}
		}

		private bool isPitcher(Define.Player.MainPositionType type)
		{
			switch (type)
			{
			case Define.Player.MainPositionType.Starter:
			case Define.Player.MainPositionType.Relief:
			case Define.Player.MainPositionType.Closer:
			case Define.Player.MainPositionType.Cleanup:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Replaces Param with defaults without redrawing. Info, Spec, mCard, the rental name and
		/// the timers are left as they were.
		/// </summary>
		public void Clean()
		{
			Param = new Parameter();
		}

		public void SetVisibleSlump(bool isVisible)
		{
			isVisibleSlump = isVisible;
		}

		public void SetVisibleSpEffect(bool isVisible)
		{
			isVisibleSpEffect = isVisible;
		}

		/// <summary>
		/// Must be called before SetPlayerInfo, because the lookup happens there and not at draw
		/// time.
		/// </summary>
		public void SetVisibleRental(Dictionary<long, string> teamNameTable)
		{
			rentalTeamNameTable = teamNameTable;
		}

		/// <summary>
		/// Takes precedence over the table overload once set. It is shown on the next SetPlayerInfo
		/// for another team's card.
		/// </summary>
		public void SetVisibleRental(string teamName)
		{
			rentalTeamName = teamName;
		}

		/// <summary>
		/// Flags take effect on the next updateParameter.
		/// </summary>
		public void TeamOrganizationPlayerMode(bool withSpecialEffect)
		{
			SetVisibleSlump(true);
			SetVisibleSpEffect(withSpecialEffect);
		}

		/// <summary>
		/// Applies the logo immediately with the same change check as updateParameter, rebuilding
		/// only when the id differs from the cached one.
		/// </summary>
		public void SetOriginalTeamLogo(int teamLogoId)
		{
			Param.TeamLogoId = teamLogoId;
			if (!ownerTeamLogo || ownerTeamLogoId != Param.TeamLogoId)
			{
				ownerTeamLogoId = Param.TeamLogoId;
				ownerTeamLogo = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(Widgets.TeamLogo, ownerTeamLogoId);
			}
			if (Param.isMyOriginal)
			{
				ShowOriginalPlayerTeamLogo(Param.Team);
			}
		}

		/// <summary>
		/// The atlas is chosen per sprite name. The fallback is used only when one is given and the
		/// first sprite is invalid or the name is empty.
		/// </summary>
		private void SetPlayerImage(string imageName, string imageNameIfNotFound = "")
		{
			Widgets.PlayerImage.atlas = AtlasProxy.Select(AtlasProxy.AtlasType.PlayerImageSmall, imageName);
			Widgets.PlayerImage.spriteName = imageName;
			if (!string.IsNullOrEmpty(imageNameIfNotFound) && (!Widgets.PlayerImage.isValid || string.IsNullOrEmpty(imageName)))
			{
				Widgets.PlayerImage.atlas = AtlasProxy.Select(AtlasProxy.AtlasType.PlayerImageSmall, imageNameIfNotFound);
				Widgets.PlayerImage.spriteName = imageNameIfNotFound;
			}
		}

		/// <summary>
		/// Builds a throwaway card from an id for display only: a base manager card, or a B-rarity
		/// player. Both are then shown as another team's card, and double-click opens the big-card
		/// scene with the same object.
		/// </summary>
		public void SetSimplePlayerInfo(int cardId, List<int> parameters, bool manager)
		{
			if (manager)
			{
				ManagerCard card = new ManagerCard();
				card.BaseManagerCard(cardId);
				SetManagerInfo(card);
				SetOthersCard();
				OnDoubleClickAction = delegate
				{
					SceneManager.AddScene(ScenePattern.BigCard, card, Define.BigCard.BigCardDispType.Base);
				};
			}
			else
			{
				ProtocolService.Param.PlayerInfo playerInfo = new ProtocolService.Param.PlayerInfo();
				playerInfo = Define.Player.PlayerDefines.CreatePlayerInfo(cardId, Define.CommonDefine.Rarity.B);
				SetPlayerInfo(playerInfo);
				// The parameters are applied after SetPlayerInfo has drawn the card. The updated
				// object is what the double-click passes on.
				if (parameters != null)
				{
					Define.Player.PlayerDefines.UpdatePlayerInfo(playerInfo, parameters);
				}
				SetOthersCard();
				OnDoubleClickAction = delegate
				{
					SceneManager.AddScene(ScenePattern.BigCard, playerInfo, Define.BigCard.BigCardDispType.Base);
				};
			}
		}

		/// <summary>
		/// Alternates between the cost-free label and the rental team name. The first call shows
		/// cost-free.
		/// </summary>
		private void ToggleRental()
		{
			rentaltoggleStatus = !rentaltoggleStatus;
			if (rentaltoggleStatus)
			{
				NGUITools.SetActive(Widgets.RentalCostFree, true);
				NGUITools.SetActive(Widgets.RentalTeamName.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(Widgets.RentalCostFree, false);
				NGUITools.SetActive(Widgets.RentalTeamName.gameObject, true);
			}
		}

		/// <summary>
		/// Unlike the leader handling in updateParameter, this always re-enables the contract
		/// label, even when the leader icon is shown.
		/// </summary>
		public void SetLeaderIcon(bool enable)
		{
			Widgets.Leader = UnityExtention.FindChildPath(base.gameObject, "Contract/Icon_Leader").GetComponent<UISprite>();
			if (Widgets.Leader != null)
			{
				Widgets.Leader.gameObject.SetActive(enable);
			}
			Widgets.Contract.gameObject.SetActive(true);
		}

		/// <summary>
		/// On first use, clones TeamLogo as a sibling with the same local position and rotation and
		/// unit scale, and strips the copied children so only the sprite remains. The clone then
		/// shows the team's standard logo, and the switcher over both logos is created once and
		/// resumed.
		/// </summary>
		private void ShowOriginalPlayerTeamLogo(Define.Player.TeamNo teamNo)
		{
			if (Widgets.TeamLogo2 == null)
			{
				GameObject logoObject = UnityEngine.Object.Instantiate(Widgets.TeamLogo.gameObject) as GameObject;
				if (logoObject != null)
				{
					logoObject.transform.parent = Widgets.TeamLogo.transform.parent;
					logoObject.transform.localPosition = Widgets.TeamLogo.transform.localPosition;
					logoObject.transform.localRotation = Widgets.TeamLogo.transform.localRotation;
					logoObject.transform.localScale = Vector3.one;
					logoObject.DestroyChildren();
					Widgets.TeamLogo2 = logoObject.GetComponent<UISprite>();
				}
			}
			if (Widgets.TeamLogo2 != null)
			{
				if (!Widgets.TeamLogo2.gameObject.activeSelf)
				{
					Widgets.TeamLogo2.gameObject.SetActive(true);
				}
				Widgets.TeamLogo2.spriteName = TeamLogoManager.GetNpbSmallSpriteName(teamNo);
			}
			if (spriteSwitchDrawer == null && Widgets.TeamLogo != null && Widgets.TeamLogo2 != null)
			{
				spriteSwitchDrawer = new SpriteSwitchDrawer(Widgets.TeamLogo, Widgets.TeamLogo2);
			}
			if (spriteSwitchDrawer != null)
			{
				spriteSwitchDrawer.Resume();
			}
		}

		/// <summary>
		/// Hides the clone and pauses the switcher. The clone is kept for reuse by a later
		/// ShowOriginalPlayerTeamLogo.
		/// </summary>
		private void HideOriginalPlayerTeamLogo()
		{
			if (Widgets.TeamLogo2 != null && Widgets.TeamLogo2.gameObject.activeSelf)
			{
				Widgets.TeamLogo2.gameObject.SetActive(false);
			}
			if (spriteSwitchDrawer != null)
			{
				spriteSwitchDrawer.Pause();
			}
		}
	}
}
