/*
 * Drives a confirmation dialog from the Scout cue stream. A BonusConfirmPanelOpen cue stores the
 * caller's callback, the panel type and, for the two YC-use types, the cost, then shows one child
 * variant. A HighCostLeavePanelOpen cue fills in the player-name text and shows the
 * HighCostScoutPlayer variant. For the YC-use variants, the labels are built from wildcards, and
 * the OK button either reports true through resultAction or opens the shop. It reports true only
 * when pointInfo.vm covers costYC; otherwise it opens the shop, and a successful purchase rebuilds
 * the panel. Start registers for cues and OnDestroy unregisters.
 */
using UnityEngine;

namespace Zentenix
{
	public class BonusConfirmPanel : UIElement, ICueReceiver<ScoutCue>
	{
		/// <summary>
		/// Widgets for the shared YC-use variant, assigned in the inspector and filled by
		/// YCUseConfirmPanelSet.
		/// </summary>
		[System.Serializable]
		public class ConfirmItem
		{
			public UILabel ConfirmLabel;
			public UILabel YcNumberOwned;
			public UILabel ButtonLabel;
			public UIButton OkButton;
		}

		/// <summary>
		/// Indexed by ScoutCautionPanelType cast to int, except that both YC-use types share
		/// element 2.
		/// </summary>
		public GameObject[] confirmPanelObects;

		/// <summary>
		/// Created lazily on the first cue and reused afterwards to route each cue id to its
		/// handler.
		/// </summary>
		private Cue.CallBackTable<ScoutCue> callBackTable;
		/// <summary>
		/// Updated only for the two YC-use panel types, so other types leave the previous value in
		/// place for OnClickYcOKButton to compare against.
		/// </summary>
		private int costYC;

		// Ok button, cancel button action.
		public System.Action<bool> resultAction;
		public UILabel nameText;
		public ConfirmItem item;

		Scout.ScoutCautionPanelType panelType;

		public void OnReceivedCue(ScoutCue cue)
		{
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<ScoutCue>
				{
					{ ScoutCue.Id.BonusConfirmPanelOpen, OnReceivedCue_PanelOpen },

					{ ScoutCue.Id.HighCostLeavePanelOpen, (c) => PlayerNameSet((ProtocolService.Param.PlayerInfo)c.parameter) },
				};
			}
			callBackTable.Execute(cue);
		}

		void OnReceivedCue_PanelOpen(ScoutCue cue)
		{
			// A cue with this id must carry a BonusConfirmParam, or the cast throws.
			var p = (ScoutCue.BonusConfirmParam)cue.parameter;

			resultAction = p.act;
			panelType = p.type;
			if (panelType == Scout.ScoutCautionPanelType.YCUseRarityUpConfirm
				|| panelType == Scout.ScoutCautionPanelType.ScoutReplyConfirm)
			{
				costYC = p.useYC;
			}
			ConfirmPanelOpen(panelType);
		}

		void Start()
		{
			AddCueReceiver(Cue.Stream.Scout, this);
			EventDelegate.Add(item.OkButton.onClick, OnClickYcOKButton);
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			base.OnDestroy();
		}

		//PanelClose
		public void ConfirmPanelClose()
		{
			Close();
		}

		//判定
		public void ConfirmPanelOpen(Scout.ScoutCautionPanelType type)
		{
			// Everything is hidden first so that exactly one variant is visible after the branch
			// below.
			foreach (GameObject g in confirmPanelObects)
			{
				g.SetActive(false);
			}

			if (type == Scout.ScoutCautionPanelType.YCUseRarityUpConfirm || type == Scout.ScoutCautionPanelType.ScoutReplyConfirm)
			{
				confirmPanelObects[2].SetActive(true);
				YCUseConfirmPanelSet();
			}
			else
			{
				// The enum value is used directly as the array index, so the array order must
				// follow the enum.
				confirmPanelObects[(int)type].SetActive(true);
			}

			Open();
			SeHandler.Instance.Play(3);
		}

		void YCUseConfirmPanelSet()
		{
			// Wildcards are set before each GetText call, because GetText builds its text from the
			// wildcard values current at that moment.
			SetWildCard(TextWildCard.ValueOwnedYcTsukutama, costYC.ToString());
			if (panelType == Scout.ScoutCautionPanelType.YCUseRarityUpConfirm)
			{
				item.ConfirmLabel.text = GetText(TextId.SCOUT_RARITY_UP_CERTAINTY_CONFIRM);
			}
			else if (panelType == Scout.ScoutCautionPanelType.ScoutReplyConfirm)
			{
				item.ConfirmLabel.text = GetText(TextId.SCOUT_RETRY_COST_CAP);
			}
			SetWildCard(TextWildCard.ValueUserYcTsukutamaNum, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm.ToString());
			item.YcNumberOwned.text = GetText(TextId.SHOP_GACHA_CONFIRM_BALL_NUM);

			// For example, with vm 500 and costYC 300 the button reads OK, while with vm 200 it
			// reads as a buy button; OnClickYcOKButton uses the same test.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm >= costYC)
			{
				item.ButtonLabel.text = GetText(TextId.COMM_OK);
			}
			else
			{
				item.ButtonLabel.text = GetText(TextId.SHOP_BUY_BALL);
			}
		}

		public void ShopTsukutamaPanelOpen()
		{
			// After a successful purchase the labels and button text are rebuilt against the new
			// balance; a cancel leaves the panel unchanged.
			MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((resultOk) =>
			{
				if (resultOk)
				{
					YCUseConfirmPanelSet();
				}
				else
				{
					// Cancel.
				}
			});
		}

		public void PlayerNameSet(ProtocolService.Param.PlayerInfo info)
		{
			// プレイヤー名を置き換える.
			PlayerSpec player = info.GetPlayerSpec();
			// Only the last name is substituted into the text.
			SetWildCard(TextWildCard.Name, player.LastName);
			// プレイヤー名を置き換えた文言をセットする.
			nameText.text = GetText(TextId.SCOUT_HIGH_COST_PLAYER_ACQUISITION);
			ConfirmPanelOpen(Scout.ScoutCautionPanelType.HighCostScoutPlayer);
		}

		public void OnClickYcOKButton()
		{
			// When the balance covers the cost, only the callback runs and this panel does not
			// close itself; otherwise the shop opens and the callback is not called.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm >= costYC)
			{
				resultAction.Invoke(true);
			}
			else
			{
				ShopTsukutamaPanelOpen();
			}
		}


		public void OnClickReturnButton()
		{
			SeHandler.Instance.Play(1);
		}

	}
}
