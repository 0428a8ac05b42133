/*
 * Drives the debut screen for an original player in three stages: a cost scratch, a display of the
 * last bonus breakdown, and the spending of those bonus points on parameters and on batting-order
 * or pitching aptitudes. SetParameter is the entry point. It builds the big card and requests the
 * scratch info. After that, button handlers and coroutines move the panel forward, and each server
 * request signals completion through a callback that sets a flag the coroutine polls once per
 * frame. The cost revealed by the scratch is written into the shared player info, and the bonus
 * total comes from the server. Each allocation handler keeps addPointList, addAbilityList and
 * useLastBonus in step with the labels, gauges and button states. SetLastBonusPointPanel must run
 * before any allocation handler, because it creates the lists those handlers index.
 */
namespace Zentenix {
  using Zentenix.Define.BigCard;
  using Zentenix.Define.Original;
  using Zentenix.Define.Player;
  using Zentenix.ProtocolService;
  using Zentenix.ProtocolService.Param;
  using System;
  using System.Collections.Generic;
  using System.Text;
  using UnityEngine;
  using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

  public class OriginalDebutPanel : UIElement {
    public GameObject BigCard;
    public GameObject BigCardRoot;
    public GameObject MiniCardRoot;
    public GameObject MiniCard;
    public GameObject CardCostEffect;
    public SpriteStocker ImageStocker;

    public GameObject goCamera2D;
    public GameObject goCamera3D;

    /// <summary>
    /// One entry per cost slot, serialized so the slots can be filled in the inspector; Start hooks
    /// up exactly three of them.
    /// </summary>
    [Serializable]
    public class ScratchButton {
      public UIButtonCustom button;
      public UISprite cost;
      public GameObject effect;
    }
    public List<ScratchButton> ScratchButtons;
    public UILabel scratchCaption;
    public UILabel defaultCostCaption;
    /// <summary>
    /// Maps a revealed cost to its icon sprite. Only costs 5, 6 and 7 have keys, so
    /// SelectedCostScratchSlot can only show a revealed cost in that range.
    /// </summary>
    private readonly Dictionary<int, string> CostIconNameDic = new Dictionary<int, string> {
      { 5, "UIParts_cost5" },
      { 6, "UIParts_cost6" },
      { 7, "UIParts_cost7" },
    };

    public List<UILabel> LastBonusValues;
    public UILabel LastBonusTotal;
    /// <summary>
    /// Bonus points available for allocation. It starts at 100 and is replaced by the sum of the
    /// four bonuses once the last bonus request succeeds.
    /// </summary>
    private int totalLastBonus = 100;

    /// <summary>
    /// Holds the widgets for one of the six parameter rows: repeat buttons to add or remove points,
    /// labels for the added and total value, role captions, two gauges and a rank icon.
    /// </summary>
    [Serializable]
    public class ParameterButton {
      public UIButtonRepeat upButton;
      public UIButtonRepeat downButton;
      public UILabel addValue;
      public UILabel totalValue;
      public GameObject batterCaption;
      public GameObject pitcherCaption;
      public UISprite normalGauge;
      public UISprite trainingGauge;
      public UISprite rank;
    }
    public List<ParameterButton> ParameterButtons;
    /// <summary>
    /// Cost revealed by the scratch. -1 means none is known yet. It is set from the scratch
    /// response, or from the info response when the player was already scratched.
    /// </summary>
    private int newPlayerCost = -1;
    /// <summary>
    /// Default cost and the three selectable costs. These initial values stay in use only if the
    /// scratch info request fails; otherwise the server's values replace them.
    /// </summary>
    private int defaultCost = 6;
    private List<int> costList = new List<int> { 5, 6, 7 };

    /// <summary>
    /// Widgets for one aptitude row; the batter list needs three entries and the pitcher list four,
    /// matching the indices wired in Start.
    /// </summary>
    [Serializable]
    public class AbilityButton {
      public UIButtonRepeat upButton;
      public UIButtonRepeat downButton;
      public UILabel addValue;
      public UISprite rank;
    }
    public List<AbilityButton> BatterAbilityButtons;
    public List<AbilityButton> PitcherAbilityButtons;
    public GameObject BatterAbilityRoot;
    public GameObject PitcherAbilityRoot;
    public UILabel RestBonusPoint;

    public UIButtonCustom ScratchDecideButton;
    public UIButtonCustom ScratchPassButton;
    public UIButtonCustom ScratchNextButton;
    public UIButtonCustom BonusListNextButton;
    public UIButtonCustom BonusAutoButton;
    public UIButtonCustom BonusResetButton;
    public UIButtonCustom BonusDecideButton;
    public UIButtonCustom RestDecideButton;
    public UIButtonCustom RestCancelButton;
    public UIButtonCustom DebutCancelButton;
    public GameObject RestPointDialog;
    public GameObject DebutConfirmDialog;

    /// <summary>
    /// Per-session allocation state. addPointList holds bonus points per parameter and
    /// addAbilityList holds points per aptitude, always in whole steps. selectCostSlot is 0 for a
    /// pass or 1 to 3 for a chosen slot. useLastBonus is the total spent across both lists.
    /// </summary>
    OriginalPlayerDevelopmentInfo playerInfo;
    OriginalPlayerInfoEx playerEx;
    List<int> addPointList;
    List<int> addAbilityList;
    int selectCostSlot;
    int useLastBonus;
    /// <summary>
    /// playTween animates the whole panel and is created once in SetParameter. decideTween is
    /// created lazily by GetDecideTween and is shared by both confirmation dialogs.
    /// </summary>
    private UIPlayTween playTween;
    private UIPlayTween decideTween;

    public OriginalDebutPanel() : base() {}

    /// <summary>
    /// Wires every button by fixed index, so the inspector lists must hold at least 3 scratch, 6
    /// parameter, 3 batter and 4 pitcher ability entries. Parameter and ability buttons use
    /// onRepeat, so holding a button keeps calling the handler, and each handler guards its own
    /// limits.
    /// </summary>
    void Start() {
      EventDelegate.Add(ScratchDecideButton.onClick, OnCostDecide);
      EventDelegate.Add(ScratchPassButton.onClick, OnPass);
      EventDelegate.Add(ScratchNextButton.onClick, OnScratchNext);
      EventDelegate.Add(BonusListNextButton.onClick, OnListNext);
      EventDelegate.Add(BonusAutoButton.onClick, OnAuto);
      EventDelegate.Add(BonusResetButton.onClick, OnReset);
      EventDelegate.Add(BonusDecideButton.onClick, () => OnBonusDecide());
      EventDelegate.Add(RestDecideButton.onClick, () => OnRestDecide());
      EventDelegate.Add(RestCancelButton.onClick, () => OnRestCancel());
      EventDelegate.Add(DebutCancelButton.onClick, OnRestCancel);
      EventDelegate.Add(ScratchButtons[0].button.onClick, () => OnCostSelect(0));
      EventDelegate.Add(ScratchButtons[1].button.onClick, () => OnCostSelect(1));
      EventDelegate.Add(ScratchButtons[2].button.onClick, () => OnCostSelect(2));
      EventDelegate.Add(ParameterButtons[0].upButton.onRepeat, () => OnPointUp(0));
      EventDelegate.Add(ParameterButtons[0].downButton.onRepeat, () => OnPointDown(0));
      EventDelegate.Add(ParameterButtons[1].upButton.onRepeat, () => OnPointUp(1));
      EventDelegate.Add(ParameterButtons[1].downButton.onRepeat, () => OnPointDown(1));
      EventDelegate.Add(ParameterButtons[2].upButton.onRepeat, () => OnPointUp(2));
      EventDelegate.Add(ParameterButtons[2].downButton.onRepeat, () => OnPointDown(2));
      EventDelegate.Add(ParameterButtons[3].upButton.onRepeat, () => OnPointUp(3));
      EventDelegate.Add(ParameterButtons[3].downButton.onRepeat, () => OnPointDown(3));
      EventDelegate.Add(ParameterButtons[4].upButton.onRepeat, () => OnPointUp(4));
      EventDelegate.Add(ParameterButtons[4].downButton.onRepeat, () => OnPointDown(4));
      EventDelegate.Add(ParameterButtons[5].upButton.onRepeat, () => OnPointUp(5));
      EventDelegate.Add(ParameterButtons[5].downButton.onRepeat, () => OnPointDown(5));
      EventDelegate.Add(BatterAbilityButtons[0].upButton.onRepeat, () => OnAbilityUp(0, true));
      EventDelegate.Add(BatterAbilityButtons[0].downButton.onRepeat, () => OnAbilityDown(0, true));
      EventDelegate.Add(BatterAbilityButtons[1].upButton.onRepeat, () => OnAbilityUp(1, true));
      EventDelegate.Add(BatterAbilityButtons[1].downButton.onRepeat, () => OnAbilityDown(1, true));
      EventDelegate.Add(BatterAbilityButtons[2].upButton.onRepeat, () => OnAbilityUp(2, true));
      EventDelegate.Add(BatterAbilityButtons[2].downButton.onRepeat, () => OnAbilityDown(2, true));
      EventDelegate.Add(PitcherAbilityButtons[0].upButton.onRepeat, () => OnAbilityUp(0, false));
      EventDelegate.Add(PitcherAbilityButtons[0].downButton.onRepeat, () => OnAbilityDown(0, false));
      EventDelegate.Add(PitcherAbilityButtons[1].upButton.onRepeat, () => OnAbilityUp(1, false));
      EventDelegate.Add(PitcherAbilityButtons[1].downButton.onRepeat, () => OnAbilityDown(1, false));
      EventDelegate.Add(PitcherAbilityButtons[2].upButton.onRepeat, () => OnAbilityUp(2, false));
      EventDelegate.Add(PitcherAbilityButtons[2].downButton.onRepeat, () => OnAbilityDown(2, false));
      EventDelegate.Add(PitcherAbilityButtons[3].upButton.onRepeat, () => OnAbilityUp(3, false));
      EventDelegate.Add(PitcherAbilityButtons[3].downButton.onRepeat, () => OnAbilityDown(3, false));

      // Down buttons start disabled because nothing has been allocated yet; the handlers and
      // OnReset enable them once a row has points.
      foreach (ParameterButton param in ParameterButtons) {
        param.downButton.isEnabled = false;
      }
      foreach (AbilityButton ability in BatterAbilityButtons) {
        ability.downButton.isEnabled = false;
      }
      foreach (AbilityButton ability in PitcherAbilityButtons) {
        ability.downButton.isEnabled = false;
      }
      Basic.AllowInput = true; // このシーンではシーン開始処理を非同期に行うためAllowInputを制御する必要がある
    }

    /// <summary>
    /// Removes the mini card that SetLastBonusPointPanel instantiates under MiniCardRoot before the
    /// base cleanup runs.
    /// </summary>
    public override void OnDestroy() {
      MiniCardDrawer miniCard = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
      if (miniCard != null) {
        Destroy(miniCard.gameObject);
      }
      base.OnDestroy();
    }

    /// <summary>
    /// Locks every scratch input before the coroutine starts, so no second selection or pass can
    /// send another request while the first is pending. SelectedCostScratchSlot unlocks them again
    /// if the scratch fails.
    /// </summary>
    private void OnCostDecide() {
      ScratchPassButton.isEnabled = false;
      SeHandler.Instance.Play(SystemSeID.Click);
      foreach (ScratchButton btn in ScratchButtons) {
        btn.button.isEnabled = false;
      }
      ScratchDecideButton.isEnabled = false;
      StartCoroutine(SelectedCostScratchSlot(selectCostSlot));
    }

    /// <summary>
    /// Passing forces slot 0. The coroutine still asks the server with position 0 when no cost is
    /// known yet, but no slot is flipped or flashed.
    /// </summary>
    private void OnPass() {
      ScratchPassButton.isEnabled = false;
      ScratchDecideButton.isEnabled = false;
      SeHandler.Instance.Play(SystemSeID.Click);
      foreach (ScratchButton btn in ScratchButtons) {
        btn.button.isEnabled = false;
      }
      selectCostSlot = 0;
      StartCoroutine(SelectedCostScratchSlot(selectCostSlot));
    }

    /// <summary>
    /// Moves from the scratch result to the last bonus breakdown; the coroutine fetches the bonuses
    /// before enabling the next step.
    /// </summary>
    private void OnScratchNext() {
      SeHandler.Instance.Play(SystemSeID.Click);
      SeHandler.Instance.Play(SystemSeID.DialogOpen);
      StartCoroutine(SetLastBonusInfomation());
    }

    /// <summary>
    /// Builds the allocation panel, which also resets all allocations, and then plays the list-next
    /// button's tween.
    /// </summary>
    private void OnListNext() {
      SeHandler.Instance.Play(SystemSeID.Click);
      SeHandler.Instance.Play(SystemSeID.DialogOpen);
      SetLastBonusPointPanel();
      StartCoroutine(CoActionTween(BonusListNextButton.gameObject, null));
    }

    /// <summary>
    /// Distributes the remaining points one at a time across the parameters in round-robin order,
    /// on top of whatever was already added by hand. For example, with 100 points left and six
    /// parameters far from their maximum, 16 full passes use 96 points, and the 17th pass gives one
    /// more point to parameters 0 to 3 before stopping at zero. The result is 17, 17, 17, 17, 16,
    /// 16. Aptitudes never receive points here.
    /// </summary>
    private void OnAuto() {
      Dictionary<int, BonusPtAllocatedInfo> allocationInfo = new Dictionary<int, BonusPtAllocatedInfo>();
      bool isBatter = !playerEx.IsPitcher();

      // 上限に達する場合は上限の値に調整する
      for (int i = 0; i < addPointList.Count; i++) {
        // Capacity is the room left below the maximum. If a parameter is already at or above its
        // maximum, the capacity is zero or negative and the loop never adds to it.
        int paramMax = OriginalDefines.ParameterMax(isBatter, i);
        int currentParam = playerEx.playerCapabilities[i].CapabilitySum + addPointList[i];
        BonusPtAllocatedInfo info = new BonusPtAllocatedInfo() {
          value = 0,
          capacity = (paramMax - currentParam)
        };
        allocationInfo.Add(i, info);
      }
      // 現行では6項目であるが1項目ずつ配分するように汎用化
      int lastBonusCount = totalLastBonus - useLastBonus;
      // A full pass that adds nothing means every parameter has reached its capacity, so the
      // points that cannot be placed stay unspent.
      while (lastBonusCount > 0) {
        int befoleBonusCount = lastBonusCount;
        for (int i = 0; i < addPointList.Count; i++) {
          if (allocationInfo[i].value < allocationInfo[i].capacity) {
            allocationInfo[i].value++;
            lastBonusCount--;
          }
          if (lastBonusCount == 0) {
            break;
          }
        }
        // 変化がない場合はパラメータの上限に達していると判断してループを抜ける
        if (befoleBonusCount == lastBonusCount) {
          break;
        }
      }
      // Spent points are recomputed from what is left, so the result covers both earlier manual
      // spending and this pass.
      useLastBonus = totalLastBonus - lastBonusCount;

      // Applies the allocation and refreshes each row's gauge. The up button stays enabled only
      // below the maximum, and the down button only when the row holds points.
      for (int i = 0; i < addPointList.Count; i++) {
        addPointList[i] += allocationInfo[i].value;
        int paramMax = OriginalDefines.ParameterMax(isBatter, i);
        PlayerParam paramDefine = playerEx.playerCapabilities[i].playerParam;
        SetParameterGauge(ParameterButtons[i], paramDefine.paramBase, paramDefine.paramOther, addPointList[i], paramMax);
        ParameterButtons[i].upButton.isEnabled = (playerEx.playerCapabilities[i].CapabilitySum + addPointList[i] < paramMax);
        ParameterButtons[i].downButton.isEnabled = (addPointList[i] > 0);
      }

      UpdateRestBonusPoint(useLastBonus, totalLastBonus);
      SeHandler.Instance.Play(SystemSeID.Click);
    }

    // 強化ポイントを均等にパラメータに割り当てる自動振り分けの廃止処理。念のためにコードを残しておく
    private void OnAutoLegacy() {
      // Counts only the parameters still below their maximum; the even share is computed over that
      // count.
      bool isBatter = !playerEx.IsPitcher();
      // 上限に達していないパラメータのみを抽出
      int validParamCount = 0;
      for (int i = 0; i < addPointList.Count; i++) {
        if ((playerEx.playerCapabilities[i].CapabilitySum + addPointList[i]) < OriginalDefines.ParameterMax(isBatter, i)) {
          validParamCount++;
        }
      }
      // 6:100->100/6(16) 余り4
      // 5:100->100/5(20) 余り0
      // 8:100->100/8(12) 余り4
      // 12:100->100/12(8) 余り4
      int lastBonusCount = totalLastBonus - useLastBonus;
      // The even share uses integer division, and the remainder is first offered whole to the
      // first parameter below its maximum that can take share and remainder together.
      int addPointValue = lastBonusCount / validParamCount;
      int addPointRest = lastBonusCount - addPointValue * validParamCount;

      for (int i = 0; i < addPointList.Count; i++) {
        int paramMax = OriginalDefines.ParameterMax(isBatter, i);
        PlayerParam paramDefine = playerEx.playerCapabilities[i].playerParam;
        int currentParam = (playerEx.playerCapabilities[i].CapabilitySum + addPointList[i]);
        // 上限に達している場合はスキップ
        if (currentParam >= paramMax) {
          continue;
        }
        if ((currentParam + addPointValue + addPointRest) < paramMax) {
          addPointList[i] += addPointValue + addPointRest;
          useLastBonus += addPointValue + addPointRest;
          addPointRest = 0;
        }
        else {
          // 割り振った後の値が上限を超えないなら均等加算する
          if ((currentParam + addPointValue) < paramMax) {
            addPointList[i] += addPointValue;
            useLastBonus += addPointValue;
          }
          else {
            // 最大値を超えそうな場合は最大値に調整
            int adjustPS = paramMax - currentParam;
            addPointList[i] += adjustPS;
            useLastBonus += adjustPS;
            addPointRest += (addPointValue - adjustPS);
          }
          // 余り分も加算できる場合は加算する
          if ((currentParam + addPointList[i] + addPointRest) < paramMax) {
            addPointList[i] += addPointRest;
            useLastBonus += addPointRest;
            addPointRest = 0;
          }
          else {
            int adjustSec = paramMax - currentParam - addPointList[i];
            addPointList[i] += adjustSec;
            useLastBonus += adjustSec;
            addPointRest -= adjustSec;
          }
        }
        SetParameterGauge(ParameterButtons[i], paramDefine.paramBase, paramDefine.paramOther, addPointList[i], paramMax);
        ParameterButtons[i].upButton.isEnabled = ((playerEx.playerCapabilities[i].CapabilitySum + addPointList[i]) < paramMax);
        ParameterButtons[i].downButton.isEnabled = (addPointList[i] > 0);
      }

      UpdateRestBonusPoint(useLastBonus, totalLastBonus);
      SeHandler.Instance.Play(SystemSeID.Click);
    }

    /// <summary>
    /// Returns every parameter and aptitude of the player's role to its base value and zeroes the
    /// spent total. SetLastBonusPointPanel calls it to initialize the panel, so the click sound
    /// also plays then. The loops assume exactly six parameter rows.
    /// </summary>
    private void OnReset() {
      if (OriginalDefines.isPitcher((MainPositionType)playerInfo.playerInfo.mainPosition)) {
        for (int i = 0; i < 6; i++) {
          PlayerParam param = playerEx.playerCapabilities[i].playerParam;
          // For a pitcher, the maximum is looked up with the batter flag false.
          int paramMax = OriginalDefines.ParameterMax(false, i);
          SetParameterGauge(ParameterButtons[i], param.paramBase, param.paramOther, 0, paramMax);
          addPointList[i] = 0;
          ParameterButtons[i].upButton.isEnabled = (playerEx.playerCapabilities[i].CapabilitySum < paramMax);
          ParameterButtons[i].downButton.isEnabled = false;
        }
        PitcherProper param2 = playerInfo.playerInfo.parameter.pitcherProper;
        SetOrderRank(PitcherAbilityButtons[0], param2.forerunner.paramBase, 0, 0, false);
        // Aptitude up buttons stay enabled only while the base sense id is below 8, the same
        // ceiling OnAbilityUp enforces.
        PitcherAbilityButtons[0].upButton.isEnabled = (CardDefines.GetPitchingSenseId(param2.forerunner.paramBase) < 8);
        SetOrderRank(PitcherAbilityButtons[1], param2.relay.paramBase, 0, 0, false);
        PitcherAbilityButtons[1].upButton.isEnabled = (CardDefines.GetPitchingSenseId(param2.relay.paramBase) < 8);
        SetOrderRank(PitcherAbilityButtons[2], param2.setupper.paramBase, 0, 0, false);
        PitcherAbilityButtons[2].upButton.isEnabled = (CardDefines.GetPitchingSenseId(param2.setupper.paramBase) < 8);
        SetOrderRank(PitcherAbilityButtons[3], param2.prevention.paramBase, 0, 0, false);
        PitcherAbilityButtons[3].upButton.isEnabled = (CardDefines.GetPitchingSenseId(param2.prevention.paramBase) < 8);
        for (int i = 0; i < PitcherAbilityButtons.Count; i++) {
          addAbilityList[i] = 0;
        }
        foreach (AbilityButton ability in PitcherAbilityButtons) {
          ability.downButton.isEnabled = false;
        }
      }
      else {
        for (int i = 0; i < 6; i++) {
          PlayerParam param = playerEx.playerCapabilities[i].playerParam;
          int paramMax = OriginalDefines.ParameterMax(true, i);
          SetParameterGauge(ParameterButtons[i], param.paramBase, param.paramOther, 0, paramMax);
          addPointList[i] = 0;
          ParameterButtons[i].upButton.isEnabled = (playerEx.playerCapabilities[i].CapabilitySum < paramMax);
          ParameterButtons[i].downButton.isEnabled = false;
        }
        BattingOrderProper param2 = playerInfo.playerInfo.parameter.battingOrderProper;
        SetOrderRank(BatterAbilityButtons[0], param2.top.paramBase, 0, 0, true);
        BatterAbilityButtons[0].upButton.isEnabled = (CardDefines.GetBattingSenseId(param2.top.paramBase) < 8);
        SetOrderRank(BatterAbilityButtons[1], param2.cleanup.paramBase, 0, 0, true);
        BatterAbilityButtons[1].upButton.isEnabled = (CardDefines.GetBattingSenseId(param2.cleanup.paramBase) < 8);
        SetOrderRank(BatterAbilityButtons[2], param2.bottom.paramBase, 0, 0, true);
        BatterAbilityButtons[2].upButton.isEnabled = (CardDefines.GetBattingSenseId(param2.bottom.paramBase) < 8);
        for (int i = 0; i < BatterAbilityButtons.Count; i++) {
          addAbilityList[i] = 0;
        }
        foreach (AbilityButton ability in BatterAbilityButtons) {
          ability.downButton.isEnabled = false;
        }
      }
      // All allocations are now zero, so the whole total is available again and the reset button
      // disables itself through UpdateRestBonusPoint.
      useLastBonus = 0;
      UpdateRestBonusPoint(useLastBonus, totalLastBonus);
      SeHandler.Instance.Play(SystemSeID.Click);
    }

    /// <summary>
    /// If points are left unspent, a prompt dialog opens first. Only when nothing is left does the
    /// confirmation dialog open directly, receiving the player info and both allocation lists.
    /// </summary>
    private void OnBonusDecide() {
      int luckyPoint = totalLastBonus - useLastBonus;
      if (luckyPoint > 0) {
        RestPointDialog.SetActive(true);
        // The decide button's tween component is added once and reused on each press.
        var playTween = GetDecideTween();
        playTween.tweenTarget = RestPointDialog;
        playTween.includeChildren = true;
        playTween.resetOnPlay = true;
        playTween.tweenGroup = 3;
        playTween.Play(true);
      }
      else {
        DebutConfirmDialog.SetActive(true);
        DebutConfirmDialog.GetComponent<OriginalDebutConfirmationDialog>().SetParameter(playerInfo, addPointList, addAbilityList);
        var playTween = GetDecideTween();
        playTween.tweenTarget = DebutConfirmDialog;
        playTween.includeChildren = true;
        playTween.resetOnPlay = true;
        playTween.tweenGroup = 3;
        playTween.Play(true);
      }
      SeHandler.Instance.Play(SystemSeID.Click);
    }

    /// <summary>
    /// Accepts leaving points unspent: opens the confirmation dialog with the current allocations
    /// and then hides the prompt.
    /// </summary>
    private void OnRestDecide() {
      DebutConfirmDialog.SetActive(true);
      DebutConfirmDialog.GetComponent<OriginalDebutConfirmationDialog>().SetParameter(playerInfo, addPointList, addAbilityList);
      var playTween = GetDecideTween();
      playTween.tweenTarget = DebutConfirmDialog;
      playTween.includeChildren = true;
      playTween.resetOnPlay = true;
      playTween.tweenGroup = 3;
      playTween.Play(true);
      RestPointDialog.SetActive(false);
      SeHandler.Instance.Play(SystemSeID.Click);
    }

    /// <summary>
    /// Shared by the prompt's cancel button and DebutCancelButton; it hides only the prompt dialog.
    /// </summary>
    private void OnRestCancel() {
      RestPointDialog.SetActive(false);
      SeHandler.Instance.Play(SystemSeID.Cancel);
    }

    /// <summary>
    /// Adds a single UIPlayTween to the decide button on first use, so repeated presses retarget
    /// the same component instead of stacking new ones.
    /// </summary>
    private UIPlayTween GetDecideTween() {
      if (decideTween == null) {
        decideTween = BonusDecideButton.gameObject.AddComponent<UIPlayTween>();
      }
      return decideTween;
    }

    /// <summary>
    /// Stores the slot shifted by one, so 0 stays reserved for a pass. SelectedCostScratchSlot
    /// sends this value as the position and subtracts one to find the button.
    /// </summary>
    private void OnCostSelect(int slot) {
      selectCostSlot = 1 + slot;
      ScratchDecideButton.isEnabled = true;
      SeHandler.Instance.Play(SystemSeID.Click);
    }

    /// <summary>
    /// Adds one point only while the parameter is below its maximum and points remain. The guard
    /// matters because a held repeat button keeps firing after the limit is reached.
    /// </summary>
    private void OnPointUp(int idx) {
      int paramMax = OriginalDefines.ParameterMax(!playerEx.IsPitcher(), idx);
      PlayerParam param = playerEx.playerCapabilities[idx].playerParam;
      if (playerEx.playerCapabilities[idx].CapabilitySum + addPointList[idx] < paramMax &&
        totalLastBonus > useLastBonus) {
        addPointList[idx]++;
        useLastBonus++;
        SetParameterGauge(ParameterButtons[idx], param.paramBase, param.paramOther, addPointList[idx], paramMax);
        ParameterButtons[idx].upButton.isEnabled = (playerEx.playerCapabilities[idx].CapabilitySum + addPointList[idx] < paramMax);
        ParameterButtons[idx].downButton.isEnabled = true;
        UpdateRestBonusPoint(useLastBonus, totalLastBonus);
        SeHandler.Play(199);
      }
    }
    /// <summary>
    /// Removing a point always leaves the row below its maximum, so the up button is re-enabled.
    /// The guard in OnPointUp still blocks it when no points remain.
    /// </summary>
    private void OnPointDown(int idx) {
      int paramMax = OriginalDefines.ParameterMax(!playerEx.IsPitcher(), idx);
      PlayerParam param = playerEx.playerCapabilities[idx].playerParam;
      if (addPointList[idx] > 0) {
        addPointList[idx]--;
        useLastBonus--;
        SetParameterGauge(ParameterButtons[idx], param.paramBase, param.paramOther, addPointList[idx], paramMax);
        ParameterButtons[idx].downButton.isEnabled = (addPointList[idx] > 0);
        ParameterButtons[idx].upButton.isEnabled = true;
        UpdateRestBonusPoint(useLastBonus, totalLastBonus);
        SeHandler.Play(199);
      }
    }
    /// <summary>
    /// Each press spends one step, read from misc parameter spec 18, and raises the aptitude by one
    /// rank. The rank is capped at sense id 8. For example, with a step of 20 and a base sense id
    /// of 6, the first press gives 20 points and rank 7. The second gives 40 points and rank 8, and
    /// it disables the up button because 6 + 1 + 1 is not below 8.
    /// </summary>
    private void OnAbilityUp(int idx, bool bBatter) {
      int addPoint = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(18).Value;
      if (bBatter) {
        BattingOrderProper param = playerInfo.playerInfo.parameter.battingOrderProper;
        int normal = 0;
        switch (idx) {
        case 0: normal = param.top.paramBase; break;
        case 1: normal = param.cleanup.paramBase; break;
        case 2: normal = param.bottom.paramBase; break;
        }
        // 現在追加分の実ランク上昇分
        int normalAddedAbility = (addAbilityList[idx] / addPoint);
        int senseId = CardDefines.GetBattingSenseId(normal);
        // Requires the next rank to stay at 8 or below and at least one full step of points left;
        // a partial step cannot be spent.
        if ((senseId + normalAddedAbility + 1) < 9 && totalLastBonus - useLastBonus >= addPoint) {
          addAbilityList[idx] += addPoint;
          useLastBonus += addPoint;
          SetOrderRank(BatterAbilityButtons[idx], normal, addAbilityList[idx], (addAbilityList[idx] / addPoint), true);
          BatterAbilityButtons[idx].upButton.isEnabled = ((senseId + normalAddedAbility + 1) < 8);
          BatterAbilityButtons[idx].downButton.isEnabled = true;
          UpdateRestBonusPoint(useLastBonus, totalLastBonus);
          SeHandler.Play(199);
        }
      }
      else {
        PitcherProper param = playerInfo.playerInfo.parameter.pitcherProper;
        int normal = 0;
        switch (idx) {
        case 0: normal = param.forerunner.paramBase; break;
        case 1: normal = param.relay.paramBase; break;
        case 2: normal = param.setupper.paramBase; break;
        case 3: normal = param.prevention.paramBase; break;
        }
        // 現在追加分の実ランク上昇分
        int normalAddedAbility = (addAbilityList[idx] / addPoint);
        int senseId = CardDefines.GetPitchingSenseId(normal);
        if ((senseId + normalAddedAbility + 1) < 9 && totalLastBonus - useLastBonus >= addPoint) {
          addAbilityList[idx] += addPoint;
          useLastBonus += addPoint;
          SetOrderRank(PitcherAbilityButtons[idx], normal, addAbilityList[idx], (addAbilityList[idx] / addPoint), false);
          PitcherAbilityButtons[idx].upButton.isEnabled = ((senseId + normalAddedAbility + 1) < 8);
          PitcherAbilityButtons[idx].downButton.isEnabled = true;
          UpdateRestBonusPoint(useLastBonus, totalLastBonus);
          SeHandler.Play(199);
        }
      }
    }
    /// <summary>
    /// Refunds one whole step. Because each up press adds exactly one step, the row returns to zero
    /// without going negative.
    /// </summary>
    private void OnAbilityDown(int idx, bool bBatter) {
      int addPoint = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(18).Value;
      if (bBatter) {
        BattingOrderProper param = playerInfo.playerInfo.parameter.battingOrderProper;
        int normal = 0;
        switch (idx) {
        case 0: normal = param.top.paramBase; break;
        case 1: normal = param.cleanup.paramBase; break;
        case 2: normal = param.bottom.paramBase; break;
        }
        if (addAbilityList[idx] > 0) {
          addAbilityList[idx] -= addPoint;
          useLastBonus -= addPoint;
          SetOrderRank(BatterAbilityButtons[idx], normal, addAbilityList[idx], (addAbilityList[idx] / addPoint), true);
          BatterAbilityButtons[idx].downButton.isEnabled = (addAbilityList[idx] > 0);
          BatterAbilityButtons[idx].upButton.isEnabled = true;
          UpdateRestBonusPoint(useLastBonus, totalLastBonus);
          SeHandler.Play(199);
        }
      }
      else {
        PitcherProper param = playerInfo.playerInfo.parameter.pitcherProper;
        int normal = 0;
        switch (idx) {
        case 0: normal = param.forerunner.paramBase; break;
        case 1: normal = param.relay.paramBase; break;
        case 2: normal = param.setupper.paramBase; break;
        case 3: normal = param.prevention.paramBase; break;
        }
        if (addAbilityList[idx] > 0) {
          addAbilityList[idx] -= addPoint;
          useLastBonus -= addPoint;
          SetOrderRank(PitcherAbilityButtons[idx], normal, addAbilityList[idx], (addAbilityList[idx] / addPoint), false);
          PitcherAbilityButtons[idx].downButton.isEnabled = (addAbilityList[idx] > 0);
          PitcherAbilityButtons[idx].upButton.isEnabled = true;
          UpdateRestBonusPoint(useLastBonus, totalLastBonus);
          SeHandler.Play(199);
        }
      }
    }

    /// <summary>
    /// Passes the player to the original scene worker when one exists, then opens the big card
    /// scene in either case.
    /// </summary>
    private void OnDoubleClickMiniCard(GameObject obj, OriginalPlayerInfo player) {
      OriginalSceneWorker originalSceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
      if (originalSceneWorker != null) {
        originalSceneWorker.SetBigCardOriginalPlayerInfo(player, false, BigCardDispType.Base, null);
      }
      SceneManager.AddScene(ScenePattern.BigCard);
    }

    /// <summary>
    /// Entry point for the panel. It stores the player and creates the panel tween once. It
    /// destroys any big card left from an earlier call, then builds a display copy with the
    /// remaining value from misc spec 33, zero fatigue, a fixed first condition and a cost of 6. It
    /// re-arms the scratch buttons and starts the scratch panel.
    /// </summary>
    public void SetParameter(OriginalPlayerDevelopmentInfo player) {
      playerInfo = player;
      if (playTween == null) {
        playTween = gameObject.AddComponent<UIPlayTween>();
        playTween.tweenTarget = gameObject;
        playTween.tweenGroup = 3;
        playTween.resetOnPlay = true;
        playTween.includeChildren = true;
        playTween.ResetToBeginning();
      }
      BigCardValues[] bigCards = BigCardRoot.GetComponentsInChildren<BigCardValues>();
      foreach (BigCardValues btn in bigCards) {
        Destroy(btn.gameObject);
      }
      playerEx = new OriginalPlayerInfoEx(playerInfo.playerInfo);
      playerEx.playerInfo.remaining = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(33).Value;
      playerEx.playerInfo.fatigue = 0;
      playerEx.playerInfo.currentConditions[0] = 4;
      playerEx.playerSpec.Cost = 6;

      foreach (ScratchButton btn in ScratchButtons) {
        btn.button.isEnabled = true;
        // Clears each slot's toggle so that no selection from an earlier run stays highlighted.
        UIToggle toggle = btn.button.gameObject.GetComponent<UIToggle>();
        if (toggle != null) {
          toggle.Set(false);
        }
      }
      StartCoroutine(SetScratchPanel(playerEx));
    }

    /// <summary>
    /// Loads the big card assets asynchronously and creates the card under BigCardRoot, rendered by
    /// the 3D camera. It then sets the card's layer to match its root.
    /// </summary>
    private System.Collections.IEnumerator SetScratchPanel(OriginalPlayerInfoEx playerEx) {
      BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, playerEx);
      yield return loader.LoadAsset();
      GameObject cardParent = loader.CreateBigCard(BigCardRoot, goCamera3D.GetComponent<Camera>());
      NGUITools.SetLayer(cardParent, BigCardRoot.layer);
      BigCardValues bigCardValues = cardParent.GetComponent<BigCardValues>();
      bigCardValues.SetAssets(loader);
      bigCardValues.SetViewData(playerEx, playerEx.playerSpec, BigCardDispType.Base);
      bool isLoaded = false;
      // Cleared before the info request, because the request sets it again when the player was
      // already scratched. SelectedCostScratchSlot uses that to skip the scratch request.
      newPlayerCost = -1;
      RequestGetCostScratchCardInfo((response) => {
        isLoaded = true;
      });
      while (!isLoaded) {
        yield return null;
      }
      // Fills the caption placeholders from the server's cost list, which must hold at least three
      // entries. On an error response, the earlier defaults are shown.
      SetWildCard(TextWildCard.OriginalCostSelect1, costList[0].ToString());
      SetWildCard(TextWildCard.OriginalCostSelect2, costList[1].ToString());
      SetWildCard(TextWildCard.OriginalCostSelect3, costList[2].ToString());
      scratchCaption.text = GetText(TextId.ORIGINAL_TRAINING_SCRATCH_INFO1);
      SetWildCard(TextWildCard.OriginalCostBase, defaultCost.ToString());
      defaultCostCaption.text = GetText(TextId.ORIGINAL_TRAINING_SCRATCH_INFO3);
      ScratchDecideButton.isEnabled = false;
      ScratchPassButton.isEnabled = true;
      SeHandler.Instance.Play(SystemSeID.OriginalScratch);
      yield return StartCoroutine(CoActionTween(gameObject, null));
      Basic.AllowInput = true;
    }

    /// <summary>
    /// Reveals the cost for the chosen slot. If no cost is known yet, it asks the server. If the
    /// response still leaves the cost unknown, it re-enables the scratch inputs so the player can
    /// retry, and enables decide only when a real slot was chosen.
    /// </summary>
    private System.Collections.IEnumerator SelectedCostScratchSlot(int slot) {
      if (newPlayerCost < 0) {
        bool isLoaded = false;
        RequestScratchOffCostCard(slot, (response) => {
          isLoaded = true;
        });
        while (!isLoaded) {
          yield return null;
        }
        if (newPlayerCost < 0) {
          foreach (ScratchButton btn in ScratchButtons) {
            btn.button.isEnabled = true;
          }
          ScratchDecideButton.isEnabled = (slot > 0);
          ScratchPassButton.isEnabled = true;
          yield break;
        }
      }
      else {
        // The player was already scratched, so the default cost from the info response is used
        // without asking again.
        newPlayerCost = defaultCost;
      }
      // Only a real slot flips and flashes; a pass goes straight to applying the cost.
      if (slot > 0) {
        ScratchButtons[slot - 1].cost.spriteName = CostIconNameDic[newPlayerCost];
        ScratchButtons[slot - 1].button.gameObject.GetComponent<UIPlayTween>().Play(true);
        ScratchButtons[slot - 1].effect.gameObject.GetComponent<UIPlayTween>().Play(true);
        SeHandler.Instance.Play(SystemSeID.OriginalScratchFlash);
      }
      // The cost goes into the shared player info, which SetLastBonusPointPanel and the
      // confirmation dialog read later, and into the display copy used by the big card.
      playerInfo.playerInfo.cost = newPlayerCost;
      playerEx.playerSpec.Cost = newPlayerCost;
      // The next button stays disabled until the decide button's tween callback finishes and
      // re-enables it together with input.
      ScratchNextButton.isEnabled = false;
      StartCoroutine(CoActionTween(ScratchDecideButton.gameObject, () => {
        ScratchNextButton.isEnabled = true;
        Basic.AllowInput = true;
      }));
      // Waits 1.5 s, then another 0.3 s after the second flash sound, before the big card shows
      // the new cost.
      yield return new WaitForSeconds(1.5f);
      SeHandler.Instance.Play(SystemSeID.OriginalScratchFlash);
      yield return new WaitForSeconds(0.3f);
      BigCardValues bigCardValues = BigCardRoot.GetComponentInChildren<BigCardValues>();
      bigCardValues.SetCost(playerEx.playerSpec);
    }

    /// <summary>
    /// Fetches the bonus breakdown, which also sets totalLastBonus, before any animation runs. On
    /// an error, the flow still continues with the previous total.
    /// </summary>
    private System.Collections.IEnumerator SetLastBonusInfomation() {
      bool isLoaded = false;
      RequestGetOriginalPlayerTrainingLastBonus((response) => {
        isLoaded = true;
      });
      while (!isLoaded) {
        yield return null;
      }
      BonusListNextButton.isEnabled = false;
      StartCoroutine(CoActionTween(ScratchNextButton.gameObject, null));
      // The waits space the four gauge sounds 0.5 s apart, at 0, 0.5, 1.0 and 1.5 s. The closing
      // sound plays at 2.5 s, and only then are the next button and input enabled.
      yield return new WaitForSeconds(0f);
      SeHandler.Instance.Play(SystemSeID.OriginalDebutGauge);
      yield return new WaitForSeconds(0.5f);
      SeHandler.Instance.Play(SystemSeID.OriginalDebutGauge);
      yield return new WaitForSeconds(0.5f);
      SeHandler.Instance.Play(SystemSeID.OriginalDebutGauge);
      yield return new WaitForSeconds(0.5f);
      SeHandler.Instance.Play(SystemSeID.OriginalDebutGauge);
      yield return new WaitForSeconds(1.0f);
      SeHandler.Instance.Play(SystemSeID.OriginalDebutAfter);
      BonusListNextButton.isEnabled = true;
      Basic.AllowInput = true;
    }

    /// <summary>
    /// Builds the allocation step. It creates the mini card once and reuses it on later calls, and
    /// rebuilds playerEx from the shared player info so the scratched cost is included. It then
    /// sizes the lists for the player's role: six parameters plus three batting or four pitching
    /// aptitudes. Finally it calls OnReset to draw every row.
    /// </summary>
    private void SetLastBonusPointPanel() {
      MiniCardDrawer miniCard = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
      if (miniCard == null) {
        GameObject cardDrawer = NGUITools.AddChild(MiniCardRoot, MiniCard);
        NGUITools.SetLayer(cardDrawer, MiniCardRoot.layer);
        miniCard = cardDrawer.GetComponent<MiniCardDrawer>();
      }
      miniCard.OnDoubleClickAction = (obj) => {
        OnDoubleClickMiniCard(MiniCardRoot, playerInfo.playerInfo);
      };
      miniCard.SetOriginalPlayerInfo(playerInfo.playerInfo);
      miniCard.SetOthersCard();
      UpdateRestBonusPoint(useLastBonus, totalLastBonus);
      playerEx = new OriginalPlayerInfoEx(playerInfo.playerInfo);
      addPointList = new List<int>();
      addAbilityList = new List<int>();
      if (OriginalDefines.isPitcher((MainPositionType)playerInfo.playerInfo.mainPosition)) {
        PitcherAbilityRoot.SetActive(true);
        BatterAbilityRoot.SetActive(false);
        for (int i = 0; i < 6; i++) {
          addPointList.Add(0);
          ParameterButtons[i].pitcherCaption.SetActive(true);
          ParameterButtons[i].batterCaption.SetActive(false);
        }
        addAbilityList.Add(0);
        addAbilityList.Add(0);
        addAbilityList.Add(0);
        addAbilityList.Add(0);
      }
      else {
        PitcherAbilityRoot.SetActive(false);
        BatterAbilityRoot.SetActive(true);
        for (int i = 0; i < 6; i++) {
          addPointList.Add(0);
          ParameterButtons[i].pitcherCaption.SetActive(false);
          ParameterButtons[i].batterCaption.SetActive(true);
        }
        addAbilityList.Add(0);
        addAbilityList.Add(0);
        addAbilityList.Add(0);
      }
      OnReset();
    }

    /// <summary>
    /// Writes a "(+bonus)" label, clamps the total to the maximum, and fills both gauges relative
    /// to 1000. For example, base 400, training 150, bonus 30 and maximum 800 give a total of 580,
    /// a normal gauge of 0.4 and a training gauge of 0.58. The rank icon is replaced by the MAX
    /// sprite once the total reaches the maximum.
    /// </summary>
    private void SetParameterGauge(ParameterButton btn, int normal, int training, int bonus, int paramMax) {
      StringBuilder sb = new StringBuilder();
      sb.Append(GetText(TextId.COMM_LEFT_PARENTHESES));
      sb.Append(GetText(TextId.COMM_ADDITION));
      sb.Append(bonus);
      sb.Append(GetText(TextId.COMM_RIGHT_PARENTHESES));
      btn.addValue.text = sb.ToString();
      int totalPoint = Math.Min((normal + training + bonus), paramMax);
      btn.totalValue.text = (totalPoint).ToString();
      CardDefines.SetLabelValue(btn.totalValue, totalPoint);
      // The normal gauge shows only the base value, and the training gauge shows the clamped total
      // drawn over it.
      btn.normalGauge.fillAmount = normal / 1000.0f;
      btn.trainingGauge.fillAmount = totalPoint / 1000.0f;
      if (totalPoint < paramMax) {
        btn.rank.spriteName = PlayerDefines.rankSpriteSelector.Rank(CardDefines.GetBasicParamerterRank(totalPoint));
      }
      else {
        btn.rank.spriteName = "UIParts_icon_parameter_MAX";
      }
    }

    /// <summary>
    /// The label shows the points spent, and the icon shows the base sense id raised by the added
    /// ranks. For example, a base sense id of 5 with 2 added ranks shows rank 7.
    /// </summary>
    private void SetOrderRank(AbilityButton btn, int normal, int usePoint, int bonus, bool bBatter) {
      StringBuilder sb = new StringBuilder();
      sb.Append(GetText(TextId.COMM_LEFT_PARENTHESES));
      sb.Append(GetText(TextId.COMM_ADDITION));
      sb.Append(usePoint);
      sb.Append(GetText(TextId.COMM_RIGHT_PARENTHESES));
      btn.addValue.text = sb.ToString();
      if (bBatter) {
        btn.rank.spriteName = PlayerDefines.rankSpriteSelector.Rank(CardDefines.GetBattingSenseId(normal) + bonus);
      }
      else {
        btn.rank.spriteName = PlayerDefines.rankSpriteSelector.Rank(CardDefines.GetPitchingSenseId(normal) + bonus);
      }
    }

    /// <summary>
    /// Reads the default cost and selectable costs for the player. The already-scratched status
    /// also sets newPlayerCost, which makes SelectedCostScratchSlot skip the scratch request. Any
    /// other failure shows an error dialog and keeps the current values. The callback runs in every
    /// case, so the waiting coroutine always resumes.
    /// </summary>
    private void RequestGetCostScratchCardInfo(Action<GetCostScratchCardInfo.Response> onAction) {
      GetCostScratchCardInfo request = new GetCostScratchCardInfo();
      request.request.originalPlayerId = playerInfo.playerInfo.originalPlayerId;
      ProtocolManager.Request(request);
      request.onReceiveResponse += (s) => {
        GetCostScratchCardInfo.Response response = s.responseObject as GetCostScratchCardInfo.Response;
        if (response.status == (int)StatusCode.OK) {
          defaultCost = response.defaultCost;
          costList = response.costs;
        }
        else if (response.status == (int)StatusCode.Player_Already_Scratched) {
          defaultCost = newPlayerCost = response.defaultCost;
          costList = response.costs;
        }
        else {
          MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status);
        }
        if (onAction != null) {
          onAction(response);
        }
      };
    }

    /// <summary>
    /// Sends the chosen position, with 0 for a pass, and stores the returned cost. On failure,
    /// newPlayerCost stays -1, and the coroutine treats that as a failed scratch. The callback runs
    /// either way.
    /// </summary>
    private void RequestScratchOffCostCard(int slot, Action<ScratchOffCostCard.Response> onAction) {
      ScratchOffCostCard request = new ScratchOffCostCard();
      request.request.originalPlayerId = playerInfo.playerInfo.originalPlayerId;
      request.request.position = slot;
      ProtocolManager.Request(request);
      request.onReceiveResponse += (s) => {
        ScratchOffCostCard.Response response = s.responseObject as ScratchOffCostCard.Response;
        if (response.status == (int)StatusCode.OK) {
          newPlayerCost = response.cost;
        }
        else {
          MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status);
        }
        if (onAction != null) {
          onAction(response);
        }
      };
    }

    /// <summary>
    /// Fills the four breakdown rows, each as points followed by a detail in parentheses: hometown
    /// parameter total, number of original players, training time and cost. The available total
    /// becomes the sum of the four bonuses. On failure, only an error dialog is shown and the total
    /// keeps its previous value.
    /// </summary>
    private void RequestGetOriginalPlayerTrainingLastBonus(Action<GetOriginalPlayerTrainingLastBonus.Response> onAction) {
      GetOriginalPlayerTrainingLastBonus request = new GetOriginalPlayerTrainingLastBonus();
      request.request.originalPlayerId = playerInfo.playerInfo.originalPlayerId;
      ProtocolManager.Request(request);
      request.onReceiveResponse += (s) => {
        GetOriginalPlayerTrainingLastBonus.Response response = s.responseObject as GetOriginalPlayerTrainingLastBonus.Response;
        if (response.status == (int)StatusCode.OK) {
          StringBuilder sb1 = new StringBuilder();
          sb1.Append(StringConversion.CommaStyle(response.facilityBonus));
          sb1.Append(GetText(TextId.ORIGINAL_LAST_BONUS_PT));
          sb1.Append(GetText(TextId.COMM_LEFT_PARENTHESES));
          sb1.Append(GetText(TextId.COMM_ADDITION));
          sb1.Append(StringConversion.CommaStyle(response.totalHomeTownParameter));
          sb1.Append(GetText(TextId.COMM_RIGHT_PARENTHESES));
          LastBonusValues[0].text = sb1.ToString();
          StringBuilder sb2 = new StringBuilder();
          sb2.Append(StringConversion.CommaStyle(response.debutBonus));
          sb2.Append(GetText(TextId.ORIGINAL_LAST_BONUS_PT));
          sb2.Append(GetText(TextId.COMM_LEFT_PARENTHESES));
          sb2.Append(StringConversion.CommaStyle(response.totalOriginalPlayerNum));
          sb2.Append(GetText(TextId.COMM_PARAMETER_PERSON));
          sb2.Append(GetText(TextId.COMM_RIGHT_PARENTHESES));
          LastBonusValues[1].text = sb2.ToString();
          StringBuilder sb3 = new StringBuilder();
          sb3.Append(StringConversion.CommaStyle(response.trainingTimeBonus));
          sb3.Append(GetText(TextId.ORIGINAL_LAST_BONUS_PT));
          sb3.Append(GetText(TextId.COMM_LEFT_PARENTHESES));
          sb3.Append(TimeUtility.TimeSpanToStr(TimeSpan.FromSeconds(response.trainingTime), true, false, false));
          sb3.Append(GetText(TextId.COMM_RIGHT_PARENTHESES));
          LastBonusValues[2].text = sb3.ToString();
          StringBuilder sb4 = new StringBuilder();
          sb4.Append(StringConversion.CommaStyle(response.costBonus));
          sb4.Append(GetText(TextId.ORIGINAL_LAST_BONUS_PT));
          sb4.Append(GetText(TextId.COMM_LEFT_PARENTHESES));
          sb4.Append(GetText(TextId.ORIGINAL_LAST_BONUS_COST));
          sb4.Append(response.cost);
          sb4.Append(GetText(TextId.COMM_RIGHT_PARENTHESES));
          LastBonusValues[3].text = sb4.ToString();
          totalLastBonus = (response.facilityBonus + response.debutBonus + response.trainingTimeBonus + response.costBonus);
          StringBuilder sb5 = new StringBuilder();
          sb5.Append(StringConversion.CommaStyle(totalLastBonus));
          LastBonusTotal.text = sb5.ToString();
        }
        else {
          MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status);
        }
        if (onAction != null) {
          onAction(response);
        }
      };
    }

    /// <summary>
    /// Shows the remaining points. Reset is enabled only when something has been spent, and auto
    /// only while the remainder is nonzero.
    /// </summary>
    private void UpdateRestBonusPoint(int usePoint, int totalPoint) {
      int restPoint = totalPoint - usePoint;
      RestBonusPoint.text = StringConversion.CommaStyle(restPoint);
      BonusResetButton.isEnabled = (usePoint > 0);
      BonusAutoButton.isEnabled = !(restPoint == 0);
    }

    /// <summary>
    /// A class rather than a struct, so that allocationInfo[i].value++ in OnAuto changes the entry
    /// stored in the dictionary. value counts the points given in this pass, and capacity is the
    /// room left below the maximum.
    /// </summary>
    private class BonusPtAllocatedInfo {
      public int value;
      public int capacity;
    }
  }
}
