/*
 * Declares the enums for a home-town map: kinds of drawn object, gimmick and path tile patterns,
 * viewer object kinds, client kind, UI event kinds, a four-step moving phase and round-path
 * positions. Several names recur across enums with different numbers.
 */
namespace Zentenix
{
	public enum DrawnObjectType
	{
		Building = 0,
		Path = 1,
		Gimmick = 2,
	}

	/// <summary>
	/// The signal and medial-strip names also appear in PathPattern with other numbers
	/// (SignalLookUp is 1 here and 43 there), so convert between the two by name, not by cast.
	/// </summary>
	public enum GimmickPattern
	{
		None = 0,
		SignalLookUp = 1,
		SignalLookDown = 2,
		SignalLookLeft = 3,
		SignalLookRight = 4,
		MedialStripHorizontal = 5,
		MedialStripVertical = 6,
	}

	public enum HTViewerObjectType
	{
		FacilityFromSprite = 0,
		FacilityFromTexture = 1,
		Road = 2,
		Signal = 3,
		UnderConstruction = 4,
	}

	public enum HomeTownClientType
	{
		App = 0,
		Viewer = 1,
	}

	public enum HomeTownUIEventType
	{
		PutPath = 0,
		PutPathAndBuildingBack = 1,
		CheckPutPathCancel = 2,
		CheckPutPathOK = 3,
		Close = 4,
		InstitutionListBuild = 5,
		CheckBuildFacilityOK = 6,
		CheckBuildFacilityCancel = 7,
		CheckRemovePathOK = 8,
		CheckRemovePathCancel = 9,
		RemovePathBack = 10,
		RemovePathOK = 11,
		RemovePathCancel = 12,
		SelectLevelUp = 13,
		SelectCancel = 14,
		LevelUpOK = 15,
		LevelUpCancel = 16,
		LevelUpBallClubOK = 17,
		LevelUpBallClubCancel = 18,
		MoveFacility = 19,
		MoveFacilityBack = 20,
		MoveFacilityOK = 21,
		MoveFacilityCancel = 22,
		RemoveFacility = 23,
		RemoveFcilityCancel = 24,
		RemoveFacilityOK = 25,
		BuildTask = 26,
		BuildTaskCompleteDecide = 27,
		BuildTaskCancelDecide = 28,
		BuildTaskClose = 29,
		EventEffect = 30,
		MenuCapitalize = 31,
		NowBuildingComplete = 32,
		NowBuildingCompleteOK = 33,
		NowBuildingCompleteCancel = 34,
		GoToMain = 35,
		Communication = 36,
	}

	/// <summary>
	/// Close is 0, so a default-initialized MovingPhase reads as Close.
	/// </summary>
	public enum MovingPhase
	{
		Close = 0,
		Start = 1,
		Execute = 2,
		End = 3,
	}

	/// <summary>
	/// Values group by name: plain shapes up to 22, names carrying 2x1, 1x2 or 2x2 from 23 to 41,
	/// signals from 42 to 45, and sets at 46 and 47.
	/// </summary>
	public enum PathPattern
	{
		None = 0,
		StraightVertical = 1,
		StraightHorizontal = 2,
		Cross = 3,
		WalkDown = 4,
		WalkUp = 5,
		WalkRight = 6,
		WalkLeft = 7,
		LUpLeft = 8,
		LUpRight = 9,
		LDownLeft = 10,
		LDownRight = 11,
		TUp = 12,
		TDown = 13,
		TRight = 14,
		TLeft = 15,
		DeadUp = 16,
		DeadDown = 17,
		DeadLeft = 18,
		DeadRight = 19,
		ClosedSpace = 20,
		MedialStripVertical = 21,
		MedialStripHorizontal = 22,
		Cross2x1 = 23,
		Cross1x2 = 24,
		T1x2Up = 25,
		T1x2Down = 26,
		T2x1Left = 27,
		T2x1Right = 28,
		I1x2WalkDown = 29,
		I1x2WalkUp = 30,
		I2x1WalkRight = 31,
		I2x1WalkLeft = 32,
		Cross2x2 = 33,
		L2x2UpLeft = 34,
		L2x2UpRight = 35,
		L2x2DownLeft = 36,
		L2x2DownRight = 37,
		T2x2Up = 38,
		T2x2Down = 39,
		T2x2Left = 40,
		T2x2Right = 41,
		SignalLookDown = 42,
		SignalLookUp = 43,
		SignalLookRight = 44,
		SignalLookLeft = 45,
		Set2x1Vertical = 46,
		Set1x2Horizontal = 47,
	}

	/// <summary>
	/// NotRound (17) follows the seventeen positions numbered 0 to 16.
	/// </summary>
	public enum RoundPath
	{
		TopLeft = 0,
		TopCenter = 1,
		TopRight = 2,
		TopTwoCenter = 3,
		MiddleLeft = 4,
		MiddleCenter = 5,
		MiddleRight = 6,
		MiddleTwoLeft = 7,
		MiddleTwoRight = 8,
		BottomLeft = 9,
		BottomCenter = 10,
		BottomRight = 11,
		BottomTwoCenter = 12,
		TopTwoRightLeft = 13,
		MiddleTwoRightUpDown = 14,
		MiddleTwoLeftUpDown = 15,
		BottomTwoLeftRight = 16,
		NotRound = 17,
	}
}
