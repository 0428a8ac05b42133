/*
 * Shows one gacha result at a time. Open locks the touch button and starts CoOpen, which waits for
 * a setup coroutine to build the display for the result's item type: a big player card, a big
 * manager card, or an icon for a skill, a skill material or another item. CoOpen then shows the
 * frame and sound for the rarity and unlocks the button. A tap clears the display, advances
 * currentIndex and posts a GachaResultOpen cue with the next index, so whoever handles that cue
 * can open the next result or move on. currentIndex is the only state kept between results.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using Zentenix.Define.BigCard;
using Zentenix.Define.Player;
using Zentenix.Define.Manager;
using Zentenix.Define.Skill;
using PresentType = Zentenix.Define.CommonDefine.PresentType;
using RareType = Zentenix.Define.GachaProbability.RareType;
using PlayerKind = Zentenix.Define.CommonDefine.PlayerKind;

namespace Zentenix
{
	public class ShopGachaResultPanel : UIElement {
		/// <summary>ガチャ封入アイテムパス</summary> 
		private const string IconPath = "shopgacha/";

		/// <summary>
		/// Inspector-assigned references. goNormal, goRare and goSRare are rarity frames, and
		/// CoOpen shows at most one of them. goSkill, goSkillMaterial and goTicket are item icons,
		/// and one is shown per item result. goBigCard is the parent of the generated big card.
		/// </summary>
		[System.Serializable]
		public class Widgets
		{
			public GameObject goNormal;
			public GameObject goRare;
			public GameObject goSRare;
			public GameObject goSkill;
			public GameObject goSkillMaterial;
			public GameObject goTicket;
			public GameObject goBigCard;
			public ParticleSystem particle;
			public UILabel labelItemName;
			public UIButton buttonTouch;
		}

		public Widgets widgets;
		/// <summary> 播放カードのPrefab </summary>
		public GameObject prefabBigCard;
		/// <summary> 播放カード表示用カメラ </summary>
		public Camera cameraBigCard;

		/// <summary>
		/// Index of the result now on screen. Open sets it, and OnClickTouch increments it before
		/// sending it in the GachaResultOpen cue, so the receiver gets the next index.
		/// </summary>
		private int currentIndex;

		// 開始.
		private void Start()
		{
			gameObject.SetActive(true);
			// Registered once in Start; OnClickTouch is this panel's only way to request the next
			// result.
			EventDelegate.Add(widgets.buttonTouch.onClick, OnClickTouch);
		}

		/// <summary> 破棄. </summary>
		public override void OnDestroy() {
			widgets = null;
			prefabBigCard = null;
			base.OnDestroy();
		}

		/// <summary> ガチャ結果 </summary>
		public void Open(GachaResult result, int index)
		{
			// Activated before StartCoroutine because Unity cannot start a coroutine on an
			// inactive GameObject.
			gameObject.SetActive(true);
			TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.GACHA_HIT_ICON, null);
			StartCoroutine(CoOpen(result, index));
			// Both the collider and isEnabled are turned off until CoOpen finishes, so a tap
			// cannot advance past a result whose assets are still loading.
			BoxCollider buttonTouchCollider = widgets.buttonTouch.gameObject.GetComponent<BoxCollider>();
			buttonTouchCollider.enabled = false;
			widgets.buttonTouch.isEnabled = false;
			// The first result has its own tutorial guide step; every later index shares
			// GACHA_RESULT_ICON_.
			if (index == 0) TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.GACHA_RESULT_ICON_0, widgets.buttonTouch.gameObject);
			else TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.GACHA_RESULT_ICON_, widgets.buttonTouch.gameObject);
		}

		private IEnumerator CoOpen(GachaResult result,int index)
		{
			// All three rarity frames are active while the panel's UIPlayTween is reset. They are
			// then hidden together with the big card, so only the frame chosen by rarity below
			// becomes visible.
			widgets.goNormal.SetActive(true);
			widgets.goRare.SetActive(true);
			widgets.goSRare.SetActive(true);
			UIPlayTween playtween = this.GetComponent<UIPlayTween>();
			if(playtween != null) {
				playtween.ResetToBeginning();
			}
			widgets.goBigCard.SetActive(false);
			widgets.goNormal.SetActive(false);
			widgets.goRare.SetActive(false);
			widgets.goSRare.SetActive(false);
			currentIndex = index;

			// The item type picks the setup coroutine. Any value other than PLAYER or MANAGER is
			// looked up as an item spec.
			PresentType itemType = (PresentType)result.itemType;
			// アイテム情報の取得.
			switch(itemType)
			{
			case PresentType.PLAYER:
				// Each setup is awaited, so the rarity frame and sound appear only after assets
				// have loaded. If a spec lookup fails, the setup ends early and the name label
				// keeps its previous text.
				yield return StartCoroutine(CoSetupPlayer(result));
				break;
			case PresentType.MANAGER:
				yield return StartCoroutine(CoSetupManager(result));
				break;
			default:
				yield return StartCoroutine( CoSetupItem(result));
				break;
			}

			// Stays null except for SR, so only SR results start the particle tween.
			TweenParticle particleScale = null;
			// A rareType other than C, R or SR matches no case: every frame stays hidden and no
			// sound plays.
			switch ((RareType)result.rareType)
			{
			case RareType.C:
				SeHandler.Play(167);
				widgets.goNormal.SetActive(true);
				break;
			case RareType.R:
				SeHandler.Play(168);
				widgets.goRare.SetActive(true);
				break;
			case RareType.SR:
				SeHandler.Play(169);
				widgets.goSRare.SetActive(true);
				particleScale = widgets.particle.gameObject.GetComponent<TweenParticle>();
				break;
			}
			// Deactivating then reactivating the panel runs OnDisable and OnEnable on its
			// components before the tween is played.
			this.gameObject.SetActive(false);
			this.gameObject.SetActive(true);

			if(playtween != null) {
				playtween.Play(true);
			}
			if(particleScale != null) {
				particleScale.ParticleStart();
			}
			// Ends the lock set in Open; OnFinishInAnim performs the same two steps.
			widgets.buttonTouch.isEnabled = true;
			BoxCollider buttonTouchCollider = widgets.buttonTouch.gameObject.GetComponent<BoxCollider>();
			buttonTouchCollider.enabled = true;
		}

		/// <summary>選手カードの設定</summary> 
		private IEnumerator CoSetupPlayer(GachaResult result)
		{
			// Item icons are hidden because a player result is shown as a big card.
			widgets.goSkill.SetActive(false);
			widgets.goSkillMaterial.SetActive(false);
			widgets.goTicket.SetActive(false);
			// プレイヤー情報の取得.
			PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(result.itemId);
			// An unknown card id ends the coroutine with goBigCard still hidden and the label
			// unchanged.
			if (spec == null)
			{
				yield break;
			}
			// ポジション、怪我の状態はガチャでは固定.
			PlayerInfo player_info = new PlayerInfo();
			// Built at NORMAL rarity, then UpdatePlayerInfo applies the values carried in
			// result.parameters.
			player_info = PlayerDefines.CreatePlayerInfo(spec.CardId, (CommonDefine.Rarity)Rarity.NORMAL);
			PlayerDefines.UpdatePlayerInfo(player_info, result.parameters);
			PlayerInfoExtends playerEx = new PlayerInfoExtends(player_info);

			#region	チュートリアル
			// In the tutorial, the drawn card's id is stored under its kind, pitcher or batter,
			// and the matching name wild card is set from that kind's stored name.
			if (ApplicationModel.Instance.IsTutorial)
			{
				PlayerKind kind = PlayerKind.BAT;
				TextWildCard wildCard = TextWildCard.Tutorial_BatterName;

				if (playerEx.playerInfo.IsPitcher())
				{
					kind = PlayerKind.PITCH;
					wildCard = TextWildCard.Tutorial_PitcherName;
				}

				TutorialSceneWorker.SetPlayerCardId(kind, playerEx.playerInfo.cardId);
				TextManager.Instance.SetWildCard(wildCard, TutorialSceneWorker.GetPlayerName(kind));
			}
			#endregion

			// 大型カード作成
			var loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly,playerEx);
			// Loading is awaited before the old children are destroyed, and the new card is
			// created right after, so goBigCard holds only one card at a time.
			yield return loader.LoadAsset();
			//大型カード表示のクリア
			widgets.goBigCard.DestroyChildren();
			GameObject cardParent = loader.CreateBigCard(widgets.goBigCard,cameraBigCard);
			BigCardValues bigCardValues = cardParent.GetComponent<BigCardValues>();
		
			bigCardValues.SetViewData(playerEx,spec,BigCardDispType.Full,false);
			bigCardValues.RemainingLabelHide();

			widgets.goBigCard.SetActive(true);
			// The name and count are substituted into SHOP_GACHA_GET_ITEM; an itemCount of 3 fills
			// Item_ItemCount with "3".
			Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>() 
			{
				{ TextWildCard.Item_ItemName, spec.FullName },
				{ TextWildCard.Item_ItemCount, result.itemCount.ToString() },
			};
			widgets.labelItemName.text = GetText(TextId.SHOP_GACHA_GET_ITEM, wc);
		}

		/// <summary>監督カードの設定</summary> 
		private IEnumerator CoSetupManager(GachaResult result)
		{
			widgets.goSkill.SetActive(false);
			widgets.goSkillMaterial.SetActive(false);
			widgets.goTicket.SetActive(false);
			// 監督情報の取得.
			ManagerSpec spec = ApplicationModel.Instance.GetManagerSpec(result.itemId);
			if (spec == null)
			{
				yield break;
			}
			// The status is fixed here, not taken from the result; only the item id and the spec
			// come from the gacha data.
			ManagerStatus status = new ManagerStatus();
			status.rare = 3;	// レア度は3固定
			status.orverlapCount = 0;
			status.remaining = 0;
			status.contractFlag = 0;	// 未契約
			ManagerCard card = new ManagerCard(result.itemId, status, spec);

			// 大型カード作成
			BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, card.info);
			yield return loader.LoadAsset();
			//大型カード表示のクリア
			widgets.goBigCard.DestroyChildren();
			GameObject cardParent = loader.CreateBigCard(widgets.goBigCard,cameraBigCard);
			BigManagerCardValues bigCardValues = cardParent.GetComponent<BigManagerCardValues>();
			// Unlike the player path, the manager card values also receive the loader's assets,
			// and the card uses the Base display type instead of Full.
			bigCardValues.SetAssets(loader);

			bigCardValues.SetViewData(card, BigCardDispType.Base, false);

			widgets.goBigCard.SetActive(true);
			Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>() 
			{
				{ TextWildCard.Item_ItemName, spec.FullName },
				{ TextWildCard.Item_ItemCount, result.itemCount.ToString() },
			};
			widgets.labelItemName.text = GetText(TextId.SHOP_GACHA_GET_ITEM, wc);
		}

		/// <summary> アイテムの設定 </summary> 
		private IEnumerator CoSetupItem(GachaResult result)
		{
			ItemSpec spec = ApplicationModel.Instance.GetItemSpec(result.itemId);
			if (spec == null)
			{
				yield break;
			}

			// スキル、属性、汎用アイテムの切り替え.
			Zentenix.Define.ItemInfo.Type type = (Zentenix.Define.ItemInfo.Type)spec.Type;
			switch (type)
			{
			case Zentenix.Define.ItemInfo.Type.Skill:
				yield return StartCoroutine( CoSetSkillItem(spec));
				break;
			case Zentenix.Define.ItemInfo.Type.SkillMaterial:
				yield return StartCoroutine( CoSetSkillMaterialItem(spec));
				break;
			default:
				yield return StartCoroutine( CoSetItem(spec));
				break;
			}

			Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>() 
			{
				{ TextWildCard.Item_ItemName, spec.Name },
				{ TextWildCard.Item_ItemCount, result.itemCount.ToString() },
			};
			widgets.labelItemName.text = GetText(TextId.SHOP_GACHA_GET_ITEM, wc);
		}

		/// <summary> スキルアイテムの設定 </summary> 
		private IEnumerator CoSetSkillItem(ItemSpec spec)
		{
			// アイテム表示
			AssetLoader loader = AssetLoader.Create();
			// The texture is read before UnLoadAll. If the texture is missing, the UITexture keeps
			// whatever image it had before.
			yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.Function, IconPath + spec.GachaImageFileName);
			Texture2D texture = loader.GetAsset<Texture2D>();
			loader.UnLoadAll();
			if (texture != null)
			{
				UITexture uitex = widgets.goSkill.GetComponent<UITexture>();
				if (uitex != null)
				{
					uitex.mainTexture = texture;
				}
			}

			// The first UISprite under goSkill shows the level; a skill with no SkillInfoSpec is
			// shown at level 1.
			UISprite uiLvSprite = widgets.goSkill.GetComponentInChildren<UISprite>();
			if (uiLvSprite)
			{
				// スキル情報を取得
				SkillInfoSpec spec_skill = ApplicationModel.Instance.GetSkillInfoSpec(spec.Id);
				if (spec_skill != null)
				{
					SkillDefines.SetLevelIcon(uiLvSprite, spec_skill.Level);
				}
				else
				{
					SkillDefines.SetLevelIcon(uiLvSprite, 1);
				}
			}
			// Each item coroutine ends with exactly one of the three icon widgets active.
			widgets.goSkill.SetActive(true);
			widgets.goSkillMaterial.SetActive(false);
			widgets.goTicket.SetActive(false);
			yield return null;
		}

		/// <summary> スキル素材アイテムの設定 </summary> 
		private IEnumerator CoSetSkillMaterialItem(ItemSpec spec)
		{
			// アイテム表示
			AssetLoader loader = AssetLoader.Create();
			yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.Function, IconPath + spec.GachaImageFileName);
			Texture2D texture = loader.GetAsset<Texture2D>();
			loader.UnLoadAll();
			if (texture != null)
			{
				UITexture uitex = widgets.goSkillMaterial.GetComponent<UITexture>();
				if (uitex != null)
				{
					uitex.mainTexture = texture;
				}
			}

			// Same as the skill path, but the level comes from SkillMaterialLevelSpec and the icon
			// is goSkillMaterial.
			UISprite uiLvSprite = widgets.goSkillMaterial.GetComponentInChildren<UISprite>();
			if (uiLvSprite)
			{
				// スキル情報を取得
				SkillMaterialLevelSpec spec_material = ApplicationModel.Instance.GetSkillMaterialLevelSpec(spec.Id);
				if (spec_material != null)
				{
					SkillDefines.SetLevelIcon(uiLvSprite, spec_material.Level);
				}
				else
				{
					SkillDefines.SetLevelIcon(uiLvSprite, 1);
				}
			}
			widgets.goSkill.SetActive(false);
			widgets.goSkillMaterial.SetActive(true);
			widgets.goTicket.SetActive(false);
			yield return null;
		}

		/// <summary> 汎用アイテムの設定 </summary> 
		private IEnumerator CoSetItem(ItemSpec spec)
		{
			// ガチャチケットアイテム表示
			AssetLoader loader = AssetLoader.Create();
			// Every item type other than Skill or SkillMaterial uses goTicket, with no level icon.
			yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.Function, IconPath + spec.GachaImageFileName);
			Texture2D texture = loader.GetAsset<Texture2D>();
			loader.UnLoadAll();
			if (texture != null)
			{
				UITexture uitex = widgets.goTicket.GetComponent<UITexture>();
				if (uitex != null)
				{
					uitex.mainTexture = texture;
				}
			}
			widgets.goSkill.SetActive(false);
			widgets.goSkillMaterial.SetActive(false);
			widgets.goTicket.SetActive(true);
			yield return null;
		}

		private void OnClickTouch()
		{
			SeHandler.Play(0);
			// Clears the icons and big card of the current result and resets the tween before the
			// next result is requested.
			widgets.goSkill.SetActive(false);
			widgets.goSkillMaterial.SetActive(false);
			widgets.goTicket.SetActive(false);
			widgets.goBigCard.DestroyChildren();
			UIPlayTween playtween = this.GetComponent<UIPlayTween>();
			if(playtween != null) {
				playtween.ResetToBeginning();
			}

			// Incremented before posting, so a tap on result 0 sends 1. Once the index reaches the
			// result count, the scene worker hides this panel instead of opening another result.
			this.currentIndex++;
			PostCue(
				new ShopCue(Cue.Category.UI, ShopCue.Id.GachaResultOpen)
				.With(this.currentIndex));

			// Only the collider is disabled here; isEnabled stays true until the next Open turns
			// it off.
			BoxCollider buttonTouchCollider = widgets.buttonTouch.gameObject.GetComponent<BoxCollider>();
			buttonTouchCollider.enabled = false;
		}

		/// <summary>
		/// Restores both the button and its collider, the same unlock that CoOpen performs at its
		/// end.
		/// </summary>
		public void OnFinishInAnim()
		{
			widgets.buttonTouch.isEnabled = true;
			BoxCollider buttonTouchCollider = widgets.buttonTouch.gameObject.GetComponent<BoxCollider>();
			buttonTouchCollider.enabled = true;
		}
	}
}
