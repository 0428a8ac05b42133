/*
 * Runs the team-logo picker panel. It waits for a TeamLogoSetup cue that carries a packed logo
 * value and splits it into a logo id and a color through TeamLogo. It then builds a color palette
 * in a scroll view and a fixed grid of logo slots that shows one page of previews at a time.
 * Picking a color, picking a logo or pressing random repacks the value with Merge and redraws the
 * large preview. A shared counter of pending logo-creation requests keeps a loading indicator up
 * while any request is outstanding. Decide posts the merged value and a Close cue, and Cancel
 * posts a no-update cue and then Close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

///
/// ユニホーム・ロゴ編集のロゴピッカー
///

namespace Zentenix
{
	public class UniformLogoEditLogoPanel : UIElement, ICueReceiver<UniformLogoEditCue>
	{
		[System.Serializable]
		public class WidgetsCollection
		{
			[SerializeField]
			public UIButton buttonDecide;

			[SerializeField]
			public UIButton buttonCancel;

			[SerializeField]
			public UIButton buttonLeft;

			[SerializeField]
			public UIButton buttonRight;

			[SerializeField]
			public UIButton buttonRandom;

			[SerializeField]
			public GameObject modelview = null;

			[SerializeField]
			public GameObject uniformBG = null;

			[SerializeField]
			public GameObject uniformEdit = null;
		}
		[System.Serializable]
		public class DispCollection
		{
			[SerializeField]
			public GameObject goTeamLogo;

			[SerializeField]
			public UILabel labelPage;
		}

		public WidgetsCollection widgets;
		public DispCollection disp;

		/// <summary>
		/// logoDispNum is the number of logos on a page and logoLineNum is the number of columns,
		/// so 12 and 4 give three rows.
		/// </summary>
		const int logoDispNum = 12;
		const int logoLineNum = 4;

		public UIScrollView scrollView;

		private int page_max = 1;
		private int select_color_max;
		private int page_now;
		private bool is_initialized = false;

		public GameObject prefabColorItem;
		public GameObject logoList;
		public List<GameObject> logoItemList;
		public GameObject prefabLogoItem;

		/// <summary>
		/// Slot i is placed at x = -205 + (i % 4) * 136 and y = 137 - (i / 4) * 136, so slot 5 sits
		/// at x = -69, y = 1.
		/// </summary>
		const int logoListOffsetX = -205;
		const int logoListOffsetY = 137;
		const int logoListW = 136;
		const int logoListH = 136;

		/// <summary>
		/// Counts SetTeamLogoWidget requests that have not yet called back. Loading starts when the
		/// count goes from 0 to 1 and ends when OnCreatedTeamLogo brings it back to 0.
		/// </summary>
		private int teamLogoCreateRequestCount = 0;
		private int listUpdateCount = 0;					// リストを更新した回数（UnloadUnusedAssetsを一定回数ごとに)
		private Cue.CallBackTable<UniformLogoEditCue> callBackTable;

		TeamLogo teamLogo;

		const int UseUnloadUnusedAssetCount = 10;

		AppUIScrollViewController m_rewardScrollView;

		public override void Awake()
		{
			AddCueReceiver(Cue.Stream.UniformLogoEdit, this);
		}
		public void Start()
		{
			is_initialized = false;

			// Removing the receiver before adding it again avoids a second registration on top of
			// the one made in Awake.
			RemoveCueReceiver(this);
			AddCueReceiver(Cue.Stream.UniformLogoEdit, this);

			EventDelegate.Add( widgets.buttonDecide.onClick, OnClick );
			EventDelegate.Add( widgets.buttonCancel.onClick, OnClick );
			EventDelegate.Add( widgets.buttonLeft.onClick, OnClick );
			EventDelegate.Add( widgets.buttonRight.onClick, OnClick );
			EventDelegate.Add( widgets.buttonRandom.onClick, OnClick );

			teamLogoCreateRequestCount = 0;
			listUpdateCount = 0;

			// initUIColorPallet and CoOpen both use this controller.
			m_rewardScrollView = new AppUIScrollViewController(scrollView.gameObject, null);
		}

		// オブジェクトの破棄
		public override void OnDestroy()
		{
			widgets = null;
			disp = null;
			scrollView = null;

			prefabColorItem = null;
			logoList = null;
			prefabLogoItem = null;

			if(m_rewardScrollView != null)
			{
				m_rewardScrollView.Dispose();
				m_rewardScrollView = null;
			}

			RemoveCueReceiver(this);
			base.OnDestroy();
		}

		void OnClick()
		{
			// Every button shares this handler, and UIButton.current tells which one raised it.
			// Decide calls Merge first so that teamLogo.data holds the current logo id and color
			// when it is posted.
			if(UIButton.current == widgets.buttonDecide)
			{
				SeHandler.Play(SystemSeID.Click);
				teamLogo.Merge();
				PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.UpdateTeamLogo).With(teamLogo.data));
				PostCue(new UniformLogoEditCue(Cue.Category.UI, UniformLogoEditCue.Id.Close));
			}

			if(UIButton.current == widgets.buttonCancel)
			{
				SeHandler.Play(SystemSeID.Cancel);
				PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.NoUpdateTeamLogo));
				PostCue(new UniformLogoEditCue(Cue.Category.UI, UniformLogoEditCue.Id.Close));
			}

			if(UIButton.current == widgets.buttonRandom)
			{
				SeHandler.Play(SystemSeID.Click);
				setRandom();
			}

			if(UIButton.current == widgets.buttonLeft)
			{
				SeHandler.Play(SystemSeID.Click);
				// Left wraps from page 0 to the last page, page_max - 1.
				page_now--;
				if(page_now < 0) page_now = page_max - 1;
				SetLogoList();
				SetPage();
			}

			if(UIButton.current == widgets.buttonRight)
			{
				SeHandler.Play(SystemSeID.Click);
				page_now++;
				// Right wraps by modulo: with page_max 3, page 2 becomes 3 % 3 = 0.
				page_now %= page_max;
				SetLogoList();
				SetPage();
			}
		}

		void OnChangeColor()
		{
			// Only the toggle that raised the event and is now on is acted on, so toggles
			// switching off are ignored. Its TagObj is the palette index set in initUIColorPallet.
			// The sound plays only after CoOpen has finished, which keeps setup silent. The
			// current page's previews are then regenerated in the new color.
			UIToggle[] toggles = scrollView.GetComponentsInChildren<UIToggle>();
			for(int i = 0; i < toggles.Length; ++i)
			{
				UIToggle toggle = toggles[i];
				if (UIToggle.current == toggle && toggle.value == true)
				{
					if(is_initialized)
					{
						SeHandler.Play(SystemSeID.Click);
					}
					teamLogo.color = (int)toggle.gameObject.GetComponent<UIElement>().TagObj;
					teamLogo.Merge();
					setTeamLogo();
					StartCoroutine(CoUpdateLogoList());
				}
					
			}
		}

		void OnChangeLogo()
		{
			// Here TagObj holds the absolute logo id that SetLogoList assigned to the slot, not
			// the slot's position.
			UIToggle[] toggles = logoList.GetComponentsInChildren<UIToggle>();
			for(int i = 0; i < toggles.Length; ++i)
			{
				UIToggle toggle = toggles[i];
				if (UIToggle.current == toggle && toggle.value == true)
				{
					if(is_initialized)
					{
						SeHandler.Play(SystemSeID.Click);
					}
					teamLogo.logo_id = (int)toggle.gameObject.GetComponent<UIElement>().TagObj;
					teamLogo.Merge();
					setTeamLogo();
				}
			}
		}

		private void setTeamLogo()
		{
			// If TeamLogoManager does not exist, no request is made and the counter is left
			// unchanged.
			if( MonoBehaviourSingleton<TeamLogoManager>.IsExist )
			{
				++teamLogoCreateRequestCount;

				if( teamLogoCreateRequestCount == 1 )
				{
					ProgressHelper.BeginLoading(false);
				}

				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(
						disp.goTeamLogo.GetComponent<UIWidget>(),
						teamLogo.data, false, OnCreatedTeamLogo );
			}
		}

		private void initUIColorPallet()
		{
			// Adds one palette item per color spec. Each item is tagged with the spec index, its
			// background is tinted with the spec's RGB, and its label shows the 1-based number, so
			// index 0 reads as 1.
			select_color_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformColorSpecCount();

			for( int i = 0; i < select_color_max; ++i )
			{
				UniformColorSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformColorSpec(i);

				GameObject item = m_rewardScrollView.AddItem(prefabColorItem);
				item.GetComponent<UIElement>().TagObj = i;
				item.GetComponent<UIElement>().Open();

				item.GetComponent<BoxCollider>().enabled = true;

				EventDelegate.Add( item.GetComponent<UIToggle>().onChange, OnChangeColor);

				var bg = item.FindChild("Background",true).GetComponent<UISprite>();
				if(bg)
				{
					bg.color = new Color32((byte)spec.ColorR,(byte)spec.ColorG, (byte)spec.ColorB, 255);
				}

				var num_label = item.FindChild("Label",true).GetComponent<UILabel>();
				if(num_label)
				{
					num_label.text =
						GetText( TextId.OWNER_LOGOEDIT_COLOR_NUM ,
							     new Dictionary<TextWildCard, string> {
										{ TextWildCard.LOGO_COLOR_NUM, (i+1).ToString() }
									});
				}
			}
		}

		public Dictionary<int, GameObject> logoDic = new Dictionary<int, GameObject>();
		private void InitLogoList()
		{
			//呼ばれるたびにアイテムを削除して再生成する。
			logoList.DestroyChildren();

			// Creates exactly logoDispNum slots. Every page reuses these slots by retagging them
			// rather than creating new ones.
			logoItemList = new List<GameObject>();
			for(int i = 0; i < logoDispNum; ++i)
			{
				GameObject item = NGUITools.AddChild(logoList, prefabLogoItem);
				NGUITools.SetLayer(item, logoList.layer); // レイヤは同じにしておく
				Vector3 pos = item.transform.localPosition;
				pos.x = logoListOffsetX + (i % logoLineNum ) * logoListW;
				pos.y = logoListOffsetY - (i / logoLineNum ) * logoListH;
				item.transform.localPosition = pos;

				item.GetComponent<UIElement>().TagObj = i;
				item.GetComponent<UIElement>().Open();

				logoItemList.Add(item);
			}
		}

		private void SetLogoList()
		{
			// Hides every slot, then shows one slot per logo id from offset to lim - 1. On a
			// partial last page the remaining slots stay hidden: with 30 logos, page 2 shows ids
			// 24 to 29 in slots 0 to 5.
			int offset = GetOffsetIndex();
			int lim = GetLimitIndex();

			logoDic.Clear();

			foreach( GameObject item in logoItemList )
			{
				item.gameObject.SetActive(false);
			}

			for(int i = offset; i < lim; ++i)
			{
				int index = i - offset;
				logoItemList[index].gameObject.SetActive(true);
				logoItemList[index].gameObject.GetComponent<UIElement>().TagObj = i;
				logoItemList[index].gameObject.GetComponent<UIElement>().Open();
				// Removing the handler before adding it keeps a reused slot from having
				// OnChangeLogo attached once per page visit.
				EventDelegate.Remove(logoItemList[index].gameObject.GetComponent<UIToggle>().onChange, OnChangeLogo);
				EventDelegate.Add(logoItemList[index].gameObject.GetComponent<UIToggle>().onChange, OnChangeLogo);

				// logoDic maps each absolute logo id on the current page to its slot, and it is
				// cleared above on every call.
				logoDic.Add( i, logoItemList[index].gameObject );
				
			}

			StartCoroutine(CoUpdateLogoList());
		}

		IEnumerator CoUpdateLogoList()
		{
			int offset = GetOffsetIndex();
			int lim = GetLimitIndex();

			// リストを更新した回数が一定回数を超えたらUnloadUnusedAssets
			++listUpdateCount;
			// On every tenth call, the coroutine waits for Resources.UnloadUnusedAssets to finish
			// before it redraws, and then resets the count.
			if( listUpdateCount >= UseUnloadUnusedAssetCount )
			{
				yield return Resources.UnloadUnusedAssets();
				listUpdateCount = 0;
			}

			for(int i = offset; i < lim; ++i)
			{
				if( !logoDic.ContainsKey(i) ) continue;

				if( MonoBehaviourSingleton<TeamLogoManager>.IsExist )
				{
					// Each preview packs that slot's logo id with the currently selected color, so
					// changing the color recolors the whole page.
					int logo_data = TeamLogoManager.CreateTeamLogo(i, teamLogo.color);
					UIWidget w = logoDic[i].FindChild("Teamlogo_Dummy", true).GetComponent<UIWidget>();

					++teamLogoCreateRequestCount;

					if( teamLogoCreateRequestCount == 1 )
					{
						ProgressHelper.BeginLoading(false);
					}

					UITexture texture = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(
							w,
							logo_data,
							false, OnCreatedTeamLogo );
					// The preview is given depth 5, and the slot's toggle is cleared so that setUI
					// can then switch on only the current logo.
					texture.depth = 5;

					var toggle = logoDic[i].GetComponent<UIToggle>();
					toggle.Set(false);

				}
			}

			if(logoDic.ContainsKey(teamLogo.logo_id))
			{
				var toggle = logoDic[teamLogo.logo_id].GetComponent<UIToggle>();
				int team_logo_id = (int)toggle.gameObject.GetComponent<UIElement>().TagObj;
				if (team_logo_id != teamLogo.logo_id)
				{
					toggle.Set(true);
				}
			}

			setUI();
		}

		private void setUI()
		{
			// Refreshes the page label, turns on the current logo's toggle if that logo is on this
			// page, and turns on the first palette toggle whose tag equals the current color.
			SetPage();
			if(logoDic.ContainsKey(teamLogo.logo_id))
			{
				logoDic[teamLogo.logo_id].GetComponent<UIToggle>().Set(true);
			}
			UIToggle[] toggles = scrollView.GetComponentsInChildren<UIToggle>();
			for(int i = 0; i < toggles.Length; ++i)
			{
				UIToggle toggle = toggles[i];
				if ((int)toggle.gameObject.GetComponent<UIElement>().TagObj == teamLogo.color)
				{
					toggle.Set(true);
					break;
				}
			}
		}

		private void SetPage()
		{
			if(disp.labelPage)
			{
				Dictionary<TextWildCard, string> dic =new Dictionary<TextWildCard, string> {
					{ TextWildCard.TARGETHISTORY_PAGE_NUM, (page_now+1).ToString() },
						{ TextWildCard.TARGETHISTORY_PAGE_MAX, page_max.ToString() }
				};
				disp.labelPage.text =
					GetText( TextId.OWNER_UNIFORM_VARIATION_NUMBER, dic );
			}
		}

		private void setRandom()
		{
			// Random.Range with int arguments excludes the upper bound, so the logo id falls in 0
			// to logo_id_max - 1. The page then jumps to the one holding that id: id 25 gives page
			// 2.
			teamLogo.logo_id = UnityEngine.Random.Range(0, teamLogo.logo_id_max);
			teamLogo.color = UnityEngine.Random.Range(0, teamLogo.color_max);
			teamLogo.Merge();
			setTeamLogo();
			page_now = teamLogo.logo_id / logoDispNum;
			SetLogoList();
			setUI();
		}

		//現在のページを元にオフセットを取得
		int GetOffsetIndex()
		{
			// Page 2 gives offset 24.
			return page_now * logoDispNum;
		}

		//オフセット＋１ページのロゴ数を元に上限を決める
		int GetLimitIndex()
		{
			int lim = GetOffsetIndex() + logoDispNum;
			// The limit is capped at the number of logos, so with 30 logos page 2 gives 30 instead
			// of 36.
			if(lim > teamLogo.logo_id_max)
			{
				lim = teamLogo.logo_id_max;
			}

			return lim;
		}

		private void OnCreatedTeamLogo()
		{
			--teamLogoCreateRequestCount;
			// Clamping at zero keeps extra callbacks from driving the count negative. Once the
			// count reaches zero, loading ends and procedural rebuilds stop.
			if( teamLogoCreateRequestCount < 0 )
			{
				teamLogoCreateRequestCount = 0;
			}

			if( teamLogoCreateRequestCount == 0 )
			{
				ProgressHelper.EndLoading();

				ProceduralUtility.StopRebuilds();
			}
		}

		public void OnReceivedCue(UniformLogoEditCue cue)
		{
			// The table is built on first use and handles only TeamLogoSetup, whose parameter is
			// cast to the packed logo int.
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<UniformLogoEditCue>() {
					{ UniformLogoEditCue.Id.TeamLogoSetup, c => { OnReceivedCue_TeamLogoSetup(c, (int)c.parameter); } },
				};
			}
			callBackTable.Execute(cue);
		}

		private void OnReceivedCue_TeamLogoSetup(UniformLogoEditCue cue, int team_logo )
		{
			is_initialized = false;

			// Shows the large preview of the incoming logo before the palette and the grid are
			// built.
			teamLogo = new TeamLogo(team_logo);
			setTeamLogo();
			widgets.modelview.SetActive(false);
			widgets.uniformBG.SetActive(false);
			widgets.uniformEdit.SetActive(false);
			initUIColorPallet();

			page_now = teamLogo.logo_id / logoDispNum;

			// Works out the page count by rounding up: 30 logos give 30 / 12 + 1 = 3, and since 30
			// % 12 is not 0 the result stays 3; 24 logos give 3, and the exact division lowers it
			// to 2.
			page_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTeamLogoSpecCount() / logoDispNum + 1;

			if( MonoBehaviourSingleton<ApplicationModel>.Instance.GetTeamLogoSpecCount() % logoDispNum == 0 )
			{
				page_max--;
			}

			InitLogoList();
			SetLogoList();

			// is_initialized stays false until CoOpen has run, so toggle events fired during this
			// setup play no click sound.
			StartCoroutine(CoOpen());
		}

		IEnumerator CoOpen()
		{
			// Waits one frame, then plays the open sound, the panel's tweens and the palette's
			// opening before it marks the panel as initialized.
			yield return null;

			SeHandler.Play(SystemSeID.DialogOpen);

			UIPlayTween[] tweens = GetComponents<UIPlayTween>();
			foreach (var tween in tweens) tween.Play(true);

			m_rewardScrollView.Open();

			is_initialized = true;
		}

		/// <summary>
		/// Holds a packed logo value together with its unpacked color and logo id. Set unpacks a
		/// value, and Merge repacks color and logo_id into data, so callers must call Merge after
		/// changing either field and before reading data. The two maximums are read once, when the
		/// object is constructed.
		/// </summary>
		public class TeamLogo
		{
			public int data;
			public int color;
			public int logo_id;
			public int logo_id_max;
			public int color_max;

			public TeamLogo(int _data)
			{
				logo_id_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTeamLogoSpecCount();
				color_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformColorSpecCount();
				Set(_data);
			}

			public void Set(int _data)
			{
				data = _data;
				color = TeamLogoManager.GetTeamLogoColorID(_data);
				logo_id = TeamLogoManager.GetTeamLogoID(_data);
			}

			public void Merge()
			{
				data = TeamLogoManager.CreateTeamLogo(logo_id, color);
			}
		}
	}
}
