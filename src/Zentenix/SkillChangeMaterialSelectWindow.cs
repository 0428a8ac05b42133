/*
 * Lets the user browse skill materials that can be obtained by exchange, filtered by a category
 * tab (fielder or pitcher) and a level tab from 1 to 6. Open runs Setup, which fetches the
 * material detail window, moves the level selection to a level with exchange entries, enables only
 * level tabs that have entries, and then opens the window. The onOpen callback builds the list.
 * CreateList lays out the matching materials two per row, with owned counts taken from the
 * worker's synthesis data. Clicking a material opens the detail window; when it reports an
 * exchange through onCreate, OnCreate adds the gained amounts to that data and rebuilds the list.
 * Every handler shares selectCategory and selectLevel and reads them again on each rebuild.
 */
using System;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Skill;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using CommonDefine = Zentenix.Define.CommonDefine;
using CombType = System.Int32;
using ItemListType = System.Int32;

namespace Zentenix
{
	//---------------------------------------------
	//	スキル合成素材選択ウィンドウ
	//---------------------------------------------
	public class SkillChangeMaterialSelectWindow : AppUIWindow
	{


		//変数 ---------------------------------------------
		// パネル参照用
		private AppUIToggle m_level1Toggle = null;
		private AppUIToggle m_level2Toggle = null;
		private AppUIToggle m_level3Toggle = null;
		private AppUIToggle m_level4Toggle = null;
		private AppUIToggle m_level5Toggle = null;
		private AppUIToggle m_level6Toggle = null;
		private AppUIToggle m_fielderToggle = null;
		private AppUIToggle m_pitcherToggle = null;
		private AppUIScrollViewController m_scrollView = null;
		private GameObject m_listItem = null;

		// 素材選択窓
		private SkillChangeMaterialWindow m_skillChangeMaterialWindow = null;	// 素材詳細窓
		/// <summary>
		/// There are six level toggles. This value is both the starting selectLevel and the top of
		/// the downward search in AdjustSelectLevelTab.
		/// </summary>
		private int MATERIAL_LEVEL_MAX = 6;


		/// <summary>
		/// 選択中のタブ情報
		/// </summary>
		private CommonDefine.SkillCategory selectCategory = CommonDefine.SkillCategory.Fielder;
		/// <summary>
		/// Holds 1 to 6, the level whose materials CreateList shows.
		/// </summary>
		private int selectLevel;
		//変数 終わり


		//constructor ---------------------------------------------
		//	コンストラクタ
		//---------------------------------------------
		public SkillChangeMaterialSelectWindow(AppUIControl parent, GameObject go) : base(parent, go, Type.None, true, true){
			InitializeUI();
		}

		//init ---------------------------------------------
		//	UIの初期化
		//---------------------------------------------
		public void InitializeUI()
		{
			m_level1Toggle = CreateAppUIToggle("Panel_ChangeMaterialSelect/Tab_Lv/Tab_Lv1");
			if (m_level1Toggle != null)
			{
				m_level1Toggle.onChange += OnChangeLevel1;
				// The level 1 tab starts off and the level 6 tab starts on, matching the initial
				// selectLevel of MATERIAL_LEVEL_MAX.
				m_level1Toggle.SetToggleState(false);
			}

			m_level2Toggle = CreateAppUIToggle("Panel_ChangeMaterialSelect/Tab_Lv/Tab_Lv2");
			if (m_level2Toggle != null)
			{
				m_level2Toggle.onChange += OnChangeLevel2;
			}

			m_level3Toggle = CreateAppUIToggle("Panel_ChangeMaterialSelect/Tab_Lv/Tab_Lv3");
			if (m_level3Toggle != null)
			{
				m_level3Toggle.onChange += OnChangeLevel3;
			}

			m_level4Toggle = CreateAppUIToggle("Panel_ChangeMaterialSelect/Tab_Lv/Tab_Lv4");
			if (m_level4Toggle != null)
			{
				m_level4Toggle.onChange += OnChangeLevel4;
			}

			m_level5Toggle = CreateAppUIToggle("Panel_ChangeMaterialSelect/Tab_Lv/Tab_Lv5");
			if (m_level5Toggle != null)
			{
				m_level5Toggle.onChange += OnChangeLevel5;
			}

			m_level6Toggle = CreateAppUIToggle("Panel_ChangeMaterialSelect/Tab_Lv/Tab_Lv6");
			if (m_level6Toggle != null)
			{
				m_level6Toggle.onChange += OnChangeLevel6;
				m_level6Toggle.SetToggleState(true);
			}

			m_fielderToggle = CreateAppUIToggle("Panel_ChangeMaterialSelect/Tab_Categoly/Tab_Fielder");
			if (m_fielderToggle != null)
			{
				m_fielderToggle.onChange += OnChangeFielder;
			}

			m_pitcherToggle = CreateAppUIToggle("Panel_ChangeMaterialSelect/Tab_Categoly/Tab_Pitcher");
			if (m_pitcherToggle != null)
			{
				m_pitcherToggle.onChange += OnChangePitcher;
			}


			// The row template is moved out of the scroll content and hidden. It stays as the
			// prefab that AddItem receives for each row.
			m_listItem = GetGameObjectFromPath("Panel_ChangeMaterialSelect/Scroll View/Listitem_Set_SkillMaterial");
			if (m_listItem != null)
			{
				m_listItem.transform.parent = this.gameObject.transform;
				m_listItem.transform.localPosition = new Vector3(0f,0f,0f);
				m_listItem.SetActive(false);
			}

			GameObject baseitem = GetGameObjectFromPath("Panel_ChangeMaterialSelect/Scroll View");
			GameObject scrollbar = GetGameObjectFromPath("Panel_ChangeMaterialSelect/Scroll Bar");
			m_scrollView = new AppUIScrollViewController(baseitem, scrollbar, false);

			//後で変更後のスクロールビューコンポーネントでは、UIGridが必要ないので、削除しておく
			if (baseitem != null)
			{
				UIGrid uigrid = baseitem.GetComponent<UIGrid>();
				GameObject.Destroy(uigrid);
			}

			//縦並びにするための値
			UILayeredWindow uiLayeredWindow = PanelRoot.GetComponent<UILayeredWindow>();
			if (uiLayeredWindow != null) {
				uiLayeredWindow.TogetherTop = true;
				uiLayeredWindow.IsBlur      = false;
			}

			// The defaults are fielder and level 6 until Setup adjusts them.
			selectCategory = CommonDefine.SkillCategory.Fielder;
			selectLevel = MATERIAL_LEVEL_MAX;

			// The list is built from the onOpen callback, after base.Open, not inside Open itself.
			onOpen += OnOpened;
		}

		//Open ---------------------------------------------
		//	オープン
		//---------------------------------------------
		public override void Open(object args)
		{
			// args is ignored; the window always starts from the stored category and level.
			Setup();
		}

		//Setup ---------------------------------------------
		//	枠をセットアップする
		//---------------------------------------------
		private void Setup()
		{
			// With no SkillSceneWorker, Setup returns before base.Open and the window stays
			// closed.
			SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();
			if (worker == null)
			{
				return;
			}

			// The detail window is fetched only on the first Setup, so its close handler is
			// attached only once.
			if (m_skillChangeMaterialWindow == null)
			{
				m_skillChangeMaterialWindow = worker.GetChagneMaterialWindow();
				m_skillChangeMaterialWindow.onClose += OnCloseChangeMaterial;
			}

			// 交換可能アイテムのありえないレベル情報から表示をする
			AdjustSelectLevelTab();

			// レベルタブを設定する
			SetupLevelTab();

			// Tab state is settled before opening, so the CreateList triggered by onOpen uses the
			// adjusted level.
			base.Open();
		}

		//---------------------------------------------
		/// <summary>
		/// コールバック
		/// </summary>
		//---------------------------------------------
		private void OnOpened(object sender, object args)
		{
			// リスト作成
			CreateList();
		}

		//---------------------------------------------
		/// <summary>
		/// リスト作成
		/// </summary>
		//---------------------------------------------
		private void CreateList()
		{
			SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();

			// props supplies owned material counts and specList supplies the materials for each
			// level.
			List<SynthesisDataProperty> props = worker.GetSkilSynthesisDataList();
			List<SkillMaterialLevelSpec> specList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialLevelSpecList();

			// Clears the previous rows, because every tab change or exchange rebuilds the list
			// from scratch.
			m_scrollView.RemoveAll();

			List<SkillExchangeInfo> info = worker.GetSkillExchangeInfo();
			int cnt = 0;
			GameObject go;
			GameObject baseItem = null;
			GameObject leftItem = null;
			GameObject rightItem = null;

			//-------------------------------------------
			//	選択レベルに適応した素材だけをリストに追加する
			//-------------------------------------------
			foreach (SkillMaterialLevelSpec spec in specList)
			{
				if (spec.Level != selectLevel)
				{
					continue;
				}

				// Only materials that have an exchange entry are shown. An entry with category 0
				// matches both the fielder and the pitcher tab.
				SkillExchangeInfo first = info.Find(s => ((s.itemId == spec.SkillMaterialId) && ((s.category == (Int32)selectCategory) || (s.category == 0))));
				if (first == null)
				{
					continue;
				}

				// 2個表示のための、ベースを作る
				if (cnt % 2 == 0)
				{
					// cnt counts only the materials shown. An even cnt starts a new row with both
					// halves hidden, and the material goes left; an odd cnt fills the right half
					// of the same row. Example: cnt 0 starts row 1 left, cnt 1 is row 1 right, cnt
					// 2 starts row 2. After an odd number of materials the last right half stays
					// hidden.
					baseItem = m_scrollView.AddItem(m_listItem, false);
					baseItem.SetActive(true);

					// The row background sits at depth 0 and both halves at depth 1, so the items
					// draw above it.
					UISprite uiSpriteBase = baseItem.AddComponent<UISprite>();
					if (uiSpriteBase != null)
					{
						uiSpriteBase.depth = 0;
					}

					leftItem = UnityExtention.FindChildPath(baseItem, "Listitem_SkillMaterial_L");
					leftItem.SetActive(false);
					// UIDragScrollView lets a drag that starts on an item scroll the view.
					leftItem.AddComponent<UIDragScrollView>();
					UISprite leftSprite = leftItem.AddComponent<UISprite>();
					if (leftSprite != null)
					{
						leftSprite.depth = 1;
					}

					rightItem = UnityExtention.FindChildPath(baseItem, "Listitem_SkillMaterial_R");
					rightItem.SetActive(false);
					rightItem.AddComponent<UIDragScrollView>();
					UISprite rightSprite = rightItem.AddComponent<UISprite>();
					if (rightSprite != null)
					{
						rightSprite.depth = 1;
					}
				}

				// どちらのアイテムを使用するかを判定して、アイテムにデータを設定する
				GameObject itemObject;
				if (cnt % 2 == 0)
				{
					leftItem.SetActive(true);
					itemObject = leftItem;
				}
				else
				{
					rightItem.SetActive(true);
					itemObject = rightItem;
				}

				// 所持数を探索する
				Int32 ownMaterialNum = 0;
				// Takes the count from the first matching material across all synthesis entries.
				// The count is 0 if the material appears nowhere.
				bool findMaterial = false;
				foreach (SynthesisDataProperty prop in props)
				{
					foreach (SynthesisMaterialParam param in prop.materials)
					{
						if (param.id == spec.SkillMaterialId)
						{
							ownMaterialNum = param.count;
							findMaterial = true;
							break;
						}
					}
					if (findMaterial == true)
					{
						break;
					}
				}

				// 素材名情報
				ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(spec.SkillMaterialId);
				// A material with no item spec is skipped, and cnt is not advanced.
				if (itemSpec == null)
				{
					continue;
				}

				// レベル情報
				SkillLevelIconNameSpec lspec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillLevelIconNameSpec(spec.Level);
				if (lspec == null)
				{
					return;
				}

				// 素材名ラベル
				go = UnityExtention.FindChild(itemObject, "Label_SkillMaterialName", true);
				if (go != null)
				{
					UILabel uiLabel = go.GetComponent<UILabel>();
					if (uiLabel != null)
					{
						uiLabel.text = itemSpec.Name;
						uiLabel.NoLocalize();
					}
				}

				// 所持数ラベル
				go = UnityExtention.FindChild(itemObject, "Label_OwnMaterialNum", true);
				if (go != null)
				{
					UILabel uiLabel = go.GetComponent<UILabel>();
					if (uiLabel != null)
					{
						// The owned count is substituted into the localized text template.
						Dictionary<TextWildCard, string> replaceList = new Dictionary<TextWildCard, string>()
                        {
							{ TextWildCard.SkillMaterialOwns, ownMaterialNum.ToString() }
                        };

						uiLabel.text = GetText(TextId.SKILLCHANGE_MATERIALNAME_NUM, replaceList);
						uiLabel.NoLocalize();
					}
				}

				// アイコン情報
				go = UnityExtention.FindChild(itemObject, "SkillMaterial_Icon", true);
				if (go != null)
				{
					UISprite uiSprite = go.GetComponent<UISprite>();
					if (uiSprite != null)
					{
						uiSprite.spriteName = itemSpec.ImageName;
					}
				}

				// レベルアイコン情報
				go = UnityExtention.FindChild(itemObject, "SkillMaterial_Lv", true);
				if (go != null)
				{
					UISprite uiSprite = go.GetComponent<UISprite>();
					if (uiSprite != null)
					{
						uiSprite.spriteName = lspec.IconName;
					}
				}

				// クリックコールバック
				Int32 materialId = spec.SkillMaterialId;
				UIButton button = itemObject.GetComponent<UIButton>();

				EventDelegate.Add(button.onClick, delegate ()
				{
					SeHandler.Instance.Play(SystemSeID.Click);
					m_skillChangeMaterialWindow.Open(new SkillChangeMaterialWindow.Argument(selectCategory, materialId));
					// OnCreate is attached after opening the detail window and detached in
					// OnCloseChangeMaterial.
					m_skillChangeMaterialWindow.onCreate += OnCreate;
				});

				cnt++;
			}

			// The scroll view is opened only after every row has been added.
			m_scrollView.Open(true);
		}


		//---------------------------------------------
		/// <summary>
		/// 交換後素材情報　ウィンドウクローズコールバック
		/// </summary>
		//---------------------------------------------
		private void OnCloseChangeMaterial(object sender, object args)
		{
			// Detaches the exchange handler that was attached on click, so a later open starts
			// without it.
			m_skillChangeMaterialWindow.onCreate -= OnCreate;
		}

		//---------------------------------------------
		/// <summary>
		/// 野手タブ切り替え
		/// </summary>
		//---------------------------------------------
		private void OnChangeFielder(object sender, object args)
		{
			// args carries the toggle's new state. Only the tab turning on acts, so the tab
			// turning off does not rebuild. The level is adjusted first, so the list and the tab
			// enabling both use the new category.
			if ((bool)args)
			{
				selectCategory = CommonDefine.SkillCategory.Fielder;
				AdjustSelectLevelTab();
				CreateList();
				SetupLevelTab();
			}
		}

		//---------------------------------------------
		/// <summary>
		/// 投手タブ切り替え
		/// </summary>
		//---------------------------------------------
		private void OnChangePitcher(object sender, object args)
		{
			if ((bool)args)
			{
				selectCategory = CommonDefine.SkillCategory.Pitcher;
				AdjustSelectLevelTab();
				CreateList();
				SetupLevelTab();
			}
		}

		//---------------------------------------------
		/// <summary>
		/// 選択レベルタブを調整する
		/// </summary>
		//---------------------------------------------
		private void AdjustSelectLevelTab()
		{
			// Without a worker, the selected level is left unchanged.
			SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();
			if (worker == null)
			{
				return;
			}

			// 現在のカテゴリで、選択されたスキルレベルに交換リストが存在するなら、レベルタブは変更しない
			if (worker.GetSkillExchangeInfo(selectLevel, (int)selectCategory).Count > 0)
			{
				return;
			}

			// レベルタブ情報を調整する
			for (int i = MATERIAL_LEVEL_MAX; i >= 1; --i)
			{
				if (worker.GetSkillExchangeInfo(i, (int)selectCategory).Count > 0)
				{
					selectLevel = i;
					// Turns on the toggle that matches the chosen level, so the tab display
					// follows selectLevel.
					switch (selectLevel)
					{
						case 1:
							m_level1Toggle.SetToggleState(true, true);
							break;

						case 2:
							m_level2Toggle.SetToggleState(true, true);
							break;

						case 3:
							m_level3Toggle.SetToggleState(true, true);
							break;

						case 4:
							m_level4Toggle.SetToggleState(true, true);
							break;

						case 5:
							m_level5Toggle.SetToggleState(true, true);
							break;

						case 6:
							m_level6Toggle.SetToggleState(true, true);
							break;
					}
					break;
				}
			}
		}

		//---------------------------------------------
		/// <summary>
		/// レベルタブの設定
		/// </summary>
		//---------------------------------------------
		private void SetupLevelTab()
		{
			SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();
			if (worker == null)
			{
				return;
			}

			// カテゴリが変わるので、スキルレベルの交換リストのカウントも変わる
			if (worker.GetSkillExchangeInfo(1, (int)selectCategory).Count <= 0)
			{
				m_level1Toggle.Enabled = false;
			}
			else
			{
				m_level1Toggle.Enabled = true;
			}

			if (worker.GetSkillExchangeInfo(2, (int)selectCategory).Count <= 0)
			{
				m_level2Toggle.Enabled = false;
			}
			else
			{
				m_level2Toggle.Enabled = true;
			}

			if (worker.GetSkillExchangeInfo(3, (int)selectCategory).Count <= 0)
			{
				m_level3Toggle.Enabled = false;
			}
			else
			{
				m_level3Toggle.Enabled = true;
			}

			if (worker.GetSkillExchangeInfo(4, (int)selectCategory).Count <= 0)
			{
				m_level4Toggle.Enabled = false;
			}
			else
			{
				m_level4Toggle.Enabled = true;
			}

			if (worker.GetSkillExchangeInfo(5, (int)selectCategory).Count <= 0)
			{
				m_level5Toggle.Enabled = false;
			}
			else
			{
				m_level5Toggle.Enabled = true;
			}

			if (worker.GetSkillExchangeInfo(6, (int)selectCategory).Count <= 0)
			{
				m_level6Toggle.Enabled = false;
			}
			else
			{
				m_level6Toggle.Enabled = true;
			}
		}

		//---------------------------------------------
		/// <summary>
		/// スキルレベル1選択
		/// </summary>
		//---------------------------------------------
		private void OnChangeLevel1(object sender, object args)
		{
			// Every level handler follows the same pattern: only the toggle turning on sets
			// selectLevel and rebuilds the list.
			if ((bool)args)
			{
				selectLevel = 1;
				CreateList();
			}
		}

		//---------------------------------------------
		/// <summary>
		/// スキルレベル2選択
		/// </summary>
		//---------------------------------------------
		private void OnChangeLevel2(object sender, object args)
		{
			if ((bool)args)
			{
				selectLevel = 2;
				CreateList();
			}
		}

		//---------------------------------------------
		/// <summary>
		/// スキルレベル3選択
		/// </summary>
		//---------------------------------------------
		private void OnChangeLevel3(object sender, object args)
		{
			if ((bool)args)
			{
				selectLevel = 3;
				CreateList();
			}
		}

		//---------------------------------------------
		/// <summary>
		/// スキルレベル4選択
		/// </summary>
		//---------------------------------------------
		private void OnChangeLevel4(object sender, object args)
		{
			if ((bool)args)
			{
				selectLevel = 4;
				CreateList();
			}
		}

		//---------------------------------------------
		/// <summary>
		/// スキルレベル5選択
		/// </summary>
		//---------------------------------------------
		private void OnChangeLevel5(object sender, object args)
		{
			if ((bool)args)
			{
				selectLevel = 5;
				CreateList();
			}
		}

		//---------------------------------------------
		/// <summary>
		/// スキルレベル6選択
		/// </summary>
		//---------------------------------------------
		private void OnChangeLevel6(object sender, object args)
		{
			if ((bool)args)
			{
				selectLevel = 6;
				CreateList();
			}
		}


		//---------------------------------------------
		/// <summary>
		/// コールバック		交換完了
		/// </summary>
		//---------------------------------------------
		private void OnCreate(object sender, object args)
		{
			// args must be the detail window's List of ExchangeResult. For every material entry
			// across all synthesis data, the first result with the same id adds its num, and the
			// count is capped at 9999999: 9999990 plus 20 gives 9999999.
			SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();

			List<SynthesisDataProperty> props = worker.GetSkilSynthesisDataList();
			List<SkillChangeMaterialWindow.ExchangeResult> results = (List<SkillChangeMaterialWindow.ExchangeResult>)args;

			// 素材取得数を増加させる
			foreach (SynthesisDataProperty prop in props)
			{
				// isLessCost is reset, then set again if any material's count is still below its
				// required num after the additions.
				prop.isLessCost = false;
				foreach (SynthesisMaterialParam param in prop.materials)
				{
					foreach (SkillChangeMaterialWindow.ExchangeResult result in results)
					{
						if (param.id != result.materialId)
						{
							continue;
						}
						param.count += result.num;
						if (param.count > 9999999)
						{
							param.count = 9999999;
						}
						break;
					}
					if (param.count < param.num)
					{
						prop.isLessCost = true;
					}
				}
			}

			// Rebuilds the list so the owned-count labels show the new totals.
			CreateList();
		}
	}
}
