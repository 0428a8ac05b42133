/*
 * Shows a popup listing a game's scouted players as mini cards inside a scroll view. Open takes
 * the list from args, and Setup clears the scroll view, sets the count label and adds one
 * mini-card item per player. Only then is the window opened as a PopUp, and the close button sets
 * the type back to None before closing. Each card's double tap goes to OnDoubleClickMiniCard,
 * which asks the parent DreamScoutSceneManager for the large card.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.BigCard;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// 勝者カード確認ウィンドウ.
	/// After a high-and-low game, shows the players scouted in it as mini cards (args: the
	/// List&lt;MiniPlayerInfo&gt; of the game result). A double tap opens a card large; the close
	/// button closes the window.
	/// </summary>
	public class DreamScoutResultMiniCardWindow : AppUIWindow
	{
		private AppUIButton m_closeButton;
		private AppUILabel m_countLabel;
		private AppUIScrollViewController m_scrollViewController;

		private List<MiniPlayerInfo> m_scoutPlayers = new List<MiniPlayerInfo>();

		public DreamScoutResultMiniCardWindow(AppUIControl parent, GameObject go)
			: base(parent, go, Type.None, true, true)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_closeButton = GetButton("Panel_Result_Mini_Card/Button_Close");
			if (m_closeButton != null)
			{
				m_closeButton.onClick += OnClickClose;
			}
			m_countLabel = GetLabel("Panel_Result_Mini_Card/Label_Count");

			GameObject scrollViewObject = GetGameObjectFromPath("Panel_Result_Mini_Card/Scroll View");
			GameObject scrollBarObject = GetGameObjectFromPath("Panel_Result_Mini_Card/Scroll Bar");
			m_scrollViewController = new AppUIScrollViewController(scrollViewObject, scrollBarObject, false);
		}

		public override void Dispose()
		{
			if (m_scrollViewController != null)
			{
				m_scrollViewController.Dispose();
				m_scrollViewController = null;
			}
			base.Dispose();
		}

		public override void Open(object args)
		{
			// Anything that is not a List<MiniPlayerInfo>, null included, becomes an empty list,
			// so the count shows 0 and no cards are added.
			m_scoutPlayers = (args as List<MiniPlayerInfo>) ?? new List<MiniPlayerInfo>();
			Setup();
			WindowType = Type.PopUp;
			Open();
		}

		private void Setup()
		{
			m_scrollViewController.ResetScrollPosition();
			m_scrollViewController.RemoveAll();

			if (m_countLabel != null)
			{
				m_countLabel.Text = m_scoutPlayers.Count.ToString();
			}

			EventDreamScoutSceneWorker worker = SceneManager.FindWorker<EventDreamScoutSceneWorker>();
			GameObject prefab = (worker != null) ? worker.GetSingleMiniCardItemPrefab() : null;
			if (prefab != null)
			{
				foreach (MiniPlayerInfo info in m_scoutPlayers)
				{
					GameObject item = m_scrollViewController.AddItem(prefab, false);
					if (item == null)
					{
						continue;
					}
					MiniCardDrawer miniCardDrawer = item.GetComponentInChildren<MiniCardDrawer>();
					if (miniCardDrawer != null)
					{
						miniCardDrawer.SetPlayerInfo(MiniCardInfo.ToPlayerInfo(info, true));
						miniCardDrawer.OnDoubleClickAction = OnDoubleClickMiniCard;
						BoxCollider boxCollider = miniCardDrawer.GetComponent<BoxCollider>();
						if (boxCollider != null)
						{
							// Each card's BoxCollider is switched on so NGUI delivers the taps
							// that the double-click handler needs.
							boxCollider.enabled = true;
						}
					}
				}
			}
			m_scrollViewController.Open(true);
		}

		/// <summary>
		/// The scouted player is owned now, so the large card opens in Full view.
		/// </summary>
		private void OnDoubleClickMiniCard(GameObject minicard)
		{
			SeHandler.Play(SystemSeID.Click);
			// The card id comes from the MiniCardDrawer on the tapped object; without one, or
			// outside a DreamScoutSceneManager, the tap only plays the click sound.
			MiniCardDrawer miniCardDrawer = minicard.GetComponent<MiniCardDrawer>();
			DreamScoutSceneManager sceneManager = ParentScene as DreamScoutSceneManager;
			if (miniCardDrawer == null || sceneManager == null)
			{
				return;
			}
			sceneManager.AddBigCardScene(miniCardDrawer.Info.cardId, BigCardDispType.Full);
		}

		private void OnClickClose(object sender, object args)
		{
			// Type goes back to None before Close, undoing the PopUp type set in Open.
			WindowType = Type.None;
			Close();
		}
	}
}
