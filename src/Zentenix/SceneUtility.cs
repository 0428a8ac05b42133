/*
 * Shared enums for scene identity, system sound effects, and the town drawing screen's modes and
 * input events. Several names alias one value, so a C# switch can't carry case labels for two of
 * them.
 */
using UnityEngine;

namespace Zentenix
{
	public enum ScenePattern
	{
		/// <summary>
		/// Scene values are explicit and run 0 to 54 without gaps; Unknown at -1 lies outside that
		/// range.
		/// </summary>
		Unknown = -1,
		ApplicationCore = 0,
		Login = 1,
		Logout = 2,
		Top = 3,
		HomeTown = 4,
		LevelUp_New = 5,
		EventPlayer = 6,
		Result = 7,
		Pennant_New = 8,
		TeamOrganization = 9,
		BigCard = 10,
		ScoutEvent = 11,
		Scout_New = 12,
		StudyAbroad_New = 13,
		Skill = 14,
		SupportCenter_New = 15,
		Contract_New = 16,
		FanClub_New = 17,
		Training_New = 18,
		OriginalPlayer_New = 19,
		Present = 20,
		Quest = 21,
		ExciteMatch = 22,
		Shop = 23,
		ShopGacha = 24,
		EventLog = 25,
		OwnerInformation = 26,
		OwnerInformationTeamOther = 27,
		UniformLogoEdit = 28,
		Friend = 29,
		LoginBonus = 30,
		Tournament = 31,
		Option = 32,
		FirstSecretaryGuide = 33,
		GekitoJapan = 34,
		TrainingCamp = 35,
		DreamScout = 36,
		ContractFree = 37,
		Information = 38,
		GraphicsSettings = 39,
		Advice = 40,
		ShortCutMenu = 41,
		EventAllStars = 42,
		ItemInventory = 43,
		TsukudamaPassport = 44,
		TopBar = 45,
		HomeTown_UI = 46,
		TownDraw = 47,
		Tutorial = 48,
		Baseball = 49,
		BaseballExit = 50,
		DebugConsole = 51,
		TextTest = 52,
		ProtocolTest = 53,
		HTViewer = 54,
		/// <summary>
		/// Default is an alias of Login, value 1, not its own scene; converting 1 to a name may
		/// give either.
		/// </summary>
		Default = Login
	}

	public enum SystemSeID
	{
		Undef = -1,
		/// <summary>
		/// Click, Ok, Yes, Decide, Open and Positive all share 0; Cancel, No, Main, Back, Close,
		/// Negative and CantClick all share 1.
		/// </summary>
		Click = 0,
		Ok = 0,
		Cancel = 1,
		Yes = 0,
		No = 1,
		Main = 1,
		Decide = 0,
		Back = 1,
		Open = 0,
		Close = 1,
		Positive = 0,
		Negative = 1,
		CantClick = 1,
		Set = 100,
		/// <summary>
		/// DialogOpen, WindowOpen and WindowClose share 3, the two error and warning dialogs share
		/// 2, and both slides share 4.
		/// </summary>
		DialogOpen = 3,
		ErrorDialogOpen = 2,
		WarningDialogOpen = 2,
		WindowOpen = 3,
		WindowClose = 3,
		WindowSlideIn = 4,
		WindowSlideOut = 4,
		TabSwitch = 9,
		/// <summary>
		/// From 101 the values run without gaps up to DecideButton at 120.
		/// </summary>
		UI_SystemConstruction = 101,
		SE_ERROR = 102,
		L_PopupIn = 103,
		ReceiveOk = 104,
		L_PopupOut = 105,
		OriginalScratch = 106,
		OriginalScratchFlash = 107,
		OriginalDebutGauge = 108,
		OriginalDebutAfter = 109,
		SU0002 = 110,
		SU0003 = 111,
		ShortcutMenuOpen = 112,
		DecideA = 113,
		ListTouch = 114,
		System_Error = 115,
		System_SystemnWindow = 116,
		PushMainButton = 117,
		PushSubButton = 118,
		Ratio = 119,
		DecideButton = 120,
	}

	public enum TownDrawModeType
	{
		Normal = 0,
		SelectedBuilding = 1,
		CreateBuilding = 2,
		CreatePath = 3,
		DisplayPopup = 4,
		CreateBuildingWait = 5,
		RemovePath = 6,
		MoveFacility = 7,
		Top = 8,
		EditPathWait = 9,
		RemovePathWait = 10,
	}

	public enum TownDrawEventType
	{
		Click = 0,
		DoubleClick,
		Press,
		Drag,
		Release,
		HoldToMove,
		RightClick,
	}
}
