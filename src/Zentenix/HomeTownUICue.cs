/*
 * Cue type for the HomeTownUI stream. The constructor fixes the stream and stores the Id as an
 * int, and idName turns that int back into the enum name. Both caution panels receive
 * OpenCoutionPanel through this type and post ChangeEnableZoom with it.
 */
namespace Zentenix
{
  public class HomeTownUICue : Cue
  {
    /// <summary>
    /// Ids reach the base class as ints from their position, with FirstUpdate 0 and FixPopulation
    /// 1. Inserting or reordering members shifts the number of every later member.
    /// </summary>
    public enum Id
    {
      FirstUpdate,
      FixPopulation,
      FixLife,
      FixTraffic,
      FixEconomy,
      FixAmusement,
      FixUITopBar,
      SelectLife,
      SelectTraffic,
      SelectEconomy,
      SelectAmusement,
      SelectRoad,
      SelectRoadButton,
      SelectFinishedInst,
      SelectWarehouse,
      SelectGoToMain,
      SelectRemoveRoadButton,
      SelectMoveBuilding,
      SelectBuildingRotation,
      SelectBuildFacility,
      SelectBuildFacilityOnDrag,
      SelectTask,
      SelectLevelUpBallClub,
      SelectBuildImmediate,
      SelectBuildCancel,
      SelectBuildFrameAdd,
      SelectMiniDetail,
      SelectGotoFacility,
      DecideBuildImmediate,
      DecideBuildCancel,
      DecideFrameAdd,
      DecidePutPath,
      DecideMoveBuilding,
      DecideCreateBuilding,
      DecideBuildFromDepot,
      CompleteBuildImmediate,
      CompleteBuildCancel,
      CompleteFrameAdd,
      FixTaskCount,
      FixTaskPanel,
      FixFollowTownEventCount,
      OpenTaskPanel,
      OpenMenuPanel,
      /// <summary>
      /// The id both caution panels register in their callback tables; the payload is a
      /// HomeTownUICautionPanel.SendMess.
      /// </summary>
      OpenCoutionPanel,
      OpenInstitutionListPanel,
      OpenSelectBuilding,
      OpenInstitutionInfo,
      OpenLevelUpInfo,
      CloseLevelUpInfo,
      OpenBottomMenuBar,
      CloseBottomMenuBar,
      OpenMiniPanel,
      OpenCreateBuilding,
      OpenTaskIcon,
      CloseTaskIcon,
      CancelMoveBuilding,
      CloseMiniPanel,
      CloseMiniPanelSelf,
      CloseFinishedListPanel,
      CloseInstitutionInfo,
      CloseInstitutionListPanel,
      SelectInstitutionListItem,
      SelectCloseTaskPanel,
      OnFirstReleaseBuilding,
      /// <summary>
      /// Carries a bool: the caution panels post false when opening finishes and true when closing
      /// finishes.
      /// </summary>
      ChangeEnableZoom,
      ChangeZoomSliderEnable,
      SelectedBuildingMenuActive,
      FixUITopBarPoint,
      GoToAchiveScene,
      CancelRemovePathWait,
      OpenToDepotPanel,
      CloseToDepotPanel,
      OpenDepotListPanel,
      CloseDepotListPanel,
      SelectMoveFacilityToDepot,
      CheckFlightObject,
      OpenShortageMpPanel,
      SelectFollowTownUser,
      ReturnMyHomeTown,
      PlayFriendListPanel,
      CloseFriendListPanel,
      CloseFollowInstitutionInfo,
      SelectBuildImmediateFromSelectedBuilding,
      DecideBuildImmediateFromSelectedBuilding,
      CloseUISetMenu,
      SaveZoomAndPositionRate,
      GoToTrainingCamp,
      GoToHomeTown,
      SuccessGetInvitationTicket,
      UpdateBulkCheckMiniEventButton,
      UpdateTrainingCamp,
      MPRecoverToLevelUp,
      MPRecoverToBuild,
      PostprocessHometownEvent,
      PostprocessCompleteTask,
      ZoomControllerForceLocked,
    }

    public HomeTownUICue(Category category, Id id)
      : base(Cue.Stream.HomeTownUI, category, (int)id)
    {
    }

    /// <summary>
    /// Casts the stored int back to Id for its name. A value outside the enum prints as its digits.
    /// </summary>
    protected override string idName { get { return ((Id)id).ToString(); } }
  }
}
