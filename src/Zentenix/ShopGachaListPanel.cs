/*
 * Shows the results of a gacha draw as a scrollable list of rows, with five slots per row, and the
 * slots fade in one after another. Open hides the 3D camera and the top UI camera, then starts
 * CoOpen. CoOpen fills each slot by result type, as a player card, a manager card or an item icon
 * loaded asynchronously. Only after that does it enable the buttons and set isInitialized, which
 * lets Update count down each hidden slot's timer and reveal it. The return button and a confirmed
 * retry dialog post cues to the shop and turn the top UI camera back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class ShopGachaListPanel : UIElement
	{
		private const int GachaListInItemNum =5;  //1ページ内の数
		/// <summary>
		/// A slot's x is its prefab x plus this offset plus GachaListItemSize times its index in
		/// the row, so the five slots land at -432, -216, 0, 216 and 432 relative to the prefab.
		/// </summary>
		private const int GachaListItemOffset = -432;
		private const int GachaListItemSize = 216;
		/// <summary>
		/// PlayTween starts only the UIPlayTween components on this panel whose tweenGroup equals
		/// this value.
		/// </summary>
		private const int PlayTweenGroupIn = 3;
		private const int PlayTweenGroupOut = 4;
		/// <summary>
		/// Prefix joined with ItemSpec.GachaImageFileName to form the texture path for item slots.
		/// </summary>
		private const string IconPath = "shopgacha/";

		[System.Serializable]
		public class Widgets
		{

			public UILabel labelYP;

			public GameObject goLabelYPBG;
			public GameObject goLabelYPCapiton;
			public GameObject goLabelYPUnit;
			public UIButton buttonReturn;
			public UIButton buttonOnemore;
			public UIScrollView scrollview;
		}

		public Widgets widgets;

		/// <summary>
		/// Rows created by CoOpen, one for every five results; the last entry is the row that
		/// receives new slots.
		/// </summary>
		private List<GameObject> goGachListList = null;
		public GameObject prefabGachaList;
		public GameObject prefabGachaListItem;
		public GameObject prefabMiniCard;
		/// <summary>
		/// Seconds between reveals: result i becomes visible (i + 1) * delayTime seconds after
		/// initialization finishes.
		/// </summary>
		public float delayTime;
		public Camera camera3d;

		/// <summary>
		/// Pairs a hidden slot with the time left before Update reveals it.
		/// </summary>
		private class AppearEffect
		{
			public float timer;
			public GameObject item;
		}

		private List<AppearEffect> appearEffectList;
		/// <summary>
		/// Set at the very end of CoOpen, so reveal timers start counting only after every slot,
		/// including async texture loads, has been built.
		/// </summary>
		private bool isInitialized;
		private GachaPlayInfo gachaPlayInfo;

		AppUIScrollViewController scrollViewController;

		/// <summary>
		/// Stays null if no ShopGachaSceneWorker or no "CameraUITop" child is found, and every
		/// toggle of it is then skipped.
		/// </summary>
		private GameObject UITopCamera = null;

		void Start()
		{
			EventDelegate.Add(widgets.buttonReturn.onClick, OnClickReturn);
			EventDelegate.Add(widgets.buttonOnemore.onClick, OnClickOnemore);

			//念のため、自動で演出再生されないようにしておく
			UIPlayTween playTween = widgets.buttonOnemore.gameObject.GetComponent<UIPlayTween>();
			playTween.enabled = false;
			//ガチャ演出中、トップ画面のボタンを押せなくする。
			ShopGachaSceneWorker worker = SceneManager.FindWorker<ShopGachaSceneWorker>();
			if (worker != null)
			{
				UITopCamera = worker.Root.gameObject.FindChild("CameraUITop", true);
			}
		}

		/// <summary>
		/// The null check covers a panel destroyed before CoOpen ever created the scroll
		/// controller.
		/// </summary>
		public override void OnDestroy()
		{
			widgets = null;
			goGachListList = null;
			prefabGachaList = null;
			prefabGachaListItem = null;
			prefabMiniCard = null;
			if (scrollViewController != null)
			{
				scrollViewController.Dispose();
				scrollViewController = null;
			}

			base.OnDestroy();
		}

		/// <summary>
		/// playInfo is kept for the retry dialog, which reads its price and gachaCount.
		/// </summary>
		public void Open(List<GachaResult> list, int yp, int totalYp, GachaPlayInfo playInfo, bool retryButtonEnabled)
		{
			camera3d.gameObject.SetActive(false);
			gachaPlayInfo = playInfo;
			// The panel must be active before StartCoroutine, because Unity cannot start a
			// coroutine on an inactive GameObject.
			gameObject.SetActive(true);
			StartCoroutine(CoOpen(list, yp, totalYp, retryButtonEnabled));
			// This tutorial notification fires right away, before CoOpen has finished building the
			// list.
			TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.GACHA_RESULT_OPEN, null);
			if (UITopCamera != null)
			{
				NGUITools.SetActive(UITopCamera, false);
			}
		}

		void Update()
		{
			if (isInitialized == false)
			{
				return;
			}

			// A slot that is already active is skipped, so each slot is revealed only once and its
			// timer stops counting down.
			foreach (AppearEffect ae in appearEffectList)
			{
				if (ae.item.activeSelf == true)
				{
					continue;
				}

				ae.timer -= Time.deltaTime;
				// Example: with delayTime 0.2, the third result (i = 2) starts at 0.6 and appears
				// about 0.6 seconds after isInitialized is set.
				if (ae.timer < 0)
				{
					ae.item.SetActive(true);

					TweenAlpha[] tweens = ae.item.GetComponentsInChildren<TweenAlpha>();
					if (tweens != null)
					{
						// The sound plays once for each TweenAlpha found under the slot, not once
						// per slot.
						foreach (TweenAlpha tw in tweens)
						{
							SeHandler.Instance.Play(181);
							tw.ResetToBeginning();
							tw.Play(true);
						}
					}
				}
			}
		}

		private IEnumerator CoOpen(List<GachaResult> list, int yp, int totalYp, bool retryButtonEnabled)
		{
			// The text is set even when yp is 0 or less and the label group is hidden below.
			widgets.labelYP.text = StringConversion.CommaStyle(yp);

			//の値が0より大きければラベル群を表示し、そうでなければ表示しない
			if(0 < yp)
			{
				widgets.labelYP.gameObject.SetActive(true);
				widgets.goLabelYPBG.SetActive(true);
				widgets.goLabelYPCapiton.SetActive(true);
				widgets.goLabelYPUnit.SetActive(true);
			}else{
				widgets.labelYP.gameObject.SetActive(false);
				widgets.goLabelYPBG.SetActive(false);
				widgets.goLabelYPCapiton.SetActive(false);
				widgets.goLabelYPUnit.SetActive(false);
			}
			scrollViewController = new AppUIScrollViewController(widgets.scrollview.gameObject, widgets.scrollview.verticalScrollBar.gameObject, false);
			scrollViewController.RemoveAll();

			PlayTween(gameObject, PlayTweenGroupIn);

			goGachListList = new List<GameObject>();

			int local_index = 0;
			appearEffectList = new List<AppearEffect>();
			for (int i = 0; i < list.Count; i++)
			{
				// Results 0 to 4 go into the first row; result 5 opens a new row and resets
				// local_index to 0 for the first slot.
				if ((i % GachaListInItemNum) == 0)
				{
					GameObject item_list = scrollViewController.AddItem(prefabGachaList, false);
					BoxCollider col = item_list.gameObject.GetComponent<BoxCollider>();
					if (col)
					{
						col.enabled = true;
					}

					goGachListList.Add(item_list);
					local_index = 0;
				}

				// Because i = 0 always creates a row, the index is at least 0 whenever the list is
				// non-empty.
				int index = goGachListList.Count - 1;
				if (index >= 0)
				{
					GameObject item = AddChild(goGachListList[index], prefabGachaListItem);
					Vector3 local_pos = item.transform.localPosition;
					item.transform.localPosition = new Vector3(
						local_pos.x + GachaListItemOffset + GachaListItemSize * local_index,
						local_pos.y, local_pos.z);
					// Slots start hidden and are shown by Update when their timer runs out.
					item.gameObject.SetActive(false);

					TweenAlpha tw = item.gameObject.GetComponentInChildren<TweenAlpha>();
					if (tw)
					{
						tw.ResetToBeginning();
						// Resetting the fade here makes it start from its initial alpha when
						// Update plays it later.
						tw.StopAndReset();
					}

					AppearEffect ae = new AppearEffect();
					ae.item = item;
					ae.timer = (i + 1) * delayTime;
					appearEffectList.Add(ae);

					// Players and managers are filled at once, while other items wait for their
					// texture load, so later slots are not created until earlier loads finish.
					CommonDefine.PresentType item_type = (CommonDefine.PresentType)list[i].itemType;
					if(item_type == CommonDefine.PresentType.PLAYER)
					{
						SetPlayer(item, list[i]);
					}
					else if(item_type == CommonDefine.PresentType.MANAGER)
					{
						SetManager(item, list[i]);
					}
					else
					{
						yield return StartCoroutine(CoSetItem(item, list[i]));
					}
					local_index++;
				}
			}

			// Opening the scroll view waits until every row and slot exists.
			scrollViewController.Open(false);

			// The buttons are enabled only here, after the list is complete.
			BoxCollider CloseColl = widgets.buttonReturn.gameObject.GetComponent<BoxCollider>();
			CloseColl.enabled = true;
			widgets.buttonReturn.isEnabled = true;

			BoxCollider OneColl = widgets.buttonOnemore.gameObject.GetComponent<BoxCollider>();
			OneColl.enabled = true;

			if(retryButtonEnabled) {
				widgets.buttonOnemore.gameObject.SetActive(true);
			}
			else {
				widgets.buttonOnemore.gameObject.SetActive(false);
			}

			// Sends totalYp to the top bar, while the yp label shows the amount gained from this
			// draw.
			PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateYP).With(totalYp));

			isInitialized = true;
			TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.BUTTON_GACHA_RESULT_RETURN, widgets.buttonReturn.gameObject);
		}

		private void SetPlayer(GameObject go, GachaResult result)
		{
			PlayerSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(result.itemId);
			// If the spec is missing, the slot is still revealed later, but its card child stays
			// hidden and the caption is not set.
			if (spec == null)
			{
				return;
			}

			GameObject player_minicard = go.FindChild("Item_Player_Card", true);
			player_minicard.SetActive(true);

			MiniCardDrawer drawer = player_minicard.GetComponentInChildren<MiniCardDrawer>();
			// The drawer is set twice. The second call replaces the first with info built at RARE
			// and updated from result.parameters.
			drawer.SetPlayerInfo(spec, Rarity.C, 0, 0, false, 0);

			PlayerInfo player_info = Define.Player.PlayerDefines.CreatePlayerInfo(result.itemId, CommonDefine.Rarity.RARE);
			Define.Player.PlayerDefines.UpdatePlayerInfo(player_info, result.parameters);
			drawer.SetPlayerInfo(player_info);

			drawer.SetOthersCard();
			drawer.OnDoubleClickAction += OnDoubleClickMiniCard;

			BoxCollider col = drawer.gameObject.GetComponent<BoxCollider>();
			if (col != null)
			{
				col.enabled = true;
			}

			UILabel label = go.FindChild("Label_Caption", true).GetComponent<UILabel>();
			if (label != null)
			{
				Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>{
					{TextWildCard.PLAYER_NAME, spec.FullName},
					{TextWildCard.NUMBER, result.itemCount.ToString()}
				};
				// The caption fills the name and count wildcards of SHOP_GACHA_ITEM.
				label.text = GetText(TextId.SHOP_GACHA_ITEM, wc);
			}
		}

		private void SetManager(GameObject go, GachaResult result)
		{
			ManagerSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(result.itemId);
			if (spec == null)
			{
				return;
			}

			GameObject manager_minicard = go.FindChild("Item_Player_Card", true);
			manager_minicard.SetActive(true);

			// The manager card is shown with a fixed status: HARD rarity, and zero overlap,
			// remaining and contract values.
			ManagerStatus st = new ManagerStatus();
			st.rare = (int)CommonDefine.Rarity.HARD;
			st.orverlapCount = 0;
			st.remaining = 0;
			st.contractFlag = 0;

			ManagerCard mcard = new ManagerCard(result.itemId, st, spec);

			MiniCardDrawer drawer = manager_minicard.GetComponentInChildren<MiniCardDrawer>();
			//ガチャでは契約アイコンなしで表示する
			drawer.SetManagerInfo(mcard, false);
			drawer.SetOthersCard();
			drawer.OnDoubleClickAction += OnDoubleClickManagerMiniCard;

			BoxCollider col = drawer.gameObject.GetComponent<BoxCollider>();
			if (col != null)
			{
				col.enabled = true;
			}

			UILabel label = go.FindChild("Label_Caption", true).GetComponent<UILabel>();
			if (label != null)
			{
				Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>{
					{TextWildCard.PLAYER_NAME, spec.FullName},
					{TextWildCard.NUMBER, result.itemCount.ToString()}
				};
				label.text = GetText(TextId.SHOP_GACHA_ITEM, wc);
			}
		}

		private IEnumerator CoSetItem(GameObject go, GachaResult result)
		{
			ItemSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(result.itemId);
			if (spec == null)
			{
				yield break;
			}

			// The item type selects which child of the slot is shown: skill, skill material, or
			// the ticket layout for every other type.
			switch ((Zentenix.Define.ItemInfo.Type)spec.Type)
			{
			case Zentenix.Define.ItemInfo.Type.SKILL:
				yield return StartCoroutine(CoSetSkillItem(go, spec));
				break;
			case Zentenix.Define.ItemInfo.Type.SKILL_MATERIAL:
				yield return StartCoroutine(CoSetSkillMaterialItem(go, spec));
				break;
			default:
				yield return StartCoroutine(CoSetItem(go, spec));
				break;
			}

			// The caption is written after the icon coroutine ends, using the item spec's Name.
			UILabel caption = go.FindChild("Label_Caption", true).GetComponent<UILabel>();
			if (caption != null)
			{
				Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.PLAYER_NAME, spec.Name},
					{TextWildCard.NUMBER, result.itemCount.ToString()}
				};
				caption.text = GetText(TextId.SHOP_GACHA_ITEM, wc);
			}
		}

		private IEnumerator CoSetSkillItem(GameObject go, ItemSpec spec)
		{
			GameObject root = go.FindChild("Item_Skill", true);
			root.SetActive(true);
			AssetLoader loader = AssetLoader.Create();
			// The coroutine waits here until the texture at IconPath plus the image file name has
			// loaded.
			yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.Function, IconPath + spec.GachaImageFileName);
			Texture2D texture = loader.GetAsset<Texture2D>();
			loader.UnLoadAll();
			if (texture != null)
			{
				UITexture uitex = root.GetComponentInChildren<UITexture>();
				if (uitex != null)
				{
					uitex.mainTexture = texture;
				}
			}

			// The level icon falls back to level 1 when no skill spec exists for this item id.
			UISprite uisprite = root.GetComponentInChildren<UISprite>();
			if (uisprite)
			{
				SkillInfoSpec spec_skill = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(spec.Id);
				if (spec_skill != null)
				{
					Define.Skill.SkillDefines.SetLevelIcon(uisprite, spec_skill.Level);
				}
				else
				{
					Define.Skill.SkillDefines.SetLevelIcon(uisprite, 1);
				}
			}
			yield return null;
		}

		private IEnumerator CoSetSkillMaterialItem(GameObject go, ItemSpec spec)
		{
			GameObject root = go.FindChild("Item_Skill_Material", true);
			root.SetActive(true);
			AssetLoader loader = AssetLoader.Create();
			yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.Function, IconPath + spec.GachaImageFileName);
			Texture2D texture = loader.GetAsset<Texture2D>();
			loader.UnLoadAll();
			if (texture != null)
			{
				UITexture uitex = root.GetComponentInChildren<UITexture>();
				if (uitex != null)
				{
					uitex.mainTexture = texture;
				}
			}

			UISprite uisprite = root.GetComponentInChildren<UISprite>();
			if (uisprite)
			{
				// Same as the skill case, but the level comes from the skill material level spec,
				// with 1 as the fallback.
				SkillMaterialLevelSpec spec_material = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialLevelSpec(spec.Id);
				if (spec_material != null)
				{
					Define.Skill.SkillDefines.SetLevelIcon(uisprite, spec_material.Level);
				}
				else
				{
					Define.Skill.SkillDefines.SetLevelIcon(uisprite, 1);
				}
			}
			yield return null;
		}

		/// <summary>
		/// Default layout for item types other than skill and skill material: a texture only, with
		/// no level icon.
		/// </summary>
		private IEnumerator CoSetItem(GameObject go, ItemSpec spec)
		{
			GameObject root = go.FindChild("Item_Ticket", true);
			root.SetActive(true);
			AssetLoader loader = AssetLoader.Create();
			yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.Function, IconPath + spec.GachaImageFileName);
			Texture2D texture = loader.GetAsset<Texture2D>();
			loader.UnLoadAll();
			if (texture != null)
			{
				UITexture uitex = root.GetComponentInChildren<UITexture>();
				if (uitex != null)
				{
					uitex.mainTexture = texture;
				}
			}
			yield return null;
		}

		/// <summary>
		/// Double-clicking a player card opens the big card scene with the drawer's player info.
		/// </summary>
		private void OnDoubleClickMiniCard(GameObject minicard)
		{
			SeHandler.Play(SystemSeID.Click);
			MiniCardDrawer drawer = minicard.GetComponent<MiniCardDrawer>();
			SceneManager.AddScene(ScenePattern.BigCard, new object[] {
				drawer.Info, Zentenix.Define.BigCard.BigCardDispType.Base
			});
		}

		/// <summary>
		/// The manager version passes the drawer's mCard instead of Info.
		/// </summary>
		private void OnDoubleClickManagerMiniCard(GameObject minicard)
		{
			SeHandler.Play(SystemSeID.Click);
			MiniCardDrawer drawer = minicard.GetComponent<MiniCardDrawer>();
			SceneManager.AddScene(ScenePattern.BigCard, new object[] {
				drawer.mCard, Zentenix.Define.BigCard.BigCardDispType.Base
			});
		}

		/// <summary>
		/// Posts the CloseGacha cue and turns the top UI camera back on.
		/// </summary>
		private void OnClickReturn()
		{
			SeHandler.Play(SystemSeID.Cancel);
			PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.CloseGacha));

			if (UITopCamera != null)
			{
				NGUITools.SetActive(UITopCamera, true);
			}
		}

		private void OnClickOnemore()
		{
			SeHandler.Play(SystemSeID.Click);
			//一回余分にガチャをするかどうか聞く
			string dialogHeader  = GetText(TextId.SHOP_GACHA_CONFIRM);
			string leftButton = GetText(TextId.COMM_OK);
			string rightButton = GetText(TextId.COMM_CANCEL);

			string dialogContent = string.Empty;
			int cost = gachaPlayInfo.price;
			// The balance shown in the dialog is read from ShopSceneWorker at the moment of the
			// click.
			int ball = ShopSceneWorker.AmountOfTsukutama;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			if (cost == 0) // 無料ガチャだった場合
			{
				sb.AppendLine( GetText(TextId.SHOP_GACHA_CONFIRM_TEXT_BALL_FREE,
					new Dictionary<TextWildCard, string>{{TextWildCard.GACHA_COUNT, gachaPlayInfo.gachaCount.ToString()}} ) );
			}
			else
			{
				sb.AppendLine( GetText(TextId.SHOP_GACHA_CONFIRM_TEXT_BALL,
					new Dictionary<TextWildCard, string>{{TextWildCard.YP, cost.ToString()},			{TextWildCard.GACHA_COUNT, gachaPlayInfo.gachaCount.ToString()}} ) );
			}
			// A blank line separates the cost text from the balance line.
			sb.AppendLine();
			sb.AppendLine( GetText(TextId.SHOP_GACHA_CONFIRM_BALL_NUM, new Dictionary<TextWildCard, string>{{TextWildCard.BALL_CNT, ball.ToString()}} ) );

			dialogContent = sb.ToString();

			// The left button is OK and the right is Cancel; both are routed to
			// OnClickDialogButton.
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(dialogHeader , dialogContent, 
				leftButton, rightButton, OnClickDialogButton, false, false);

		}
		/// <summary>
		/// Only the left (OK) button is handled, so Cancel just closes the dialog and leaves the
		/// result panel open.
		/// </summary>
		private void OnClickDialogButton(SystemDialogManager.Button button)
		{
			switch(button){
			case SystemDialogManager.Button.Left:
				UIPlayTween playTween = widgets.buttonOnemore.gameObject.GetComponent<UIPlayTween>();
				if (playTween != null)
				{
					// The tween was disabled in Start, so it plays only after the player confirms
					// here.
					playTween.enabled = true;
					playTween.Play(true);
				}
				PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.RePlayGacha));

				if (UITopCamera != null)
				{
					NGUITools.SetActive(UITopCamera, true);
				}
				break;
			}
		}

		private void PlayTween(GameObject go, int tweenGroup)
		{
			// GetComponents reads the components on go itself, not on its children.
			UIPlayTween[] tweens = go.GetComponents<UIPlayTween>();
			foreach (UIPlayTween tw in tweens)
			{
				if (tw.tweenGroup == tweenGroup)
				{
					tw.ResetToBeginning();
					tw.Play(true);
				}
			}
		}
	}
}
