/*
 * Runs the dialog that swaps one roster slot for another player. Team data comes from the
 * TeamOrganization FirstUpdate cue, and CoOpen reads `team` directly, so that cue must arrive
 * before the dialog opens. CoOpen takes the slot index and picks a layout: slots below 14 and slot
 * 25 use the fielder layout, and the rest use the pitcher layout. It fills the selectable list and
 * the "before" panel. Clicking a card fills the "after" panel and the power difference. OK then
 * writes the choice back through DetectPlayer and closes. CoClose undoes the scene id, the tweens
 * and the rental-register lock that CoOpen set up.
 */
namespace Zentenix {
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

/// <summary>
/// Receives TeamOrganization cues to obtain the team data it edits. Talks back to the rest of the
/// team screen only by posting cues such as PushSceneId, TempPlayOrderUpdate and StatusUpdate.
/// </summary>
public class PlayerOrderChangePlayerPanel : UIElement, ICueReceiver<TeamOrganizationCue> {

    /// <summary>
    /// Chosen in CoOpen from the slot index. ChangeDisplayMode and OnClickMiniCard use it to decide
    /// which half of the widgets they touch.
    /// </summary>
    public enum ChangeListType {
        Fielder,
        Pitcher,
    }

    /// <summary>
    /// Widgets for one side of the fielder comparison. EmptyArea is shown only when that side has
    /// no player.
    /// </summary>
    [Serializable]
    public class FielderDetailUI {
        public UIAbilityBatterHelper Sense;
        public PlayerParameterDrawer Parameter;
        public GameObject CardPlace;
        public GameObject EmptyArea;
    }

    /// <summary>
    /// Pitcher counterpart of FielderDetailUI. It also has a bar for the battery-fit score computed
    /// in UpdatePitcherDetail.
    /// </summary>
    [Serializable]
    public class PitcherDetailUI {
        public UIAbilityPitcherHelper Sense;
        public PlayerParameterDrawer Parameter;
        public GameObject CardPlace;
        public UIProgressBar BatteryFit;
        public GameObject EmptyArea;
    }

    /// <summary>
    /// Shows the size of the power change between the before and after players. The sign is shown
    /// only by the Up/Down objects and by the label colour.
    /// </summary>
    [Serializable]
    public class PlayerPowerUI {
        public UILabel Value;
        public GameObject Up;
        public GameObject Down;
    }

    [Serializable]
    public class WidgetsGroup {
        [Serializable]
        public class FielderGroup {
            public UISprite Position;
            public FielderDetailUI Before;
            public FielderDetailUI After;
            public PlayerPowerUI Power;
        }

        [Serializable]
        public class PitcherGroup {
            public UILabel No;
            public UISprite Position;
            public PitcherDetailUI Before;
            public PitcherDetailUI After;
            public PlayerPowerUI Power;
        }

        public FielderGroup Fielder;
        public PitcherGroup Pitcher;
    }

    [Serializable]
    public class ButtonGroup {
        public UIButton FielderOK;
        public UIButton FielderCancel;
        public UIButton PitcherOK;
        public UIButton PitcherCancel;
    }

    [Serializable]
    public class PrefabGroup {
        public GameObject MiniCard;
    }

    /// <summary>
    /// Label colours that UpdatePlayerPower picks by the sign of the power difference.
    /// </summary>
    [Serializable]
    public class ColorGroup {
        public Color PowerEqual = new Color32(255, 255, 255, 255);
        public Color PowerUp = new Color32(255, 95, 95, 255);
        public Color PowerDown = new Color32(113, 187, 255, 255);
    }

    /// <summary>
    /// Each tween is added to Basic.OpenTweens or Basic.CloseTweens only for the length of one open
    /// or close. It is removed right after the base coroutine finishes, so the other layout's tween
    /// never plays.
    /// </summary>
    [Serializable]
    public class TweenGroup {
        public Tween OpenFielder;
        public Tween OpenPitcher;
        public Tween CloseFielder;
        public Tween ClosePitcher;
    }

    public ChangeListType ListType;
    public SelectPlayerListPanel SelectPlayerList;
    public WidgetsGroup Widgets;
    public ButtonGroup Buttons;
    public PrefabGroup Prefabs;
    public ColorGroup Colors;
    public TweenGroup Tweens;

    /// <summary>
    /// Built lazily on the first cue, so cues received before Start still get dispatched.
    /// </summary>
    private Cue.CallBackTable<TeamOrganizationCue> callBackTable;

    /// <summary>
    /// Filled only by the FirstUpdate cue. Almost every method dereferences it, so they all need
    /// that cue first.
    /// </summary>
    private TeamOrganizationInfo team;

    /// <summary>
    /// Kept across openings so the next CoOpen restores the last parameter display mode the user
    /// picked.
    /// </summary>
    private bool isDisplayValue = false;
    /// <summary>
    /// Slot being changed. 0–24 are entries of team.Player, 25 is the rental fielder, and 26 is the
    /// rental pitcher. Many methods branch on it and repeat the fielder test (below 14 or equal to
    /// 25).
    /// </summary>
    private int targetIndex;
    /// <summary>
    /// Current occupant of the slot. It is null when the slot's playerId is 0.
    /// </summary>
    private PlayerInfoExtends targetPlayer;
    /// <summary>
    /// Player picked in the list. It stays null until OnClickMiniCard runs, and DetectPlayer
    /// dereferences it without a check.
    /// </summary>
    private PlayerInfoExtends selectedAfterPlayer;
    /// <summary>
    /// True for slots 25 and 26. It switches list sorting, exclusions and item flags to rental
    /// registration, and stops the TempPlayOrderUpdate cue from OnClick.
    /// </summary>
    private bool rentalRegisterMode = false;
    /// <summary>
    /// Either team.FielderList or team.PitcherList. SetupSelectPlayerList reads it to build the
    /// rental exclusion list.
    /// </summary>
    private List<ProtocolService.Param.PlayerInfo> targetList;
    /// <summary>
    /// Comes from the second element of the object[] open parameter. When true, the list is built
    /// in tournament mode and replaceMiniCard shows the change mark.
    /// </summary>
    private bool m_isTournament = false;
    /// <summary>
    /// Set in CoOpen and OnClickMiniCard to whichever before/after pitcher has a non-zero isLeader.
    /// </summary>
    private PlayerInfoExtends pitcherLeader;
    /// <summary>
    /// Fielder counterpart of pitcherLeader.
    /// </summary>
    private PlayerInfoExtends fielderLeader;
    private bool leaderIsLeft;

    /// <summary>
    /// Registration happens here rather than in CoOpen. That lets the FirstUpdate cue reach the
    /// panel before it is ever opened.
    /// </summary>
    private void Start() {
        AddCueReceiver(Cue.Stream.TeamOrganization, this);

        UIButton[] trigger_buttons = {
            Buttons.FielderOK,
            Buttons.FielderCancel,
            Buttons.PitcherOK,
            Buttons.PitcherCancel,
        };
        // All four buttons share OnClick, which tells them apart through UIButton.current.
        UIButtonDelegater.DelegateAddAll(OnClick, trigger_buttons);

        // Only the open tweens are registered here. The close tweens are handled entirely in
        // CoClose.
        ManagedTweenList.Add(new List<Tween>()
                {
                    Tweens.OpenFielder,
                    Tweens.OpenPitcher
                });
    }

    /// <summary>
    /// Unregisters from the cue stream so cues posted after destruction no longer reach this panel.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        RemoveCueReceiver(this);
        Prefabs.MiniCard = null;
    }

    /// <summary>
    /// The table maps only FirstUpdate to a handler.
    /// </summary>
    public void OnReceivedCue(TeamOrganizationCue cue) {
        if (callBackTable == null) {
            callBackTable = new Cue.CallBackTable<TeamOrganizationCue>() {
                { TeamOrganizationCue.Id.FirstUpdate, OnReceivedCue_FirstUpdate },
            };
        }
        callBackTable.Execute(cue);
    }

    private void OnReceivedCue_FirstUpdate(TeamOrganizationCue cue) {
        // Stores the shared team object itself, so later writes such as SetPlayerInfoTable and
        // ChangePlayerByOrderFromBackup land in data the rest of the screen also uses.
        team = (TeamOrganizationInfo)cue.parameter;
    }

    //=====================================
    //          開閉
    //=====================================

    protected override IEnumerator CoOpen(object o) {
        // Locks rental registration while the dialog is open. CoClose posts the same cue with
        // false as its last step.
        PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.DisableGvgRentalRegister).With(true));

        // Accepts either object[] {int slot, bool tournament} or a boxed int. Any other shape
        // fails on the casts.
        if (o is object[]) {
            object[] parameters = (object[])o;
            targetIndex = (int)parameters[0];
            m_isTournament = (bool)parameters[1];
        } else {
            targetIndex = (int)o;
            m_isTournament = false;
        }

        // A slot with playerId 0 is empty, so targetPlayer is null. The before panel then shows
        // EmptyArea, and the power difference treats its power as 0.
        if (targetIndex < 25) {
            TeamOrganizationInfo.IdSet set = team.Player[targetIndex];
            if (set.playerId != 0) {
                targetPlayer = new PlayerInfoExtends(team.GetPlayerInfoTable(set));
            } else {
                targetPlayer = null;
            }
            rentalRegisterMode = false;
        } else if (targetIndex == 25) {
            targetPlayer = new PlayerInfoExtends(team.Gvg.myRentalFielder);
            rentalRegisterMode = true;
        } else if (targetIndex == 26) {
            targetPlayer = new PlayerInfoExtends(team.Gvg.myRentalPitcher);
            rentalRegisterMode = true;
        }
        // Clears the previous opening's pick so the after panel and power UI start empty.
        selectedAfterPlayer = null;

        // Layout rule: 13 gives fielder, 14 gives pitcher, 25 gives fielder and 26 gives pitcher.
        // The same test is repeated in CoClose and ChangeLeader, so a change here must be made in
        // all three places.
        if (targetIndex < 14 || targetIndex == 25) {
            ListType = ChangeListType.Fielder;
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PushSceneId).With(Define.UnifiedUrl.Id.TeamOrganizationFielderChange));

            targetList = team.FielderList;
            // Must follow the assignments of rentalRegisterMode and targetList above, because
            // SetupSelectPlayerList reads both.
            SetupSelectPlayerList();
            SelectPlayerList.SetPlayerList(targetList, true, false, false, m_isTournament);

            UpdateFielderDetail(Widgets.Fielder.Before, targetPlayer);
            UpdateFielderDetail(Widgets.Fielder.After, null);
            UpdateFielderPositionCaption(targetIndex);
            UpdatePlayerPower(Widgets.Fielder.Power);
            // OK stays disabled until a card is clicked. That guarantees selectedAfterPlayer is
            // set when DetectPlayer runs.
            Buttons.FielderOK.isEnabled = false;

            Basic.OpenTweens.Add(Tweens.OpenFielder);

            // Records the before player as leader only when its playerInfo has a non-zero
            // isLeader.
            if (targetPlayer != null && targetPlayer.playerInfo != null && targetPlayer.playerInfo.isLeader != 0) {
                leaderIsLeft = true;
                fielderLeader = targetPlayer;
            }
        } else {
            ListType = ChangeListType.Pitcher;
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PushSceneId).With(Define.UnifiedUrl.Id.TeamOrganizationPitcherChange));

            targetList = team.PitcherList;
            SetupSelectPlayerList();
            SelectPlayerList.SetPlayerList(targetList, false, false, false, m_isTournament);

            UpdatePitcherDetail(Widgets.Pitcher.Before, targetIndex, targetPlayer);
            UpdatePitcherDetail(Widgets.Pitcher.After, targetIndex, null);
            UpdatePitcherPositionCaption(targetIndex);
            UpdatePlayerPower(Widgets.Pitcher.Power);
            Buttons.PitcherOK.isEnabled = false;

            Basic.OpenTweens.Add(Tweens.OpenPitcher);

            if (targetPlayer != null && targetPlayer.playerInfo != null && targetPlayer.playerInfo.isLeader != 0) {
                leaderIsLeft = true;
                pitcherLeader = targetPlayer;
            }
        }

        // Reapplies the stored display mode to the freshly filled detail panels.
        ChangeDisplayMode(isDisplayValue);
        SeHandler.Play(SystemSeID.DialogOpen);

        // Blocks list input while the open animation in base.CoOpen runs, and allows it again
        // afterward.
        SelectPlayerList.AllowInput = false;
        yield return StartCoroutine(base.CoOpen(o));
        SelectPlayerList.AllowInput = true;

        // Removes the tween added above so a later opening with the other layout does not also
        // play this one.
        if (targetIndex < 14 || targetIndex == 25) {
            Basic.OpenTweens.Remove(Tweens.OpenFielder);
        } else {
            Basic.OpenTweens.Remove(Tweens.OpenPitcher);
        }

        // チュートリアルのガイド対象を通知
        if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
            // Points the tutorial guide at the first list item's card and at the OK button for the
            // current layout.
            SelectPlayerListItem item = SelectPlayerList.GetListItem(0);
            if (targetIndex < 14) {
                TutorialUtility.NotifyGuideReady(Define.TutorialScenario.GuideSequence.ChangeFielderSelect, item.Widgets.MiniCard.gameObject);
                TutorialUtility.NotifyGuideReady(Define.TutorialScenario.GuideSequence.ChangeFielderDecide, Buttons.FielderOK.gameObject);
            } else {
                TutorialUtility.NotifyGuideReady(Define.TutorialScenario.GuideSequence.ChangePitcherSelect, item.Widgets.MiniCard.gameObject);
                TutorialUtility.NotifyGuideReady(Define.TutorialScenario.GuideSequence.ChangePitcherDecide, Buttons.PitcherOK.gameObject);
            }
        }
    }

    protected override IEnumerator CoClose(object o) {
        // Pops the scene id that CoOpen pushed.
        PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PopSceneId));

        // Mirrors CoOpen: the close tween is registered only for this close and removed afterward.
        if (targetIndex < 14 || targetIndex == 25) {
            Basic.CloseTweens.Add(Tweens.CloseFielder);
        } else {
            Basic.CloseTweens.Add(Tweens.ClosePitcher);
        }

        yield return StartCoroutine(base.CoClose(o));

        if (targetIndex < 14 || targetIndex == 25) {
            Basic.CloseTweens.Remove(Tweens.CloseFielder);
        } else {
            Basic.CloseTweens.Remove(Tweens.ClosePitcher);
        }

        PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.DisableGvgRentalRegister).With(false));
    }

    void OnClick() {
        // OK commits the choice through DetectPlayer before closing. Cancel closes without
        // writing. Outside rental mode, both buttons post TempPlayOrderUpdate.
        if (UIButton.current == Buttons.FielderOK || UIButton.current == Buttons.PitcherOK) {
            SeHandler.Play(SystemSeID.Click);
            DetectPlayer();
            if (!rentalRegisterMode) {
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TempPlayOrderUpdate));
            }
            Close(null);
        } else if (UIButton.current == Buttons.FielderCancel || UIButton.current == Buttons.PitcherCancel) {
            SeHandler.Play(SystemSeID.Cancel);
            if (!rentalRegisterMode) {
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TempPlayOrderUpdate));
            }
            Close(null);
        }
    }

    //=====================================
    //          選手一覧の作成
    //=====================================

    MiniCardDrawer replaceMiniCard(GameObject cardPlace, ProtocolService.Param.PlayerInfo info, bool draggable) {
        // Always clears the slot first. A null info therefore leaves it empty and returns null.
        cardPlace.DestroyChildren();

        if (info == null) {
            return null;
        }

        GameObject added = NGUITools.AddChild(cardPlace, Prefabs.MiniCard);
        MiniCardDrawer drawer = added.GetComponent<MiniCardDrawer>();

        // Configures the card from team state before SetPlayerInfo fills in the player.
        drawer.TeamOrganizationPlayerMode(team.IsSpecialEffectPlayer(info));
        if (team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
            drawer.SetVisibleRental(team.Gvg.rentalTeamNameTable);
        }
        drawer.SetPlayerInfo(info);
        // ダブルクリックで詳細表示
        drawer.OnDoubleClickAction = delegate (GameObject target) {
            OnDoubleClickMiniCard(cardPlace, info);
        };

        // Every call in this class passes false, so this branch is not reached from here.
        if (draggable) {
            drawer.EnableDragAndDrop = false;
            UITeamOrganizationDragDropItem item = added.GetComponent<UITeamOrganizationDragDropItem>();
            item.SetId(UITeamOrganizationDragDropItem.ItemType.MiniCardFirstTeam, info.playerId);
        }

        // Renames the instance for the hierarchy. For example, "MiniCard(Clone)" with cardId 123
        // becomes "MiniCard : [123]" followed by the player's name.
        added.name = added.name.Replace("(Clone)", string.Format(" : [{0}]{1}", info.cardId, drawer.Param.Name));

        if (m_isTournament)
        {
            // Reuses `added` for the "MiniCard_ChangeMark" object found under cardPlace's parent.
            // When no such object exists, nothing changes.
            if ((added = cardPlace.transform.parent.gameObject.FindChild("MiniCard_ChangeMark", true)) != null)
            {
                // 交代選手表示
                if (CheckMatch(info))
                {
                    // Shows the tinted mark only for players that satisfy the current tournament's
                    // restrictions in CheckMatch.
                    added.SetActive(true);
                    added.GetComponent<UISprite>().color = new Color32(0, 249, 156, 255);
                }
                else
                {
                    added.SetActive(false);
                }
            }
        }

        return drawer;
    }

    //=====================================
    //          コールバック
    //=====================================

    void SetupSelectPlayerList() {
        // Rewires the list's callbacks on every opening, since the list panel holds only one set
        // of them.
        SelectPlayerList.Callbacks.OnClick = OnClickMiniCard;
        SelectPlayerList.Callbacks.OnDoubleClick = OnDoubleClickMiniCard;
        SelectPlayerList.Callbacks.OnItemCustomize = OnPlayerListItemCustomize;
        SelectPlayerList.Callbacks.OnChangeDisplayMode = OnChangeDisplayMode;

        // Battle types without a case here keep whatever sort type the list already has.
        switch ((Define.CommonDefine.GameBattleType)team.CurrentTeam) {
            case Define.CommonDefine.GameBattleType.Pennant:
                SelectPlayerList.SetSortType(SelectPlayerListPanel.SortType.OrderPennant);
                break;
            case Define.CommonDefine.GameBattleType.ExciteMatch:
                SelectPlayerList.SetSortType(SelectPlayerListPanel.SortType.OrderExciteMatch);
                break;
            case Define.CommonDefine.GameBattleType.Tutorial:
                SelectPlayerList.SetSortType(SelectPlayerListPanel.SortType.Normal);
                break;
            case Define.CommonDefine.GameBattleType.Gvg:
                // Gvg rental registration uses its own sort and skips the rental team names that
                // the normal Gvg order shows.
                if (rentalRegisterMode) {
                    SelectPlayerList.SetSortType(SelectPlayerListPanel.SortType.RentalRegisterGvg);
                } else {
                    SelectPlayerList.SetSortType(SelectPlayerListPanel.SortType.OrderGvg);
                    SelectPlayerList.SetRentalTeamName(team.Gvg.rentalTeamNameTable);
                }
                break;
        }

        SelectPlayerList.SetSpecialEffectType(team.SpecialEffect.Type);

        // Narrows the list to players who fit the slot's position, or to all positions when the
        // slot has none.
        SelectPlayerList.SetPlayerPositionFilter(IndexToPositionType(targetIndex));
        if (rentalRegisterMode) {
            // Rental mode hides players from other teams, so only the user's own players can be
            // registered. Otherwise, players already on the first team are hidden.
            SelectPlayerList.SetExclusionList(GuildMemberIdList(targetList), false);
        } else {
            SelectPlayerList.SetExclusionList(FirstTeamIdList(), false);
        }
    }

    public void OnClickMiniCard(GameObject cardPlace, ProtocolService.Param.PlayerInfo info) {
        SeHandler.Play(SystemSeID.Set);

        // Each click replaces the previous pick. The OK button and the after/power widgets are
        // refreshed to match.
        selectedAfterPlayer = new PlayerInfoExtends(info);
        if (ListType == ChangeListType.Fielder) {
            Buttons.FielderOK.isEnabled = true;

            UpdateFielderDetail(Widgets.Fielder.After, selectedAfterPlayer);
            UpdatePlayerPower(Widgets.Fielder.Power);

            // Records the picked player as leader only when its own isLeader flag is set.
            if (selectedAfterPlayer != null && selectedAfterPlayer.playerInfo != null && selectedAfterPlayer.playerInfo.isLeader != 0) {
                fielderLeader = selectedAfterPlayer;
            }
        } else {
            Buttons.PitcherOK.isEnabled = true;

            UpdatePitcherDetail(Widgets.Pitcher.After, targetIndex, selectedAfterPlayer);
            UpdatePlayerPower(Widgets.Pitcher.Power);

            if (selectedAfterPlayer != null && selectedAfterPlayer.playerInfo != null && selectedAfterPlayer.playerInfo.isLeader != 0) {
                pitcherLeader = selectedAfterPlayer;
            }
        }
    }

    public void OnDoubleClickMiniCard(GameObject cardPlace, ProtocolService.Param.PlayerInfo info) {
        PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardDoubleClick).With(info));
    }

    /// <summary>
    /// Makes playerInfo the leader. It clears the flag on the before and after players, then sets
    /// it again on whichever one has the same playerId. For example, with after id 7, before id 3
    /// and argument id 7, after gets 1 and before gets 0. The flags are written back into the team
    /// through SetPlayerInfoTable and SetLeader. Then both panels are redrawn and the list is
    /// rebuilt from the team's full fielder or pitcher list.
    /// </summary>
    public void ChangeLeader(ProtocolService.Param.PlayerInfo playerInfo) {
        playerInfo.isLeader = 1;
        SelectPlayerList.ChangeLeader(playerInfo);

        if (selectedAfterPlayer != null) {
            // The target slot may be empty when a new player has been picked, so targetPlayer is
            // only written when it is set.
            selectedAfterPlayer.playerInfo.isLeader = 0;
            if (targetPlayer != null) {
                targetPlayer.playerInfo.isLeader = 0;
            }

            if (selectedAfterPlayer.playerInfo.playerId == playerInfo.playerId) {
                selectedAfterPlayer.playerInfo.isLeader = 1;
            }
            if (targetPlayer != null && targetPlayer.playerInfo.playerId == playerInfo.playerId) {
                targetPlayer.playerInfo.isLeader = 1;
            }
            team.SetPlayerInfoTable(selectedAfterPlayer.playerInfo);
            if (targetPlayer != null) {
                team.SetPlayerInfoTable(targetPlayer.playerInfo);
            }
            team.SetLeader(selectedAfterPlayer.playerInfo, selectedAfterPlayer.playerInfo.isLeader == 1);
            if (targetPlayer != null) {
                team.SetLeader(targetPlayer.playerInfo, targetPlayer.playerInfo.isLeader == 1);
            }
        } else {
            // With no pick and an empty slot, nothing is changed and nothing is redrawn.
            if (targetPlayer == null) {
                return;
            }
            targetPlayer.playerInfo.isLeader = 0;
            if (targetPlayer.playerInfo.playerId == playerInfo.playerId) {
                targetPlayer.playerInfo.isLeader = 1;
            }
            team.SetPlayerInfoTable(targetPlayer.playerInfo);
            team.SetLeader(targetPlayer.playerInfo, targetPlayer.playerInfo.isLeader == 1);
        }


        if (targetIndex < 14 || targetIndex == 25) {
            UpdateFielderDetail(Widgets.Fielder.Before, targetPlayer);
            if (selectedAfterPlayer != null) {
                UpdateFielderDetail(Widgets.Fielder.After, selectedAfterPlayer);
                // Calls ChangeLeader on the list again with the after player's updated info, so
                // the list matches the flags just written.
                SelectPlayerList.ChangeLeader(selectedAfterPlayer.playerInfo);
            } else {
                UpdateFielderDetail(Widgets.Fielder.After, null);
            }

            if (team.FielderList != null) {
                // Rebuilds from team.FielderList rather than targetList, passing false for the
                // tournament argument that CoOpen passes as m_isTournament.
                SelectPlayerList.SetPlayerList(team.FielderList, true, true, true, false);
            }
        } else {
            UpdatePitcherDetail(Widgets.Pitcher.Before, targetIndex, targetPlayer);
            if (selectedAfterPlayer != null) {
                UpdatePitcherDetail(Widgets.Pitcher.After, targetIndex, selectedAfterPlayer);
                SelectPlayerList.ChangeLeader(selectedAfterPlayer.playerInfo);
            } else {
                UpdatePitcherDetail(Widgets.Pitcher.After, targetIndex, null);
            }

            if (team.PitcherList != null) {
                SelectPlayerList.SetPlayerList(team.PitcherList, false, true, true, false);
            }
        }
        // Scrolls back to the start, because the rebuilt list can change its contents and order.
        SelectPlayerList.ResetScrollView();
    }

    /// <summary>
    /// Writes the pick into the team. It relies on selectedAfterPlayer being set, which the
    /// disabled OK button ensures. Slots 0–24 go through the team's order-change method followed by
    /// a duplicate check. Slots 25 and 26 replace the rental player directly.
    /// </summary>
    public void DetectPlayer() {
        if (targetIndex < 25) {
            team.ChangePlayerByOrderFromBackup(targetIndex, selectedAfterPlayer.playerInfo, false);
            team.UpdateDuplicateList();
        } else if (targetIndex == 25) {
            team.Gvg.myRentalFielder = selectedAfterPlayer.playerInfo;
        } else if (targetIndex == 26) {
            team.Gvg.myRentalPitcher = selectedAfterPlayer.playerInfo;
        }

        // callbackに名前が必要なのでチュートリアル限定
        if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
            // Fielder is the default. A pitcher pick switches both the kind and the text wildcard,
            // so the tutorial text names the right player.
            Define.CommonDefine.PlayerKind kind = Define.CommonDefine.PlayerKind.Fielder;
            TextWildCard wildcard = TextWildCard.TutorialFielderName;
            if(selectedAfterPlayer.playerInfo.IsPitcher()) {
                kind = Define.CommonDefine.PlayerKind.Pitcher;
                wildcard = TextWildCard.TutorialPitcherName;
            }
            TutorialSceneWorker.SetPlayerCardId(kind, selectedAfterPlayer.playerInfo.cardId);
            MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(wildcard, TutorialSceneWorker.GetPlayerName(kind));
        }

        // Posted after every commit, including rental ones, unlike TempPlayOrderUpdate in OnClick.
        PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.StatusUpdate));
    }

    void OnPlayerListItemCustomize(GameObject go, PlayerListItemProperty property) {
        // レンタル登録末尾で呼ばれるため上書き
        if (rentalRegisterMode) {
            property.FirstTeam = false;
        } else if (team.IsFirstTeam(property.Info) != null) {
            property.FirstTeam = true;
        } else {
            property.FirstTeam = false;
        }

        if (rentalRegisterMode) {
            property.RegisteredRental = team.IsRegisteredRental(property.Info.playerId);
        } else {
            property.RegisteredRental = false;
        }
    }

    /// <summary>
    /// Applies the mode first, then stores it for the next CoOpen.
    /// </summary>
    void OnChangeDisplayMode(bool isValue) {
        ChangeDisplayMode(isValue);
        isDisplayValue = isValue;
    }

    //=====================================
    //      メンバを選手一覧用に変換
    //=====================================

    // 兼任など、1軍に重複があると除外されない場合がある
    List<TeamOrganizationInfo.IdSet> FirstTeamIdList() {
        // Copies every non-empty slot of team.Player. In Gvg, slots that hold another team's
        // player are skipped, so those players are not excluded and stay selectable.
        List<TeamOrganizationInfo.IdSet> added = new List<TeamOrganizationInfo.IdSet>();
        foreach (TeamOrganizationInfo.IdSet set in team.Player) {
            if (set.playerId != 0) {
                // 他チーム選手が入っている場合スルー（入っていないので新規登録可能）
                if (team.CurrentTeam == (int)Define.CommonDefine.GameBattleType.Gvg) {
                    if (set.IsOtherTeam()) {
                        continue;
                    }
                }
                added.Add(new TeamOrganizationInfo.IdSet(set));
            }
        }
        return added;
    }

    List<TeamOrganizationInfo.IdSet> GuildMemberIdList(List<ProtocolService.Param.PlayerInfo> infoList) {
        // Skips entries with a non-zero playerId from the user's own team. The result therefore
        // holds other teams' players, plus any entry whose playerId is 0.
        List<TeamOrganizationInfo.IdSet> added = new List<TeamOrganizationInfo.IdSet>();
        foreach (ProtocolService.Param.PlayerInfo info in infoList) {
            // 所属チームならスルー
            if (info.playerId != 0 && info.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) {
                continue;
            }
            added.Add(new TeamOrganizationInfo.IdSet(info.teamId, info.playerId));
        }
        return added;
    }

    //=====================================
    //           型式変換
    //=====================================

    SelectPlayerListPanel.PositionType IndexToPositionType(int index) {
        // 編成レイアウトを参照
        if (index < 14) {
            // Only slots 0–8 have a real position. Slots 9–13 come back as Bench, fall through the
            // switch, and end up showing all positions.
            Define.Player.FielderPositionPattern fielderPos = IndexToFielderPosition(index);
            switch (fielderPos) {
                case Define.Player.FielderPositionPattern.Catcher:
                    return SelectPlayerListPanel.PositionType.Catcher;
                case Define.Player.FielderPositionPattern.FirstBaseman:
                    return SelectPlayerListPanel.PositionType.FirstBaseman;
                case Define.Player.FielderPositionPattern.SecondBaseman:
                    return SelectPlayerListPanel.PositionType.SecondBaseman;
                case Define.Player.FielderPositionPattern.ThirdBaseman:
                    return SelectPlayerListPanel.PositionType.ThirdBaseman;
                case Define.Player.FielderPositionPattern.ShortBaseman:
                    return SelectPlayerListPanel.PositionType.ShortBaseman;
                case Define.Player.FielderPositionPattern.LeftFielder:
                case Define.Player.FielderPositionPattern.CenterFielder:
                case Define.Player.FielderPositionPattern.RightFielder:
                    return SelectPlayerListPanel.PositionType.OutFielder;
                case Define.Player.FielderPositionPattern.DH:
                case Define.Player.FielderPositionPattern.Bench:
                case Define.Player.FielderPositionPattern.SubstituteInfield:
                case Define.Player.FielderPositionPattern.SubstituteOutfield:
                    break;
            }
        } else {
            // Indexes 14 and above come here, including the rental slots 25 and 26. Pitcher
            // patterns without a case here fall through to AllPosition.
            Define.Player.PitcherPositionPattern pitcherPos = IndexToPitcherPosition(index);
            switch (pitcherPos) {
                case Define.Player.PitcherPositionPattern.Starting:
                    return SelectPlayerListPanel.PositionType.Starter;
                case Define.Player.PitcherPositionPattern.MiddleRelief:
                    return SelectPlayerListPanel.PositionType.Middle;
                case Define.Player.PitcherPositionPattern.Setupman:
                    return SelectPlayerListPanel.PositionType.SetUpper;
                case Define.Player.PitcherPositionPattern.Closer:
                    return SelectPlayerListPanel.PositionType.Closer;
            }
        }

        //投打型でも枠が決まっていない場合は全部表示
        return SelectPlayerListPanel.PositionType.AllPosition;
    }

    /// <summary>
    /// Bench and both substitute patterns share one sprite. A pattern missing from the table makes
    /// the lookup in UpdateFielderPositionCaption throw.
    /// </summary>
    readonly Dictionary<Define.Player.FielderPositionPattern, string> fielderPositionSpriteNameTable
        = new Dictionary<Define.Player.FielderPositionPattern, string> {
            { Define.Player.FielderPositionPattern.Catcher, "UIParts_position_icon_C" },
            { Define.Player.FielderPositionPattern.FirstBaseman, "UIParts_position_icon_1B" },
            { Define.Player.FielderPositionPattern.SecondBaseman, "UIParts_position_icon_2B" },
            { Define.Player.FielderPositionPattern.ThirdBaseman, "UIParts_position_icon_3B" },
            { Define.Player.FielderPositionPattern.ShortBaseman, "UIParts_position_icon_SS" },
            { Define.Player.FielderPositionPattern.LeftFielder, "UIParts_position_icon_LF" },
            { Define.Player.FielderPositionPattern.CenterFielder, "UIParts_position_icon_CF" },
            { Define.Player.FielderPositionPattern.RightFielder, "UIParts_position_icon_RF" },
            { Define.Player.FielderPositionPattern.DH, "UIParts_position_icon_DH" },
            { Define.Player.FielderPositionPattern.Bench, "UIParts_position_icon_bench" },
            { Define.Player.FielderPositionPattern.SubstituteInfield, "UIParts_position_icon_bench" },
            { Define.Player.FielderPositionPattern.SubstituteOutfield, "UIParts_position_icon_bench" },
        };

    /// <summary>
    /// Only the four pitcher roles have sprites, so UpdatePitcherPositionCaption throws for any
    /// other pattern.
    /// </summary>
    readonly Dictionary<Define.Player.PitcherPositionPattern, string> pitcherPositionSpriteNameTable
        = new Dictionary<Define.Player.PitcherPositionPattern, string> {
            { Define.Player.PitcherPositionPattern.Starting, "UIParts_position_icon_SP" },
            { Define.Player.PitcherPositionPattern.MiddleRelief, "UIParts_position_icon_MR" },
            { Define.Player.PitcherPositionPattern.Setupman, "UIParts_position_icon_SU" },
            { Define.Player.PitcherPositionPattern.Closer, "UIParts_position_icon_CL" },
        };

    void UpdateFielderPositionCaption(int index) {
        // The rental fielder slot has no lineup position, so the position icon is hidden.
        if (index == 25) {
            NGUITools.SetActive(Widgets.Fielder.Position.gameObject, false);
        } else {
            NGUITools.SetActive(Widgets.Fielder.Position.gameObject, true);
            Define.Player.FielderPositionPattern pos = IndexToFielderPosition(index);
            Widgets.Fielder.Position.spriteName = fielderPositionSpriteNameTable[pos];
        }
    }

    void UpdatePitcherPositionCaption(int index) {
        // The rental pitcher slot has neither a rotation number nor a role, so both widgets are
        // hidden.
        if (index == 26) {
            NGUITools.SetActive(Widgets.Pitcher.No.gameObject, false);
            NGUITools.SetActive(Widgets.Pitcher.Position.gameObject, false);
        } else {
            NGUITools.SetActive(Widgets.Pitcher.No.gameObject, true);
            NGUITools.SetActive(Widgets.Pitcher.Position.gameObject, true);
            int rotate = TeamOrganizationInfo.PitcherIndexToRotation(index);
            // Shows the rotation number only when it is positive. Otherwise the label is blank
            // while still active.
            Widgets.Pitcher.No.text = (rotate > 0) ? rotate.ToString() : string.Empty;
            Define.Player.PitcherPositionPattern pos = IndexToPitcherPosition(index);
            Widgets.Pitcher.Position.spriteName = pitcherPositionSpriteNameTable[pos];
        }
    }

    Define.Player.FielderPositionPattern IndexToFielderPosition(int index) {
        Define.Player.FielderPositionPattern pos = Define.Player.FielderPositionPattern.Bench;
        // The position is read from the team's stored PositionId for slots 0–8. Every other index
        // reports Bench.
        if (index < 9) {
            pos = (Define.Player.FielderPositionPattern)team.Player[index].PositionId;
        }
        return pos;
    }

    static Define.Player.PitcherPositionPattern IndexToPitcherPosition(int index) {
        // Passes null as the second argument of IndexToPosition. UpdatePitcherDetail calls the
        // one-argument form instead.
        return (Define.Player.PitcherPositionPattern)(TeamOrganizationInfo.IndexToPosition(index, null));
    }

    //=====================================
    //        詳細情報の書き換え
    //=====================================

    void UpdateFielderDetail(FielderDetailUI detail, PlayerInfoExtends info) {
        // Each call replaces the side's content completely. Sense and Parameter are reset, the
        // card is recreated, and EmptyArea is shown only for a null player.
        detail.Sense.SetData(info);
        if (info != null) {
            detail.Parameter.SetProperty(new PlayerListItemProperty(info.playerInfo));
        } else {
            detail.Parameter.Clear();
        }
        replaceMiniCard(detail.CardPlace, (info != null) ? info.playerInfo : null, false);
        NGUITools.SetActive(detail.EmptyArea, info == null);
    }

    void UpdatePitcherDetail(PitcherDetailUI detail, int index, PlayerInfoExtends info) {
        detail.Sense.SetData(info);
        if (info != null) {
            detail.Parameter.SetProperty(new PlayerListItemProperty(info.playerInfo));
        } else {
            detail.Parameter.Clear();
        }
        replaceMiniCard(detail.CardPlace, (info != null) ? info.playerInfo : null, false);
        NGUITools.SetActive(detail.EmptyArea, info == null);

        // An empty side keeps -50 as the value sent to the battery-fit bar.
        int battery_fit = -50;
        if (info != null) {
            PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(info.playerInfo);

            // レンタル先発なら左手の属性で調べ直す。適正なしならなしに。
            if (index == 26) {
                // The rental pitcher slot has no fixed role, so the player's main position picks a
                // regular pitcher slot to score against. For example, RightClose uses slot 24, and
                // any unlisted position uses slot 14.
                switch (spec.MainPosition) {
                    case Define.Player.MainPositionType.LeftStarter:
                        index = 14;
                        break;
                    case Define.Player.MainPositionType.LeftClose:
                        index = 20;
                        break;
                    case Define.Player.MainPositionType.RightStarter:
                        index = 23;
                        break;
                    case Define.Player.MainPositionType.RightClose:
                        index = 24;
                        break;
                    default:
                        index = 14;
                        break;
                }
            }

            int position = TeamOrganizationInfo.IndexToPosition(index);
            // The fit is computed against the slot index and position chosen above, not against
            // the slot being edited.
            battery_fit = team.CalculateBatteryFit(index, info.playerInfo, spec, position, null);
        }
        PlayerOrderPitcherRotationPanel.UpdateBatteryFit(detail.BatteryFit, battery_fit);
    }

    void ChangeDisplayMode(bool isValue) {
        // Only the visible layout's parameter drawers are switched.
        if (ListType == ChangeListType.Fielder) {
            Widgets.Fielder.Before.Parameter.ChangeDisplayMode(isValue);
            Widgets.Fielder.After.Parameter.ChangeDisplayMode(isValue);
        } else {
            Widgets.Pitcher.Before.Parameter.ChangeDisplayMode(isValue);
            Widgets.Pitcher.After.Parameter.ChangeDisplayMode(isValue);
        }
    }

    void UpdatePlayerPower(PlayerPowerUI ui) {
        if (selectedAfterPlayer != null) {
            // An empty before slot counts as power 0. With after 1200 and before 1000, diff is
            // 200, which gives the text "200", the PowerUp colour and the Up arrow. With after 850
            // and before 1000, diff is -150, which gives "150", PowerDown and the Down arrow.
            int targetPlayerPower = 0;

            if (targetPlayer != null) {
                targetPlayerPower = targetPlayer.PlayerPower();
            }

            int selectedAfterPlayerPower = selectedAfterPlayer.PlayerPower();

            int diff = selectedAfterPlayerPower - targetPlayerPower;
            NGUITools.SetActive(ui.Value.gameObject, true);

            //乗じるため符号をつけない
            ui.Value.text = Math.Abs(diff).ToString();

            if (diff > 0) {
                ui.Value.color = Colors.PowerUp;
                NGUITools.SetActive(ui.Up, true);
                NGUITools.SetActive(ui.Down, false);
            } else if (diff < 0) {
                ui.Value.color = Colors.PowerDown;
                NGUITools.SetActive(ui.Up, false);
                NGUITools.SetActive(ui.Down, true);
            } else {
                ui.Value.color = Colors.PowerEqual;
                NGUITools.SetActive(ui.Up, false);
                NGUITools.SetActive(ui.Down, false);
            }
        } else {
            // With no pick yet, the value and both arrows are hidden rather than showing 0.
            NGUITools.SetActive(ui.Value.gameObject, false);
            NGUITools.SetActive(ui.Up, false);
            NGUITools.SetActive(ui.Down, false);
        }
    }

    /// <summary>
    /// Decides whether a player meets the current tournament's entry rules. It returns false when
    /// there is no current tournament or no spec for the player. A restriction counts as set when
    /// its fields are not -1, or when the league value is non-zero. The result is true if the
    /// player meets any set restriction, and false if none is set.
    /// </summary>
    private bool CheckMatch(ProtocolService.Param.PlayerInfo info)
    {
        DateTime currentTime = RealServerTime.GetCurrentRealTime();
        ProtocolService.Param.TournamentInfo currInfo = TournamentSceneWorker.currentTournamentInfo;
        PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(info);

        bool isJoin = false;
        bool isLeagueDefine = false;
        bool isLegendDefine = false;
        bool isOriginalDefine = false;
        bool isTeamDefine = false;
        bool isOverAgeDefine = false;
        bool isUnderAgeDefine = false;
        bool isForeignerDefine = false;
        bool isNormalTypeDefine = false;

        if (currInfo == null)
        {
            return false;
        }

        if (spec == null)
        {
            return false;
        }

        // 年齢計算
        int age = currentTime.Year - spec.BirthYear;
        // Compares month*100+day to see whether this year's birthday has passed. For example,
        // today 301 against birthday 615 gives 301 < 615, so the age drops by one.
        if ((currentTime.Month * 100 + currentTime.Day) < (spec.BirthMonth * 100 + spec.BirthDay))
            age--;

        // 出場条件が指定されてるかどうか
        if (currInfo.leagueRestriction != 0)
        {
            isLeagueDefine = true;
        }
        if (currInfo.legendFrom != -1 || currInfo.legendTo != -1)
        {
            isLegendDefine = true;
        }
        if (currInfo.originalPlayerFrom != -1 || currInfo.originalPlayerTo != -1)
        {
            isOriginalDefine = true;
        }
        if (currInfo.teamFrom != -1 || currInfo.teamTo != -1)
        {
            isTeamDefine = true;
        }
        if (currInfo.overAge != -1 || currInfo.overAge != -1)
        {
            isOverAgeDefine = true;
        }
        if (currInfo.underAge != -1 || currInfo.underAge != -1)
        {
            isUnderAgeDefine = true;
        }
        if (currInfo.foreignFrom != -1 || currInfo.foreignTo != -1)
        {
            isForeignerDefine = true;
        }
        if (currInfo.normalFrom != -1 || currInfo.normalTo != -1)
        {
            isNormalTypeDefine = true;
        }

        //条件を満たしているものがいれば、選手交代に含まれている(常にtrueの状歴をつくらない)
        //一致しない場合は必ずfalseを返す
        if (isLeagueDefine)
        {
            // Team numbers are grouped into the two leagues. The league restriction matches only
            // when the player's group equals the restriction's value, and team numbers outside
            // both groups never match.
            switch (spec.TeamNumber)
            {
                case Define.Player.TeamNo.Central_Tigers:
                case Define.Player.TeamNo.Central_BayStars:
                case Define.Player.TeamNo.Central_Dragons:
                case Define.Player.TeamNo.Central_Capelis:
                case Define.Player.TeamNo.Central_Buffaloes:
                case Define.Player.TeamNo.Central_Fighters:
                    if (currInfo.leagueRestriction == (int)TournamentRestriction.CENTRAL)
                    {
                        isJoin = true;
                    }
                    break;

                case Define.Player.TeamNo.Pacific_Lions:
                case Define.Player.TeamNo.Pacific_Eagles:
                case Define.Player.TeamNo.Pacific_SoftbanHawks:
                case Define.Player.TeamNo.Pacific_MarineStars:
                case Define.Player.TeamNo.Pacific_Greys:
                case Define.Player.TeamNo.Pacific_FightersFans:
                    if (currInfo.leagueRestriction == (int)TournamentRestriction.PACIFIC)
                    {
                        isJoin = true;
                    }
                    break;
            }
        }

        if (isLegendDefine && spec.IsLegend())
        {
            isJoin = true;
        }

        if (isOriginalDefine && info.IsOriginal())
        {
            isJoin = true;
        }

        // The team restriction compares the player's team number with teamType. The teamFrom and
        // teamTo fields only decide whether the restriction is set.
        if (isTeamDefine && ((int)spec.TeamNumber) == currInfo.teamType)
        {
            isJoin = true;
        }

        // The age restrictions are inclusive: the over-age check uses >= and the under-age check
        // uses <=.
        if (isOverAgeDefine && age >= currInfo.overAge)
        {
            isJoin = true;
        }

        if (isUnderAgeDefine && age <= currInfo.underAge)
        {
            isJoin = true;
        }

        // The foreign restriction is met when the spec's Hometown value is greater than 46.
        if (isForeignerDefine && spec.Hometown > 46)
        {
            isJoin = true;
        }

        if (isNormalTypeDefine)
        {
            // Both the normal type and its capable variant satisfy the normal-type restriction.
            if (spec.Type == Define.Player.PlayerType.NormalType || spec.Type == Define.Player.PlayerType.NormalTypeCapable)
            {
                isJoin = true;
            }
        }

        return isJoin;
    }
}
}
