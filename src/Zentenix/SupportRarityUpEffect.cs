/*
 * Shows a before-and-after card pair for a rarity increase and plays its reveal effect.
 * SetPlayerParameter or SetManagerParameter first clears earlier cards, then loads the old card
 * under OldCardParentObject and the new one under NewCardParentObject, one after the other.
 * PlayAnime must run after one of them, because it reads the player those setters store to pick
 * the normal or SP panel. It then plays the tweens and holds the decide button disabled for ten
 * seconds. Pressing decide tweens the button, hides the whole effect and removes any leftover
 * one-pack open effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix {
	public class SupportRarityUpEffect : UIElement {
		public UnityEngine.GameObject OldCardParentObject;
		public UnityEngine.GameObject NewCardParentObject;
		public UnityEngine.Camera CardCamera;
		public UIButtonCustom DecideButton;
		public float OnePackCardOpenTime = 3.5f;
		
		/// <summary>
		/// Set in PlayAnime to the number of tweens started, and lowered by OnAnimeFinish as each
		/// one finishes; three UIPlayTween components give 3, which counts down to 0.
		/// </summary>
		private int packAnimeCount;
		private GameObject panelRarity;
		private GameObject panelSpRarity;
		private GameObject spLevelNumber;
		private GameObject spLevelMax;
		private UISprite spLevelNumberSprite;
		
		/// <summary>
		/// Stored by SetPlayerParameter and reset to null by SetManagerParameter; PlayAnime treats
		/// null as the normal rarity panel.
		/// </summary>
		private ProtocolService.Param.PlayerInfo NewPlayerInfo;

		/// <summary>
		/// spLevelNumber and spLevelMax are looked up under panelSpRarity, so that panel must be
		/// found first; spLevelNumberSprite is only assigned when a Level_Number child exists.
		/// </summary>
		private void Awake() {
			panelRarity = UnityExtention.FindChildPath(gameObject, "Event_Rarity_Up_Soul/Evolution");
			panelSpRarity = UnityExtention.FindChildPath(gameObject, "Event_Rarity_Up_Soul/Rebirth");
			spLevelNumber = UnityExtention.FindChildPath(panelSpRarity, "Logo_Parts_1/Number");
			spLevelMax = UnityExtention.FindChildPath(panelSpRarity, "Logo_Parts_1/Level_Max");
			GameObject numberObj;
			if ( (numberObj = UnityExtention.FindChildPath(spLevelNumber, "Level_Number")) != null ) {
				spLevelNumberSprite = numberObj.GetComponent<UISprite>();
			}
		}

        // Use this for initialization
        void Start () {
			EventDelegate.Add(DecideButton.onClick, new EventDelegate.Callback(OnClick));
			// PlayAnime disables this button for the length of the effect and enables it again
			// when the wait ends.
			DecideButton.isEnabled = true;
		}

		IEnumerator PanelClose(GameObject obj)
		{
			// The button's tween action finishes before the effect object is deactivated.
			yield return StartCoroutine(CoActionTween(obj, null));

			NGUITools.SetActive(gameObject, false);

            OnePackOpenValues pack = gameObject.GetComponentInChildren<OnePackOpenValues>(true);
            // 1カード解放演出が残ったら削除
            if (pack != null)
            {
                Destroy(pack.gameObject);
            }

			yield return new WaitForEndOfFrame();
			yield break;
		}

		private void OnClick() {
			if (UIButton.current == DecideButton) {
				SeHandler.Instance.Play(SystemSeID.Cancel);

				StartCoroutine(PanelClose(DecideButton.gameObject));
			}
		}

		/// <summary>
		/// Each block creates a loader, waits for its assets, then builds the card, so the old card
		/// is complete before the new one starts loading. The isSetting loop ends at once here,
		/// because SetPlayerCard calls its callback before it returns.
		/// </summary>
		public IEnumerator SetPlayerParameter(ProtocolService.Param.PlayerInfo oldPlayer, ProtocolService.Param.PlayerInfo newPlayer) {

			// Both parents may still hold player or manager cards from an earlier call, so these
			// are removed first.
			ClearCard();
			NewPlayerInfo = newPlayer;

			{
				BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, new PlayerInfoExtends(oldPlayer));
				yield return loader.LoadAsset();
				{
					bool isSetting = false;
					SetPlayerCard(oldPlayer,  loader, OldCardParentObject, (obj) => {
						isSetting = true;
					});

					while (!isSetting) {
						yield return null;
					}
				}
			}

			{
				BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, new PlayerInfoExtends(newPlayer));
				yield return loader.LoadAsset();
				{
					bool isSetting = false;
					SetPlayerCard(newPlayer,  loader, NewCardParentObject, (obj) => {
						isSetting = true;
					});

					while (!isSetting) {
						yield return null;
					}
				}
			}
		}

		/// <summary>
		/// Follows the same order as SetPlayerParameter but uses ManagerCard.info. Clearing
		/// NewPlayerInfo makes the next PlayAnime show the normal rarity panel.
		/// </summary>
		public IEnumerator SetManagerParameter(ManagerCard oldManager, ManagerCard newManager) {

			ClearCard();
			NewPlayerInfo = null;

			{
				BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, oldManager.info);
				yield return loader.LoadAsset();
				{
					bool isSetting = false;
					SetManagerCard(oldManager,  loader, OldCardParentObject, (obj) => {
						isSetting = true;
					});

					while (!isSetting) {
						yield return null;
					}
				}
			}

			{
				BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, newManager.info);
				yield return loader.LoadAsset();
				{
					bool isSetting = false;
					SetManagerCard(newManager,  loader, NewCardParentObject, (obj) => {
						isSetting = true;
					});

					while (!isSetting) {
						yield return null;
					}
				}
			}
		}

		/// <summary>
		/// Both card kinds are removed from both parents, because either setter may have run
		/// before.
		/// </summary>
		private void ClearCard() {
			BigCardValues[] oldPlayers = OldCardParentObject.GetComponentsInChildren<BigCardValues>();
			foreach (BigCardValues o in oldPlayers) {
				Destroy(o.gameObject);
			}

			BigManagerCardValues[] oldManangers = OldCardParentObject.GetComponentsInChildren<BigManagerCardValues>();
			foreach (BigManagerCardValues o in oldManangers) {
				Destroy(o.gameObject);
			}

			BigCardValues[] newPlayers = NewCardParentObject.GetComponentsInChildren<BigCardValues>();
			foreach (BigCardValues o in newPlayers) {
				Destroy(o.gameObject);
			}

			BigManagerCardValues[] newManagers = NewCardParentObject.GetComponentsInChildren<BigManagerCardValues>();
			foreach (BigManagerCardValues o in newManagers) {
				Destroy(o.gameObject);
			}
		}

		/// <summary>
		/// Builds the card under parentObj for CardCamera and puts it on the parent's layer. It
		/// then gives the card the loader's assets and fills it in Full display mode before handing
		/// it to the callback.
		/// </summary>
		private void SetPlayerCard(ProtocolService.Param.PlayerInfo player, BigCardLoader loader, GameObject parentObj, System.Action<BigCardValues> onAction) {
			PlayerInfoExtends playerInfo = new PlayerInfoExtends(player);
			GameObject ps = loader.CreateBigCard(parentObj, CardCamera);
			NGUITools.SetLayer(ps, parentObj.layer);
			BigCardValues card = ps.GetComponent<BigCardValues>();
			card.SetAssets(loader);
			card.SetViewData(playerInfo, null, Define.BigCard.BigCardDispType.Full, false);

			if (onAction != null) {
				onAction(card);
			}
		}

		private void SetManagerCard(ManagerCard manager, BigCardLoader loader, GameObject parentObj, System.Action<BigManagerCardValues> onAction) {
			GameObject ps = loader.CreateBigCard(parentObj, CardCamera);
			NGUITools.SetLayer(ps, parentObj.layer);
			BigManagerCardValues card = ps.GetComponent<BigManagerCardValues>();
			card.SetAssets(loader);
			card.SetViewData(manager, Define.BigCard.BigCardDispType.Full, false);

			if (onAction != null) {
				onAction(card);
			}
		}

		public IEnumerator PlayAnime(GameObject obj) {
			// Only a new player whose rare value is 7 gets the SP panel. If orverlapCount equals
			// rebirthMax the max logo shows; otherwise the count picks the sprite, so a count of 3
			// gives "UIparts_SP_level_3".
			if (NewPlayerInfo != null && NewPlayerInfo.rare == 7) {
				panelRarity.SetActive(false);
				panelSpRarity.SetActive(true);
				if (NewPlayerInfo.orverlapCount == NewPlayerInfo.rebirthMax) {
					spLevelMax.SetActive(true);
					spLevelNumber.SetActive(false);
				} else {
					spLevelMax.SetActive(false);
					spLevelNumber.SetActive(true);
					spLevelNumberSprite.spriteName = "UIparts_SP_level_" + NewPlayerInfo.orverlapCount;
				}
			} else {
				panelRarity.SetActive(true);
				panelSpRarity.SetActive(false);
			}

			// Each UIPlayTween on obj gets its own finish list, which replaces whatever onFinished
			// it held before.
			UIPlayTween[] tweens = obj.GetComponents<UIPlayTween>();
			foreach(var tw in tweens)
			{
				tw.onFinished = SetEventDelegeteList();
				tw.Play(true);
			}

			SeHandler.Instance.Clear();
			SeHandler.Instance.Play(107);

			packAnimeCount = tweens.Length;
			// The button stays disabled for the whole skipTime, whether or not packAnimeCount has
			// reached zero. At 60 fps that is about 600 frames.
			DecideButton.isEnabled = false;

			float time = 0;

			float skipTime = 10f;

			while ( time < skipTime) {
				time += Time.deltaTime;
				yield return null;
			}

			DecideButton.isEnabled = true;
		}

		/// <summary>
		/// A new list is built on each call, so no two tweens share one list. The delegate binds
		/// OnAnimeFinish by name, so renaming that method breaks the binding.
		/// </summary>
		public List<EventDelegate> SetEventDelegeteList() {
			EventDelegate finishAnimeDelegate = new EventDelegate(this, "OnAnimeFinish");
			return new List<EventDelegate>() { finishAnimeDelegate };
		}
		
		public void OnAnimeFinish() {
			packAnimeCount--;
		}
	}
}
