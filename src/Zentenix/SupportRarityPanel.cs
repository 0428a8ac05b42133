/*
 * Drives the support screen panel where a player card or a manager card is chosen for a rarity
 * upgrade, or an SP player card for a rebirth step. SetPlayerParameter or SetManagerParameter
 * fills the panel. Player data comes from a server request and is cached per playerId in two
 * parallel dictionaries, one of upgraded cards and one of costs; manager costs come from the scene
 * worker instead. The rarity buttons, or the minus and plus arrows for SP cards, pick a target,
 * which updates the diff panel and stores costSoul and costYp. Decide checks those costs against
 * the user's points and hands the choice to the confirmation panel, while Cancel restores the
 * unchanged card and returns to the list. currentPanel, playerInfo and managerInfo are set by the
 * entry coroutines and read by every click handler.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Zentenix;
using Zentenix.Define.BigCard;
using Zentenix.Define.Support;
using Zentenix.ProtocolService.Param;
using RareType = Zentenix.Define.GachaProbability.RareType;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix {
/// <summary>
/// Awake always replaces panelRarity, panelSpRarity and SpCardParentObject by child path lookups.
/// It replaces the SP labels, arrows and number sprite only when their child object exists.
/// </summary>
public class SupportRarityPanel : UIElement
{
	// Camera to place card
	public Camera CardCamera;
	public UIButtonCustom CancelButton;
	public UIButtonCustom DecideButton;

	public GameObject panelRarity;
	public GameObject CardParentObject;
	/// <summary>
	/// Four buttons in the order RARE, SR, SSR, UR. Index i targets rarity i + 2, and for a player
	/// the cached lists are read at index i + 1.
	/// </summary>
	public List<UIButtonCustom> RarityButtons;
	public UILabel CostSoul;
	public UILabel CostYp;

	public GameObject panelSpRarity;
	public UILabel SpCostSoul;
	public UILabel SpCostYp;
	public UIButton buttonLeft;
	public UIButton buttonRight;
	public UISprite spritePlusNum;
	public GameObject SpCardParentObject;

	// Confirmation popup
	public SupportChangeConfirmationPanel ConfirmationPanel;

	public SupportActivePlayerPanel ActivePanel;
	public SkillPlayerInfoPanel PlayerInfoPanel;
	public SupportManagerInfoPanel ManagerInfoPanel;

	public GameObject SceneWorkerObj;

	public SupportCautionPanel CautionPanel;

	/// <summary>
	/// The player card currently shown. Both player setup coroutines set it, and the player
	/// branches, the SP arrows and SetPlayerCard read it.
	/// </summary>
	PlayerInfo playerInfo;
	/// <summary>
	/// The upgraded form chosen for the current player, taken from rarityPlayerInfoDic. Decide
	/// sends it after playerInfo to the confirmation panel.
	/// </summary>
	PlayerInfo rarityPlayer;
	ManagerCard managerInfo;
	/// <summary>
	/// Costs of the current choice. Only the three cost setters write them, and Decide compares
	/// them against the user's points.
	/// </summary>
	int costSoul;
	int costYp;
	/// <summary>
	/// Target rarity, from 2 to 5, for normal players and managers.
	/// </summary>
	int selectRarity;
	/// <summary>
	/// SP rebirth level on display. The arrows keep it between orverlapCount + 1 and
	/// rebirthSpSoulMax.
	/// </summary>
	int selectSpRarity;

	/// <summary>
	/// True while a setup coroutine builds the card; read through IsCardBusy.
	/// </summary>
	bool isCardBusy;

	/// <summary>
	/// Candidate cards from the server, per playerId. Index 0 is what the panel shows for no
	/// change, as Cancel and the unchanged-selection paths use it.
	/// </summary>
	Dictionary<long, List<PlayerInfo>> rarityPlayerInfoDic = new Dictionary<long, List<PlayerInfo>>();
	/// <summary>
	/// Costs from the same response. A normal card reads its cost at the same index as its
	/// candidate card, while an SP card reads it at the absolute rebirth level.
	/// </summary>
	Dictionary<long, List<RarityUpCostInfo>> rarityUpCostInfoDic = new Dictionary<long, List<RarityUpCostInfo>>();

	int				currentPanel = -1;		/// 0:player 1:manager

	/// <summary>
	/// Finds both selection panels and the SP widgets by fixed child paths and wires the SP arrows.
	/// The other buttons are wired in Start.
	/// </summary>
	void Awake() {
		panelRarity   = UnityExtention.FindChildPath(this.gameObject, "Panel_Select/Rarity");
		panelSpRarity = UnityExtention.FindChildPath(this.gameObject, "Panel_Select/Rebirth");

		GameObject go;
		if( (go = UnityExtention.FindChildPath(panelSpRarity, "Label_Soul_SP" )) != null) { SpCostSoul = go.GetComponent<UILabel>(); }
		if( (go = UnityExtention.FindChildPath(panelSpRarity, "Label_YP" )) != null) { SpCostYp = go.GetComponent<UILabel>(); }
		
		if( (go = UnityExtention.FindChildPath(panelSpRarity, "Rebirth_Select/Button_Minus" )) != null) { buttonLeft = go.GetComponent<UIButton>();
            if (buttonLeft != null) { EventDelegate.Add(buttonLeft .onClick, OnClickSpLeft ); } }
		
		if( (go = UnityExtention.FindChildPath(panelSpRarity, "Rebirth_Select/Button_Plus" )) != null) { buttonRight = go.GetComponent<UIButton>();
            if (buttonRight != null) { EventDelegate.Add(buttonRight.onClick, OnClickSpRight); } }

		if( (go = UnityExtention.FindChildPath(panelSpRarity, "Rebirth_Select/Number" )) != null) { spritePlusNum = go.GetComponent<UISprite>(); }

		SpCardParentObject = UnityExtention.FindChildPath(panelSpRarity, "Big_Card_Base" );
	}

	/// <summary>
	/// Routes cancel, decide and every rarity button to the single OnClick handler. Rarity buttons
	/// and Decide start disabled until a card is set and a target is picked.
	/// </summary>
	void Start() {
		EventDelegate.Add(CancelButton.onClick, OnClick);
		EventDelegate.Add(DecideButton.onClick, OnClick);
		foreach(UIButtonCustom btn in RarityButtons) {
			EventDelegate.Add(btn.onClick, OnClick);
			btn.isEnabled = false;
		}
		CancelButton.isEnabled = true;
		DecideButton.isEnabled = false;
	}

	/// <summary>
	/// One handler serves all wired buttons and tells them apart by UIButton.current. A click
	/// matching none of the branches does nothing.
	/// </summary>
	void OnClick() {
		if(UIButton.current == RarityButtons[0]) {
			// RARE
			SeHandler.Instance.Play(SystemSeID.Click);
			// Example: RARE sets target rarity 2 and, for a player, reads the cost and card at
			// index 1. SR, SSR and UR follow with rarity 3/index 2, 4/3 and 5/4.
			selectRarity = 2;
			// currentPanel 0 means a player card. Any other value, including -1 before any setup,
			// takes the manager branch.
			if(currentPanel == 0) {
				// プレイヤー
				SetPlayerCost(rarityUpCostInfoDic[playerInfo.playerId][1]);
				rarityPlayer = rarityPlayerInfoDic[playerInfo.playerId][1];
				PlayerInfoPanel.UpdateRarityDiffInfo(rarityPlayer);
			} else {
				// マネージャー
				SetManagerCost(selectRarity);
				ManagerInfoPanel.UpdateRarityInfo(selectRarity);
			}
		}
		else if(UIButton.current == RarityButtons[1]) {
			// SR
			SeHandler.Instance.Play(SystemSeID.Click);
			selectRarity = 3;
			if(currentPanel == 0) {
				// プレイヤー
				SetPlayerCost(rarityUpCostInfoDic[playerInfo.playerId][2]);
				rarityPlayer = rarityPlayerInfoDic[playerInfo.playerId][2];
				PlayerInfoPanel.UpdateRarityDiffInfo(rarityPlayer);
			} else {
				// マネージャー
				SetManagerCost(selectRarity);
				ManagerInfoPanel.UpdateRarityInfo(selectRarity);
			}
		}
		else if(UIButton.current == RarityButtons[2]) {
			// SSR
			SeHandler.Instance.Play(SystemSeID.Click);
			selectRarity = 4;
			if(currentPanel == 0) {
				// プレイヤー
				SetPlayerCost(rarityUpCostInfoDic[playerInfo.playerId][3]);
				rarityPlayer = rarityPlayerInfoDic[playerInfo.playerId][3];
				PlayerInfoPanel.UpdateRarityDiffInfo(rarityPlayer);
			} else {
				// マネージャー
				SetManagerCost(selectRarity);
				ManagerInfoPanel.UpdateRarityInfo(selectRarity);
			}
		}
		else if(UIButton.current == RarityButtons[3]) {
			// UR
			SeHandler.Instance.Play(SystemSeID.Click);
			selectRarity = 5;
			if(currentPanel == 0) {
				SetPlayerCost(rarityUpCostInfoDic[playerInfo.playerId][4]);
				rarityPlayer = rarityPlayerInfoDic[playerInfo.playerId][4];
				PlayerInfoPanel.UpdateRarityDiffInfo(rarityPlayer);
			} else {
				SetManagerCost(selectRarity);
				ManagerInfoPanel.UpdateRarityInfo(selectRarity);
			}
		}
		else if(UIButton.current == DecideButton) {
			/// 消費アイテムが足りているかチェック
			PointInfo info = ApplicationModel.Instance.pointInfo;

            // Only an SP player pays in SP soul. Normal players and managers pay in ordinary soul,
            // and every path pays YP from the ap field.
            bool isPlayer = (currentPanel == 0 && playerInfo != null && playerInfo.rare == (int)RareType.SP);
			if(isPlayer) {
				// The both-short case is checked first, so one dialog names both missing
				// currencies. Decide stays enabled even when the cost labels are red, so this
				// check is what stops a user who is short.
				if(info.spbaseballsoul < costSoul && info.ap < costYp) {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(GetText(TextId.COMM_CONFIRM),
						GetText(TextId.SUPPORT_SP_SOUL_AND_YP_INSUFFICIENT_ERROR),
						GetText(TextId.COMM_OK), null, false, false);
					return;
				}
				else if(info.spbaseballsoul < costSoul) {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(GetText(TextId.COMM_CONFIRM),
						GetText(TextId.SUPPORT_SP_SOUL_INSUFFICIENT_TEXT),
						GetText(TextId.COMM_OK), null, false, false);
					return;
				}
				else if(info.ap < costYp) {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(GetText(TextId.COMM_CONFIRM),
						GetText(TextId.COMM_MES_YP_SHORTAGE_ERROR),
						GetText(TextId.COMM_OK), null, false, false);
					return;
				}
			} else {
				if(info.baseballsoul < costSoul && info.ap < costYp) {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(GetText(TextId.COMM_CONFIRM),
						GetText(TextId.SUPPORT_SOUL_AND_YP_INSUFFICIENT_ERROR),
						GetText(TextId.COMM_OK), null, false, false);
					return;
				}
				else if(info.baseballsoul < costSoul) {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(GetText(TextId.COMM_CONFIRM),
						GetText(TextId.SUPPORT_SOUL_INSUFFICIENT_TEXT),
						GetText(TextId.COMM_OK), null, false, false);
					return;
				}
				else if(info.ap < costYp) {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(GetText(TextId.COMM_CONFIRM),
						GetText(TextId.COMM_MES_YP_SHORTAGE_ERROR),
						GetText(TextId.COMM_OK), null, false, false);
					return;
				}
			}

			SeHandler.Instance.Play(SystemSeID.Click);
			if(currentPanel == 0) {		// プレイヤー
				// The confirmation panel receives the current card first and the chosen upgraded
				// card second.
				List<PlayerInfo> playerList = new List<PlayerInfo>();
				playerList.Add(playerInfo);
				playerList.Add(rarityPlayer);
				ConfirmationPanel.SetPlayerParameter(playerList, costSoul, costYp);
			} else {					// マネージャー
				// Managers pass the target rarity instead of an upgraded card.
				ConfirmationPanel.SetManagerParameter(managerInfo, selectRarity, costSoul, costYp);
			}
			// Plays the UIPlayTween attached to the Decide button forward. The button is expected
			// to carry one.
			UIPlayTween tween = DecideButton.gameObject.GetComponent<UIPlayTween>();
			tween.Play(true);
		}
		else if(UIButton.current == CancelButton) {
			// Cancel puts the diff panel back on index 0, or on the manager's own rarity, before
			// returning to the list, so no upgrade preview stays on screen.
			SeHandler.Instance.Play(SystemSeID.Cancel);
			if(currentPanel == 0) {
				// プレイヤー
				PlayerInfoPanel.UpdateRarityDiffInfo(rarityPlayerInfoDic[playerInfo.playerId][0]);
				ActivePanel.PlayerListIn();
			}
			else {
				// マネージャー
				ManagerInfoPanel.UpdateRarityInfo(managerInfo.info.rarity);
				StartCoroutine(ActivePanel.OnManagerListIn());
			}
		}
	}

    /// <summary>        
	/// SoulSP選択左 
	/// </summary>       
	void OnClickSpLeft() {
		// Example: with orverlapCount 2, minus from 4 gives 3, and minus from 3 gives 2, which is
		// clamped back to 3.
		selectSpRarity--;
		if(selectSpRarity <= playerInfo.orverlapCount) { selectSpRarity = playerInfo.orverlapCount + 1; }
		SetSpPlayerRarity(selectSpRarity);
	}
	/// <summary>        
	/// SoulSP選択右 
	/// </summary>       
	void OnClickSpRight() {
		// Example: with rebirthSpSoulMax 5, plus at 5 gives 6, which is clamped back to 5.
		selectSpRarity++;
		if(selectSpRarity > playerInfo.rebirthSpSoulMax) { selectSpRarity = playerInfo.rebirthSpSoulMax; }
		SetSpPlayerRarity(selectSpRarity);
	}

	/// <summary>
	/// Destroys every big card under both parents, including manager cards under CardParentObject,
	/// so switching between player, SP and manager views leaves no old card. Unity's Destroy takes
	/// effect at the end of the frame.
	/// </summary>
	void ClearCard() {
		// Clear displayed card
		BigCardValues[] childBigCard = CardParentObject.GetComponentsInChildren<BigCardValues>();
		foreach(BigCardValues childObj in childBigCard) {
			Destroy(childObj.gameObject);
		}
		BigCardValues[] childBigCard2 = SpCardParentObject.GetComponentsInChildren<BigCardValues>();
		foreach(BigCardValues childObj in childBigCard2) {
			Destroy(childObj.gameObject);
		}
		BigManagerCardValues[] childBigCard3 = CardParentObject.GetComponentsInChildren<BigManagerCardValues>();
		foreach(BigManagerCardValues childObj in childBigCard3) {
			Destroy(childObj.gameObject);
		}
	}

	/// <summary>
	/// 昇華、レア度変更済みか
	/// </summary>
	public bool IsCardBusy() {
		// Only SetPlayerParameter and SetManagerParameter change the flag. Calling
		// SetSpPlayerParameter or SetNormalPlayerParameter directly leaves it as it was.
		return isCardBusy;
	}

	/// <summary>
	/// プレイヤーの表示
	/// </summary>
	/// <returns>表示の処理の終わりのコルーチン</returns>
	/// <param name="player">Player.</param>

	public IEnumerator SetPlayerParameter(PlayerInfo player, bool forceRequestGetRarityUpPlayerSelect = false) {
        // Set for the whole inner coroutine and cleared after it ends, also when the inner
        // coroutine stops early on a failed request.
        isCardBusy = true;
		// The SP rarity uses the rebirth panel with arrows. Any other rarity uses the four rarity
		// buttons.
		if(player.rare == (int)RareType.SP) { // SP
			yield return StartCoroutine(SetSpPlayerParameter(player, forceRequestGetRarityUpPlayerSelect));
		} else {
			yield return StartCoroutine(SetNormalPlayerParameter(player, forceRequestGetRarityUpPlayerSelect));
		}
        isCardBusy = false;
	}

	/// <summary>
	/// SPプレイヤーの表示
	/// </summary>
	/// <returns>表示の処理の終わりのコルーチン</returns>
	/// <param name="player">Player.</param>

	public IEnumerator SetSpPlayerParameter(PlayerInfo player, bool forceRequestGetRarityUpPlayerSelect = false) {

		// These must be set before SetSpPlayerRarity runs, since that method reads playerInfo.
		playerInfo = player;
		currentPanel = 0;
		panelSpRarity.SetActive(true);
		panelRarity.SetActive(false);

		// Labels start as captions only, in white. The cost numbers are appended once a level with
		// a cost is chosen.
		SpCostSoul.text = GetText(TextId.SUPPORT_NEED_SP_SOUL_COUNT);// "必要SOUL"
		SpCostSoul.color = new Color32(255, 255, 255, 255);
		SpCostYp.text = GetText(TextId.SKILL_NEED_YP);
		SpCostYp.color = new Color32(255, 255, 255, 255);

		// A request is sent only while the card can still rebirth, and only when no list is cached
		// or a refresh is forced.
		if(player.orverlapCount <= player.rebirthSpSoulMax) 	// SP 進化できるか
		{
			// 昇華・飛躍選択リスト
			List<PlayerInfo> rarityList;
			if(!rarityPlayerInfoDic.TryGetValue(player.playerId, out rarityList) || forceRequestGetRarityUpPlayerSelect) {
				bool isLoaded = false;
				bool isError = false;
				// The callback runs when the response arrives while the loop waits one frame at a
				// time on isLoaded. An error ends the coroutine before the panel and the card are
				// updated.
				RequestGetRarityUpSpPlayerSelect(player.playerId, response => {
					if(response.status != (int) StatusCode.SUCCESS) {
						isError = true;
					}
					isLoaded = true;
				});
				while(isLoaded == false) {
					yield return null;
				}
				if(isError) {
					yield break;
				}
			}
		}
		else if(!rarityPlayerInfoDic.ContainsKey(player.playerId))
		{
			// With no request past the limit, a card not yet cached is cached as itself at index 0,
			// the card as it is now, which SetSpPlayerRarity and Cancel read.
			rarityPlayerInfoDic[player.playerId] = new List<PlayerInfo> { player };
		}

		// DecideButton stays disabled until an arrow sets a cost, as for a normal card.
		DecideButton.isEnabled = false;

		// Starting at orverlapCount shows index 0, the unchanged card, and sets no cost.
		selectSpRarity = playerInfo.orverlapCount;
		SetSpPlayerRarity(selectSpRarity);

		// Loads the card assets, then builds the card under SpCardParentObject. SetPlayerCard
		// calls its callback before returning, so the wait loop ends at once.
		BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, new PlayerInfoExtends(player));
		yield return loader.LoadAsset();
		bool isSetting = false;
		SetPlayerCard(loader, (BigCardValues obj) => {
			isSetting = true;
		}, SpCardParentObject);
		while(isSetting == false) {
			yield return null;
		}
	}

	/// <summary>        
	/// SPプレイヤー飛躍情報の表示 
	/// </summary> 
	/// <param name="num">カードランク</param>      
	public void SetSpPlayerRarity(int num) {
		// The left arrow is disabled at the lowest selectable level, orverlapCount + 1. The right
		// arrow is disabled at rebirthSpSoulMax.
		selectSpRarity = num;
		if(selectSpRarity == playerInfo.orverlapCount + 1) {
			buttonLeft.isEnabled = false;
		} else {
			buttonLeft.isEnabled = true;
		}
		if(selectSpRarity == playerInfo.rebirthSpSoulMax) {
			buttonRight.isEnabled = false;
		} else {
			buttonRight.isEnabled = true;
		}
		// The number sprite is chosen by name: the max sprite at rebirthMax, otherwise the level
		// appended, so level 3 gives UIparts_SP_level_3.
		if(selectSpRarity == playerInfo.rebirthMax) {
			spritePlusNum.spriteName = "UIparts_SP_level_max";
		} else {
			spritePlusNum.spriteName = "UIparts_SP_level_" + selectSpRarity;
		}

		// n counts steps above the current level and indexes the candidate list, while the cost
		// list is indexed by the absolute level. Example: orverlapCount 2 at level 4 reads card
		// index 2 and cost index 4.
		int	n = selectSpRarity - playerInfo.orverlapCount;

		// At the current level, and for a card past rebirthSpSoulMax, only index 0 is shown and no
		// cost is set, so Decide is not enabled here.
		if(playerInfo.orverlapCount == selectSpRarity) {
			PlayerInfoPanel.UpdateRarityDiffInfo(rarityPlayerInfoDic[playerInfo.playerId][0]);
		} else if(playerInfo.orverlapCount <= playerInfo.rebirthSpSoulMax) { // SP 進化できるか
			rarityPlayer = rarityPlayerInfoDic[playerInfo.playerId][n];
			PlayerInfoPanel.UpdateRarityDiffInfo(rarityPlayer);

			SetSpPlayerCost(rarityUpCostInfoDic[playerInfo.playerId][selectSpRarity]);
		} else {
			PlayerInfoPanel.UpdateRarityDiffInfo(rarityPlayerInfoDic[playerInfo.playerId][0]);
		}
	}

	/// <summary>
	/// 非SPプレイヤーの表示
	/// </summary>
	/// <returns>表示の処理の終わりのコルーチン</returns>
	/// <param name="player">Player.</param>

	public IEnumerator SetNormalPlayerParameter(PlayerInfo player, bool forceRequestGetRarityUpPlayerSelect = false) {
		// Follows the SP setup but uses the rarity buttons. It fetches or reuses the cached lists,
		// resets the buttons, loads the card, and then selects the card's own rarity.
		playerInfo = player;
		currentPanel = 0;
		panelSpRarity.SetActive(false);
		panelRarity.SetActive(true);
		CostSoul.text = GetText(TextId.SUPPORT_COST_SOUL);// "必要SOUL"
		CostSoul.color = new Color32(255, 255, 255, 255);
		CostYp.text = GetText(TextId.SKILL_NEED_YP);
		CostYp.color = new Color32(255, 255, 255, 255);

		// 昇華・飛躍選択リスト
		List<PlayerInfo> rarityList;
		if(!rarityPlayerInfoDic.TryGetValue(player.playerId, out rarityList) || forceRequestGetRarityUpPlayerSelect) {
			bool isLoaded = false;
			bool isError = false;
			RequestGetRarityUpPlayerSelect(player.playerId, response => {
				if(response.status != (int) StatusCode.SUCCESS) {
					isError = true;
				}
				isLoaded = true;
			});
			while(isLoaded == false) {
				yield return null;
			}
			if(isError) {
				yield break;
			}
		}

		for(int i=0; i<RarityButtons.Count; i++) {
			UIToggle toggle = RarityButtons[i].GetComponent<UIToggle>();
			toggle.Set(false);
			// A button is enabled only for targets above the card's rarity. Example: rare 3
			// enables SSR and UR (i = 2 and 3, targets 4 and 5) and disables RARE and SR.
			bool bEnable = ((2+i) > player.rare);
			RarityButtons[i].isEnabled = bEnable;
		}
		DecideButton.isEnabled = false;

		BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, new PlayerInfoExtends(player));
		yield return loader.LoadAsset();
		bool isSetting = false;
		SetPlayerCard(loader, (BigCardValues obj) => {
			isSetting = true;
		}, CardParentObject);
		while(isSetting == false) {
			yield return null;
		}

		// Called with the card's own rarity, so it shows index 0 and sets no cost.
		SelectPlayerRarity(player.rare);
	}

	/// <summary>
	/// n indexes the lists as in OnClick: rarity 4 gives n 3 and button index m 2 (SSR), the same
	/// entries the SSR button reads. For the current rarity, or when the cost list is too short for
	/// n, index 0 is shown instead.
	/// </summary>
	public void SelectPlayerRarity(int rarity) {
        int n = rarity - 1;
		if(playerInfo.rare == rarity || n >= rarityUpCostInfoDic[playerInfo.playerId].Count ) {
			rarityPlayer = rarityPlayerInfoDic[playerInfo.playerId][0];
			PlayerInfoPanel.UpdateRarityDiffInfo(rarityPlayer);
		} else {
            int m = rarity - 2;
            // The target button is enabled and toggled on so the buttons match a selection made
            // from code.
            RarityButtons[m].isEnabled = true;
            UIToggle toggle = RarityButtons[m].GetComponent<UIToggle>();
            toggle.Set(true);
            selectRarity = rarity;
			SetPlayerCost(rarityUpCostInfoDic[playerInfo.playerId][n]);
			rarityPlayer = rarityPlayerInfoDic[playerInfo.playerId][n];
			PlayerInfoPanel.UpdateRarityDiffInfo(rarityPlayer);
		}
	}

	/// <summary>
	/// Clears old cards and creates the new one under the given parent for CardCamera. It fills the
	/// card from playerInfo and then calls onAction synchronously.
	/// </summary>
	void SetPlayerCard(BigCardLoader loader, System.Action<BigCardValues> onAction, GameObject parentObject) {
		ClearCard();

		// Set OurPlayer Card Image.
		PlayerInfoExtends infoEx = new PlayerInfoExtends(playerInfo);
		GameObject obj 		= loader.CreateBigCard(parentObject, CardCamera);
		// Puts the new card and its children on the parent's layer, so they render with that
		// panel.
		NGUITools.SetLayer(obj, parentObject.layer);

		BigCardValues card 	= obj.GetComponent<BigCardValues>();

		card.SetAssets(loader);

		card.SetViewData(infoEx, null, BigCardDispType.Full, false);
		card.SetActiveGrossEffect(false);
		if(onAction != null) {
			onAction(card);
		}
	}

	/// <summary>
	/// マネージャーの表示
	/// </summary>
	/// <returns>表示の処理の終わりのコルーチン</returns>
	/// <param name="manager">Manager information.</param>

	public IEnumerator SetManagerParameter(ManagerCard manager) {

		// Unlike the player path, no request is sent. Buttons follow the manager's rarity, and
		// SetManagerCost computes costs later.
		managerInfo = manager;
		currentPanel = 1;
		// Set directly here, since managers have no wrapper coroutine like SetPlayerParameter.
		isCardBusy = true;
		panelSpRarity.SetActive(false);
		panelRarity.SetActive(true);
		CostSoul.text = GetText(TextId.SUPPORT_COST_SOUL);// "必要SOUL"
		CostYp.text = GetText(TextId.SKILL_NEED_YP);

		for(int i=0; i<RarityButtons.Count; i++) {
			UIToggle toggle = RarityButtons[i].GetComponent<UIToggle>();
			toggle.Set(false);
			bool bEnable = ((2+i) > manager.info.rarity);
			RarityButtons[i].isEnabled = bEnable;
		}
		DecideButton.isEnabled = false;

		BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, manager.info);
		yield return loader.LoadAsset();
		bool isSetting = false;
		SetManagerCard(loader, (BigManagerCardValues obj) => {
			isSetting = true;
		});
		while(isSetting == false) {
			yield return null;
		}

		isCardBusy = false;
	}

	/// <summary>
	/// Selects a manager target from code. Rarity 5 selects button index 3 (UR), so rarity must be
	/// 2 to 5 to stay within the four buttons.
	/// </summary>
	public void SelectManagerRarity(int rarity) {
		int n = rarity - 2;
		RarityButtons[n].isEnabled = true;
		UIToggle toggle = RarityButtons[n].GetComponent<UIToggle>();
		toggle.Set(true);
		selectRarity = rarity;
		SetManagerCost(selectRarity);
		ManagerInfoPanel.UpdateRarityInfo(selectRarity);
	}

	/// <summary>
	/// Same steps as SetPlayerCard, but always under CardParentObject and filled from managerInfo.
	/// </summary>
	void SetManagerCard(BigCardLoader loader, System.Action<BigManagerCardValues> onAction) {
		ClearCard();

		// Set OurPlayer Card Image.
		GameObject obj 		= loader.CreateBigCard(CardParentObject, CardCamera);
		NGUITools.SetLayer(obj, CardParentObject.layer);

		BigManagerCardValues card 	= obj.GetComponent<BigManagerCardValues>();

		card.SetAssets(loader);

		card.SetViewData(managerInfo, BigCardDispType.Full, false);
		if(onAction != null)
		{
			onAction(card);
		}
	}

	/// <summary>
	/// Loads a large player image by resource name and reads the texture. It unloads the loader's
	/// assets and then passes the texture to action.
	/// </summary>
	IEnumerator CoLoadBigCardTexture(string resourceName, System.Action<Texture2D> action) {
		AssetLoader loader = AssetLoader.Create();
		yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.PlayerImageLarge, resourceName);
		Texture2D bigCardTexture = loader.GetAsset<Texture2D>();
		loader.UnLoadAll();
		action.Call(bigCardTexture);
	}

	/// <summary>
	/// Stores the costs for the Decide check and writes each caption plus a comma-formatted amount.
	/// A label turns red (255, 80, 80) when its cost exceeds the user's holding, and Decide is
	/// enabled either way.
	/// </summary>
	void SetPlayerCost(RarityUpCostInfo costInfo) {
		costSoul = costInfo.baseball_soul;
		costYp = costInfo.yp;

		PointInfo info = ApplicationModel.Instance.pointInfo;

		StringBuilder builder = new StringBuilder();
		builder.Append(GetText(TextId.SUPPORT_COST_SOUL));
		builder.Append(StringConversion.CommaStyle(costSoul));
		CostSoul.text = builder.ToString();
		if(costSoul > info.baseballsoul) {
			CostSoul.color = new Color32(255, 80, 80, 255);
		} else {
			CostSoul.color = new Color32(255, 255, 255, 255);
		}

		StringBuilder builder2 = new StringBuilder();
		builder2.Append(GetText(TextId.SKILL_NEED_YP));
		builder2.Append(StringConversion.CommaStyle(costYp));
		builder2.Append(GetText(TextId.COMM_PARAMETER_YP));
		CostYp.text = builder2.ToString();
		// YP is compared with the ap field of the point info, the same field the Decide check
		// uses.
		if(costYp > info.ap) {
			CostYp.color = new Color32(255, 80, 80, 255);
		} else {
			CostYp.color = new Color32(255, 255, 255, 255);
		}
		DecideButton.isEnabled = true;
	}

	/// <summary>
	/// Same as SetPlayerCost but for the rebirth panel. The soul cost uses the SP soul caption and
	/// is compared against spbaseballsoul.
	/// </summary>
	void SetSpPlayerCost(RarityUpCostInfo costInfo) {
		costSoul = costInfo.baseball_soul;
		costYp = costInfo.yp;

		PointInfo info = ApplicationModel.Instance.pointInfo;

		StringBuilder builder = new StringBuilder();
		builder.Append(GetText(TextId.SUPPORT_NEED_SP_SOUL_COUNT));
		builder.Append(StringConversion.CommaStyle(costSoul));
		SpCostSoul.text = builder.ToString();
		if(costSoul > info.spbaseballsoul) {
			SpCostSoul.color = new Color32(255, 80, 80, 255);
		} else {
			SpCostSoul.color = new Color32(255, 255, 255, 255);
		}

		StringBuilder builder2 = new StringBuilder();
		builder2.Append(GetText(TextId.SKILL_NEED_YP));
		builder2.Append(StringConversion.CommaStyle(costYp));
		builder2.Append(GetText(TextId.COMM_PARAMETER_YP));
		SpCostYp.text = builder2.ToString();
		if(costYp > info.ap) {
			SpCostYp.color = new Color32(255, 80, 80, 255);
		} else {
			SpCostYp.color = new Color32(255, 255, 255, 255);
		}
		DecideButton.isEnabled = true;
	}



	/// <summary>
	/// Costs come from the scene worker, keyed by the manager's current rarity, the target rarity
	/// and the manager type. They are then shown on the normal panel labels, like the player costs.
	/// </summary>
	void SetManagerCost(int dstRare)
	{
		SupportSceneWorker worker = SceneWorkerObj.GetComponent<SupportSceneWorker>();
		
		SupportCenterInfo	supportInfo = worker.GetSupportCenterInfomation();

		RarityUpCostInfo costInfo = worker.GetManagerRarityUpCostInfo(managerInfo.info.rarity, dstRare, (Define.CommonDefine.ManagerType)managerInfo.spec.ManagerType );

		costSoul = costInfo.baseball_soul;
		costYp   = costInfo.yp;

		PointInfo info = ApplicationModel.Instance.pointInfo;
		
		StringBuilder builder = new StringBuilder();
		builder.Append(GetText(TextId.SUPPORT_COST_SOUL));
        builder.Append(StringConversion.CommaStyle(costSoul));
		CostSoul.text = builder.ToString();
		if(costSoul > info.baseballsoul) {
			CostSoul.color = new Color32(255, 80, 80, 255);
		} else {
			CostSoul.color = new Color32(255, 255, 255, 255);
		}
		
		StringBuilder builder2 = new StringBuilder();
		builder2.Append(GetText(TextId.SKILL_NEED_YP));
        builder2.Append(StringConversion.CommaStyle(costYp));
		builder2.Append(GetText(TextId.COMM_PARAMETER_YP));
		CostYp.text = builder2.ToString();
		if(costYp > info.ap) {
			CostYp.color = new Color32(255, 80, 80, 255);
		} else {
			CostYp.color = new Color32(255, 255, 255, 255);
		}
		DecideButton.isEnabled = true;
	}

	/// <summary>
	/// Sends the request. On success it copies the response's players and costs into new lists that
	/// replace any cached entry for playerId. On failure it shows the status error dialog and keeps
	/// the old cache. onAction runs in both cases, which releases the waiting coroutine.
	/// </summary>
	void RequestGetRarityUpPlayerSelect(long playerId, System.Action<Zentenix.ProtocolService.GetRarityUpPlayerSelect.Response> onAction) {
		Zentenix.ProtocolService.GetRarityUpPlayerSelect request = new Zentenix.ProtocolService.GetRarityUpPlayerSelect();
		request.request.playerId = playerId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += (s) => {
			Zentenix.ProtocolService.GetRarityUpPlayerSelect.Response response = s.responseObject as Zentenix.ProtocolService.GetRarityUpPlayerSelect.Response;
			if(response.status == (int) StatusCode.SUCCESS) {
				List<PlayerInfo> info = new List<PlayerInfo>();
				foreach(Zentenix.ProtocolService.Param.PlayerInfo player in response.players) {
					info.Add(player);
				}
				List<RarityUpCostInfo> cost = new List<RarityUpCostInfo>();
				foreach(Zentenix.ProtocolService.Param.RarityUpCostInfo info2 in response.costInfo) {
					cost.Add(info2);
				}
                rarityPlayerInfoDic[playerId] = info;
                rarityUpCostInfoDic[playerId] = cost;
			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode) response.status);
			}
			if(onAction != null) { onAction(response); }
		};
	}

	/// <summary>
	/// Same handling as the normal request, for the SP rebirth list. It stores into the same two
	/// dictionaries, so SP and normal entries share playerId keys.
	/// </summary>
	void RequestGetRarityUpSpPlayerSelect(long playerId, System.Action<Zentenix.ProtocolService.GetRebirthSPPlayerSelect.Response> onAction) {
		Zentenix.ProtocolService.GetRebirthSPPlayerSelect request = new Zentenix.ProtocolService.GetRebirthSPPlayerSelect();
		request.request.playerId = playerId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += (s) => {
			Zentenix.ProtocolService.GetRebirthSPPlayerSelect.Response response = s.responseObject as Zentenix.ProtocolService.GetRebirthSPPlayerSelect.Response;
			if(response.status == (int) StatusCode.SUCCESS) {
				List<PlayerInfo> info = new List<PlayerInfo>();
				foreach(Zentenix.ProtocolService.Param.PlayerInfo player in response.players) {
					info.Add(player);
				}
				List<RarityUpCostInfo> cost = new List<RarityUpCostInfo>();
				foreach(Zentenix.ProtocolService.Param.RarityUpCostInfo info2 in response.costInfo) {
					cost.Add(info2);
				}
                rarityPlayerInfoDic[playerId] = info;
                rarityUpCostInfoDic[playerId] = cost;
			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode) response.status);
			}
			if(onAction != null) { onAction(response); }
		};
	}
}
}
