/*
 * Drives an NGUI panel that shows one player's card, six stat values with colour-coded
 * differences, rank sprites, breaking-ball ranks and up to eight skill slots, and runs the
 * unlocking of extended slots. SetParameter stores the player, the equipped skills and an optional
 * rarity-changed player, then routes by SceneType to UpdateSkillSlotInfo or UpdateRarityDiffInfo.
 * Both finish in SetDisplaySkillSlot, which also fills the per-slot unlock costs. Unlocking takes
 * two steps: OnClickSkillOpenShortcut records the clicked slot in m_nSkillOpenSlotNum and opens a
 * scene-change dialog or the ticket dialog, then OnClickSkillOpenByTicket sends the open request
 * for that recorded slot.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Zentenix.Define.Player;

namespace Zentenix
{
	/// <summary>
	/// Calls made here without a receiver, such as GetText, SetWildCard and PostCue, resolve to
	/// members inherited through UIElement, and OnDestroy overrides the base version and chains to
	/// it.
	/// </summary>
	public class SkillPlayerInfoPanel : UIElement
	{
		/////////////////////////////////////////////////////////////////
		/// pulbic member /////////////////////////////////////////////
		/////////////////////////////////////////////////////////////////
		public enum UseSceneType
		{
			/// <summary>
			/// SetParameter sends SkillSetting and SkillConfirmation to UpdateSkillSlotInfo and
			/// sends both rarity values to UpdateRarityDiffInfo, so adding a value here needs a
			/// matching case there or nothing is drawn.
			/// </summary>
			SkillSetting,
			SkillConfirmation,
			RarityChange,
			RarityConfirmation,
		}
		/// <summary>
		/// Read only in SetParameter to choose which update path runs, so it must be set before
		/// SetParameter is called.
		/// </summary>
		public UseSceneType				SceneType;
		/// <summary>
		/// Shown when a player is assigned and hidden otherwise; SetActive and Start toggle this
		/// list and UnSelectObj in opposite directions.
		/// </summary>
		public	List<GameObject>		SelectedObj;
		/// <summary>
		/// The counterpart of SelectedObj: visible while playerInfo is null, including right after
		/// Start.
		/// </summary>
		public	List<GameObject>		UnSelectObj;

		/// <summary>
		/// Parent under which one MiniCard instance is created lazily by the update methods;
		/// OnDestroy looks the drawer up here again to destroy it.
		/// </summary>
		public GameObject MiniCardRoot;
		/// <summary>
		/// Prefab that must carry both a MiniCardDrawer and a BoxCollider, because the update
		/// methods fetch both components from the new child without null checks.
		/// </summary>
		public GameObject MiniCard;
		/// <summary>
		/// Its sprite is picked from StudyIconSpriteTable by the number of entries in
		/// studyInfoList, so the table needs an entry for every possible count above zero.
		/// </summary>
		public UISprite   StudyIcon;
		/// <summary>
		/// Shown only when the rate derived from spEffect is above 1.0; its text is built from a
		/// wildcard set just before GetText.
		/// </summary>
		public UILabel    SkillRate;

		/// <summary>
		/// Activated for non-batter players (type other than 1) and hidden for batters by
		/// SetPitcherObjectEnable.
		/// </summary>
		public	List<GameObject>		PitcherDispObj;
		public	List<GameObject>		BatterDispObj;
		
		/// <summary>
		/// SetDisplayParameter indexes PitcherParams and BatterParams 0 to 5, so each list needs at
		/// least six entries.
		/// </summary>
		public List<ParameterPanel>		PitcherParams;
		public List<ParameterPanel>		BatterParams;

		/// <summary>
		/// Indexed 0 to 3 by SetPitcherAbilityRank for the four pitcher aptitudes.
		/// </summary>
		public List<UISprite>			PitcherAbilityRanks;

		/// <summary>
		/// Fed a rebuilt deep copy of the player, so its breaking-ball ranks reflect simulated
		/// skill changes rather than the stored player.
		/// </summary>
		public UIAbilityPitcherHelper	BreakingBallRanks;
		/// <summary>
		/// Entries 0 to 5 hold per-position defense sense ranks and 6 to 8 hold batting-order
		/// aptitude ranks; both rank setters write an empty sprite name when their index is out of
		/// their own range.
		/// </summary>
		public List<UISprite>			BatterAbilityRanks;

		/// <summary>
		/// Receives the displayed ball speed computed from the rebuilt copy, so it includes the
		/// simulated speed change.
		/// </summary>
		public UILabel					PitchinSpeed;

		/// <summary>
		/// Slots 0 to 3 are the rarity-governed base slots and 4 onward are extended slots matched
		/// to extendSkillList; SetDisplaySkillSlot loops eight times, so the list needs at least
		/// eight entries.
		/// </summary>
		public List<SkillPanel>			EquipSkills;

		/// <summary>
		/// SetDisplayParameter colours a difference by its absolute value: up to WhilteThreshold
		/// white, up to YellowThreshold yellow, up to OrangeThreshold orange, and anything larger
		/// red. With the defaults, a diff of -75 has absolute value 75 and turns orange.
		/// </summary>
		[BigHeader("差分カラー閾値")]
		public int WhilteThreshold = 50;
		public int YellowThreshold = 70;
		public int OrangeThreshold = 90;
		public int RedThreshold	= 999;

		/// <summary>
		/// Null means no player is selected, which SetActive uses to show the unselected objects;
		/// _requestOpenSkill reads playerId from it, so it must be set before any unlock.
		/// </summary>
		public Zentenix.ProtocolService.Param.PlayerInfo playerInfo;
		/// <summary>
		/// Stored by SetParameter and passed on only in the rarity scenes.
		/// </summary>
		Zentenix.ProtocolService.Param.PlayerInfo rarityPlayerInfo = null;
		/// <summary>
		/// Kept from SetParameter because UpdateRarityDiffInfo uses it as the set skills for both
		/// the stat diff and the breaking-ball simulation.
		/// </summary>
		List<Zentenix.Define.Skill.SkillDataProperty> equipSkills = null;

		/// <summary>
		/// These two values are sent as the request type of the open-skill call and also decide,
		/// after success, whether the point balance or the ticket count is refreshed.
		/// </summary>
		private const int OPEN_SKILL_TYPE_SC		= 1;	// ｽｷﾙ解放ﾀｲﾌﾟ = sc
		private const int OPEN_SKILL_TYPE_TICKET	= 2;	// ｽｷﾙ解放ﾀｲﾌﾟ = ﾁｹｯﾄ
		/// <summary>
		/// Indexed by extended-slot position 0 to 3; only TICKET slots fill them in
		/// SetDisplaySkillSlot, so they must be drawn before the ticket dialog reads them.
		/// </summary>
		private int[] m_aSkillCostTicket = new int[4];
		private int[] m_aSkillCostSc = new int[4];
		/// <summary>
		/// Overwritten only by a successful GetItemInfo response; it stays 0 until the first
		/// response arrives.
		/// </summary>
		private int m_nTicketNum = 0;
		/// <summary>
		/// One-based slot number of the last clicked locked slot; extended slots map to 5 to 8, and
		/// every later unlock step reads this value rather than taking a parameter.
		/// </summary>
		private int m_nSkillOpenSlotNum = 7;
		/// <summary>
		/// Set by the ticket-dialog button pressed and read again inside the response callback, so
		/// a second click before the response would change what the callback updates.
		/// </summary>
		private int m_nOpenSkillType = OPEN_SKILL_TYPE_SC;

		/// <summary>
		/// Depth restored on every locked extended slot when it is drawn, undoing the lower depth a
		/// PLATINUM_SCOUT slot with a set skill receives.
		/// </summary>
		private const int LOCK_OBJECT_SPRITE_DEPTH_DEFAULT	= 7;
		private const int LOCK_OBJECT_SPRITE_DEPTH_OVER		= 15;

		/////////////////////////////////////////////////////////////////
		/// protected & private member /////////////////////////////////
		/////////////////////////////////////////////////////////////////
		static readonly int BREAKNING_BALL_PARALLEL_MAX = 2;
		static readonly int BREAKNING_BALL_MAX = 10;
		/// <summary>
		/// Diff arrays from GetPitcherSkillDiffParams are 29 long, so type 19 plus this cursor
		/// lands on index 28, the last valid index.
		/// </summary>
		static readonly int BREAKNING_BALL_CURSOR = 9; // breakingBallTypeList (1-19)を10to28のインデックスにする
		/// <summary>
		/// A breaking ball whose paramBase is at or below this value is treated as not learned, and
		/// vacated tail entries are reset to exactly this base.
		/// </summary>
		static readonly int BREAKNING_BALL_MIN_BASE = 100;

		/////////////////////////////////////////////////////////////////
		/// public method /////////////////////////////////////////////
		/////////////////////////////////////////////////////////////////
		private void Start()
		{
			// Starts in the unselected state; SetParameter later switches to the selected objects
			// through SetActive.
			SetUnSelectObjectEnable(true);
			SetSelectObjectEnable(false);
			Basic.AllowInput = true;

			// The ticket count is fetched only when this label exists, so a panel without the
			// ticket label sends no item request at start.
			GameObject ticketLabel = UnityExtention.FindChildPath(this.gameObject, "Ticket_SkillOpen/Label");
			if (ticketLabel != null)
			{
				_requestGetItemInfo((int)ProtocolService.GetItemInfo.item_type.TICKET);
			}
		}

		public override void OnDestroy()
		{
			// The drawer is a child created from the MiniCard prefab, so its GameObject is
			// destroyed here before the base class cleans up.
			MiniCardDrawer drawer = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
			if (drawer != null) GameObject.Destroy(drawer.gameObject);
			base.OnDestroy();
		}

		/// <summary>
		/// Beyond toggling this GameObject, this keeps the two object lists in step: when enabling,
		/// playerInfo decides which list is visible, and when disabling, both lists are hidden.
		/// </summary>
		public void SetActive( bool enable)
		{
			if (enable)
			{
				gameObject.SetActive(true);
				// With no player assigned, only the unselected placeholders are shown.
				if (playerInfo == null)
				{
					SetSelectObjectEnable(false);
					SetUnSelectObjectEnable(true);
				}
				else
				{
					SetSelectObjectEnable(true);
					SetUnSelectObjectEnable(false);
				}
			}
			else
			{
				gameObject.SetActive(false);
				SetUnSelectObjectEnable(false);
				SetSelectObjectEnable(false);
			}
		}
		void SetUnSelectObjectEnable( bool bEnable)
		{
			foreach(GameObject o in UnSelectObj)
			{
				o.SetActive(bEnable);
			}
		}

		void SetSelectObjectEnable( bool bEnable)
		{
			foreach( GameObject o in SelectedObj)
			{
				o.SetActive( bEnable);
			}
		}

		/// <summary>
		/// Only the button named Button_Cancel has an effect here, a cancel sound; any other button
		/// reaching this handler does nothing.
		/// </summary>
		public void OnClick( )
		{
			// キャンセルボタンの場合ＳＥ鳴らして終わり
			if( UIButton.current.name == "Button_Cancel")
			{
				SeHandler.Instance.Play((int)Zentenix.SeHandler.SE_ID.CANCEL);
			}
		}

		/// <summary>
		/// The clicked button's parent is compared against each slot's LockObj to find which slot
		/// was pressed, and the slot's unlock condition then chooses between a confirmation dialog
		/// leading to another scene and the ticket dialog.
		/// </summary>
		public void OnClickSkillOpenShortcut()
		{
			// Base slots 0 to 3 keep this default, as does a click that matches no slot.
			Define.SkillSlotType.Type type = Define.SkillSlotType.Type.RARITY_UNTIL_A;
			ScenePattern scenePattern = ScenePattern.Unknown;
			string str = string.Empty;
			GameObject obj = UIButton.current.gameObject.transform.parent.gameObject;
			for (int i = 0; i < EquipSkills.Count; i++)
			{
				// パネル解禁エフェクト再生のため控えておく
				if (obj == EquipSkills[i].LockObj)
				{
					// Extended slots begin at index 4, so the unlock condition comes from
					// extendSkillList entry i - 4.
					if (i >= 4)
					{
						if (playerInfo.extendSkillList != null)
						{
							type = (Define.SkillSlotType.Type)playerInfo.extendSkillList[i - 4].condition;
						}
					}
					// Stored one-based, for example i = 5 gives 6, which _slotOpenByTicket turns
					// into extended index 1; if no slot matched, the previous value is kept.
					m_nSkillOpenSlotNum = i + 1;
					break;
				}
			}
			switch (type)
			{
				case Define.SkillSlotType.Type.RARITY_UNTIL_A:
					scenePattern = ScenePattern.SupportCenter_New;
					str = GetText(TextId.SKILL_TRANSITION_CONFIRM_RARITY_UP);
					break;
				case Define.SkillSlotType.Type.LIMIT_BRAKE:
					scenePattern = ScenePattern.SupportCenter_New;
					str = GetText(TextId.SKILL_TRANSITION_CONFIRM_SP_RARITY_UP);
					break;
				case Define.SkillSlotType.Type.STUDY_ABROAD:
					scenePattern = ScenePattern.StudyAbroad_New;
					str = GetText(TextId.SKILL_TRANSITION_CONFIRM_ABROAD);
					break;
				// The ticket path opens its own dialog and leaves scenePattern at Unknown, so the
				// confirmation dialog below is skipped.
				case Define.SkillSlotType.Type.TICKET:
					_slotOpenByTicket();
					break;
				case Define.SkillSlotType.Type.PLATINUM_SCOUT:
					scenePattern = ScenePattern.Shop;
					// The text differs depending on whether the slot currently shows a skill name,
					// which SetDisplaySkillSlot fills for slots holding a skill.
					if (!string.IsNullOrEmpty(EquipSkills[m_nSkillOpenSlotNum - 1].SkillName.text))
					{
						str = GetText(TextId.SKILL_TRANSITION_CONFIRM_PLATINUM_SKILL_SET);
					}
					else
					{
						str = GetText(TextId.SKILL_TRANSITION_CONFIRM_PLATINUM);
					}
					break;
				default:
					break;
			}
			// Unknown here covers the ticket case and any unhandled condition; neither opens the
			// confirmation dialog.
			if(scenePattern != ScenePattern.Unknown)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(GetText(TextId.COMM_CONFIRM),
				str,
				GetText(TextId.COMM_OK),
				GetText(TextId.COMM_CANCEL),
				delegate(SystemDialogManager.Button button)
				{
					// Only the Left button starts a transition; the other button just closes the
					// dialog.
					if (button == SystemDialogManager.Button.Left)
					{
						if(scenePattern == ScenePattern.SupportCenter_New)
						{
							// The support-center scene receives the current player as its
							// argument, the study-abroad scene receives none, and the shop is
							// reached through the scene worker.
							SceneManager.ChangeScene(scenePattern, new object[]{playerInfo});
						}
						else if (scenePattern == ScenePattern.StudyAbroad_New)
						{
							SceneManager.ChangeScene(scenePattern, new object[0]);
						}
						else if (scenePattern == ScenePattern.Shop)
						{
							SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();
							worker.GotoAnotherScene(Define.CommonDefine.QuestLink.Shop_IANCHOU);
						}
					}
				},
				false);
			}
		}

		/// <summary>
		/// Opens the ticket-use dialog for the slot recorded in m_nSkillOpenSlotNum and picks which
		/// of three dialog variants to show from the current ticket count and point balance.
		/// </summary>
		private void _slotOpenByTicket()
		{
			// Maps one-based slot numbers 5 to 8 onto extended indices 0 to 3; for example, slot 7
			// gives 2.
			int nExSlotIndex = m_nSkillOpenSlotNum - 4 - 1;
			// Base slots and numbers past the four cost entries return here without touching any
			// UI.
			if (nExSlotIndex < 0 || 4 <= nExSlotIndex)
			{
				return;
			}
			// The labels are filled before a variant is chosen, so whichever dialog becomes
			// visible already shows current counts and costs.
			_updateTicketUseLabelText(nExSlotIndex);

			GameObject panelTicketUse = GameObject.Find("Panel_Set_Ticket_Use");
			if (panelTicketUse != null)
			{
				GameObject panelTicketUseChild = UnityExtention.FindChild(panelTicketUse, "Panel_Ticket_Use", true);
				if (panelTicketUseChild != null)
				{
					GameObject ticketDialog1 = panelTicketUseChild.transform.FindChild("Ticket_Dialog_1").gameObject;
					GameObject ticketDialog2 = panelTicketUseChild.transform.FindChild("Ticket_Dialog_2").gameObject;
					GameObject ticketDialog3 = panelTicketUseChild.transform.FindChild("Ticket_Dialog_3").gameObject;

					// Dialog 1 is shown when tickets cover the cost, dialog 2 when the point
					// balance covers the alternative cost, and dialog 3 otherwise. For example,
					// with 3 tickets against a cost of 5 and a balance of 10 against 5, dialog 2
					// appears.
					if (m_nTicketNum >= m_aSkillCostTicket[nExSlotIndex])
					{
						ticketDialog1.SetActive(true);
						ticketDialog2.SetActive(false);
						ticketDialog3.SetActive(false);
					}
					else if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm >= m_aSkillCostSc[nExSlotIndex])
					{
						ticketDialog1.SetActive(false);
						ticketDialog2.SetActive(true);
						ticketDialog3.SetActive(false);
					}
					else
					{
						ticketDialog1.SetActive(false);
						ticketDialog2.SetActive(false);
						ticketDialog3.SetActive(true);
					}

					// The sound plays only when the inner panel was found and a variant was
					// chosen.
					SeHandler.Instance.Play((int)SeHandler.SE_ID.PASSIVE_OPEN);
				}

				GameObject panelTicketControl = panelTicketUse.transform.FindChild("Control").gameObject;

				if (panelTicketControl != null)
				{
					GameObject buttonOpen = panelTicketControl.transform.FindChild("Button_Open").gameObject;
					if (buttonOpen != null)
					{
						// The tween on Button_Open plays forward to bring the prepared dialog on
						// screen.
						buttonOpen.GetComponent<UIPlayTween>().Play(true);
					}
				}
			}
		}

		/// <summary>
		/// Handles the buttons inside the ticket dialog: the two OK buttons choose how to pay and
		/// send the open request for the slot recorded earlier, Buy opens the shop, and any other
		/// button name returns without a request.
		/// </summary>
		public void OnClickSkillOpenByTicket()
		{
			// Ticket payment is assumed until the button name is checked.
			m_nOpenSkillType = OPEN_SKILL_TYPE_TICKET;
			if (UIButton.current.name == "Button_OK_Ticket")
			{
				m_nOpenSkillType = OPEN_SKILL_TYPE_TICKET;
			}
			else if (UIButton.current.name == "Button_OK_Sc")
			{
				m_nOpenSkillType = OPEN_SKILL_TYPE_SC;
			}
			else if (UIButton.current.name == "Button_Buy")
			{
				// どうぐ画面をアップして、スキル開放スロットを開く
				MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(
					delegate(bool result)
					{
						// A shop that closed without success leaves the dialog as it was.
						if (result == false)
						{
							return;
						}
						// After a purchase, the dialog is rebuilt only when the balance now covers
						// the slot's alternative cost, so _slotOpenByTicket picks the variant
						// again with the new balance.
						if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm < m_aSkillCostSc[m_nSkillOpenSlotNum - 4 - 1])
						{
							// 強化玉足りなかったので何もなし
							return;
						}
						_slotOpenByTicket();
					}
				);
				return;
			}
			else
			{
				return;
			}

			// The one-based slot number is sent as is; the server response decides whether
			// anything below runs.
			_requestOpenSkill(m_nOpenSkillType, m_nSkillOpenSlotNum, 
				delegate(ProtocolService.OpenSkill.Response response)
				{
					if (response.status == (int)Define.ErrorCode.StatusCode.NoError)
					{
						// Converts back to a zero-based index into EquipSkills; extendSkillList
						// then uses index nSlotIndex - 4.
						int nSlotIndex = m_nSkillOpenSlotNum - 1;
						EquipSkills[nSlotIndex].LockObj.SetActive(false);
						EquipSkills[nSlotIndex].EmptyObj.SetActive(true);
						EquipSkills[nSlotIndex].EmptyObj.GetComponentInParent<UIButtonCustom>().isEnabled = true;
						// Marking the slot open locally means a later SetDisplaySkillSlot draws it
						// as open without fetching the player again.
						playerInfo.extendSkillList[nSlotIndex - 4].openSlot = 1;

						// 解放エフェクト再生
						GameObject panelTicketUse = GameObject.Find("Panel_Set_Ticket_Use");
						if (panelTicketUse != null)
						{
							GameObject buttonEvent = panelTicketUse.transform.FindChild("Control").FindChild("Button_Event").gameObject;
							if (buttonEvent != null)
							{
								UIPlayTween uipt = buttonEvent.GetComponent<UIPlayTween>();
								if (uipt != null)
								{
									// The effect object is found by a scene path that ends in the
									// one-based slot number, for example Setting_6 for the sixth
									// slot.
									GameObject skillSetting = GameObject.Find("Panel_Skill/Skill_Setting/Setting_Area/Setting/Skill/Setting_" + m_nSkillOpenSlotNum.ToString());
									if (skillSetting != null)
									{
										GameObject effect = skillSetting.transform.FindChild("Effect").gameObject;
										if (effect != null)
										{
											effect.SetActive(true);
											uipt.tweenTarget = effect;
											uipt.Play(true);
											SeHandler.Instance.Play((int)SeHandler.SE_ID.SKILL_UNLOCK);
										}
									}
								}
							}
						}

						// ボタンタブ側の状態を変更して数字をアップデート
						if (m_nOpenSkillType == OPEN_SKILL_TYPE_SC)
						{
							MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm = response.pointInfo.vm;
							PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateTsukuroTama).With(response.pointInfo.vm));
						}
						else if (m_nOpenSkillType == OPEN_SKILL_TYPE_TICKET)
						{
							_requestGetItemInfo((int)ProtocolService.GetItemInfo.item_type.TICKET);
						}

						// ボタンタブと繋がったサムネイル
						SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();
						if (worker != null)
						{
							if (worker.settingPanel != null)
							{
								worker.settingPanel.SetSkillSlotOpen(playerInfo, nSlotIndex);
							}
						}
					}
				}
			);
		}

		/// <summary>
		/// ウィンドウ表示する
		/// </summary>
		/// <param name="player"></param>
		/// <param name="equipList"></param>
		/// <param name="rarityPlayer"></param>
		public void SetParameter(Zentenix.ProtocolService.Param.PlayerInfo player, List<Zentenix.Define.Skill.SkillDataProperty> equipList, Zentenix.ProtocolService.Param.PlayerInfo rarityPlayer = null)
		{
			// All three values are stored before any drawing, because the update methods read the
			// fields rather than their parameters.
			playerInfo = player;
			equipSkills = equipList;
			rarityPlayerInfo = rarityPlayer;

			// Enabling first makes the selected objects visible, since playerInfo is now set.
			SetActive(true);

			switch (SceneType)
			{
			case UseSceneType.SkillSetting:
			case UseSceneType.SkillConfirmation:
				// A slot of -1 and no add or delete lists draw the plain current state of the
				// equipped skills.
				UpdateSkillSlotInfo(-1, equipSkills, null, null);
				break;

			case UseSceneType.RarityChange:
			case UseSceneType.RarityConfirmation:
				UpdateRarityDiffInfo(rarityPlayerInfo);
				break;
			}
		}

		/// <summary>
		/// Draws the card, stats, ranks, breaking balls and skill slots for playerInfo. setSkills
		/// are the current skills, addSkills the ones being added and delSkills the ones being
		/// removed; slot and the shine rate are passed to the SkillDefines diff helpers.
		/// </summary>
		public void UpdateSkillSlotInfo(int slot, List<Zentenix.Define.Skill.SkillDataProperty> setSkills, List<Zentenix.Define.Skill.SkillDataProperty> addSkills, List<Zentenix.Define.Skill.SkillDataProperty> delSkills)
		{
			// An existing drawer is reused, so repeated updates do not stack card instances under
			// MiniCardRoot.
			MiniCardDrawer drawer = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
			if (drawer == null)
			{
				GameObject obj = NGUITools.AddChild(MiniCardRoot, MiniCard);
				drawer = obj.GetComponent<MiniCardDrawer>();
				// The card's collider is switched off so the copy placed in this panel receives no
				// clicks.
				obj.GetComponent<BoxCollider>().enabled = false;
			}
			drawer.SetPlayerInfo(playerInfo);

			var param = new PlayerListItemProperty(playerInfo);

			#region ステータス・ステータスランク
			if (param.Info.studyInfoList.Count > 0)
			{
				StudyIcon.spriteName = Define.Skill.SkillDefines.StudyIconSpriteTable[param.Info.studyInfoList.Count];
				StudyIcon.gameObject.SetActive(true);
			}
			else
			{
				StudyIcon.gameObject.SetActive(false);
			}
			// The rate comes from spEffect[1] only when spEffect exists and that entry is
			// positive; otherwise it is 1.0, which also hides SkillRate below.
			var _shiningRate = param.Info.spEffect != null && param.Info.spEffect[1] > 0 ?
				param.Info.spEffect[1] :
				1.0;
			if (_shiningRate > 1.0)
			{
				SkillRate.gameObject.SetActive(true);
				// The wildcard has to be set before GetText so the text can take in the rate.
				SetWildCard(TextWildCard.PLAYER_SKILL_EFFECT_RATE, _shiningRate.ToString());
				SkillRate.text = GetText(TextId.SKILL_EFFECT_RATE_WC);
			}
			else
			{
				SkillRate.gameObject.SetActive(false);
			}
			// 野手
			if (param.Info.type == 1)
			{
				SetFielderObjectEnable(true);
				SetPitcherObjectEnable(false);

				// The helper's arrays start as 16 zeros, so a null list leaves its part of every
				// sum at zero.
				var currentSkillValues = new SkillDiffValues();
				if (setSkills != null)
				{
					currentSkillValues.baseValues = Zentenix.Define.Skill.SkillDefines.GetBatterSkillDiffParams(slot, setSkills, null, _shiningRate);
				}
				if (addSkills != null)
				{
					currentSkillValues.newValues = Zentenix.Define.Skill.SkillDefines.GetBatterSkillDiffParams(slot, addSkills, null, _shiningRate);
				}
				if (delSkills != null)
				{
					currentSkillValues.delValues = Zentenix.Define.Skill.SkillDefines.GetBatterSkillDiffParams(slot, delSkills, null, _shiningRate);
				}
				
				// Display rows 0 to 5 read the same indices of the diff arrays as the batter stats
				// they show.
				SetDisplayParameter(true, 0,
					param.Param.Batter.NiceHit,
					currentSkillValues.baseValues[0],
					currentSkillValues.newValues[0],
					currentSkillValues.delValues[0]);

				SetDisplayParameter(true, 1,
					param.Param.Batter.LongHit,
					currentSkillValues.baseValues[1],
					currentSkillValues.newValues[1],
					currentSkillValues.delValues[1]);

				SetDisplayParameter(true, 2,
					param.Param.Batter.Running,
					currentSkillValues.baseValues[2],
					currentSkillValues.newValues[2],
					currentSkillValues.delValues[2]);

				SetDisplayParameter(true, 3,
					param.Param.Batter.Bunt,
					currentSkillValues.baseValues[3],
					currentSkillValues.newValues[3],
					currentSkillValues.delValues[3]);

				SetDisplayParameter(true, 4,
					param.Param.Batter.Defense,
					currentSkillValues.baseValues[4],
					currentSkillValues.newValues[4],
					currentSkillValues.delValues[4]);

				SetDisplayParameter(true, 5,
					param.Param.Batter.Spirit,
					currentSkillValues.baseValues[5],
					currentSkillValues.newValues[5],
					currentSkillValues.delValues[5]);

				// Defense sense uses diff index 4 for the general part and indices 10 to 15 for
				// each position's own part. The display order differs from the array order: the
				// shortstop row (3) reads 14 and the third-base row (4) reads 13.
				var mainPositionType = (Define.Player.MainPositionType)param.Info.mainPositionId;
				var reactionLevel = param.InfoEx.playerInfo;
				SetBatterDefenseSenseRank(0,
					reactionLevel.reactionLevel.catcher,
					currentSkillValues.Sum(4),
					currentSkillValues.Max(10),
					!currentSkillValues.IsBaseZero(10),
					mainPositionType == Define.Player.MainPositionType.CATCHER);
				SetBatterDefenseSenseRank(1,
					reactionLevel.reactionLevel.firstBase,
					currentSkillValues.Sum(4),
					currentSkillValues.Max(11),
					!currentSkillValues.IsBaseZero(11),
					mainPositionType == Define.Player.MainPositionType.FIRST);
				SetBatterDefenseSenseRank(2,
					reactionLevel.reactionLevel.secondBase,
					currentSkillValues.Sum(4),
					currentSkillValues.Max(12),
					!currentSkillValues.IsBaseZero(12),
					mainPositionType == Define.Player.MainPositionType.SECOND);
				SetBatterDefenseSenseRank(3,
					reactionLevel.reactionLevel.shortBase,
					currentSkillValues.Sum(4),
					currentSkillValues.Max(14),
					!currentSkillValues.IsBaseZero(14),
					mainPositionType == Define.Player.MainPositionType.SHORTSTOP);
				SetBatterDefenseSenseRank(4,
					reactionLevel.reactionLevel.thirdBase,
					currentSkillValues.Sum(4),
					currentSkillValues.Max(13),
					!currentSkillValues.IsBaseZero(13),
					mainPositionType == Define.Player.MainPositionType.THIRD);
				SetBatterDefenseSenseRank(5,
					reactionLevel.reactionLevel.outfield,
					currentSkillValues.Sum(4),
					currentSkillValues.Max(15),
					!currentSkillValues.IsBaseZero(15),
					mainPositionType == Define.Player.MainPositionType.OUTFIELD);
				// Batting-order rows 6 to 8 read diff indices 7 to 9.
				SetBatterAbilityRank(6,
					PlayerInfoExtends.PlayerParamSumOtherSkill(reactionLevel.battingOrderAptitude.top),
					currentSkillValues.baseValues[7],
					currentSkillValues.newValues[7],
					currentSkillValues.delValues[7]);
				SetBatterAbilityRank(7,
					PlayerInfoExtends.PlayerParamSumOtherSkill(reactionLevel.battingOrderAptitude.cleanup),
					currentSkillValues.baseValues[8],
					currentSkillValues.newValues[8],
					currentSkillValues.delValues[8]);
				SetBatterAbilityRank(8,
					PlayerInfoExtends.PlayerParamSumOtherSkill(reactionLevel.battingOrderAptitude.bottom),
					currentSkillValues.baseValues[9],
					currentSkillValues.newValues[9],
					currentSkillValues.delValues[9]);
			}
			else
			{
				SetFielderObjectEnable(false);
				SetPitcherObjectEnable(true);

				// Pitcher diff arrays are 29 long so that breaking-ball types 1 to 19 fit at
				// indices 10 to 28.
				int[] baseValues = new int[29];
				int[] newValues = new int[29];
				int[] delValues = new int[29];

				if (setSkills != null)
				{
					baseValues = Zentenix.Define.Skill.SkillDefines.GetPitcherSkillDiffParams(slot, setSkills, null, _shiningRate);
				}
				if (addSkills != null)
				{
					newValues = Zentenix.Define.Skill.SkillDefines.GetPitcherSkillDiffParams(slot, addSkills, null, _shiningRate);
				}
				if (delSkills != null)
				{
					delValues = Zentenix.Define.Skill.SkillDefines.GetPitcherSkillDiffParams(slot, delSkills, null, _shiningRate);
				}

				SetDisplayParameter(false, 0,
					param.Param.Pitcher.BallSpeed,
					baseValues[0],
					newValues[0],
					delValues[0]);

				SetDisplayParameter(false, 1,
					param.Param.Pitcher.BallPower,
					baseValues[1],
					newValues[1],
					delValues[1]);
				
				SetDisplayParameter(false, 2,
					param.Param.Pitcher.BallControl,
					baseValues[2],
					newValues[2],
					delValues[2]);
				
				SetDisplayParameter(false, 3,
					param.Param.Pitcher.BreakingBall,
					baseValues[3],
					newValues[3],
					delValues[3]);
				
				SetDisplayParameter(false, 4,
					param.Param.Pitcher.Physical,
					baseValues[4],
					newValues[4],
					delValues[4]);
				
				SetDisplayParameter(false, 5,
					param.Param.Pitcher.Spirit,
					baseValues[5],
					newValues[5],
					delValues[5]);

				var reactionLevel = param.InfoEx.playerInfo;
				// The four pitcher aptitude rows read diff indices 7 to 10.
				SetPitcherAbilityRank(0,
					PlayerInfoExtends.PlayerParamSumOtherSkill(reactionLevel.pitcherAptitude.forerunner),
					baseValues[7],
					newValues[7],
					delValues[7]);
				SetPitcherAbilityRank(1,
					PlayerInfoExtends.PlayerParamSumOtherSkill(reactionLevel.pitcherAptitude.relay),
					baseValues[8],
					newValues[8],
					delValues[8]);
				SetPitcherAbilityRank(2,
					PlayerInfoExtends.PlayerParamSumOtherSkill(reactionLevel.pitcherAptitude.setupper),
					baseValues[9],
					newValues[9],
					delValues[9]);
				SetPitcherAbilityRank(3,
					PlayerInfoExtends.PlayerParamSumOtherSkill(reactionLevel.pitcherAptitude.prevention),
					baseValues[10],
					newValues[10],
					delValues[10]);

				// A deep copy lets the breaking-ball values and type list be rewritten for display
				// without changing playerInfo itself.
				var displayedPlayerInfo = (Zentenix.ProtocolService.Param.PlayerInfo)DeepCopyUtils.DeepCopy(param.InfoEx.playerInfo);
				var breakingBalls = new List<Zentenix.ProtocolService.Param.PlayerParam>
				{
					displayedPlayerInfo.pitcher_param6,
					displayedPlayerInfo.pitcher_param7,
					displayedPlayerInfo.pitcher_param8,
					displayedPlayerInfo.pitcher_param9,
					displayedPlayerInfo.pitcher_param10,
					displayedPlayerInfo.pitcher_param11,
					displayedPlayerInfo.pitcher_param12,
					displayedPlayerInfo.pitcher_param13,
					displayedPlayerInfo.pitcher_param14,
					displayedPlayerInfo.pitcher_param15
				};
				// Every breaking ball receives the net index-3 change as its skill part; for
				// example base 20, new 10 and removed 5 give 25.
				foreach (var breakingBall in breakingBalls)
				{
					breakingBall.paramSkill = baseValues[3] + newValues[3] - delValues[3];
				}
				// The type list is passed by ref because SetBreakingBallLearning may replace it
				// and reorder it together with the ten ball parameters.
				SetBreakingBallLearning(param.Spec, ref displayedPlayerInfo.pitcher_breaking_ball_type_list,
										breakingBalls, slot, setSkills, addSkills, delSkills, _shiningRate);
				// The net speed change is written into pitcher_param1 so that GetPitchingSpeed on
				// the rebuilt copy reflects it.
				displayedPlayerInfo.pitcher_param1.paramSkill = baseValues[0] + newValues[0] - delValues[0];
				var listItemProperty = new PlayerListItemProperty(displayedPlayerInfo);
				BreakingBallRanks.SetData(listItemProperty.InfoEx, null);
				PitchinSpeed.text = PlayerDefines.GetDisplayedBallSpeed(listItemProperty.InfoEx.GetPitchingSpeed()).ToString();
			}

			// スキルスロット関係
			SetDisplaySkillSlot(param.Info, setSkills, addSkills, delSkills);
			#endregion
		}

		/// <summary>
		/// Compares the current player with rarityPlayer: each stat shows the current value plus
		/// the change the rarity would bring, while ranks and breaking balls are drawn from the
		/// rarity player combined with the equipped skills.
		/// </summary>
		public void UpdateRarityDiffInfo(Zentenix.ProtocolService.Param.PlayerInfo rarityPlayer)
		{
			MiniCardDrawer drawer = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
			if( drawer == null)
			{
				GameObject obj = NGUITools.AddChild(MiniCardRoot, MiniCard);
				drawer = obj.GetComponent<MiniCardDrawer>();
				obj.GetComponent<BoxCollider>().enabled = false;
			}
			// The card still shows the current player, not the rarity-changed one.
			drawer.SetPlayerInfo(playerInfo);

			PlayerListItemProperty param = new PlayerListItemProperty(playerInfo);
			PlayerListItemProperty rarityParam = new PlayerListItemProperty(rarityPlayer);

			#region ステータス・ステータスランク
			if (param.Info.studyInfoList.Count > 0)
			{
				StudyIcon.spriteName = Define.Skill.SkillDefines.StudyIconSpriteTable[param.Info.studyInfoList.Count];
				StudyIcon.gameObject.SetActive(true);
			}
			else
			{
				StudyIcon.gameObject.SetActive(false);
			}

			// 野手
			if (param.Info.type == 1)
			{
				SetFielderObjectEnable(true);
				SetPitcherObjectEnable(false);

				// Skill effects are computed for every slot (-1) at a fixed rate of 1.0; with no
				// equipped skills all entries stay zero.
				int[] skillValue = new int[16];
				if (equipSkills != null)
				{
					skillValue = Zentenix.Define.Skill.SkillDefines.GetBatterSkillDiffParams(-1, equipSkills, null, 1.0);
				}
				// Only entries 0 to 5 are filled, so the later entries read from playerBase and
				// rarityMods are zero.
				int[] playerBase = new int[16];
				playerBase[0] = param.Param.Batter.NiceHit;
				playerBase[1] = param.Param.Batter.LongHit;
				playerBase[2] = param.Param.Batter.Running;
				playerBase[3] = param.Param.Batter.Bunt;
				playerBase[4] = param.Param.Batter.Defense;
				playerBase[5] = param.Param.Batter.Spirit;

				int[] rarityMods = new int[16];
				rarityMods[0] = rarityParam.Param.Batter.NiceHit;
				rarityMods[1] = rarityParam.Param.Batter.LongHit;
				rarityMods[2] = rarityParam.Param.Batter.Running;
				rarityMods[3] = rarityParam.Param.Batter.Bunt;
				rarityMods[4] = rarityParam.Param.Batter.Defense;
				rarityMods[5] = rarityParam.Param.Batter.Spirit;

				for (int i = 0; i < 6; i++)
				{
					// For example, a current 60 against a rarity value of 75 gives a total of 75
					// and a diff of +15 in white.
					SetDisplayParameter(true, i, playerBase[i], 0, (rarityMods[i] - playerBase[i]), 0);
				}

				var mainPositionType = param.Info.mainPositionId;
				// Ranks here use PlayerParamSum on the rarity player and the eight-argument
				// overload, with zero add and remove parts.
				var reactionLevel = rarityParam.InfoEx.playerInfo;
				SetBatterDefenseSenseRank(0,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.reactionLevel.catcher),
					skillValue[4],
					0, 0,
					skillValue[10],
					0, 0,
					mainPositionType == (int)Define.Player.MainPositionType.CATCHER
				);
				SetBatterDefenseSenseRank(1,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.reactionLevel.firstBase),
					skillValue[4],
					0, 0,
					skillValue[11],
					0, 0,
					mainPositionType == (int)Define.Player.MainPositionType.FIRST
				);
				SetBatterDefenseSenseRank(2,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.reactionLevel.secondBase),
					skillValue[4],
					0, 0,
					skillValue[12],
					0, 0,
					mainPositionType == (int)Define.Player.MainPositionType.SECOND
				);
				SetBatterDefenseSenseRank(3,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.reactionLevel.shortBase),
					skillValue[4],
					0, 0,
					skillValue[14],
					0, 0,
					mainPositionType == (int)Define.Player.MainPositionType.SHORTSTOP
				);
				SetBatterDefenseSenseRank(4,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.reactionLevel.thirdBase),
					skillValue[4],
					0, 0,
					skillValue[13],
					0, 0,
					mainPositionType == (int)Define.Player.MainPositionType.THIRD
				);
				SetBatterDefenseSenseRank(5,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.reactionLevel.outfield),
					skillValue[4],
					0, 0,
					skillValue[15],
					0, 0,
					mainPositionType == (int)Define.Player.MainPositionType.OUTFIELD
				);
				SetBatterAbilityRank(6,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.battingOrderAptitude.top),
					playerBase[7],
					rarityMods[7], 0
				);
				SetBatterAbilityRank(7,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.battingOrderAptitude.cleanup),
					playerBase[8],
					rarityMods[8], 0
				);
				SetBatterAbilityRank(8,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.battingOrderAptitude.bottom),
					playerBase[9],
					rarityMods[9], 0
				);
			}
			else
			{
				SetFielderObjectEnable(false);
				SetPitcherObjectEnable(true);

				int[] playerBase = new int[11];
				playerBase[0] = param.Param.Pitcher.BallSpeed;
				playerBase[1] = param.Param.Pitcher.BallPower;
				playerBase[2] = param.Param.Pitcher.BallControl;
				playerBase[3] = param.Param.Pitcher.BreakingBall;
				playerBase[4] = param.Param.Pitcher.Physical;
				playerBase[5] = param.Param.Pitcher.Spirit;

				int[] rarityMods = new int[11];
				rarityMods[0] = rarityParam.Param.Pitcher.BallSpeed;
				rarityMods[1] = rarityParam.Param.Pitcher.BallPower;
				rarityMods[2] = rarityParam.Param.Pitcher.BallControl;
				rarityMods[3] = rarityParam.Param.Pitcher.BreakingBall;
				rarityMods[4] = rarityParam.Param.Pitcher.Physical;
				rarityMods[5] = rarityParam.Param.Pitcher.Spirit;

				for (int index = 0; index < 6; index++)
				{
					SetDisplayParameter(false, index, playerBase[index], 0, (rarityMods[index] - playerBase[index]), 0);
				}

				// The breaking-ball simulation works on a copy of the rarity player, with the
				// equipped skills as the set list and no add or delete lists.
				var displayedPlayerInfo = (Zentenix.ProtocolService.Param.PlayerInfo)DeepCopyUtils.DeepCopy(rarityParam.InfoEx.playerInfo);
				var breakingBalls = new List<Zentenix.ProtocolService.Param.PlayerParam>
				{
					displayedPlayerInfo.pitcher_param6,
					displayedPlayerInfo.pitcher_param7,
					displayedPlayerInfo.pitcher_param8,
					displayedPlayerInfo.pitcher_param9,
					displayedPlayerInfo.pitcher_param10,
					displayedPlayerInfo.pitcher_param11,
					displayedPlayerInfo.pitcher_param12,
					displayedPlayerInfo.pitcher_param13,
					displayedPlayerInfo.pitcher_param14,
					displayedPlayerInfo.pitcher_param15
				};
				SetBreakingBallLearning(param.Spec, ref displayedPlayerInfo.pitcher_breaking_ball_type_list,
										breakingBalls, -1, equipSkills, null, null, 1.0);
				var listItemProperty = new PlayerListItemProperty(displayedPlayerInfo);
				BreakingBallRanks.SetData(listItemProperty.InfoEx, null);

				// Aptitude ranks are read from the rebuilt copy, so any changes made by
				// SetBreakingBallLearning are already in place.
				var reactionLevel = listItemProperty.InfoEx.playerInfo;
				SetPitcherAbilityRank(0,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.pitcherAptitude.forerunner),
					playerBase[7],
					rarityMods[7], 0
				);
				SetPitcherAbilityRank(1,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.pitcherAptitude.relay),
					playerBase[8],
					rarityMods[8], 0
				);
				SetPitcherAbilityRank(2,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.pitcherAptitude.setupper),
					playerBase[9],
					rarityMods[9], 0
				);
				SetPitcherAbilityRank(3,
					PlayerInfoExtends.PlayerParamSum(reactionLevel.pitcherAptitude.prevention),
					playerBase[10],
					rarityMods[10], 0
				);

				PitchinSpeed.text = PlayerDefines.GetDisplayedBallSpeed(listItemProperty.InfoEx.GetPitchingSpeed()).ToString();
			}

			// スキルスロット関係
			SetDisplaySkillSlot(rarityParam.Info, equipSkills, null, null);
			#endregion
		}

		/////////////////////////////////////////////////////////////////
		/// protected & private method /////////////////////////////////
		/////////////////////////////////////////////////////////////////
		private int GetPlayerParamValue(Zentenix.ProtocolService.Param.PlayerParam param)
		{
			// Returns only the base component of the parameter and ignores its skill and other
			// parts.
			return param.paramBase;
		}

		private int GetPitcherBallControllValue(int param, int val)
		{
			// Adds val only when param is at least 100; for example (120, 5) gives 125 and (90, 5)
			// gives 90.
			return 100 <= param ? param + val : param;
		}

		/// <summary>
		/// Holds the set, added and removed skill diffs for one batter, each 16 entries long, and
		/// combines them per index.
		/// </summary>
		private class SkillDiffValues
		{
			public int[] baseValues;
			public int[] newValues;
			public int[] delValues;

			public SkillDiffValues()
			{
				baseValues = new int[16];
				newValues = new int[16];
				delValues = new int[16];
			}

			public int Sum(int index)
			{
				// Net change at one index; for example base 12, removed 4 and added 6 give 14.
				return baseValues[index] - delValues[index] + newValues[index];
			}

			public int Max(int index)
			{
				// Takes the larger of the remaining base effect and the added effect instead of
				// summing them, so the effects do not stack; for example base 30, removed 30 and
				// added 20 give 20.
				return Mathf.Max(baseValues[index] - delValues[index], newValues[index]);
			}

			public bool IsBaseZero(int index)
			{
				// Tells whether the currently set skills give anything at this index; the position
				// ranks add the real event value only when this is false.
				return baseValues[index] == 0;
			}
		}

		private void SetFielderObjectEnable(bool bEnable)
		{
			foreach(GameObject o in BatterDispObj)
			{
				o.SetActive(bEnable);
			}
		}

		private void SetPitcherObjectEnable(bool bEnable)
		{
			foreach(GameObject o in PitcherDispObj)
			{
				o.SetActive(bEnable);
			}
		}

		/// <summary>
		/// Writes one stat row: the rank icon and number come from param + newValue - delValue,
		/// while the signed difference comes from baseValue + newValue - delValue, so baseValue
		/// affects only the diff text and colour.
		/// </summary>
		private void SetDisplayParameter(bool bBatter, int idx, int param, int baseValue, int newValue, int delValue)
		{
			var parameters = (bBatter) ? BatterParams : PitcherParams;
			parameters[idx].RankIcon.spriteName = PlayerDefines.rankSpriteSelector.Rank(CardDefines.GetBasicParamerterRank(param + newValue - delValue));
			int total = param + newValue - delValue;
			parameters[idx].ParamValue.text = total.ToString();
			// For example param 80, base 12, new 0 and removed 0 give a total of 80 with +12 shown
			// in white.
			int diff = baseValue + newValue - delValue;

			int absDiff = diff < 0 ? -diff : diff;
			Color32 c;
			if (absDiff <= WhilteThreshold)
			{
				c = new Color32(255, 255, 255, 255);
			}
			else if (absDiff <= YellowThreshold)
			{
				c = new Color32(255, 241, 22, 255);
			}
			else if (absDiff <= OrangeThreshold)
			{
				c = new Color32(255, 189, 75, 255);
			}
			else
			{
				c = new Color32(255, 80, 80, 255);
			}
			parameters[idx].DiffValue.color = c;
			if (diff > 0)
			{
				// Positive diffs get the addition prefix text, negative ones show the number's own
				// minus sign, and zero clears the text.
				parameters[idx].DiffValue.text = GetText(TextId.COMM_ADDITION) + diff.ToString();
			}
			else if (diff < 0)
			{
				parameters[idx].DiffValue.text = diff.ToString();
			}
			else
			{
				parameters[idx].DiffValue.text = string.Empty;
			}
		}

		/// <summary>
		/// Overload used by the rarity scenes. It takes the larger of the base value and the net or
		/// added position skill, adds the general defense change when the base is at least 200, and
		/// shows a rank only above 100 at the main position or at 400 and over elsewhere.
		/// </summary>
		private void SetBatterDefenseSenseRank(
			int idx,
			int paramBase,
			int equipSkill, int addSkill, int delSkill,
			int equipDefenseSenseSkill, int addDefenseSenseSkill, int delDefenseSenseSkill,
			bool mainPosition = false)
		{
			string spriteName = string.Empty;

			// Indices 6 and above always get an empty sprite here.
			if (idx < 6)
			{
				// For example, paramBase 250 with position skills 0 and a general change of 30
				// gives 280, which shows a rank at the main position but an empty sprite
				// elsewhere.
				int value = Math.Max(paramBase, Math.Max(equipDefenseSenseSkill - delDefenseSenseSkill, addDefenseSenseSkill));

				if (paramBase >= 200)
				{
					value += equipSkill - delSkill + addSkill;
				}

				if ((value > 100 && mainPosition) ||
					value >= 400
				)
				{
					spriteName = PlayerDefines.rankSpriteSelector.Rank(CardDefines.GetDefenceSenseId(value));
				}
			}
			BatterAbilityRanks[idx].spriteName = spriteName;
		}

		/// <summary>
		/// Overload used by the skill scenes. The player's own sum comes from
		/// PlayerParamSumOtherSkill, and diffSenseSkillValue is the Max value from SkillDiffValues
		/// for that position.
		/// </summary>
		private void SetBatterDefenseSenseRank(int idx, Zentenix.ProtocolService.Param.PlayerParam param, int diffSkillValue, int diffSenseSkillValue, bool hasSenseSkill, bool mainPosition)
		{
			string spriteName = string.Empty;
			int paramSum = PlayerInfoExtends.PlayerParamSumOtherSkill(param);
			if (idx < 6)
			{
				int value = Math.Max(paramSum, diffSenseSkillValue);

				// When the set skills give a position bonus but the resulting Max is 0, the
				// parameter's real event value is added back to the value.
				if (hasSenseSkill && diffSenseSkillValue == 0)
				{
					value += param.paramRealEventValue;
				}
				// The general defense change counts only once the own sum reaches 200; below that
				// it is ignored.
				if (paramSum >= 200)
				{
					value += diffSkillValue;
				}
				if ((value > 100 && mainPosition) ||
					value >= 400
				)
				{
					spriteName = PlayerDefines.rankSpriteSelector.Rank(CardDefines.GetDefenceSenseId(value));
				}
			}
			BatterAbilityRanks[idx].spriteName = spriteName;
		}

		/// <summary>
		/// Only indices 6 and above receive a batting-sense rank sprite; lower indices are cleared.
		/// </summary>
		private void SetBatterAbilityRank(int idx, int paramBase, int equipSkill, int addSkill, int delSkill, bool mainPosition = false)
		{
			string spriteName = string.Empty;

			// 順番は野手適性の後に
			if (idx >= 6)
			{
				spriteName = PlayerDefines.rankSpriteSelector.Rank(CardDefines.GetBattingSenseId(paramBase + equipSkill + addSkill - delSkill));
			}
			BatterAbilityRanks[idx].spriteName = spriteName;
		}

		private void SetPitcherAbilityRank(int idx, int paramBase, int equipSkill, int addSkill, int delSkill)
		{
			// The sprite reflects the aptitude sum plus the set and added changes minus the
			// removed one.
			PitcherAbilityRanks[idx].spriteName = PlayerDefines.rankSpriteSelector.Rank(CardDefines.GetPitchingSenseId(paramBase + equipSkill + addSkill - delSkill));
		}

		/// <summary>
		/// Simulates which pitches the player would have after the skill changes, rewriting
		/// breakingBallTypeList and the ten parameters in breakingBalls in place. Removed skills
		/// first drop the pitches they alone granted, then each set skill may add pitches into
		/// empty entries, and values are raised to match the skill diffs.
		/// </summary>
		private void SetBreakingBallLearning(
			PlayerSpec spec,
			ref List<int> breakingBallTypeList,
			List<Zentenix.ProtocolService.Param.PlayerParam> breakingBalls,
			int slot,
			List<Zentenix.Define.Skill.SkillDataProperty> setSkills,
			List<Zentenix.Define.Skill.SkillDataProperty> addSkills,
			List<Zentenix.Define.Skill.SkillDataProperty> delSkills,
			double effectValue
		)
		{
			// With a spec, the list is rebuilt from the spec's ten pitch varieties and replaces
			// the caller's list through ref.
			if (spec != null)
			{
				breakingBallTypeList = new List<int>
				{
					(int)spec.PitchesVariety1,
					(int)spec.PitchesVariety2,
					(int)spec.PitchesVariety3,
					(int)spec.PitchesVariety4,
					(int)spec.PitchesVariety5,
					(int)spec.PitchesVariety6,
					(int)spec.PitchesVariety7,
					(int)spec.PitchesVariety8,
					(int)spec.PitchesVariety9,
					(int)spec.PitchesVariety10
				};
			}

			foreach (var breakingBall in breakingBalls)
			{
				// 変化球がスキルパラ増減で解放前になることがあるので、
				// その場合備考欄での表示のためにスキルパラの初期化を行う
				if (breakingBall.paramBase <= BREAKNING_BALL_MIN_BASE)
				{
					breakingBall.paramSkill = 0;
					breakingBall.paramStudyAbroad = 0;
					breakingBall.paramEventValue = 0;
					breakingBall.paramGameEventPower = 0;
					breakingBall.paramOther = 0;
				}
			}

			// 減少系の差し替えは削除する
			for (int idx = 0; idx < (delSkills != null ? delSkills.Count : 0); idx++)
			{
				// Stays all zeros unless the removed skill at this index exists.
				var diffValue = new int[29];
				if (delSkills != null && delSkills.Count > idx)
				{
					diffValue = Zentenix.Define.Skill.SkillDefines.GetPitcherSkillDiffParams(slot, new List<Zentenix.Define.Skill.SkillDataProperty>() {
						delSkills[idx]
					}, null, effectValue);
				}

				// A type is cleared only when the removed skill gives it a positive value and its
				// ball is unlearned (base at or below 100); learned pitches survive removal.
				for (int typeIdx = 0; typeIdx < breakingBallTypeList.Count; typeIdx++)
				{
					if (diffValue[BREAKNING_BALL_CURSOR + breakingBallTypeList[typeIdx]] > 0 && breakingBalls[typeIdx].paramBase <= BREAKNING_BALL_MIN_BASE)
					{
						breakingBallTypeList[typeIdx] = 0;
					}
				}

				// Counts the cleared entries so that the same number of tail parameters can be
				// reset after the shift.
				int zeroFillNum = 0;
				for (int ballsIndex = 0; ballsIndex < breakingBalls.Count; ballsIndex++)
				{
					if (breakingBallTypeList[ballsIndex] == 0)
					{						
						for (int moveIndex = ballsIndex; moveIndex < breakingBalls.Count - 1; moveIndex++)
						{							
							// Copies every parameter part from the next ball, sliding the later
							// pitches down by one place.
							breakingBalls[moveIndex].paramBase = breakingBalls[moveIndex + 1].paramBase;
							breakingBalls[moveIndex].paramSkill = breakingBalls[moveIndex + 1].paramSkill;
							breakingBalls[moveIndex].paramStudyAbroad = breakingBalls[moveIndex + 1].paramStudyAbroad;
							breakingBalls[moveIndex].paramEventValue = breakingBalls[moveIndex + 1].paramEventValue;
							breakingBalls[moveIndex].paramGameEventPower = breakingBalls[moveIndex + 1].paramGameEventPower;
							breakingBalls[moveIndex].paramOther = breakingBalls[moveIndex + 1].paramOther;
						}
						zeroFillNum++;
					}
				}
				// 0で初期化する
				for (int invalidNum = 1; invalidNum <= zeroFillNum; invalidNum++)
				{
					// The vacated tail entries become unlearned balls with base 100 and zero extra
					// parts.
					breakingBalls[breakingBalls.Count - invalidNum].paramBase = BREAKNING_BALL_MIN_BASE;
					breakingBalls[breakingBalls.Count - invalidNum].paramSkill = 0;
					breakingBalls[breakingBalls.Count - invalidNum].paramStudyAbroad = 0;
					breakingBalls[breakingBalls.Count - invalidNum].paramEventValue = 0;
					breakingBalls[breakingBalls.Count - invalidNum].paramGameEventPower = 0;
					breakingBalls[breakingBalls.Count - invalidNum].paramOther = 0;
				}
				// 削除すると後のインデックスがずれるので0で埋めておく
				zeroFillNum = breakingBallTypeList.RemoveAll((int fillIdx) => 
				{
					return fillIdx < 2;
				});

				for (int fillCount = 0; fillCount < zeroFillNum; fillCount++)
				{
					breakingBallTypeList.Add(0);
				}
			}

			// For each set skill, the effective diff is built from that skill and the add and
			// remove entries at the same index, and empty type entries are then filled from it.
			for (int idx = 0; idx < (setSkills != null ? setSkills.Count : 0); idx++)
			{
				var baseValues = new int[29];
				var newValues = new int[29];
				var delValues = new int[29];

				var diffValue = new int[29];

				if (setSkills != null && setSkills.Count > idx)
				{
					baseValues = Zentenix.Define.Skill.SkillDefines.GetPitcherSkillDiffParams(slot, new List<Zentenix.Define.Skill.SkillDataProperty>() {
						setSkills[idx]
					}, null, effectValue);
				}
				if (addSkills != null && addSkills.Count > idx)
				{
					newValues = Zentenix.Define.Skill.SkillDefines.GetPitcherSkillDiffParams(slot, new List<Zentenix.Define.Skill.SkillDataProperty>() {
						addSkills[idx]
					}, null, effectValue);
				}
				if (delSkills != null && delSkills.Count > idx)
				{
					delValues = Zentenix.Define.Skill.SkillDefines.GetPitcherSkillDiffParams(slot, new List<Zentenix.Define.Skill.SkillDataProperty>() {
						delSkills[idx]
					}, null, effectValue);
				}

				for (int diffIndex = 0; diffIndex < diffValue.Count(); diffIndex++)
				{
					// スキル減少分は増加分と相殺
					diffValue[diffIndex] = Mathf.Max(baseValues[diffIndex] - delValues[diffIndex],
													 newValues[diffIndex]);
				}

				// Counts the current pitches per family: slider {4,15,16}, fork {7,8,17}, down
				// {2,9,10,11,12,13}, k {5,6} and circle {3,14,18,19}. A family can take a new
				// pitch only while its count is below BREAKNING_BALL_PARALLEL_MAX (2).
				int slider = breakingBallTypeList.Count(b =>
					b == 15 ||
					b == 16 ||
					b == 4
				);
				int fork = breakingBallTypeList.Count(b =>
					b == 7 ||
					b == 8 ||
					b == 17
				);
				int down = breakingBallTypeList.Count(b =>
					b == 9 ||
					b == 2 ||
					b == 10 ||
					b == 11 ||
					b == 12 ||
					b == 13
				);
				int k = breakingBallTypeList.Count(b =>
					b == 5 ||
					b == 6
				);

				int circle = breakingBallTypeList.Count(b =>
					b == 3 ||
					b == 19 ||
					b == 14 ||
					b == 18
				);

				// Each empty (0) entry takes the first pitch, in family order and then in the
				// order listed within each family, that is not already in the list and has a
				// positive diff. For example, with two sliders present and a positive fork diff
				// for 7, a 0 entry becomes 7.
				for (int i = 0; i < breakingBallTypeList.Count; i++)
				{
					if (breakingBallTypeList[i] == 0)
					{
						if (slider < BREAKNING_BALL_PARALLEL_MAX)
						{
							if (!breakingBallTypeList.Any(
								b => b == 4) &&
									diffValue[BREAKNING_BALL_CURSOR + 4] > 0
							)
							{
								breakingBallTypeList[i] = 4;
								slider++;
								continue;
							}
							if (!breakingBallTypeList.Any(
								b => b == 15) &&
									diffValue[BREAKNING_BALL_CURSOR + 15] > 0
							)
							{
								breakingBallTypeList[i] = 15;
								slider++;
								continue;
							}
							if (!breakingBallTypeList.Any(
								b => b == 16) &&
									diffValue[BREAKNING_BALL_CURSOR + 16] > 0
							)
							{
								breakingBallTypeList[i] = 16;
								slider++;
								continue;
							}
						}
						if (fork < BREAKNING_BALL_PARALLEL_MAX)
						{
							if (!breakingBallTypeList.Any(
								b => b == 7) &&
									diffValue[BREAKNING_BALL_CURSOR + 7] > 0
							)
							{
								breakingBallTypeList[i] = 7;
								fork++;
								continue;
							}
							if (!breakingBallTypeList.Any(
								b => b == 8) &&
									diffValue[BREAKNING_BALL_CURSOR + 8] > 0
							)
							{
								breakingBallTypeList[i] = 8;
								fork++;
								continue;
							}
							if (!breakingBallTypeList.Any(
								b => b == 17) &&
									diffValue[BREAKNING_BALL_CURSOR + 17] > 0
							)
							{
								breakingBallTypeList[i] = 17;
								fork++;
								continue;
							}
						}
						if (down < BREAKNING_BALL_PARALLEL_MAX)
						{
							if (!breakingBallTypeList.Any(
								b => b == 9) &&
									diffValue[BREAKNING_BALL_CURSOR + 9] > 0
							)
							{
								breakingBallTypeList[i] = 9;
								down++;
								continue;
							}
							if (!breakingBallTypeList.Any(
								b => b == 2) &&
									diffValue[BREAKNING_BALL_CURSOR + 2] > 0
							)
							{
								breakingBallTypeList[i] = 2;
								down++;
								continue;
							}
							if (!breakingBallTypeList.Any(
								b => b == 10) &&
									diffValue[BREAKNING_BALL_CURSOR + 10] > 0
							)
							{
								breakingBallTypeList[i] = 10;
								down++;
								continue;
							}
							if (!breakingBallTypeList.Any(
								b => b == 11) &&
									diffValue[BREAKNING_BALL_CURSOR + 11] > 0
							)
							{
								breakingBallTypeList[i] = 11;
								down++;
								continue;
							}
							if (!breakingBallTypeList.Any(
								b => b == 12) &&
									diffValue[BREAKNING_BALL_CURSOR + 12] > 0
							)
							{
								breakingBallTypeList[i] = 12;
								down++;
								continue;
							}
							if (!breakingBallTypeList.Any(
								b => b == 13) &&
									diffValue[BREAKNING_BALL_CURSOR + 13] > 0
							)
							{
								breakingBallTypeList[i] = 13;
								down++;
								continue;
							}
						}
						if (k < BREAKNING_BALL_PARALLEL_MAX)
						{
							if (!breakingBallTypeList.Any(
								b => b == 5) &&
									diffValue[BREAKNING_BALL_CURSOR + 5] > 0
							)
							{
								breakingBallTypeList[i] = 5;
								k++;
								continue;
							}
							if (!breakingBallTypeList.Any(
								b => b == 6) &&
									diffValue[BREAKNING_BALL_CURSOR + 6] > 0
							)
							{
								breakingBallTypeList[i] = 6;
								k++;
								continue;
							}
						}
						if (circle < BREAKNING_BALL_PARALLEL_MAX)
						{
							if (!breakingBallTypeList.Any(
								b => b == 3) &&
									diffValue[BREAKNING_BALL_CURSOR + 3] > 0
							)
							{
								breakingBallTypeList[i] = 3;
								circle++;
							}
							else if (!breakingBallTypeList.Any(
								b => b == 14) && 
									diffValue[BREAKNING_BALL_CURSOR + 14] > 0
							)
							{
								breakingBallTypeList[i] = 14;
								circle++;
							}
							else if (!breakingBallTypeList.Any(
								b => b == 18) &&
									diffValue[BREAKNING_BALL_CURSOR + 18] > 0
							)
							{
								breakingBallTypeList[i] = 18;
								circle++;
							}
							else if (!breakingBallTypeList.Any(
								b => b == 19) &&
									diffValue[BREAKNING_BALL_CURSOR + 19] > 0
							)
							{
								breakingBallTypeList[i] = 19;
								circle++;
							}
						}
					}
				}
				// パラメータ増減に対する決め打ち
				for (int i = 0; i < breakingBallTypeList.Count; i++)
				{
					// For learned types (2 and above) whose total falls below the diff, paramSkill
					// is set to diff minus PlayerParamSumOtherSkill; for example a diff of 130
					// against an other-skill sum of 100 gives 30.
					if (breakingBallTypeList[i] >= 2 && PlayerInfoExtends.PlayerParamSum(breakingBalls[i]) < diffValue[BREAKNING_BALL_CURSOR + breakingBallTypeList[i]])
					{
						breakingBalls[i].paramSkill = diffValue[BREAKNING_BALL_CURSOR + breakingBallTypeList[i]] - PlayerInfoExtends.PlayerParamSumOtherSkill(breakingBalls[i]);
					}
				}
			}
		}

		/// <summary>
		/// Draws the eight skill slots: base slots are opened by the rarity's OpenNum, extended
		/// slots follow each extendSkillList entry's condition and openSlot flag, and the last pass
		/// fills icons and names from the set, added and removed lists.
		/// </summary>
		private void SetDisplaySkillSlot(Zentenix.ProtocolService.Param.PlayerInfo info, List<Zentenix.Define.Skill.SkillDataProperty> setSkills, List<Zentenix.Define.Skill.SkillDataProperty> addSkills, List<Zentenix.Define.Skill.SkillDataProperty> delSkills)
		{
			// The rarity of the given info, not of playerInfo, decides how many base slots are
			// open; the rarity scenes pass the rarity player here.
			SkillRaritySlotNumSpec raritySlotSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillRaritySlotNumSpec(info.rare);

				// レアリティで開放スキルのサーバーパラメータ
			int openNumParam = raritySlotSpec.OpenNum;

			// レアリティの基準で表示する
			for (int i = 0; i < 4; i++)
			{
				// For example, OpenNum 2 opens slots 0 and 1 and locks slots 2 and 3.
				if (i < openNumParam)
				{
					if( EquipSkills[i].LockObj != null)
					{
						EquipSkills[i].LockObj.SetActive(false);
					}
					EquipSkills[i].EmptyObj.SetActive(true);
				}
				else
				{
					if( EquipSkills[i].LockObj != null)
					{
						EquipSkills[i].LockObj.SetActive(true);
					}
					EquipSkills[i].EmptyObj.SetActive(false);
				}
			}

			// 拡張スロット部	
			int type = SkillSlotUtility.GetSkillSlotType( info );

			// One dictionary is shared across all slots; each case overwrites only the keys its
			// text needs.
			var diaplayWildCards = new Dictionary<TextWildCard, string>();

			if (info.extendSkillList != null)
			{
				for (int i = 0; i < info.extendSkillList.Count; i++)
				{
					// Extended entry i maps to EquipSkills index 4 + i.
					int slotIdx = 4 + i;
					// A slot without a LockObj is left as it is for both lock and container.
					if (EquipSkills[slotIdx].LockObj == null)
					{
						continue;
					}
					GameObject lockContainer = EquipSkills[slotIdx].LockObj.transform.parent.gameObject;
					Define.SkillSlotType.Type condition = (Define.SkillSlotType.Type)info.extendSkillList[i].condition;
					if (condition == Define.SkillSlotType.Type.OTHER)
					{
						// 未実装の枠
						lockContainer.SetActive(false);
					}
					else
					{
						lockContainer.SetActive(true);
						// openSlot 1 means unlocked, which OnClickSkillOpenByTicket also sets
						// locally after a successful open.
						if (info.extendSkillList[i].openSlot == 1)
						{
							// 解放済みの枠
							EquipSkills[slotIdx].LockObj.SetActive(false);
							EquipSkills[slotIdx].EmptyObj.SetActive(true);
						}
						else
						{
							// 未解放の枠
							GameObject lockLabel = null;
							GameObject releaseLabel = null;
							GameObject iconTex = null;
							// The slot spec supplies SlotVal, which the cases below use as a count
							// or as the cost-spec key.
							SkillSlotTypeSpec slotSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillSlotTypeSpec(type, info.extendSkillList[i].slotNo);

							// 未解放の枠のラベル
							if (EquipSkills[slotIdx].LockObj.transform.FindChild("Label_Caption") != null)
							{
								lockLabel = EquipSkills[slotIdx].LockObj.transform.FindChild("Label_Caption").gameObject;
								if (lockLabel != null)
								{
									// Pivot, position and scale are reset on every draw because
									// the TICKET, LIMIT_BRAKE and PLATINUM_SCOUT cases change
									// them; without the reset, one condition's layout would carry
									// over to the next draw.
									lockLabel.GetComponent<UILabel>().pivot = UIWidget.Pivot.Center;
									lockLabel.GetComponent<Transform>().SetLocalPositionX(0);
									lockLabel.GetComponent<Transform>().SetLocalScaleX(1.0f);
									lockLabel.SetActive(true);
									if (lockLabel.transform.FindChild("Icon") != null)
									{
										iconTex = lockLabel.transform.FindChild("Icon").gameObject;
										iconTex.SetActive(false);
									}
								}
							}
							if (EquipSkills[slotIdx].LockObj.transform.FindChild("Label_Release") != null)
							{
								releaseLabel = EquipSkills[slotIdx].LockObj.transform.FindChild("Label_Release").gameObject;
								if (releaseLabel != null)
								{
									releaseLabel.SetActive(true);
								}
							}

							// alphaを初期化
							var alpha_change = EquipSkills[slotIdx].LockObj.GetComponent<TweenAlpha>();
							if (alpha_change != null)
							{
								// Alpha and depth are restored here, since an earlier unlock tween
								// or a PLATINUM_SCOUT slot with a set skill may have changed them.
								alpha_change.value = 1.0f;
							}
							EquipSkills[slotIdx].LockObj.GetComponent<UISprite>().depth = LOCK_OBJECT_SPRITE_DEPTH_DEFAULT;

							GameObject lockBackGround = null;
							// 未解放の枠の背景
							if (EquipSkills[slotIdx].LockObj.transform.FindChild("Background") != null)
							{
								lockBackGround = EquipSkills[slotIdx].LockObj.transform.FindChild("Background").gameObject;
								lockBackGround.SetActive(false);
							}

							// The lock sprite depends only on the unlock condition.
							EquipSkills[slotIdx].LockObj.GetComponent<UISprite>().spriteName = SkillSlotUtility.GetSkillLockSpriteName(condition);

							EquipSkills[slotIdx].LockObj.SetActive(true);
							EquipSkills[slotIdx].EmptyObj.SetActive(false);
							switch (condition)
							{
								case Define.SkillSlotType.Type.RARITY_UNTIL_A:
									if (lockLabel != null)
									{
										lockLabel.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_RARITY_SS);
									}
									break;
								case Define.SkillSlotType.Type.STUDY_ABROAD:
									if (lockLabel != null)
									{
										if (slotSpec.SlotVal == 1)
										{
											lockLabel.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_ABROAD_COUNT_1);
										}
										else
										{
											lockLabel.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_ABROAD_COUNT_2);
										}
									}
									break;
								case Define.SkillSlotType.Type.LIMIT_BRAKE:
									if (lockLabel != null)
									{
										diaplayWildCards[TextWildCard.SKILL_UNLOCK_LIMIT_BREAK_NUM] = slotSpec.SlotVal.ToString();
										lockLabel.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_LIMIT_BREAK_1, diaplayWildCards);
										lockLabel.GetComponent<Transform>().SetLocalScaleX(0.8f);
									}
									break;
								case Define.SkillSlotType.Type.TICKET:
									// Ticket costs are stored at extended index i, where
									// _slotOpenByTicket later reads them; with no cost spec, 5
									// tickets and 5 points are used.
									SkillCostTypeSpec costSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillCostTypeSpec(slotSpec.SlotVal);
									if (costSpec != null)
									{
										m_aSkillCostTicket[i] = costSpec.TicketNum;
										m_aSkillCostSc[i] = costSpec.ScNum;
									}
									else
									{
										m_aSkillCostTicket[i] = 5;
										m_aSkillCostSc[i] = 5;
									}
									diaplayWildCards[TextWildCard.PLAYER_SKILL_OPEN_TICKET] = m_aSkillCostTicket[i].ToString();
									if (lockLabel != null)
									{
										lockLabel.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_TICKET, diaplayWildCards);
										lockLabel.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
										lockLabel.GetComponent<Transform>().SetLocalPositionX(-20);
										lockLabel.GetComponent<Transform>().SetLocalScaleX(0.9f);
										if (iconTex != null)
										{
											iconTex.SetActive(true);
										}
									}
									break;
								case Define.SkillSlotType.Type.PLATINUM_SCOUT:
									// セットされているスキルをスカウトＰしようって時はアイコンしか出さない
									if (setSkills[slotIdx].id > 0)
									{
										EquipSkills[slotIdx].LockObj.GetComponent<UISprite>().depth = 6;
										if (lockBackGround != null)
										{
											lockBackGround.SetActive(false);
										}
										if (lockLabel != null)
										{
											lockLabel.SetActive(false);
										}
										if (releaseLabel != null)
										{
											releaseLabel.SetActive(false);
										}
									}
									else if (lockLabel != null)
									{										
										lockLabel.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_PLATINUM);
										lockLabel.GetComponent<Transform>().SetLocalScaleX(0.7f);
									}
									break;
								default:
									break;
							}
						}
					}
				}
			}

			// モデル側のスキル情報表示
			for (int i = 0; i < 8; i++)
			{
				// アイコン名、レベルアイコン名、スキル名初期化
				EquipSkills[i].SkillIcon.spriteName = string.Empty;
				// Every slot is cleared first, so a slot whose chosen skill has no id above 0
				// shows nothing.
				EquipSkills[i].LevelIcon.spriteName = string.Empty;
				EquipSkills[i].SkillName.text = string.Empty;
				EquipSkills[i].SkillIcon.gameObject.SetActive(false);
				EquipSkills[i].SkillName.gameObject.SetActive(false);


				// An added skill with an id above 0 takes priority. Otherwise a removed skill
				// matching the set one leaves the slot empty, and in all other cases the set skill
				// is shown. Non-null lists must therefore have at least eight entries.
				var setSkill = new Zentenix.Define.Skill.SkillDataProperty();
				if (addSkills != null && addSkills[i].id > 0)
				{
					setSkill = addSkills[i];
				}
				else if (delSkills != null && delSkills[i].id == setSkills[i].id)
				{
					// 表示上はは外す
				}
				else
				{
					setSkill = setSkills[i];
				}				

				// Only a real skill hides the empty-slot object; unlocked empty slots keep
				// EmptyObj as drawn above.
				if (setSkill.id > 0)
				{
					EquipSkills[i].SkillIcon.spriteName = setSkill.icon;
					Define.Skill.SkillDefines.SetLevelIcon(EquipSkills[i].LevelIcon, setSkill.level);						
					EquipSkills[i].SkillName.text = setSkill.name;
					EquipSkills[i].SkillIcon.gameObject.SetActive(true);
					EquipSkills[i].SkillName.gameObject.SetActive(true);
					EquipSkills[i].EmptyObj.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Fetches the item count of the given type and shows it as the ticket label text. The
		/// callback runs on error as well, so callers have to check the status themselves.
		/// </summary>
		private void _requestGetItemInfo(int nType, System.Action<Zentenix.ProtocolService.GetItemInfo.Response> onAction = null)
		{
			Zentenix.ProtocolService.GetItemInfo protocol = new Zentenix.ProtocolService.GetItemInfo();
			protocol.request.type = nType;
			ProtocolManager.Request(protocol);
			protocol.onReceiveResponse += (s) => {
				Zentenix.ProtocolService.GetItemInfo.Response response = s.responseObject as Zentenix.ProtocolService.GetItemInfo.Response;
				if (response.status == (int)Define.ErrorCode.StatusCode.NoError)
				{
					m_nTicketNum = 0;
					// An empty item list counts as zero tickets; otherwise only the first entry's
					// count is used.
					if (response.itemInfoList.Count > 0)
					{
						m_nTicketNum = response.itemInfoList[0].num;
					}

					GameObject ticketLabel = UnityExtention.FindChildPath(this.gameObject, "Ticket_SkillOpen/Label");
					if (ticketLabel != null)
					{
						var _label = ticketLabel.GetComponent<UILabel>();
						if (_label != null)
						{
							_label.text = GetText(TextId.COMM_TICKET) + GetText(TextId.COMM_MULTIPLICATION) + m_nTicketNum.ToString();
						}
					}
				}
				else
				{
					// A failed request shows the status error dialog and leaves m_nTicketNum
					// unchanged.
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status);
				}

				if (onAction != null)
				{
					onAction(response);
				}
			};
		}

		/// <summary>
		/// Sends the payment type, the player id and the one-based slot number; on failure it shows
		/// the error dialog, and in every case it passes the response to onAction.
		/// </summary>
		private void _requestOpenSkill(int nType, int nSlotNo, System.Action<Zentenix.ProtocolService.OpenSkill.Response> onAction = null)
		{
			Zentenix.ProtocolService.OpenSkill protocol = new Zentenix.ProtocolService.OpenSkill();
			protocol.request.type = nType;
			protocol.request.playerId = playerInfo.playerId;
			protocol.request.skillSlotNo = nSlotNo;
			ProtocolManager.Request(protocol);
			protocol.onReceiveResponse += (s) =>
			{
				Zentenix.ProtocolService.OpenSkill.Response response = s.responseObject as Zentenix.ProtocolService.OpenSkill.Response;
				if (response.status != (int)Define.ErrorCode.StatusCode.NoError)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status);
				}

				if (onAction != null)
				{
					onAction(response);
				}
			};
		}

		/// <summary>
		/// Fills five wildcards (ticket name and count, ticket cost, point balance, point cost) for
		/// extended index nExSlotIndex, then writes caption and count text into each of the three
		/// dialog variants. Dialogs 2 and 3 use the same text ids.
		/// </summary>
		private void _updateTicketUseLabelText(int nExSlotIndex)
		{
			Dictionary<TextWildCard, string> diaplayWildCards = new Dictionary<TextWildCard, string>();
			diaplayWildCards[TextWildCard.COMM_TICKET_NAME] = GetText(TextId.COMM_TICKET);
			diaplayWildCards[TextWildCard.COMM_TSUKUROTAMA_TICKET_NUM] = m_nTicketNum.ToString();
			diaplayWildCards[TextWildCard.PLAYER_SKILL_OPEN_TICKET] = m_aSkillCostTicket[nExSlotIndex].ToString();
			diaplayWildCards[TextWildCard.COMM_TSUKUROTAMA_NUM] = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm.ToString();
			diaplayWildCards[TextWildCard.PLAYER_SKILL_OPEN_SC] = m_aSkillCostSc[nExSlotIndex].ToString();

			GameObject panelTicketUse = GameObject.Find("Panel_Set_Ticket_Use/Panel_Ticket_Use");
			if (panelTicketUse != null)
			{
				GameObject ticketDialog1 = panelTicketUse.transform.FindChild("Ticket_Dialog_1").gameObject;
				if (ticketDialog1 != null)
				{
					GameObject labelDialog1Caption = ticketDialog1.transform.FindChild("Label_Caption").gameObject;
					if (labelDialog1Caption != null)
					{
						labelDialog1Caption.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_TICKET_DIALOG_MSG, diaplayWildCards);
					}
					GameObject labelDialog1Count = ticketDialog1.transform.FindChild("Label_Count").gameObject;
					if (labelDialog1Count != null)
					{
						labelDialog1Count.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_TICKET_DIALOG_MSG2, diaplayWildCards);
					}
				}

				GameObject ticketDialog2 = panelTicketUse.transform.FindChild("Ticket_Dialog_2").gameObject;
				if (ticketDialog2 != null)
				{
					GameObject LabelDialog2Caption = ticketDialog2.transform.FindChild("Label_Caption").gameObject;
					if (LabelDialog2Caption != null)
					{
						LabelDialog2Caption.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_TSUKUBALL_DIALOG_MSG, diaplayWildCards);
					}
					GameObject labelDialog2Count = ticketDialog2.transform.FindChild("Label_Count").gameObject;
					if (labelDialog2Count != null)
					{
						labelDialog2Count.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_TSUKUBALL_DIALOG_MSG2, diaplayWildCards);
					}
				}

				GameObject ticketDialog3 = panelTicketUse.transform.FindChild("Ticket_Dialog_3").gameObject;
				if (ticketDialog3 != null)
				{
					GameObject LabelDialog3Caption = ticketDialog3.transform.FindChild("Label_Caption").gameObject;
					if (LabelDialog3Caption != null)
					{
						LabelDialog3Caption.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_TSUKUBALL_DIALOG_MSG, diaplayWildCards);
					}
					GameObject labelDialog3Count = ticketDialog3.transform.FindChild("Label_Count").gameObject;
					if (labelDialog3Count != null)
					{
						labelDialog3Count.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.SKILL_UNLOCK_TSUKUBALL_DIALOG_MSG2, diaplayWildCards);
					}
				}
			}
		}
		/////////////////////////////////////////////////////////////////
		/// public member /////////////////////////////////////////////
		/////////////////////////////////////////////////////////////////
		[System.Serializable]
		public class ParameterPanel
		{
			/// <summary>
			/// RankIcon, ParamValue and DiffValue are filled together by SetDisplayParameter for
			/// one stat row.
			/// </summary>
			public	UISprite		RankIcon;
			public	UILabel			ParamValue;
			public	UILabel			DiffValue;
		}

		[System.Serializable]
		public class SkillPanel
		{
			/// <summary>
			/// EmptyObj marks an open slot with no skill and LockObj a locked slot. The LockObj's
			/// parent acts as the container that an OTHER condition hides, and
			/// OnClickSkillOpenShortcut matches the clicked button's parent against LockObj.
			/// </summary>
			public	GameObject		EmptyObj;
			public	GameObject		LockObj;
			public	UISprite		SkillIcon;
			public	UISprite		LevelIcon;
			public	UILabel			SkillName;
		}

		[System.Serializable]
		public class BreakingBall
		{
			public UILabel		BallName;
			public UISprite		BallRank;
		}
		
	}
}
